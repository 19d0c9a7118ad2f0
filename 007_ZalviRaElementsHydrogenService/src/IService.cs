/*
 * Generic CRUD contract over a reference type T keyed by Tid, where Create returns the new item's
 * key.
 */
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Service
{
    public interface IService<T,Tid> where T : class
    {
        IList<T> GetAll();
        T Get(Tid i);
        T Load(Tid i);
        Tid Create(T content);
        void Update(T content);
        void Delete(T content);
    }
}
