/*
 * Defines the interaction kinds and a record of one plugin interaction. ArrayUnpack fills the
 * record from a four-element ParamArray in fixed order: plugin id, user id, interaction code,
 * session id. Each protected helper reads one fixed index, so a subclass can reuse them on a
 * longer array and add its own elements. The timestamp is never unpacked; it is set only through
 * its property. logData writes all five fields at debug level.
 */
using System;
using ZalviRa.Elements.Mercury.Core;
using Common.Logging;

namespace ZalviRa.Elements.Beryllium.AMCPOC
{
	/// <summary>
	/// Summary description for PluginInteraction.
	/// </summary>
	/// 
	public enum Interaction
	{
		/// <summary>
		/// Starting at 0, the following members count up by one, so RPCMassEditTool is 10 and
		/// RPCModify is 11. These are the numbers unpackInteraction maps onto.
		/// </summary>
		UIDashboard=0,
        UISelectionTable,
        UIThumbnail,
        UIConfigure,
        UIAbout,
        UIHelp,
        UISupport,
        UIFacebook,
        UITwitter,
        UIBlog,

        RPCMassEditTool,
        RPCModify,

        /// <summary>
        /// Set explicitly to -1 so it stays outside the counted range above.
        /// </summary>
        UnknownInteraction		= -1
    };

	public class PluginInteraction
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(PluginInteraction));
		private string mPluginId;
		private uint mUserId;
		private Interaction mInteractionType;
		private long mInteractionTimeStamp;
		private string mSessionId;
		private string mTypeString;

		public string PluginId { get { return mPluginId.ToString(); } }
		public uint UserId { get { return mUserId; } }
		public Interaction InteractionType { get { return mInteractionType; } }
		public long InteractionTimeStamp { get { return mInteractionTimeStamp; } set { mInteractionTimeStamp= value; } }
		public string SessionId { get { return mSessionId; } }


		public PluginInteraction()
		{
		}

		// @return 1 on success, -1 if invalid params count
		public virtual int ArrayUnpack(ParamArray inArray){
			log.Debug("ArrayUnpack - Start");

			// The count must be exactly four. RPCInteraction overrides this method to expect five.
			if(inArray.elements.Count != 4) {
				log.Error("ArrayUnpack Error! - attempting to unpack PluginInteraction of unknown size");
				return -1;
			}

			unpackPluginId(inArray);
			unpackUserId(inArray);
			unpackInteraction(inArray);
			unpackSessionId(inArray);

			log.Debug("ArrayUnpack - Finished");
			return 1;
		}

		protected void unpackPluginId(ParamArray inArray){
			log.Debug("ArrayUnpack - PluginID");
			ParamElement element = inArray.elements[0];
			// The same length prefix as PluginInfo uses: a 16-byte id becomes 20 bytes before
			// IdString parses it.
			byte[] IdStringByte = new byte[(element.value as byte[]).Length + 4];
			Buffer.BlockCopy(BitConverter.GetBytes((element.value as byte[]).Length), 0, IdStringByte, 0, 4);
			Buffer.BlockCopy(element.value as byte[], 0, IdStringByte, 4, (element.value as byte[]).Length);
			IdString pluginId = new IdString();
			pluginId.FromStream(IdStringByte);
			mPluginId = pluginId.ToHumanReadableString();
		}

		protected void unpackUserId(ParamArray inArray){
			log.Debug("ArrayUnpack - UserID");
			ParamElement element = inArray.elements[1];
			byte[] userIdByte = new byte[(element.value as byte[]).Length];
			Buffer.BlockCopy(element.value as byte[], 0, userIdByte, 0, (element.value as byte[]).Length);
			// ToUInt32 reads only the first four bytes. Extra bytes are ignored, and fewer than
			// four makes BitConverter throw ArgumentException.
			mUserId = BitConverter.ToUInt32(userIdByte,0);
		}

		protected void unpackInteraction(ParamArray inArray){
			log.Debug("ArrayUnpack - Interaction");
			ParamElement element = inArray.elements[2];
			byte[] interactionByte = new byte[(element.value as byte[]).Length];
			Buffer.BlockCopy(element.value as byte[], 0, interactionByte, 0, (element.value as byte[]).Length);
			// The same four-byte read as the user id, but signed. Any integer is cast, so a value
			// with no named member still becomes an Interaction holding that number.
			mInteractionType = (Interaction)BitConverter.ToInt32(interactionByte,0);
		}

		protected void unpackSessionId(ParamArray inArray){
			log.Debug("ArrayUnpack - SessionId");
			ParamElement element = inArray.elements[3];
			// Decoded as ASCII, so any byte above 127 becomes '?'.
			mSessionId = System.Text.ASCIIEncoding.ASCII.GetString(element.value as byte[]);
		}

		public virtual void logData(){
			log.Debug("PluginID: "+this.mPluginId);
			log.Debug("UserID: "+this.mUserId);
			log.Debug("Interaction: "+this.mInteractionType);
			log.Debug("SessionID: "+this.mSessionId);
			log.Debug("Timestamp: "+this.mInteractionTimeStamp);
		}
	}
}
