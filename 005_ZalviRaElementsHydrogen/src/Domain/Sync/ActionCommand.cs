/*
 * Command carried as XML: an Operation, a type string and a details string. ToXML serializes this
 * instance through the base helper. FromXML parses into a temporary instance and copies its three
 * properties onto this one, so the receiving object stays the same instance.
 */
namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    // Command to be passed in Response's Data field
    // 
    // RESPONSE.DATA = COMMAND
    public class ActionCommand : ASerializable
    {
        #region Properties
        //----------------------------------------------------------
        public virtual Operation Operation { get; set; }

        public virtual string Typestring { get; set; }

        public virtual string Details { get; set; }

        //----------------------------------------------------------
        #endregion
        //----------------------------------------------------------

        #region IISerializable Members

        public override string ToXML()
        {
            return Serialize<ActionCommand>(this);
        }

        public override void FromXML(string xml)
        {
            // If the XML yields no ActionCommand, the cast gives null and CopyFrom throws
            // NullReferenceException.
            CopyFrom(Deserialize<ActionCommand>(xml));
        }

        #endregion
        //----------------------------------------------------------
        #region Custom Methods
        //----------------------------------------------------------
        public void CopyFrom(ActionCommand from)
        {
            // Only these three properties are copied. A property added to the class must also be
            // added here, or FromXML will leave it at its previous value.
            Operation = from.Operation;
            Typestring = from.Typestring;
            Details = from.Details;
        }

        //----------------------------------------------------------
        #endregion
        //----------------------------------------------------------

    }
}
