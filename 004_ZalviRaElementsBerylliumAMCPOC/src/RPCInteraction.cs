/*
 * Extends the interaction record with an RPC identifier carried as a fifth element. ArrayUnpack
 * checks for exactly five elements, runs the four inherited helpers on indices 0 to 3, then
 * decodes index 4 the same way the plugin id is decoded. logData prints the base fields first and
 * then appends the RPC identifier.
 */
using System;
using IdHelper;
using ZalviRa.Elements.Mercury.Core;
using System.Text;
using Common.Logging;

namespace ZalviRa.Elements.Beryllium.AMCPOC
{
	/// <summary>
	/// Summary description for RPCInteraction.
	/// </summary>
	public class RPCInteraction : PluginInteraction
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(RPCInteraction));
		private string mRpcGuid;

		/// <summary>
		/// The setter lets callers replace the value that unpacking produced.
		/// </summary>
		public string RpcGuid { get { return mRpcGuid; } set { mRpcGuid = value; }}

		public RPCInteraction():base()
		{
		}

        // @return 1 on success, -1 if invalid params count
        public override int ArrayUnpack(ParamArray inArray)
		{
			log.Debug("ArrayUnpack - Start");
            // Exactly five elements are required, so a four-element array that the base class
            // accepts returns -1 here.
            if (inArray.elements.Count != 5)
            {
				log.Error("ArrayUnpack Error! - attempting to unpack RPCInteraction of unknown size");
                return -1;
            }
		
			unpackPluginId(inArray);
			unpackUserId(inArray);
			unpackInteraction(inArray);
			unpackSessionId(inArray);
			unpackRpcGuid(inArray);

			log.Debug("ArrayUnpack - Finished");
			return 1;
		}

		private void unpackRpcGuid(ParamArray inArray){
			log.Debug("ArrayUnpack - RPCGuid");
			ParamElement element = inArray.elements[4];
			// A length prefix is added as in unpackPluginId: for example, an 8-byte value becomes
			// 12 bytes.
			byte[] IdStringByte = new byte[(element.value as byte[]).Length + 4];
			Buffer.BlockCopy(BitConverter.GetBytes((element.value as byte[]).Length), 0, IdStringByte, 0, 4);
			Buffer.BlockCopy(element.value as byte[], 0, IdStringByte, 4, (element.value as byte[]).Length);

			IdString rpcGuid = new IdString();
			rpcGuid.FromStream(IdStringByte);
			mRpcGuid = rpcGuid.ToHumanReadableString();
		}

		public override void logData(){
			base.logData();
			log.Debug("RPCGuid: "+mRpcGuid);
		}
	}
}
