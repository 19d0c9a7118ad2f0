using System;
using System.Collections.Generic;
using System.Linq;
using ZalviRa.Elements.Lithium.Attributes;
using Lucene.Net.Search;
using System.Reflection;
using Sort = ZalviRa.Elements.Lithium.Attributes.Sort;

namespace ZalviRa.Elements.Lithium.Util
{
    /// <summary>
    /// Helper methods for dealing with LithiumSearch attributes
    /// </summary>
    public static class AttributeHelper
    {
        /// <summary>
        /// Field names per class, keyed by the short Type.Name, so two classes with the same name
        /// in different namespaces share one entry. Filled by BuildClass and never cleared.
        /// </summary>
        private static Dictionary<string, List<string>> m_classToFields = new Dictionary<string, List<string>>();
        /// <summary>
        /// Parallel to m_classToFields: the clause at index i belongs to the field at index i.
        /// MultiFieldQueryParser depends on both arrays having the same order and length.
        /// </summary>
        private static Dictionary<string, List<Lucene.Net.Search.Occur>> m_classToBooleanClauses = new Dictionary<string, List<Lucene.Net.Search.Occur>>();
        private static Dictionary<string, List<string>> m_classToDefaultFields = new Dictionary<string, List<string>>();
        private static Dictionary<string, List<Sort>> m_classToSortFields = new Dictionary<string, List<Sort>>();

        /// <summary>
        /// Class that BuildClassWorker is currently filling. It is shared static state, so
        /// BuildClass calls on different threads would write into each other's lists.
        /// </summary>
        private static string m_currentClass;

        /// <summary>
        /// Get an array of fields for a class
        /// </summary>
        /// <param name="inClass">class to reflect the fields of</param>
        /// <returns>array of fields for a class</returns>
        public static string[] GetFields(string inClass)
        {
            List<string> fieldsList = null;
            // An unknown class leaves fieldsList null and ToArray throws, so BuildClass must have
            // run for this class first.
            m_classToFields.TryGetValue(inClass, out fieldsList);
            return fieldsList.ToArray();
        }

        /// <summary>
        /// Get an array of Boolean Clauses for a class
        /// </summary>
        /// <param name="inClass">class to reflect the Boolean Clauses of</param>
        /// <returns>array of Boolean Clauses for a class</returns>
        public static Lucene.Net.Search.Occur[] GetBooleans(string inClass)
        {
            List<Lucene.Net.Search.Occur> booleanList = null;
            // Like GetFields, this throws for a class that BuildClass has not seen.
            m_classToBooleanClauses.TryGetValue(inClass, out booleanList);
            return booleanList.ToArray();
        }

        /// <summary>
        /// Get a list of default fields for a class
        /// </summary>
        /// <param name="inClass">class to reflect the default fields of</param>
        /// <returns>list of LithiumSearchAttribute Default fields for a class</returns>
        public static List<string> GetDefaultFields(string inClass)
        {
            List<string> defaultsList = null;
            // Unlike GetFields, this returns null for an unknown class instead of throwing.
            m_classToDefaultFields.TryGetValue(inClass, out defaultsList);
            return defaultsList;
        }

        /// <summary>
        /// Get a list of sortable fields for a class
        /// </summary>
        /// <param name="inClass">class to reflect the sortable fields of</param>
        /// <returns>list of LithiumSearchAttribute Sortable fields for a class</returns>
        public static List<Sort> GetSortFields(string inClass)
        {
            List<Sort> sortList = null;
            // Returns null for an unknown class. Query<T> iterates this result, so it relies on
            // BuildClass having run.
            m_classToSortFields.TryGetValue(inClass, out sortList);
            return sortList;
        }

        /// <summary>
        /// Extract all Lithium Search Attributes for building searching.
        /// </summary>
        /// <param name="currType">class to reflect the fields of</param>
        public static void BuildClass(Type currType)
        {
            // Must be set before BuildClassWorker runs, because the worker writes into the lists
            // keyed by this name.
            m_currentClass = currType.Name;
            bool found = false;

            // build Class level list of fields
            if (!m_classToFields.ContainsKey(m_currentClass))
            {
                m_classToFields.Add(currType.Name, new List<string>());
                found = true;
            }

            // build Class level list of Boolean Clauses
            if (!m_classToBooleanClauses.ContainsKey(m_currentClass))
            {
                m_classToBooleanClauses.Add(currType.Name, new List<Lucene.Net.Search.Occur>());
                found = true;
            }

            // build Class level list of default fields
            if (!m_classToDefaultFields.ContainsKey(m_currentClass))
            {
                m_classToDefaultFields.Add(currType.Name, new List<string>());
                found = true;
            }

            // build Class level list of Sort fields
            if (!m_classToSortFields.ContainsKey(m_currentClass))
            {
                m_classToSortFields.Add(currType.Name, new List<Sort>());
                found = true;
            }

            // Reflection runs only when at least one list was just created, so repeat calls do not
            // append duplicate fields. If any one list already existed, the other new lists stay
            // empty.
            if (found)
            {
                BuildClassWorker(currType);
            }
        }

