/*
 * Declares save, update and merge; Save returns the id type.
 */
namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface ISupportsSave<TEntity, TId>
    {
        TId Save(TEntity entity);
        void Update(TEntity entity);
        TEntity Merge(TEntity entity);        
    }
}
