/*
 * Unpacks a two-element ParamArray that describes a plugin. The first element's raw bytes get a
 * 4-byte length prefix and are passed to IdString.FromStream. The second element, if it is a
 * ParamArray, becomes a list of Permission objects built from key/value pairs. The constructor
 * leaves an empty id and no permissions until ArrayUnpack fills them.
 */
using System;
using System.Collections;
using System.Text;
using IdHelper;
using ZalviRa.Elements.Mercury.Core;
using Common.Logging;

namespace ZalviRa.Elements.Beryllium.AMCPOC
{
	// <summary>
	// Summary description for PluginInfo.
	// </summary>
	class PluginInfo
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(PluginInfo));
		
		public IdString Id{ get{ return m_id; } }

		public PluginInfo()
		{
			m_id = new IdString();
			m_iNumMetadata = 0;
			m_arrayPermissions = null;
		}

		public int ArrayUnpack(ParamArray pluginArray)
		{
			log.Debug("ArrayUnpack - Start");

			// Any count other than two returns -1 before any field is touched.
			if(pluginArray.elements.Count != 2)
			{
				log.Error("ArrayUnpack Error! - attempting to unpack PluginInfo of unknown size");
				return -1;
			}

			log.Debug("ArrayUnpack - IdString");
			ParamElement element = pluginArray.elements[0];
				// The id bytes are prefixed with their length, so a 10-byte id becomes 14 bytes,
				// the first four holding 10 in BitConverter's machine byte order.
				byte[] IdStringByte = new byte[(element.value as byte[]).Length + 4];
				Buffer.BlockCopy(BitConverter.GetBytes((element.value as byte[]).Length),0, IdStringByte, 0, 4);
				Buffer.BlockCopy(element.value as byte[], 0, IdStringByte, 4, (element.value as byte[]).Length);
				m_id.FromStream(IdStringByte);

			log.Debug("ArrayUnpack - Metadata");
			element = pluginArray.elements[1];

			ParamArray permissions = element.value as ParamArray;
			// If the second element is not a ParamArray, the count and permission list keep their
			// previous values.
			if (permissions != null)
			{
				m_iNumMetadata = permissions.elements.Count;
				m_arrayPermissions = new ArrayList(m_iNumMetadata);
				foreach (ParamElement e in permissions.elements)
				{
					ParamArray permission = e.value as ParamArray;
					// Each entry is itself a pair: ASCII key bytes at index 0, and the value
					// element at index 1, stored unchanged.
					string key = ASCIIEncoding.ASCII.GetString(permission.elements[0].value as byte[]);
					ParamElement value = permission.elements[1];
					m_arrayPermissions.Add(new Permission(key,value));
				}
			}

			log.Debug("ArrayUnpack - Finished");
			return 1;
		}

		private IdString m_id;
		private Int32 m_iNumMetadata;
		private ArrayList m_arrayPermissions;
	}
}// namespace ZalviRa.Elements.Beryllium.AMCPOC