        /// <summary>
        /// Extract all Lithium Search Attributes for building searching.
        /// </summary>
        /// <param name="currType">class to reflect the fields of</param>
        private static void BuildClassWorker(Type currType, string path = "")
        {
            // loop thru all the members
            foreach (var member in currType.GetMembers())
            {
                // Lithium Search Attributes exist on this member
                LithiumSearchAttribute member_attrib = GetAttribute<LithiumSearchAttribute>(member);
                // Fields and clauses are added together so the two lists keep the same length and
                // order.
                if (member_attrib != null)
                {
                    // build list of fields
                    m_classToFields[m_currentClass].Add(path + member.Name);

                    // build list of Boolean Clauses
                    m_classToBooleanClauses[m_currentClass].Add(GetOccur(member_attrib.Occur));

                    // build list of default fields
                    if (member_attrib.Default)
                    {
                        // Embedded members are stored with a dotted prefix, for example a member
                        // Name under an Address member becomes "Address.Name".
                        m_classToDefaultFields[m_currentClass].Add(path + member.Name);
                    }

                    // build list of Sort fields
                    if (member_attrib.SortType != Sort.SortTypeEnum.NULL)
                    {
                        Sort sortAttrib = new Sort(member_attrib.SortType);
                        // The sort name takes no path prefix, unlike the field names, so a
                        // sortable member on an embedded type is sorted by its bare name.
                        sortAttrib.Name = member.Name;
                        m_classToSortFields[m_currentClass].Add(sortAttrib);
                    }
                }

                // Lithium Search Embedded Attribute exists on this member
                LithiumSearchEmbeddedAttribute member_embeddedAttrib = GetAttribute<LithiumSearchEmbeddedAttribute>(member);
                // The recursion has no cycle check. Two types that embed each other would recurse
                // until the stack overflows.
                if (member_embeddedAttrib != null)
                {
                    // get type that this class is embedded as
                    Type embedTypeName = GetMemberTypeOrGenericArguments(member);

                    // recurse through the child members
                    BuildClassWorker(embedTypeName, path + member.Name + ".");
                }
            }
        }

        /// <summary>
        /// Get a given instance of a given attribute.
        /// </summary>
        /// <typeparam name="T">attribute to get an instance of</typeparam>
        /// <param name="memberInfo">member to grab the attribute from</param>
        /// <returns>the attribte instance or null</returns>
        public static T GetAttribute<T>(MemberInfo memberInfo) where T : Attribute
        {
            // If a member carries several attributes of type T, only the first one returned is
            // used.
            var attributes = memberInfo.GetCustomAttributes(typeof(T), true);
            if (attributes.Length == 0)
            {
                return null;
            }

            return ((T)attributes[0]);
        }

        /// <summary>
        /// Get the type of a member or its generic arguments if it is a collection
        /// </summary>
        /// <param name="member">member to query for type/generic arguments</param>
        /// <returns>actual type or the last generic argument</returns>
        private static Type GetMemberTypeOrGenericArguments(MemberInfo member)
        {
            Type memberType = GetMemberType(member);
            if (memberType.IsGenericType)
            {
                var genericTypes = memberType.GetGenericArguments();
                // Takes the last generic argument, so Dictionary<K,V> embeds V and List<X> embeds
                // X.
                return genericTypes[genericTypes.Length - 1];
            }

            return memberType;
        }

        /// <summary>
        /// Get the type of a member
        /// </summary>
        /// <param name="member">member to query for type</param>
        /// <returns>actual type</returns>
        private static Type GetMemberType(MemberInfo member)
        {
            PropertyInfo property = member as PropertyInfo;

            // Any member that is not a property is cast to FieldInfo, so a method or nested type
            // marked as embedded throws InvalidCastException.
            return property == null ? ((FieldInfo)member).FieldType : property.PropertyType;
        }

        /// <summary>
        /// Convert Lithium Occur to Lucene Occur
        /// </summary>
        /// <param name="occur">Lithium Occur to convert</param>
        /// <returns>Lucene Occur or runtime exception</returns>
        private static Lucene.Net.Search.Occur GetOccur(ZalviRa.Elements.Lithium.Attributes.Occur occur)
        {
            switch (occur)
            {
                case ZalviRa.Elements.Lithium.Attributes.Occur.MUST:
                    return Lucene.Net.Search.Occur.MUST;
                case ZalviRa.Elements.Lithium.Attributes.Occur.MUSTNOT:
                    return Lucene.Net.Search.Occur.MUST_NOT;
                case ZalviRa.Elements.Lithium.Attributes.Occur.SHOULD:
                    return Lucene.Net.Search.Occur.SHOULD;
                default:
                    // Only values outside the three defined enum members reach this point.
                    throw new Exception("Unexpected Occur: " + occur);
            }
        }
    }
}
