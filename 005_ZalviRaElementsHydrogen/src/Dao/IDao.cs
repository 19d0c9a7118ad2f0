namespace ZalviRa.Elements.Hydrogen.Dao
{
    /// <summary>
    /// Marker base of the DAO interfaces. Services reach the operations through the ISupport*
    /// capability interfaces.
    /// </summary>
    public interface IDao<TEntity, TId>
    {
    }
}
