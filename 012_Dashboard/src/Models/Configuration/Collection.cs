/*
 * A generic configuration collection that keeps its elements in a Values collection of type T and
 * plugs into XmlSerializer through IXmlSerializable. Reading turns an empty element into a new
 * empty T and hands any other element to the FromXML(XmlReader) that derived classes supply.
 * Writing emits an Override attribute when it is set, then lets each element write itself as an
 * Item. Enumeration runs through ConfigurationCollectionEnum over an array copy of Values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Dashboard.Models.Configuration
{
    [Serializable]
    public abstract class Collection<T, TT> : Item, IEnumerable<TT>, IXmlSerializable where T : ICollection<TT>
    {
        [XmlArrayItem()]
        public virtual T Values { get; set; }

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public Collection()
        {

        }
        #endregion


        [XmlAttribute()]
        public override bool Override
        {
            get
            {
                return base.Override;
            }
            set
            {
                base.Override = value;
            }
        }

        #region Methods

        /// <summary>
        /// Builds the collection
        /// </summary>
        /// <param name="value">The values that build this collection</param>
        protected Collection(T value)
        {
            this.Values = value;
        }

        /// <summary>
        /// Adds a item to the collection
        /// </summary>
        /// <param name="value">The item to add to the collection</param>
        public void Add(TT value)
        {
            Values.Add(value);
        }

        public static implicit operator Collection<T,TT>(T value)
        {
            T newValue = (T)Activator.CreateInstance(typeof(T));
            newValue = value;
            return (Collection<T, TT>)newValue;
        }

        public static implicit operator T(Collection<T, TT> value)
        {
            // Returns the held collection itself, so changes made through the converted value show
            // up in this collection.
            return value.Values;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Gets the enumerator for this object
        /// </summary>
        /// <returns>The enumerator for this object</returns>
        public IEnumerator<TT> GetEnumerator()
        {
            // ToArray copies the elements, so a foreach sees the contents as they were when it
            // began, and adding to Values during the loop does not disturb it.
            return new ConfigurationCollectionEnum<TT>(Values.ToArray());
        }

        /// <summary>
        /// Gets the schema
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            return null;
        }


        public void ReadXml(XmlReader reader)
        {
            // An empty collection is written as a self-closing element: step past it.
            if (reader.IsEmptyElement)
            {
                // Activator needs T to have a public parameterless constructor, and an empty
                // element leaves Values empty but non-null.
                Values = (T)Activator.CreateInstance(typeof(T));
                reader.Read();
                return;
            }
            FromXML(reader);
        }

        public void WriteXml(XmlWriter writer)
        {
            ToXML(writer);
        }

        public override void ToXML(XmlWriter writer)
        {
            // The attribute is written only when true, and before any child element, because an
            // XmlWriter cannot add attributes once element content has started.
            if (Override)
            {
                writer.WriteAttributeString("Override", true.ToString());
            }
            foreach (TT values in Values)
            {
                var item = values as Item;
                item.ToXML(writer);
            }
        }

        #endregion

    }

    public class ConfigurationCollectionEnum<TT> : IEnumerator<TT>
    {
        public TT[] _values;


        //Enumerators are positioned before the first element
        //Until the first MoveNext() call.
        int position = -1;

        public ConfigurationCollectionEnum(TT[] list)
        {
            _values = list;
        }

        public bool MoveNext()
        {
            position++;

            // For an empty array the first call already returns false.
            return (position < _values.Length);
        }

        public void Reset()
        {
            position = -1;
        }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        public TT Current
        {
            get
            {
                try
                {
                    return _values[position];
                }
                catch (IndexOutOfRangeException)
                {
                    // Reading Current before the first MoveNext (position -1) or past the end is
                    // reported as InvalidOperationException, which is what IEnumerator callers
                    // expect.
                    throw new InvalidOperationException();
                }
            }
        }
        public void Dispose()
        {
            // foreach calls Dispose when it ends. For an enumerator made by GetEnumerator this
            // clears only the array copy and leaves Values untouched.
            Array.Clear(_values, 0, _values.Length);
        }

    }
}
