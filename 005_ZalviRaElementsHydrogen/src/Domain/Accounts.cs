/*
 * Holds one account record and gives it two kinds of comparison, plus password salting and a small
 * XML reader. Equals, GetHashCode and the == and != operators all key on Email, CommerceAccountId
 * and MothershipId, so two records with different Id values but the same three keys compare equal.
 * Compare_Shallow instead checks Id and the profile fields one by one. SetPassword draws a random
 * salt and stores the hash built by GenerateSaltedHash; the same static method can rebuild that
 * hash from the Base64-decoded Salt to check a candidate password. CopyFrom copies every field
 * except Id, and UpdateDateTimes fills a LastLogin that is unset or at its minimum.
 */
using System;
using System.Text;

using System.Xml.Serialization;
using NHibernate.Search.Attributes;
using ZalviRa.Elements.Lithium.Attributes;

using System.Xml;

using System.Security.Cryptography;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class Accounts
    {
        #region Constructors

        public Accounts() { }

        #endregion

        #region Members
        
	    /// <summary>
	    /// Id is not part of Equals or GetHashCode. Only Compare_Shallow reads it, and CopyFrom
	    /// never overwrites it.
	    /// </summary>
	    public virtual int Id { get; set; }
	    public virtual string Email { get; set; }
        public virtual string Name { get; set; }
	    /// <summary>
	    /// Password holds the Base64 SHA-256 digest of the password's UTF-8 bytes followed by the
	    /// salt bytes. SetPassword always sets it together with Salt.
	    /// </summary>
	    public virtual string Password { get; set; }
        /// <summary>
        /// Salt is the Base64 text of the 32 random bytes used in Password. It has to be decoded
        /// back to bytes before GenerateSaltedHash can reproduce the hash.
        /// </summary>
        public virtual string Salt { get; set; }
        public virtual int ProfileId { get; set; }
        public virtual string FirstName { get; set; }
        public virtual string LastName { get; set; }
        public virtual bool IsReseller { get; set; }
        public virtual bool IsAdmin { get; set; }
        public virtual string Company { get; set; }
        public virtual string Token { get; set; }
        public virtual Int32 CommerceAccountId { get; set; }

        // mothership
        public virtual Int32 MothershipId { get; set; }
        /// <summary>
        /// Nullable, so an account that has never logged in can hold no value. UpdateDateTimes
        /// replaces both null and DateTime.MinValue.
        /// </summary>
        public virtual Nullable<DateTime> LastLogin { get; set; }

        #endregion

        #region Operators

        /// <summary>
        /// Prints every field except IsReseller and IsAdmin, one per line. LastLogin.ToString() on
        /// an empty Nullable returns an empty string rather than throwing.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Id: {0}\nEmail: {1}\nName: {2}\nPassword: {3}\nSalt: {4}\nProfileId: {5}\nFirstName: {6}\nLastName: {7}\nCompany: {8}\nToken: {9}\nCommerceAccountId: {10}\nMothershipId: {11}\nLastLogin: {12}",
                               Id, Email, Name, Password, Salt, ProfileId, FirstName, LastName, Company, Token, CommerceAccountId, MothershipId, LastLogin.ToString());
        }

        /// <summary>
        /// Uses only Email (ordinal string ==), CommerceAccountId and MothershipId. For example,
        /// accounts with Id 1 and Id 2 that share those three values compare equal.
        /// </summary>
        public Boolean Equals(Accounts other)
        {
            if (other == null)
                return false;
            if (this.Email == other.Email && this.CommerceAccountId == other.CommerceAccountId && this.MothershipId == other.MothershipId)
                return true;

            return false;
        }

        /// <summary>
        /// A null argument or a non-Accounts object gives false before the typed overload runs.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (obj == null)
                return false;

            Accounts a = obj as Accounts;
            if (null == a)
                return false;

            return Equals(a);
        }

        /// <summary>
        /// XORs the hashes of the same three fields that Equals compares, so equal accounts hash
        /// alike. Email must be non-null, or this throws NullReferenceException.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Email.GetHashCode() ^ this.CommerceAccountId.GetHashCode() ^ this.MothershipId.GetHashCode();
        }

        /// <summary>
        /// The casts to object make the null test skip this operator and avoid recursion.
        /// Object.Equals then returns true only when both sides are null.
        /// </summary>
        public static bool operator ==(Accounts obj1, Accounts obj2)
        {
            if (((object)obj1 == null) || ((object)obj2 == null))
                return Object.Equals(obj1, obj2);

            return obj1.Equals(obj2);
        }

        public static bool operator !=(Accounts obj1, Accounts obj2)
        {
            if (((object)obj1 == null) || ((object)obj2 == null))
                return !Object.Equals(obj1, obj2);

            return !(obj1.Equals(obj2));
        }
        #endregion

        /// <summary>
        /// a must be non-null. Every field but Id is copied, so the target keeps its own key.
        /// Password and Salt are copied as stored text and are not re-hashed.
        /// </summary>
        public void CopyFrom(Accounts a)
        {
            Email = a.Email;
            Name = a.Name;
            Password = a.Password;
            Salt = a.Salt;
            ProfileId = a.ProfileId;
            FirstName = a.FirstName;
            LastName = a.LastName;
            IsReseller = a.IsReseller;
            IsAdmin = a.IsAdmin;
            Company = a.Company;
            Token = a.Token;
            CommerceAccountId = a.CommerceAccountId;
            LastLogin = a.LastLogin;
            MothershipId = a.MothershipId;
        }

        /// <summary>
        /// Compares Id and ten profile fields with ==, with strings compared ordinally. Token,
        /// CommerceAccountId, MothershipId and LastLogin are not compared. Either argument being
        /// null throws NullReferenceException.
        /// </summary>
        public static bool Compare_Shallow(Accounts a, Accounts b)
        {
            if (a.Id != b.Id)
                return false;
            if (a.Email != b.Email)
                return false;
            if (a.Name != b.Name)
                return false;
            if (a.Password != b.Password)
                return false;
            if (a.Salt != b.Salt)
                return false;
            if (a.ProfileId != b.ProfileId)
                return false;
            if (a.FirstName != b.FirstName)
                return false;
            if (a.LastName != b.LastName)
                return false;
            if (a.IsAdmin != b.IsAdmin)
                return false;
            if (a.IsReseller != b.IsReseller)
                return false;
            if (a.Company != b.Company)
                return false;

            return true;
        }

        /// <summary>
        /// Same checks as the static overload, with this as the second operand. a must be non-null.
        /// </summary>
        public bool Compare_Shallow(Accounts a)
        {
            if (a.Id != this.Id)
                return false;
            if (a.Email != this.Email)
                return false;
            if (a.Name != this.Name)
                return false;
            if (a.Password != this.Password)
                return false;
            if (a.Salt != this.Salt)
                return false;
            if (a.ProfileId != this.ProfileId)
                return false;
            if (a.FirstName != this.FirstName)
                return false;
            if (a.LastName != this.LastName)
                return false;
            if (a.IsAdmin != this.IsAdmin)
                return false;
            if (a.IsReseller != this.IsReseller)
                return false;
            if (a.Company != this.Company)
                return false;

            return true;
        }

        public void SetPassword(string password)
        {
            // if we have a non-zero length string, set the password, otherwise leave it alone
            if (!String.IsNullOrEmpty(password))
            {
                // Each call draws a fresh salt, so setting the same password twice stores
                // different Password and Salt values.
                RNGCryptoServiceProvider rngCsp = new RNGCryptoServiceProvider();
                // A 32-byte salt encodes to 44 Base64 characters. The 32-byte SHA-256 digest
                // stored in Password is also 44 characters.
                byte[] salt = new byte[32];
                rngCsp.GetBytes(salt);
                Password = GenerateSaltedHash(password, salt);
                Salt = Convert.ToBase64String(salt);
            }
        }

        /// <summary>
        /// The hash input is the password's UTF-8 bytes followed by the salt. For example, "abc"
        /// gives 3 bytes, plus 32 salt bytes, for a 35-byte buffer, hashed to 32 bytes and returned
        /// as 44 Base64 characters. Putting the salt first would give a different hash, so the
        /// order must stay fixed.
        /// </summary>
        public static String GenerateSaltedHash(String password, byte[] salt)
        {
            HashAlgorithm hashAlg = new SHA256Managed();

            byte[] buf = System.Text.Encoding.UTF8.GetBytes(password);

            byte[] saltedPass = new byte[buf.Length + salt.Length];
            for (int i = 0; i < buf.Length; i++)
            {
                saltedPass[i] = buf[i];
            }
            for (int i = 0; i < salt.Length; i++)
            {
                saltedPass[buf.Length + i] = salt[i];
            }

            byte[] hash = hashAlg.ComputeHash(saltedPass);
            string saltedHash = Convert.ToBase64String(hash);

            return saltedHash;
        }

        /// <summary>
        /// Reads the "account" child of dataNode. It parses its "id" attribute as Int32 and takes
        /// the inner text of its name, email and token children; every other field keeps its
        /// default. A missing element or attribute throws NullReferenceException, and a non-numeric
        /// id throws FormatException. The return type is Object, so callers cast.
        /// </summary>
        public static Object fromResponseXml(XmlNode dataNode)
        {
            Accounts a = new Accounts();

            XmlNode accountNode = dataNode.SelectSingleNode("account");
            a.Id = Convert.ToInt32(accountNode.Attributes["id"].Value);
            a.Name = accountNode.SelectSingleNode("name").InnerText;
            a.Email = accountNode.SelectSingleNode("email").InnerText;
            a.Token = accountNode.SelectSingleNode("token").InnerText;

            return a;
        }

        /// <summary>
        /// After this call LastLogin is never null or MinValue. Both of those cases get the same
        /// fixed date from the code, and any other value is left as it is.
        /// </summary>
        public void UpdateDateTimes()
        {
            if (this.LastLogin.HasValue)
            {
                if (this.LastLogin == DateTime.MinValue)
                    this.LastLogin = new DateTime(2001, 1, 1);
            }
            else
            {
                this.LastLogin = new DateTime(2001, 1, 1);
            }
        }
    }
}
