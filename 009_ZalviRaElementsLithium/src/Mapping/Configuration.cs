using System.Collections.Generic;

namespace ZalviRa.Elements.Lithium.Mapping
{
    /// <summary>
    /// The class mappings LuceneSession knows, keyed by the short type name. ReflectionHelper
    /// adds the mapping of each class it reflects.
    /// </summary>
    public static class Configuration
    {
        /// <summary>
        /// Name of the field that holds every mapped value of a document; Find searches it.
        /// </summary>
        public const string INDEXED_CONTENT = "_INDEXED_CONTENT";

        private static Dictionary<string, PersistentClass> m_classMappings = new Dictionary<string, PersistentClass>();

        /// <summary>
        /// Get the mapping of a class
        /// </summary>
        /// <param name="name">short type name</param>
        /// <returns>the mapping, without values, or null for a class not reflected yet</returns>
        public static PersistentClass GetClassMapping(string name)
        {
            PersistentClass clazz = null;
            lock (m_classMappings)
            {
                m_classMappings.TryGetValue(name, out clazz);
            }
            return clazz;
        }

        /// <summary>
        /// Keep the mapping of a class
        /// </summary>
        /// <param name="clazz">mapping to keep, without values</param>
        public static void AddClassMapping(PersistentClass clazz)
        {
            lock (m_classMappings)
            {
                m_classMappings[clazz.Type.Name] = clazz;
            }
        }

        /// <summary>
        /// Get the fields that are searched, whose words feed the spelling suggestions
        /// </summary>
        /// <returns>names of the searched fields</returns>
        public static string[] GetSearchFields()
        {
            return new[] { INDEXED_CONTENT };
        }
    }
}
