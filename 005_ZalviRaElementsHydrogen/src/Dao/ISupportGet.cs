using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    /// <summary>
    /// Provides the IDao interface with generic Data Access Methods 
    /// [Get, Load, GetAll]
    /// </summary>
    /// <typeparam name="TEntity">The type of entity to be retrieved.</typeparam>
    /// <typeparam name="TId">The type of the identifier of classes that implement this interface.</typeparam>
    public interface ISupportGet<TEntity, TId>
    {
        /// <summary>
        /// Several DAOs add a Get(string name) overload; an int argument still selects this one.
        /// </summary>
        TEntity Get(TId id);
        IList<TEntity> GetAll();
        TEntity Load(TId id);
    }
}
