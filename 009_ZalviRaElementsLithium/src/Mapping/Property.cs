namespace ZalviRa.Elements.Lithium.Mapping
{
    /// <summary>
    /// One mapped member of a PersistentClass and, once reflected from an object or a document,
    /// its value.
    /// </summary>
    public class Property
    {
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// True for the member that identifies an object in the index (the member named Id).
        /// </summary>
        public bool IsUniqueId
        {
            get;
            set;
        }

        /// <summary>
        /// Assembly-qualified name of the member's type, for Type.GetType.
        /// </summary>
        public string TypeName
        {
            get;
            set;
        }

        public object Value
        {
            get;
            set;
        }

        public Property Copy()
        {
            return (Property)MemberwiseClone();
        }
    }
}
