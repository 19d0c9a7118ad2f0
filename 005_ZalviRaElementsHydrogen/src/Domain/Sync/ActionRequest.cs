/*
 * Request carried as XML: the requesting account, a local IP and a MAC string. ToXML and FromXML
 * follow the command type's pattern: serialize this instance, or deserialize into a temporary one
 * and copy its fields back.
 */
namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    // Request will be passed in Request's Data field
    // 
    // REQUEST.DATA = REQUEST
    public class ActionRequest : ASerializable
    {
        #region Poco Members
        //----------------------------------------------------------

        public virtual Accounts Account { get; set; }

        public virtual string localIp
        { get; set; }

        public virtual string MAC
        { get; set; }

        //----------------------------------------------------------
        #endregion
        //----------------------------------------------------------

        #region IISerializable Members

        public override string ToXML()
        {
            return Serialize<ActionRequest>(this);
        }

        public override void FromXML(string xml)
        {
            // A null from the cast makes CopyFrom throw NullReferenceException.
            CopyFrom(Deserialize<ActionRequest>(xml));
        }

        #endregion
        //----------------------------------------------------------
        #region Custom Functions
        //----------------------------------------------------------

        public void CopyFrom(ActionRequest from)
        {
            // Every serialized property must be listed here, otherwise FromXML keeps the old value
            // for it.
            Account = from.Account;
            localIp = from.localIp;
            MAC = from.MAC;
        }

        //----------------------------------------------------------
        #endregion
        //----------------------------------------------------------

    }
}
