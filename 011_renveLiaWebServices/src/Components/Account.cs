namespace renveLia.WebServices.Components
{
	using System.Collections;
	using System.Xml;

	/// <summary>
	/// Parsers for the replies of the accounts service (Accounts); each reads the reply's data node.
	/// </summary>
	public class Account
	{
		/// <summary>
		/// Reply to "get": the account's users record.
		/// </summary>
		static public object fromResponseXml(XmlNode dataNode)
		{
			return users.fromResponseXml(dataNode);
		}

		/// <summary>
		/// Reply to authenticate, getUserByAuthentication, createAccount and resetPassword: the
		/// account's fields, as FromGenericXml reads them.
		/// </summary>
		static public object fromVMAccountResponseXml(XmlNode dataNode)
		{
			return FromGenericXml(dataNode);
		}

		/// <summary>
		/// Reply to an activation (by code, by account or by ACM): the activation's fields.
		/// </summary>
		static public object OrderProductActivationResponseXml(XmlNode dataNode)
		{
			return FromGenericXml(dataNode);
		}

		/// <summary>
		/// Reply to getActivationInfo: the activation code's fields.
		/// </summary>
		static public object ActivationCodeInfoReponseXml(XmlNode dataNode)
		{
			return FromGenericXml(dataNode);
		}

		/// <summary>
		/// Reply to getActivations: a list holding the fields of each activation, one per child
		/// element of the data node.
		/// </summary>
		static public object ActivationCodesListResponseXml(XmlNode dataNode)
		{
			ArrayList list = new ArrayList();
			foreach (XmlNode node in dataNode.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element)
					list.Add(FromGenericXml(node));
			}
			return list;
		}

		/// <summary>
		/// The text of each child element, keyed by the element's name (a Hashtable).
		/// </summary>
		static public object FromGenericXml(XmlNode dataNode)
		{
			Hashtable fields = new Hashtable();
			foreach (XmlNode node in dataNode.ChildNodes)
			{
				if (node.NodeType == XmlNodeType.Element)
					fields[node.Name] = node.InnerText;
			}
			return fields;
		}
	}
}
