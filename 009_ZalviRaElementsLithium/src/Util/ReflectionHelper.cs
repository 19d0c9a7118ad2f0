using System;
using System.Globalization;
using System.Reflection;
using System.Text;

using Lucene.Net.Documents;
using ZalviRa.Elements.Lithium.Mapping;

namespace ZalviRa.Elements.Lithium.Util
{
    /// <summary>
    /// Maps objects to Lucene documents and back. The public read/write members of simple types
    /// (numbers, strings, dates, bools) are mapped; the member named Id is the unique id.
    /// </summary>
    public static class ReflectionHelper
    {
        /// <summary>
        /// Stored field holding the assembly-qualified type name of the mapped object.
        /// </summary>
        private const string CLASS_FIELD = "_CLASS";

        /// <summary>
        /// Reflect an object into its mapping and values
        /// </summary>
        /// <param name="obj">object to reflect</param>
        /// <returns>the class mapping holding the object's values</returns>
        public static PersistentClass Reflect(object obj)
        {
            PersistentClass mapping = GetMapping(obj.GetType());
            Configuration.AddClassMapping(mapping);

            PersistentClass clazz = mapping.Copy();
            foreach (Property prop in clazz.Properties)
            {
                prop.Value = clazz.Type.GetProperty(prop.Name).GetValue(obj, null);
            }

            return clazz;
        }

        /// <summary>
        /// Build the document of a reflected object: one stored field per value, plus the
        /// _INDEXED_CONTENT field holding all values
        /// </summary>
        /// <param name="clazz">reflected object</param>
        /// <returns>document to index</returns>
        public static Document GetDocument(PersistentClass clazz)
        {
            Document doc = new Document();
            StringBuilder content = new StringBuilder();

            doc.Add(new StringField(CLASS_FIELD, clazz.Type.AssemblyQualifiedName, Field.Store.YES));

            foreach (Property prop in clazz.Properties)
            {
                if (prop.Value == null)
                {
                    continue;
                }

                string value = Convert.ToString(prop.Value, CultureInfo.InvariantCulture);
                doc.Add(new TextField(prop.Name, value, Field.Store.YES));
                content.Append(value).Append(' ');
            }

            doc.Add(new TextField(Configuration.INDEXED_CONTENT, content.ToString(), Field.Store.NO));

            return doc;
        }

        /// <summary>
        /// Read the mapping and values of an object back from its document
        /// </summary>
        /// <param name="doc">document found in the index</param>
        /// <returns>the class mapping holding the document's values</returns>
        public static PersistentClass GetPersistentClassFromDoc(Document doc)
        {
            PersistentClass clazz = GetMapping(Type.GetType(doc.Get(CLASS_FIELD), true));

            foreach (Property prop in clazz.Properties)
            {
                string value = doc.Get(prop.Name);
                if (value != null)
                {
                    prop.Value = Convert.ChangeType(value, Type.GetType(prop.TypeName), CultureInfo.InvariantCulture);
                }
            }

            return clazz;
        }

        /// <summary>
        /// Build an object from its mapping and values
        /// </summary>
        /// <param name="clazz">class mapping holding the values</param>
        /// <returns>a new object of the mapped type</returns>
        public static object ReverseReflect(PersistentClass clazz)
        {
            object obj = ObjectFactory.CreateInstance(clazz.Type, true);

            foreach (Property prop in clazz.Properties)
            {
                if (prop.Value != null)
                {
                    clazz.Type.GetProperty(prop.Name).SetValue(obj, prop.Value, null);
                }
            }

            return obj;
        }

        /// <summary>
        /// Build the mapping of a type, without values
        /// </summary>
        /// <param name="type">type to map</param>
        /// <returns>the mapping</returns>
        private static PersistentClass GetMapping(Type type)
        {
            PersistentClass clazz = new PersistentClass();
            clazz.Type = type;
            clazz.TypeName = type.FullName;
            clazz.Assembly = type.Assembly.FullName;

            foreach (PropertyInfo info in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Type propType = info.PropertyType;
                bool simple = propType.IsPrimitive || propType == typeof(string) || propType == typeof(DateTime) || propType == typeof(decimal);

                if (simple && info.CanRead && info.CanWrite && info.GetIndexParameters().Length == 0)
                {
                    Property prop = new Property();
                    prop.Name = info.Name;
                    prop.TypeName = propType.AssemblyQualifiedName;
                    prop.IsUniqueId = info.Name == "Id";
                    clazz.Properties.Add(prop);
                }
            }

            return clazz;
        }
    }
}
