/*
 * Holds one user record that XmlSerializer maps to a "users" root element. New instances start
 * from fixed defaults, Copy transfers the fields from another instance, Equals compares them one
 * by one, and fromResponseXml builds an instance from a response node. Copy and the constructor
 * that takes another instance share the same field-by-field assignment.
 */
namespace renveLia.WebServices.Components
{
	using System;
	using System.Xml;
	using System.Xml.Serialization;

	[XmlRootAttribute(ElementName="users")]
	public class users
	{
		public users()
		{
			this.id = 0;
			this.name = string.Empty;
			this.email = string.Empty;
			// Convert.ToDateTime parses with the current culture, but "1/1/1753" reads as January
			// 1 whether the day or the month comes first.
			this.updated_at = Convert.ToDateTime("1/1/1753");
			this.created_at = Convert.ToDateTime("1/1/1753");
			this.password = string.Empty;
			this.salt = string.Empty;
			this.first_name = string.Empty;
			this.last_name = string.Empty;
			this.reseller = false;
			this.admin = false;
			this.company = string.Empty;
			this.commerce_account_id = 0;
			this.active = false;
		}

		// Copy constructor
		public users (users o)
		{
			// Copying happens through Copy, so a null argument throws NullReferenceException.
			this.Copy(o);
		}

		// Copy method
		public void Copy(users o)
		{
			this.id = o.id;
			this.name = o.name;
			this.email = o.email;
			this.updated_at = o.updated_at;
			this.created_at = o.created_at;
			this.password = o.password;
			this.salt = o.salt;
			this.first_name = o.first_name;
			this.last_name = o.last_name;
			this.reseller = o.reseller;
			this.admin = o.admin;
			this.company = o.company;
			this.commerce_account_id = o.commerce_account_id;
			this.active = o.active;
		}

		// Comparison method
		public bool Equals(users o)
		{
			// This overloads rather than overrides object.Equals, so collections and hashing do
			// not use it; it returns false at the first field that differs and throws on a null
			// argument.
			if (this.id != o.id)
				return false;

			if (this.name != o.name)
				return false;

			if (this.email != o.email)
				return false;

			// Dates are compared through their default ToString text, so two times that differ
			// only in milliseconds give the same string and count as equal.
			if (this.updated_at.ToString() != o.updated_at.ToString())
				return false;

			if (this.created_at.ToString() != o.created_at.ToString())
				return false;

			if (this.password != o.password)
				return false;

			if (this.salt != o.salt)
				return false;

			if (this.first_name != o.first_name)
				return false;

			if (this.last_name != o.last_name)
				return false;

			if (this.reseller != o.reseller)
				return false;

			if (this.admin != o.admin)
				return false;

			if (this.company != o.company)
				return false;

			if (this.commerce_account_id != o.commerce_account_id)
				return false;

			if (this.active != o.active)
				return false;

			return true;
		}

		static public object fromResponseXml(XmlNode dataNode)
		{
			// Every child element below must exist, because a missing one makes SelectSingleNode
			// return null and InnerText then throws; Convert.ToBoolean accepts "true" or "false"
			// in any case, but not "1".
			XmlNode node = dataNode.SelectSingleNode("users");
			users o = new users();

			o.active = Convert.ToBoolean(node.SelectSingleNode("active").InnerText);
			o.admin = Convert.ToBoolean(node.SelectSingleNode("admin").InnerText);
			o.commerce_account_id = Convert.ToInt32(node.SelectSingleNode("commerce_account_id").InnerText);
			o.company = node.SelectSingleNode("company").InnerText;
			o.created_at = Convert.ToDateTime(node.SelectSingleNode("created_at").InnerText);
			o.email = node.SelectSingleNode("email").InnerText;
			o.first_name = node.SelectSingleNode("first_name").InnerText;
			o.last_name = node.SelectSingleNode("last_name").InnerText;
			o.id = Convert.ToInt32(node.SelectSingleNode("id").InnerText);
			o.password = node.SelectSingleNode("password").InnerText;
			o.reseller = Convert.ToBoolean(node.SelectSingleNode("reseller").InnerText);
			o.salt = node.SelectSingleNode("salt").InnerText;
			o.updated_at = Convert.ToDateTime(node.SelectSingleNode("updated_at").InnerText);
			o.name = node.SelectSingleNode("name").InnerText;

			return o;

		}

		/// <summary>
		/// The id and commerce_account_id values are parsed with Convert.ToInt32, so XML values
		/// beyond the int range throw OverflowException even though the properties are long.
		/// </summary>
		public long id { get; set; }
		public string name { get; set; }
		public string email { get; set; }
		public DateTime updated_at { get; set; }
		public DateTime created_at { get; set; }
		public string password { get; set; }
		public string salt { get; set; }
		public string first_name { get; set; }
		public string last_name { get; set; }
		public bool reseller { get; set; }
		public bool admin { get; set; }
		public string company { get; set; }
		public long commerce_account_id { get; set; }
		public bool active { get; set; }
		public bool licensed { get; set; }

	}
}
