using System;

namespace Dashboard.Models.Configuration
{
    /// <summary>
    /// A configuration item holding a value of type T next to its Override flag. Converts to and
    /// from T, so settings are read and assigned as plain values.
    /// </summary>
    public class Item<T> : Item
    {
        /// <summary>
        /// Gets or Sets the value of the item
        /// </summary>
        public T Value { get; set; }

        public Item()
        {
        }

        public Item(T value)
        {
            Value = value;
        }

        public static implicit operator T(Item<T> item)
        {
            return item == null ? default(T) : item.Value;
        }

        public static implicit operator Item<T>(T value)
        {
            return new Item<T>(value);
        }
    }
}
