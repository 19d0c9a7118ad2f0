/*
 * Domain types for licences, content identities and client connection records, mostly plain
 * persisted property bags. Licenses carries commerce activation data and writes its three DateTime
 * fields to XML through string proxy properties in round-trip form. ToLicenseLocal turns it into a
 * LicenseLocal, and Licenses2 builds a copy whose localEncryptionString is regenerated for one MAC
 * address. License links an owner, an administrator, users and ACMs. ContentIdentity,
 * IdentityType, IdentitySource and IdentityHashMethod define nested value equality: a
 * ContentIdentity compares its IdentityType with that type's own ==, which in turn compares the
 * source and hash method by their Id and text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;
using NHibernate.Search.Attributes;

using ZalviRa.Elements.Hydrogen.Helpers.LocalLicense;
using ZalviRa.Elements.Lithium;

namespace ZalviRa.Elements.Hydrogen.Domain
{
    public class Licenses
    {
        #region Constructors

        public Licenses() { }

        #endregion

        #region Members

        public virtual int Id { get; set; }
        public virtual int Commerce_activation_id { get; set; }
        public virtual int Commerce_order_id { get; set; }
        public virtual int Commerce_product_id { get; set; }
        public virtual string Commerce_activation_code { get; set; }
        public virtual int Commerce_activation_code_list_id { get; set; }
        public virtual int Commerce_account_activator { get; set; }
        public virtual int Commerce_account_purchasing_agent { get; set; }
        public virtual int User_id { get; set; }
        public virtual string Owner_email { get; set; }
        public virtual bool Active { get; set; }
        /// <summary>
        /// XmlSerializer skips Start_date itself. Proxy_Start_date carries it under the element
        /// name Start_date.
        /// </summary>
        [XmlIgnore]
        public virtual DateTime Start_date { get; set; }
        [XmlIgnore]
        public virtual DateTime Stop_date { get; set; }
        public virtual string localEncryptionString { get; set; }
        public virtual bool Floating { get; set; }
        [XmlIgnore]
        public virtual DateTime ExpirationDate { get; set; }

        /// <summary>
        /// The getter converts to UTC and formats with "O": ISO 8601 with seven fractional digits
        /// and a trailing Z. The setter parses with RoundtripKind, so that Z text comes back as a
        /// Utc DateTime with the same ticks. A value of Kind Unspecified is treated as local time
        /// by ToUniversalTime and is shifted by the machine's UTC offset when written.
        /// </summary>
        [XmlElement(ElementName = "Start_date")]
        public String Proxy_Start_date
        {
            get
            {
                return Start_date.ToUniversalTime().ToString("O");
            }
            set
            {
                Start_date = DateTime.Parse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind);
            }
        }

        /// <summary>
        /// Same round-trip scheme as Proxy_Start_date, applied to Stop_date.
        /// </summary>
        [XmlElement(ElementName = "Stop_date")]
        public String Proxy_Stop_date
        {
            get
            {
                return Stop_date.ToUniversalTime().ToString("O");
            }
            set
            {
                Stop_date = DateTime.Parse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind);
            }
        }

        /// <summary>
        /// Same scheme for ExpirationDate. Text that DateTime.Parse cannot read throws
        /// FormatException from the setter.
        /// </summary>
        [XmlElement(ElementName = "ExpirationDate")]
        public String Proxy_ExpirationDate
        {
            get
            {
                return ExpirationDate.ToUniversalTime().ToString("O");
            }
            set
            {
                ExpirationDate = DateTime.Parse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Compares Id, Active, the seven commerce fields, both dates and User_id. Owner_email,
        /// localEncryptionString, Floating and ExpirationDate are not compared. DateTime !=
        /// compares ticks only, so the same instant held once as UTC and once as local time
        /// compares unequal.
        /// </summary>
        public static Boolean Compare_Shallow(Licenses a, Licenses b)
        {
            if (a.Id != b.Id)
                return false;

            if (a.Active != b.Active)
                return false;
            if (a.Commerce_account_activator != b.Commerce_account_activator)
                return false;
            if (a.Commerce_account_purchasing_agent != b.Commerce_account_purchasing_agent)
                return false;
            if (a.Commerce_activation_code != b.Commerce_activation_code)
                return false;
            if (a.Commerce_activation_code_list_id != b.Commerce_activation_code_list_id)
                return false;
            if (a.Commerce_activation_id != b.Commerce_activation_id)
                return false;
            if (a.Commerce_order_id != b.Commerce_order_id)
                return false;
            if (a.Commerce_product_id != b.Commerce_product_id)
                return false;
            if (a.Id != b.Id)
                return false;
            if (a.Start_date != b.Start_date)
                return false;
            if (a.Stop_date != b.Stop_date)
                return false;
            if (a.User_id != b.User_id)
                return false;

            return true;
        }

        /// <summary>
        /// Carries only three values: localEncryptionString becomes license, Stop_date becomes
        /// timestamp and User_id becomes user_id.
        /// </summary>
        public LicenseLocal ToLicenseLocal()
        {
            LicenseLocal license = new LicenseLocal()
            {
                license = this.localEncryptionString,
                timestamp = this.Stop_date,
                user_id = this.User_id
            };

            return license;
        }

        #endregion
    }

    public class Licenses2 : Licenses
    {
        #region Constructors

        public Licenses2() { }
        /// <summary>
        /// Copies the commerce, owner, date and Active fields from l. Id and Floating are not
        /// copied and keep their defaults. l must be non-null.
        /// </summary>
        public Licenses2(Licenses l, String macAddress)
        {
            Active = l.Active;
            Commerce_account_activator = l.Commerce_account_activator;
            Commerce_account_purchasing_agent = l.Commerce_account_purchasing_agent;
            Commerce_activation_code = l.Commerce_activation_code;
            Commerce_activation_code_list_id = l.Commerce_activation_code_list_id;
            Commerce_activation_id = l.Commerce_activation_id;
            Commerce_order_id = l.Commerce_order_id;
            Commerce_product_id = l.Commerce_product_id;
            ExpirationDate = l.ExpirationDate;
            localEncryptionString = l.localEncryptionString;
            Owner_email = l.Owner_email;
            Start_date = l.Start_date;
            Stop_date = l.Stop_date;
            User_id = l.User_id;

            string name = "";
            // Runs after the copy, so the helper sees the populated fields. Whatever it writes to
            // name then replaces the localEncryptionString copied from l.
            Helpers.LocalLicense.Helpers.CreateLicenseString(this, macAddress, ref name);
            this.localEncryptionString = name;
        }

        #endregion

        #region Members

        /// <summary>
        /// All four members that Licenses2 adds are XmlIgnore, so a Licenses2 sent through
        /// XmlSerializer loses them.
        /// </summary>
        [XmlIgnore]
        public virtual LicenseType Type { get; set; }
        [XmlIgnore]
        public virtual List<String> PerpetualLicenseCodes { get; set; }
        [XmlIgnore]
        public virtual List<String> SecondaryLicenses { get; set; }
        [XmlIgnore]
        public virtual String Message { get; set; }

        #endregion
    }

    public class License
    {
        #region Members

        public virtual int Id { get; set; }
        public virtual DateTime StartDate { get; set; }
        public virtual DateTime StopDate { get; set; }
        public virtual int SeatCount { get; set; }
        public virtual int MaxRegistrationCount { get; set; }
        public virtual Accounts Owner { get; set; }

        /// <summary>
        /// No constructor creates these collections, so Users and Acms stay null until something
        /// assigns them.
        /// </summary>
        private IList<LicensedUser> m_setOfUsers;
        private ICollection<LicensedAcm> m_setOfAcms;

        public virtual Accounts Administrator { get; set; }
        public virtual OrdersList Order { get; set; }
        public virtual String ActivationCode { get; set; }
        public virtual bool IsActive { get; set; }
        public virtual int TypeId { get; set; }
        public virtual String PerpectualLicenseString { get; set; }

        /// <summary>
        /// Acms is excluded from XML serialization; Users has no such attribute.
        /// </summary>
        [XmlIgnore]
        public virtual ICollection<LicensedAcm> Acms
        {
            get
            {
                return m_setOfAcms;
            }
            set
            {
                m_setOfAcms = value;
            }
        }

        public virtual IList<LicensedUser> Users
        {
            get
            {
                return m_setOfUsers;
            }
            set
            {
                m_setOfUsers = value;
            }
        }

        #endregion
    }

    public class LicensedUser
    {
        #region Constructors

        public LicensedUser() { }

        #endregion

        #region Members

        public virtual int Id { get; set; }
        /// <summary>
        /// This is the person that's using the license - the person that is suppose to won't correspond with
        /// owner or administrator, but it may.  But on a per-user basis, but on a per-license basis, ONE user
        /// should be assigned to a license.  This prevents more than one user from using the same serial number/activation code
        /// for the same Elements 'product'.
        /// </summary>
        public virtual Accounts User { get; set; }
        public virtual int LicenseId { get; set; }
        public virtual DateTime DateAdded { get; set; }

        public virtual bool IsActive { get; set; }

        #endregion

        /// <summary>
        /// User must be non-null, because both User.Id and User.Email are read. DateAdded is
        /// formatted with the current culture.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Id: {0}; User id: {1}, User email: {2}; License id: {3}; Date added: {4}; Active: {5}",
                                Id, User.Id, User.Email, LicenseId, DateAdded.ToString(), IsActive.ToString());
        }
    }

    public class LicensedAcm
    {
        #region Constructors

        public LicensedAcm() { }

        #endregion

        #region Members

        public virtual int Id { get; set; }
        public virtual String Guid { get; set; }

        #endregion
    }

    /// <summary>
    /// One licence checkout event keyed by plain licence and user ids, with machine and network
    /// details. Nothing in this type checks that those ids exist.
    /// </summary>
    public class LicenseActivity
    {
        #region Constructors

        public LicenseActivity() { }

        #endregion 

        #region Members

        public virtual int Id { get; set; }
        public virtual int LicenseId { get; set; }
        public virtual int UserId { get; set; }
        public virtual DateTime CheckoutTime { get; set; }
        public virtual String MachineName { get; set; }
        public virtual String MacAddress { get; set; }
        public virtual String IpAddress { get; set; }
        public virtual String IpAddress_local { get; set; }
        public virtual bool IsVoid { get; set; }

        #endregion
    }

    public class ClientApplications
    {
        #region Constructors

        public ClientApplications(){}

        #endregion

        #region Members

        public virtual int Id { get; set; }
        public virtual String Provider { get; set; }
        public virtual String Application { get; set; }
        public virtual String Version { get; set; }
        public virtual String Guid { get; set; }
        /// <summary>
        /// Architecture is an object reference to a ClientApplicationArchitecture row, not a bare
        /// id.
        /// </summary>
        public virtual ClientApplicationArchitecture Architecture { get; set; }
        public virtual String UninstallGuid_prefix { get; set; }
        public virtual String UninstallGuid_suffix { get; set; }

        #endregion
    }

    public class ClientApplicationArchitecture
    {
        #region Constructors

        public ClientApplicationArchitecture(){}

        #endregion

        #region Members

        public virtual int Id { get; set; }
        public virtual String Value { get; set; }

        #endregion
    }

    public class ProjectsToContents
    {
        #region Constructors

        public ProjectsToContents() { }

        #endregion

        #region Members

        public virtual int Id { get; set; }
        public virtual Projects Project { get; set; }
        public virtual Contents Content { get; set; }

        #endregion
    }

    public class ContentIdentity : IEquatable<ContentIdentity>
    {
        #region Constructors

        public ContentIdentity() { }

        #endregion

        #region Members

        /// <summary>
        /// id (int) PRIMARY KEY
        /// </summary>
        public virtual int Id { get; set; }
        /// <summary>
        /// identityTypeId (int) REFERENCES identityType(id)
        /// </summary>
        public virtual IdentityType IdentityType { get; set; }
        /// <summary>
        /// contentId (int) REFERENCES content(id)
        /// </summary>
        public virtual Contents Content { get; set; }
        /// <summary>
        /// value (varchar(128) NON NULL)
        /// </summary>
        public virtual String Value { get; set; }

        #endregion

        #region IEquatable implementation

        /// <summary>
        /// Equal when IdentityType and Value match; Id and Content are ignored. Identities of two
        /// different contents with the same type and value therefore compare equal. The
        /// IdentityType test uses that class's overloaded ==, so it compares by value rather than
        /// by reference.
        /// </summary>
        public Boolean Equals(ContentIdentity other)
        {
            if (other == null)
                return false;
            if ((this.IdentityType == other.IdentityType)
                && (this.Value == other.Value))
                return true;
            return false;
        }

        #endregion

        #region Operators

        public override Boolean Equals(Object obj)
        {
            if (obj == null)
                return false;

            ContentIdentity a = obj as ContentIdentity;
            if (null == a)
                return false;

            return Equals(a);
        }

        /// <summary>
        /// IdentityType and Value must both be non-null. The hash uses the same two fields as
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return this.IdentityType.GetHashCode() ^ this.Value.GetHashCode();
        }

        /// <summary>
        /// The object casts keep the null test from calling this operator again. Two nulls are
        /// equal, and one null is unequal.
        /// </summary>
        public static bool operator ==(ContentIdentity obj1, ContentIdentity obj2)
        {
            if (((object)obj1 == null) || ((object)obj2 == null))
                return Object.Equals(obj1, obj2);

            return obj1.Equals(obj2);
        }

        public static bool operator !=(ContentIdentity obj1, ContentIdentity obj2)
        {
            if (((object)obj1 == null) || ((object)obj2 == null))
                return !Object.Equals(obj1, obj2);

            return !(obj1.Equals(obj2));
        }
        #endregion
    }

    /// <summary>
    /// 1.) identityHashMethod
    /// identityHashMethod (int NON NULL)
    /// id (int PRIMARY KEY)
    /// value (varchar(64) NON NULL)
    /// 
    /// 2.) identitySource(
    /// identitySource (int) 
    /// id (int)
    /// source (varchar(64) NON NULL)
    /// </summary>
    public class IdentityType : IEquatable<IdentityType>
    {
        #region Constructors

        public IdentityType() { }

        #endregion

        #region Members
        
        public virtual int Id { get; set; }
        public virtual IdentitySource IdentitySource { get; set; }
        public virtual IdentityHashMethod IdentityHashMethod { get; set; }

        #endregion

        #region IEquatable implementation

        /// <summary>
        /// Equal when the hash method and the source match by their own ==, which compares Id and
        /// text. IdentityType.Id is ignored, so rows with different ids but the same pair are
        /// equal.
        /// </summary>
        public Boolean Equals(IdentityType other)
        {
            if (other == null)
                return false;
            if ((this.IdentityHashMethod == other.IdentityHashMethod)
                && (this.IdentitySource == other.IdentitySource))
                return true;
            return false;
        }

        #endregion

        #region Operators

        public override Boolean Equals(Object obj)
        {
            if (obj == null)
                return false;

            IdentityType a = obj as IdentityType;
            if (a == null)
                return false;

            return Equals(a);
        }

        /// <summary>
        /// Both references must be non-null. Their hashes come from the same fields their Equals
        /// compares.
        /// </summary>
        public override int GetHashCode()
        {
            return this.IdentityHashMethod.GetHashCode() ^ this.IdentitySource.GetHashCode();
        }

        public static bool operator ==(IdentityType obj1, IdentityType obj2)
        {
            if (((object)obj1 == null) || ((object)obj2 == null))
                return Object.Equals(obj1, obj2);

            return obj1.Equals(obj2);
        }

        public static bool operator !=(IdentityType obj1, IdentityType obj2)
        {
            if (((object)obj1 == null) || ((object)obj2 == null))
                return !Object.Equals(obj1, obj2);

            return !(obj1.Equals(obj2));
        }
        #endregion
    }
    public class IdentitySource : IEquatable<IdentitySource>
    {
        /// <summary>
        /// The numeric values are set explicitly, so stored integers map to fixed members.
        /// IdentitySource.Id is typed as this enum.
        /// </summary>
        public enum SourceType
        {
            File = 1,
            SourceFile = 2,
            SourceCroppedFile = 3
        }

        #region Constructors

        public IdentitySource() { }

        #endregion

        #region Members

        public virtual SourceType Id { get; set; }
        public virtual String Source { get; set; }

        #endregion

        #region IEquatable implementation

        /// <summary>
        /// Both the enum Id and the Source text must match; Source is compared ordinally.
        /// </summary>
        public Boolean Equals(IdentitySource other)
        {
            if (other == null)
                return false;
            if (Id == other.Id
                && Source == other.Source)
                return true;
            return false;
        }
        public override Boolean Equals(Object obj)
        {
            if (obj == null)
                return false;

            IdentitySource a = obj as IdentitySource;
            if (a == null)
                return false;

            return Equals(a);
        }

        public override int GetHashCode()
        {
            // Source must be non-null, or this throws NullReferenceException.
            return this.Id.GetHashCode() ^ this.Source.GetHashCode();
        }

        public static bool operator ==(IdentitySource obj1, IdentitySource obj2)
        {
            if (((object)obj1 == null) || ((object)obj2 == null))
                return Object.Equals(obj1, obj2);

            return obj1.Equals(obj2);
        }

        public static bool operator !=(IdentitySource obj1, IdentitySource obj2)
        {
            if (((object)obj1 == null) || ((object)obj2 == null))
                return !Object.Equals(obj1, obj2);

            return !(obj1.Equals(obj2));
        }
        #endregion
    }

    /// <summary>
    /// Hash algorithm used for an identity: SHA256 (1) or MD5 (2).
    /// </summary>
    public class IdentityHashMethod : IEquatable<IdentityHashMethod>
    {
        public enum HashMethodType
        {
            SHA256 = 1,
            MD5 = 2
        }

        #region Constructors

        public IdentityHashMethod() { }

        #endregion

        #region Members

        /// <summary>
        /// Id is typed as HashMethodType, so it holds one of the two enum values declared above.
        /// </summary>
        public virtual HashMethodType Id { get; set; }
        public virtual String HashMethod { get; set; }

        #endregion

        #region IEquatable implementation

        /// <summary>
        /// Matches on both Id and HashMethod text. The same Id with different text compares
        /// unequal.
        /// </summary>
        public Boolean Equals(IdentityHashMethod other)
        {
            if (other == null)
                return false;
            if (Id == other.Id
                && HashMethod == other.HashMethod)
                return true;
            return false;
        }
        public override Boolean Equals(Object obj)
        {
            if (obj == null)
                return false;

            IdentityHashMethod a = obj as IdentityHashMethod;
            if (a == null)
                return false;

            return Equals(a);
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode() ^ this.HashMethod.GetHashCode();
        }

        public static bool operator ==(IdentityHashMethod obj1, IdentityHashMethod obj2)
        {
            if (((object)obj1 == null) || ((object)obj2 == null))
                return Object.Equals(obj1, obj2);

            return obj1.Equals(obj2);
        }

        public static bool operator !=(IdentityHashMethod obj1, IdentityHashMethod obj2)
        {
            if (((object)obj1 == null) || ((object)obj2 == null))
                return !Object.Equals(obj1, obj2);

            return !(obj1.Equals(obj2));
        }
        #endregion
    }

    /// <summary>
    /// Unlike the other types here, these properties are not virtual. user_id and User are separate
    /// properties, and nothing in this class keeps them in step.
    /// </summary>
    public class WebServiceConnection
    {
        public int id { get; set; }
        public DateTime timestamp { get; set; }
        public int type { get; set; }
        public string mac_address { get; set; }
        public string machine_name { get; set; }
        public string local_ipaddress { get; set; }
        public string ipaddress { get; set; }
        public string os_description { get; set; }
        public int user_id { get; set; }
        public Accounts User { get; set; }
        public string field1 { get; set; }
        public string field2 { get; set; }
        public string field3 { get; set; }
        public bool Suspicious { get; set; }

        public string ApplicationVersion { get; set; }
    }
}
