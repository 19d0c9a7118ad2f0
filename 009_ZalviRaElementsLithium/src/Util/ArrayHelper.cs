using System.Collections;

namespace ZalviRa.Elements.Lithium.Util
{
    /// <summary>
    /// Helper methods for filling untyped result lists
    /// </summary>
    public static class ArrayHelper
    {
        /// <summary>
        /// Add an item to a list
        /// </summary>
        /// <param name="list">list to add to</param>
        /// <param name="item">item to add</param>
        public static void AddItem(IList list, object item)
        {
            list.Add(item);
        }
    }
}
