/*
 * Generic base for the entity services. It holds one data-access object and offers create, update,
 * delete, get, load and get-all in Spring transactions, with reads marked read-only.
 */
using System.Collections.Generic;
using ZalviRa.Elements.Hydrogen.Dao;
using Spring.Transaction.Interceptor;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public class Service<T, Tid>
    {
        /// <summary>
        /// Each method casts this to the capability interface it needs, so a Dao lacking one throws
        /// InvalidCastException only when that method is called. Subclasses set it through their
        /// typed properties.
        /// </summary>
        public IDao<T, Tid> Dao { get; protected set; }

        [Transaction]
        public Tid Create(T entity)
        {
            return ((ISupportsSave<T, Tid>)Dao).Save(entity);
        }

        [Transaction]
        public void Update(T entity)
        {
            ((ISupportsSave<T, Tid>)Dao).Update(entity);
        }

        [Transaction]
        public void Delete(T entity)
        {
            ((ISupportsDeleteDao<T>)Dao).Delete(entity);
        }

        [Transaction(ReadOnly = true)]
        public T Get(Tid id)
        {
            return ((ISupportGet<T, Tid>)Dao).Get(id);
        }

        [Transaction(ReadOnly = true)]
        public T Load(Tid id)
        {
            return ((ISupportGet<T, Tid>)Dao).Load(id);
        }

        [Transaction(ReadOnly = true)]
        public IList<T> GetAll()
        {
            return ((ISupportGet<T, Tid>)Dao).GetAll();
        }
    }
}
