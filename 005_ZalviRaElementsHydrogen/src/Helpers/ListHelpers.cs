/*
 * Two static helpers copy items between a List<T> and an IList<T>. One replaces the target's
 * contents in place, and the other returns a new List.
 */
using System;
using System.Collections.Generic;

namespace ZalviRa.Elements.Hydrogen.Helpers
{
    public class ListHelpers
    {
        /// <summary>
        /// _out is cleared first, so _in and _out must be different lists; passing the same list
        /// leaves it empty. The "is T" test is false for null, so null entries of reference or
        /// nullable types are dropped. Order is kept.
        /// </summary>
        public static void SetListAccessor<T>(List<T> _in, ref IList<T> _out)
        {
            _out.Clear();
            foreach (T t in _in)
            {
                Object obj = t;
                if (obj is T)
                    _out.Add((T)obj);
            }
        }

        /// <summary>
        /// _in must be non-null. The copy is shallow: the items themselves are shared and keep
        /// their order.
        /// </summary>
        public static List<T> GetListAccessor<T>(IList<T> _in)
        {
            List<T> result = new List<T>();
            foreach (T t in _in)
            {
                result.Add(t);
            }
            return result;
        }
    }
}
