/*
 * Holds the mapping for one persisted type: its assembly name, type name, Type and property list.
 * Copy gives a new instance whose list holds each property's own Copy result, while the Type
 * reference is shared.
 */
using System;
using System.Collections.Generic;

namespace ZalviRa.Elements.Lithium.Mapping
{
    public class PersistentClass
    {
        private List<Property> m_properties;

        public string Assembly
        {
            get;
            set;
        }

        public string TypeName
        {
            get;
            set;
        }

        public Type Type
        {
            get;
            set;
        }

        public IList<Property> Properties
        {
            get
            {
                // The list is created on first read, so the getter never returns null and callers
                // can Add to it directly.
                if (m_properties == null)
                {
                    m_properties = new List<Property>();
                }
                return m_properties;
            }
            // The setter casts the value, so only a List<Property> is accepted and any other IList
            // fails the cast.
            private set { m_properties = (List<Property>)value; }
        }

        public PersistentClass Copy()
        {
            PersistentClass copy = new PersistentClass();

            copy.Assembly = Assembly;

            foreach (Property prop in Properties)
            {
                copy.Properties.Add(prop.Copy());
            }

            copy.Type = Type;
            copy.TypeName = TypeName;            

            return copy;
        }
    }
}
