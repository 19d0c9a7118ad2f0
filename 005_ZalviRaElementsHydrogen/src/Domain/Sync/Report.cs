/*
 * Wraps any AReportable2 object in a Report that can be serialized and later rebuilt as its
 * concrete type. SetReportableObject records the object's runtime type name, its assembly name,
 * the entry application's name and a UTC file-time timestamp. Details then exposes the object's
 * XML, generated on first read. In the other direction, setting Details stores the XML and, if no
 * object is attached yet, GetReportableObject loads the named assembly, creates the type and feeds
 * it that XML. TypeString and AssemblyString must therefore already be set. PotentialContentReport
 * is one concrete reportable carrying content lists and image hashes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Services;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class Report : ASerializable
    {
        #region Members

        /// <summary>
        /// True means m_xmlString already holds the attached object's XML. False makes the next
        /// read of Details regenerate it.
        /// </summary>
        bool m_bDetails = false;
        string m_xmlString;
        AReportable2 m_reportableObject;

        public int Id
        {
            get;
            set;
        }

        public virtual Accounts User
        {
            get;
            set;
        }
        public virtual long Timestamp
        {
            get;
            set;
        }
        public virtual bool IsReported
        {
            get;
            set;
        }
        public string TypeString
        {
            get;
            set;
        }
        public string AssemblyString
        {
            get;
            set;
        }
        public string ApplicationVersion
        {
            get;
            set;
        }

        public String Details
        {
            // The first read after SetReportableObject calls ToXML once and caches the result.
            // Later reads return that cache even if the object has changed since. With no object
            // attached, the stored string is returned as it is.
            get
            {
                if (m_bDetails == false)
                {
                    m_bDetails = true;
                    if (m_reportableObject != null)
                    {
                        m_xmlString = m_reportableObject.ToXML();
                    }
                }
                return m_xmlString;
            }
            // If an object is already attached, the new string is not parsed into it. Because the
            // flag is reset, the next read replaces the string with that object's own ToXML
            // output.
            set
            {
                m_xmlString = value;
                m_bDetails = false;

                // if the object is null, deserialize it right now...
                if (m_reportableObject == null)
                    this.GetReportableObject();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// reportableObject must be non-null, since GetType is called before the try. The names
        /// come from reflection, not from the object's own TypeString and AssemblyString
        /// properties. m_bDetails is not reset here, so a Details value already read stays cached.
        /// </summary>
        public void SetReportableObject(AReportable2 reportableObject)
        {
            m_reportableObject = reportableObject;
            TypeString = m_reportableObject.GetType().ToString();

            try
            {
                AssemblyString = Assembly.GetAssembly(m_reportableObject.GetType()).ToString();

                // GetEntryAssembly can return null when there is no managed entry point; the catch
                // then clears the version and keeps the assembly name.
                ApplicationVersion = Assembly.GetEntryAssembly().GetName().ToString();
            }
            catch (NullReferenceException)
            {
                ApplicationVersion = "";
            }
            // ToFileTime turns the UTC value into a count of 100-nanosecond Windows file-time
            // ticks, which fits the long Timestamp.
            Timestamp = DateTime.UtcNow.ToFileTime();
        }

        /// <summary>
        /// Returns the current object unchanged when AssemblyString is null or empty. Otherwise
        /// every call builds a fresh instance through the parameterless constructor and replaces
        /// the held one. GetType(..., true) throws if the name is not found, and the check below
        /// rejects types that are abstract or do not derive from AReportable2.
        /// </summary>
        public AReportable2 GetReportableObject()
        {
            try
            {
                if (!String.IsNullOrEmpty(AssemblyString))
                {
                    Type reportableType = Assembly.Load(AssemblyString).GetType(TypeString, true);
                    if (!typeof(AReportable2).IsAssignableFrom(reportableType) || reportableType.IsAbstract)
                        throw new TypeLoadException(String.Format("'{0}' is not a reportable type.", TypeString));
                    m_reportableObject = (AReportable2)Activator.CreateInstance(reportableType);
                    // m_xmlString is passed as it stands, even when no Details value has been set.
                    m_reportableObject.FromXML(m_xmlString);
                }
            }
            catch (System.Exception)
            {
                // A bare throw rethrows the exception unchanged, keeping its original stack trace.
                throw;
            }
            return m_reportableObject;
        }

        /// <summary>
        /// Details is copied last, once the type and assembly names it is read back with are set.
        /// </summary>
        public void CopyFrom(Report from)
        {
            AssemblyString = from.AssemblyString;
            Id = from.Id;
            IsReported = from.IsReported;
            Timestamp = from.Timestamp;
            TypeString = from.TypeString;
            User = from.User;
            ApplicationVersion = from.ApplicationVersion;
            Details = from.Details;
        }

        #endregion

        public override String ToXML()
        {
            return this.Serialize<Report>(this);
        }

        public override void FromXML(String xml)
        {
            // A temporary Report is read first and its fields are copied in. The Details copy
            // rebuilds an attached object only when this report has none yet.
            CopyFrom(this.Deserialize<Report>(xml));
        }
    }

    /// <summary>
    /// Base for objects a Report can carry. Concrete subclasses need a public parameterless
    /// constructor, because GetReportableObject creates them with Activator.CreateInstance.
    /// </summary>
    public abstract class AReportable2 : ASerializable
    {
        public abstract string TypeString
        {
            get;
        }
        public abstract string AssemblyString
        {
            get;
        }

        public virtual int Id { get; set; }
        public override String ToXML()
        {
            return this.Serialize<AReportable2>(this);
        }

        /// <summary>
        /// Copies back only Id, User and Timestamp. Subclasses with more data override this, as
        /// PotentialContentReport does.
        /// </summary>
        public override void FromXML(string xml)
        {
            // Read as the concrete type, since XmlSerializer cannot create the abstract base.
            AReportable2 from = (AReportable2)new XmlSerializer(GetType()).Deserialize(new System.IO.StringReader(xml));
            Id = from.Id;
            User = from.User;
            Timestamp = from.Timestamp;
        }

        public Accounts User { get; set; }
        public long Timestamp { get; set; }

    }

    public class PotentialContentReport : AReportable2
    {
        /// <summary>
        /// XmlArray names the wrapper element and XmlArrayItem names each child, for example
        /// PotentialContents containing PotentialContent elements.
        /// </summary>
        [XmlArray("PotentialContents"), XmlArrayItem("PotentialContent")]
        public virtual List<PotentialContent> pContents { get; set; }
        [XmlArray("UnindexedImageHashes"), XmlArrayItem("pHash")]
        public virtual List<string> pHashes { get; set; }

        // version of the application reporting these contents
        // need this for AVError where we don't report the version string since it's already a part of the error!
        // new way is we set it when we create the report
        public virtual string ApplicationVersion { get; set; }

        public override string ToXML()
        {
            return this.Serialize<PotentialContentReport>(this);
        }

        /// <summary>
        /// The base fields Id, User and Timestamp are not copied by CopyFrom, so they keep whatever
        /// values this object already had.
        /// </summary>
        public override void FromXML(String xml)
        {
            CopyFrom(this.Deserialize<PotentialContentReport>(xml));
        }

        /// <summary>
        /// Copies pContents, pHashes and ApplicationVersion; User and Timestamp from the XML are
        /// dropped.
        /// </summary>
        public void CopyFrom(PotentialContentReport from)
        {
            pContents = from.pContents;
            pHashes = from.pHashes;
            ApplicationVersion = from.ApplicationVersion;
        }

        /// <summary>
        /// Returns a short type name, while Report.SetReportableObject records the full name
        /// obtained through reflection.
        /// </summary>
        public override string TypeString
        {
            get { return "PotentialContentReport"; }
        }

        public override string AssemblyString
        {
            get { return "ZalviRa.Elements.Hydrogen.Dao"; }
        }
    }
}
