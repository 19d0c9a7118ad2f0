namespace renveLia.WebServices.Components
{
	using System.Collections;
	using System.Xml;

	/// <summary>
	/// The node licences of a user or commerce account, as hydrogen_isLicensed and
	/// commerce_isLicensed return them.
	/// </summary>
	public class node_licenses
	{
		/// <summary>
		/// A list holding the fields of each node_licenses element of the data node.
		/// </summary>
		static public object fromResponseXml(XmlNode dataNode)
		{
			ArrayList list = new ArrayList();
			foreach (XmlNode node in dataNode.SelectNodes("node_licenses"))
			{
				list.Add(Account.FromGenericXml(node));
			}
			return list;
		}
	}
}
