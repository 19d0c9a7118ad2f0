using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Dashboard.Models.Configuration
{
    /// <summary>
    /// A configuration item that holds only the Override flag. Equality and hashing use that flag
    /// alone, so any two items with the same Override compare equal unless a subclass overrides
    /// them.
    /// </summary>
    public class Item : ASerializable, IConfigurationItem, IEquatable<Item>
    {
        #region Properties

        private bool m_override = false;
        /// <summary>
        /// Gets or Sets the overridden value
        /// </summary>
        [XmlAttribute("Override")]
        public virtual bool Override
        {
            get { return m_override; }
            set { m_override = value; }

        }
        #endregion

        /// <summary>
        /// Constructor for the Item
        /// </summary>
        public Item()
        {

        }

        /// <summary>
        /// Copy Constructor.
        /// </summary>
        /// <param name="other">The other item to copy</param>
        /// <remarks>Does not override XML Methods</remarks>
        public Item(Item other)
        {
            Override = other.Override;
        }
        /// <summary>
        /// Determines if the object should be serialized based on its values
        /// </summary>
        /// <returns>True if the object should be serialized</returns>
        public bool ShouldSerializeOverridden()
        {
            // don't serialize the Override property if its value is false
            if (Override)
            {
                return true;
            }

            return false;
        }


        public override string ToXML()
        {
            // T is inferred as Item here, so the serializer is built for Item even when this is
            // called on a subclass.
            return Serialize(this);
        }


        public override void FromXML(string xml)
        {
            Override = Deserialize<Item>(xml).Override;
        }


        public override void FromXML(XmlReader reader)
        {
            throw new NotImplementedException();
        }

        public override void ToXML(XmlWriter writer)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Determines if the item iis the same as the other
        /// </summary>
        /// <param name="other">The item to compare</param>
        /// <returns></returns>
        public bool Equals(Item other)
        {

            if (other == null)
            {
                return false;
            }

            // Override is the only value compared.
            if (this.Override == other.Override)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines if the object is equal to the Item
        /// </summary>
        /// <param name="obj">The other Item</param>
        /// <returns>True if the objects are the same</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            Item other = obj as Item;
            if (other == null)
            {
                return false;
            }


            return Equals(other);

        }


        /// <summary>
        /// Gets the hashed code of the Item
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Hashing uses only Override, which matches Equals, so there are just two hash values.
            return Override.GetHashCode();
        }



        /// <summary>
        /// Determines if the items are the same
        /// </summary>
        /// <param name="item1">First item to compare</param>
        /// <param name="item2">The second item to compare</param>
        /// <returns>True if the items are the same</returns>
        public static bool operator ==(Item item1, Item item2)
        {

            // The casts to object stop this operator from calling itself. Object.Equals returns
            // true only when both sides are null.
            if (((object)item1 == null) || ((object)item2 == null))
            {
                return Object.Equals(item1, item2);
            }

            return item1.Equals(item2);
        }


        /// <summary>
        /// Determines if the items are different
        /// </summary>
        /// <param name="item1">The first item to compare</param>
        /// <param name="item2">The second item to compare</param>
        /// <returns>True if the items are different</returns>
        public static bool operator !=(Item item1, Item item2)
        {
            // These null tests go through operator ==, which handles null without calling Equals.
            if (item1 == null || item2 == null) return !Object.Equals(item1, item2);

            return !(item1.Equals(item2));
        }

        /// <summary>
        /// Gets the string of the object
        /// </summary>
        /// <returns>The string representation of the Item</returns>
        public override string ToString()
        {

            return string.Format("Override:{0}", Override);
        }
    }


}
