/*
 * Splits entity access into three contracts (reading, saving or updating, and deleting), so each
 * can be implemented separately.
 */
using System.Collections.Generic;

namespace ZalviRa.Elements.Lithium.Dao
{
    public interface IDao<TEntity, TId>
    {
        /// <summary>
        /// The result type T is chosen on each call and need not be TEntity.
        /// </summary>
        T Get<T>(TId id);

        IList<TEntity> GetAll();
    }

    public interface ISupportsSave<TEntity, TId>
    {
        TId Save(TEntity entity);

        TId Save<T>(List<T> entities);

        void Update(TEntity entity);
    }

    public interface ISupportDeleteDao<TEntity>
    {
        void Delete(TEntity entity);
    }
}
