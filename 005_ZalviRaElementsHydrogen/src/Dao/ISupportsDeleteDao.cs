/*
 * Declares the single-entity delete contract shared by the DAO interfaces.
 */
namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface ISupportsDeleteDao<TEntity>
    {
        void Delete(TEntity entity);
    }
}
