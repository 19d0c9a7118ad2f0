using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZalviRa.Elements.Mercury.Core
{
	/// <summary>
	/// Bundles the information for an rpc file.
	/// </summary>
	public class RPC
	{
		private RPCAccessor m_rpcAccessor = null;
		private IdString m_IdString = null;

		/// <summary>
		/// Fallback for a missing entry; string getters then hold "\0" rather than null or empty,
		/// and the result is cached.
		/// </summary>
		byte[] NULL = new byte[1] { (byte)0 };
		byte[] temp = new byte[1];
		/// <summary>
		/// Four zero bytes so that BitConverter.ToInt32 and ToBoolean can read a missing entry as 0
		/// or false.
		/// </summary>
		byte[] NULL_INT = new byte[4] { (byte)0, (byte)0, (byte)0, (byte)0 };

		private string m_author = null;
		private string m_categoryName = null;
		private string m_contactInfo = null;
		private string m_contentName = null;
		private int?   m_contentType = null;
		private string m_creationDate = null;
		private string m_description  = null;
		private string m_id = null;
		private double m_height = (double)0;
		private bool?  m_isZalviRaContent = null;
		private bool?  m_isMotionContent = null;
		private string m_preview_base64 = null;
		private string m_rpcId = null;
		private string m_rpcId64 = null;
		private string m_efdSha1 = null;
		private string m_sha1 = null;

		internal string m_FullFilePath = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="infileName">Path to the file.</param>
		public RPC( string infileName )
		{
			m_FullFilePath = infileName;
			// A missing file leaves m_rpcAccessor and m_IdString null, so the lazy getters throw
			// until values are set directly.
			if (File.Exists(m_FullFilePath))
			{
				m_rpcAccessor = new RPCAccessor( m_FullFilePath );
				m_IdString    = new IdString();

				FileInfo fileInfo = new FileInfo( m_FullFilePath );

				this.fileSize  = fileInfo.Length;
				this.fileName  = fileInfo.Name;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="inStream">Stream pointing to an RPC on disk.</param>
		/// <param name="filename">Arbitrary file name.</param>
		/// <param name="filesize">File size in bytes.</param>
		public RPC(Stream inStream, string filename, int filesize)
		{
            m_rpcAccessor = new RPCAccessor(inStream);

			m_IdString    = new IdString();

			this.fileSize = filesize;
			this.fileName = filename;
		}

		/// <summary>
		/// Creates an empty RPC.
		/// </summary>
		public RPC() { }


		/// <summary>
		/// An optional string used to identify the author of the content.
		/// </summary>
        public string author
        {
            get
            {
                if (m_author == null)
                {
	                // Only null means not yet loaded, so the value is read once and later reads
	                // return the cached string.
	                m_author = System.Text.Encoding.ASCII.GetString((temp = m_rpcAccessor.getData("metadata/author")) == null ? NULL : temp);
                }
                return m_author;
            }
            set
            {
	            m_author = value;
            }
        }

		/// <summary>
		/// An optional string used to specify the top level of a “category” Wizard list.
		/// </summary>
		public string categoryName
		{
			get
			{
				if (m_categoryName == null)
				{
					m_categoryName = System.Text.Encoding.ASCII.GetString((temp = m_rpcAccessor.getData("metadata/categoryname")) == null ? NULL : temp);
				}
			    return m_categoryName;
			}
			set
            {
	            m_categoryName = value;
            }
        }

        /// <summary>
        /// An optional string used to support a “Contact Us” link. This could either be the actual URL, or an email address with a “mailto:” prefix.
        /// </summary>
        public string contactInfo
		{
			get
			{
				if (m_contactInfo == null)
				{
					m_contactInfo = System.Text.Encoding.ASCII.GetString((temp = m_rpcAccessor.getData("metadata/contactinfo")) == null ? NULL : temp);
				}
			    return m_contactInfo;
			}
			set
            {
	            m_contactInfo = value;
            }
        }

        /// <summary>
        /// An optional string used in conjunction with “Category Name”, to specify the second level of a “category” Wizard list.
        /// </summary>
        public string contentName
		{
			get
			{
				if (m_contentName == null)
				{
					m_contentName = System.Text.Encoding.ASCII.GetString((temp = m_rpcAccessor.getData("metadata/contentname")) == null ? NULL : temp);
				}
			    return m_contentName;
			}
			set
            {
	            m_contentName = value;
            }
        }

        /// <summary>
        /// An optional integer field indicating the Content Type. A value of “22” represents a Door, and “23” represents a Window.
        /// </summary>
        public int? contentType
		{
			get
			{
				if (!m_contentType.HasValue)
				{
					// A missing entry yields 0, which is cached and so is not read again.
					m_contentType = BitConverter.ToInt32((temp = m_rpcAccessor.getData("metadata/content type")) == null ? NULL_INT : temp, 0);
				}
			    return m_contentType;
			}
			set
            {
	            m_contentType = value;
            }
        }

        /// <summary>
        /// An optional string indicating how the content was created. This string includes the version of Elements and Extensions used when converting the content to RPC.
        /// </summary>
        public string creationDate
		{
			get
			{
				if (m_creationDate == null)
				{
					m_creationDate = System.Text.Encoding.ASCII.GetString((temp = m_rpcAccessor.getData("metadata/creationdate")) == null ? NULL : temp);
				}
			    return m_creationDate;
			}
			set
            {
	            m_creationDate = value;
            }
        }

        /// <summary>
        /// An optional string indicating a general description of the symbol.
        /// </summary>
        public string description
		{
			get
			{
				if (m_description == null)
				{
					m_description = System.Text.Encoding.ASCII.GetString((temp = m_rpcAccessor.getData("metadata/description")) == null ? NULL : temp);
				}
			    return m_description;
			}
			set
            {
	            m_description = value;
            }
        }

        /// <summary>
        /// Internal id of the manufacturer in its human readable form.
        /// </summary>
        public string id
        {
            get
            {
			    if (m_id == null)
				{
					// Versions 3, 4 and 6 keep the id as two 4-byte entries, id1 and id2; other
					// versions keep a single length-prefixed id entry.
					if( m_rpcAccessor.Version() == 4 || m_rpcAccessor.Version() == 3 || m_rpcAccessor.Version() == 6 )
					{
						m_IdString.FromStream4(m_rpcAccessor.getData("metadata/id1"), m_rpcAccessor.getData("metadata/id2"));
					}
					else
					{
						m_IdString.FromStream(m_rpcAccessor.getData("metadata/id"));
					}

					m_id = m_IdString.ToHumanReadableString();
				}
			    return m_id;
			}
			set
            {
	            m_id = value;
            }
        }

        /// <summary>
        /// An optional double field indicating object height of the symbol. 
        /// </summary>
        public double? height
		{
			get
			{
				// Zero marks not yet loaded, so a stored height of 0 is read again on every
				// access; setting null stores 0 for the same reason.
				if ( m_height == 0 )
				{
					Byte[] temp = m_rpcAccessor.getData("object properties/height");

					if (temp != null)
					{
						m_height = BitConverter.ToDouble(temp, 0);
					}
					else
					{
						m_height = 0;
					}
				}
				return m_height;
			}
			set
			{
				if( value == null )
				{
					m_height = 0;
				}
				else
				{
					m_height = (double)value;
				}
			}
		}

		/// <summary>
		/// An optional value to indicate whether the content running within Wizard is License-Enabled.
		/// </summary>
		public bool? isZalviraContent
		{
			get 
			{
				if (!m_isZalviRaContent.HasValue)
				{
					// A missing entry is read from NULL_INT and becomes false, and that value is
					// cached.
					m_isZalviRaContent = BitConverter.ToBoolean((temp = m_rpcAccessor.getData("metadata/iszalviracontent")) == null ? NULL_INT : temp, 0);
				}
			    return m_isZalviRaContent;
			}
			set
			{
	            m_isZalviRaContent = value;
            }
        }

        /// <summary>
        /// An optional value to indicate whether the content is Motion Content.
        /// </summary>
        public bool? isMotionContent
		{
			get
			{
				if (!m_isMotionContent.HasValue)
				{
					m_isMotionContent = BitConverter.ToBoolean((temp = m_rpcAccessor.getData("metadata/ismotioncontent")) == null ? NULL_INT : temp, 0);
				}
			    return m_isMotionContent;
			}
			set
            {
	            m_isMotionContent = value;
            }
        }

        /// <summary>
        /// Last modified date of the file.
        /// </summary>
        public string lastUpdated
        {
            get; set;
        }

        /// <summary>
        /// Preview thumbnail stored as a string.
        /// </summary>
        public string preview_base64
		{
            get
            {
                if (m_preview_base64 == null)
                {
                	// A missing preview encodes the single zero byte, giving "AA==".
                	var rpc = m_rpcAccessor.getData("metadata/preview");
					var prev = rpc == null ? NULL : rpc;
					m_preview_base64 = Convert.ToBase64String(prev);
				}
	            return m_preview_base64;
            }
            set
            {
	            m_preview_base64 = value;
            }
        }

		/// <summary>
		/// User that last updated the RPC.
		/// </summary>
		public int? userId { get; set; }

		/// <summary>
		/// Name of the RPC.
		/// </summary>
		public string fileName { get; set; }

		/// <summary>
		/// File size in bytes.
		/// </summary>
		public long? fileSize { get; set; }

        /// <summary>
        /// Serial number of the RPC.
        /// </summary>
        public string rpcId
        {
            get
            {
			    if ( m_rpcId == null )
				{
					// m_IdString is shared with id and rpcId64, so each getter reloads it before
					// reading its own format.
					if ( m_rpcAccessor.Version() == 4 || m_rpcAccessor.Version() == 3 || m_rpcAccessor.Version() == 6 )
					{
						m_IdString.FromStream4(m_rpcAccessor.getData("metadata/id1"), m_rpcAccessor.getData("metadata/id2"));
					}
					else
					{
						m_IdString.FromStream(m_rpcAccessor.getData("metadata/id"));
					}

					// Hex pairs with dashes, unlike id, which holds the encoded readable form.
					m_rpcId = m_IdString.ToString();
				}
			    return m_rpcId;
			}
			set
			{
				m_rpcId = value;
			}
		}
		/// <summary>
		/// Serial number of the RPC in a base64 encoded string.
		/// </summary>
		public string rpcId64
		{
			get
			{
				if ( m_rpcId64 == null )
				{
					if ( m_rpcAccessor.Version() == 4 || m_rpcAccessor.Version() == 3 || m_rpcAccessor.Version() == 6 )
					{
						m_IdString.FromStream4(m_rpcAccessor.getData("metadata/id1"), m_rpcAccessor.getData("metadata/id2"));
					}
					else
					{
						m_IdString.FromStream(m_rpcAccessor.getData("metadata/id"));
					}

					m_rpcId64 = m_IdString.ToBase64();
				}
				return m_rpcId64;
			}
			set
			{
				m_rpcId64 = value;
			}
		}

        /// <summary>
        /// Global Uri of the RPC.
        /// </summary>
		public string GlobalURI { get; set; }

		/// <summary>
		/// Local Uri of the RPC.
		/// </summary>
		public string LocalURI { get; set; }

		/// <summary>
		/// Identifying data based off the unencrypted file.
		/// </summary>
		public string efdSha1
		{
			get
			{
				if (m_efdSha1 == null)
				{
					// Both hashes come from one pass over the file, so filling one also fills the
					// other.
					Calculator cal = new Calculator();
					// Needs m_FullFilePath; an RPC built from a stream has none, so the file
					// cannot be opened.
					cal.GetSha1HashFromFile( m_FullFilePath, ref m_efdSha1, ref m_sha1);
					this.Sha1 = m_sha1;
					this.efdSha1 = this.efdSha1;
				}
				return m_efdSha1;
			}
			set
            {
	            m_efdSha1 = value;
            }
        }

		/// <summary>
		/// SHA1 hash of the file.
		/// </summary>
		public string Sha1
		{
			get
			{
				if (m_sha1 == null)
				{
					Calculator cal = new Calculator();
					cal.GetSha1HashFromFile( m_FullFilePath, ref m_efdSha1, ref m_sha1);
					this.Sha1 = m_sha1;
					this.efdSha1 = this.efdSha1;
				}
				return m_sha1;
			}
			set
			{
	            m_sha1 = value;
            }
        }


		internal class Calculator
		{
			/// <summary>
			/// Computes the efd hash and the SHA1 hash of a file.
			/// </summary>
			public void GetSha1HashFromFile( string fileName, ref string efdSha1, ref string sha1 )
			{
				FileStream efdStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				// MODIFIED CALL: USE THE SHA1CCSP TO FIX THE FIPS ISSUE
				System.Security.Cryptography.SHA1 hashCalculator = new SHA1CryptoServiceProvider();
				byte[] buffer = hashCalculator.ComputeHash(efdStream);
				efdStream.Close();

				// efd (not sha1) hash seems to have 01 prepended, so reflect that here. (An actual SHA1 wouldn't have that.)
				StringBuilder sb = new StringBuilder();
				// Starting at index 1 drops the first hash byte, which "0x01" replaces; a 20-byte
				// SHA1 gives "0x01" plus 38 hex characters, 42 in all.
				for (int i = 1; i < buffer.Length; i++)
				{
					// Lowercase hex, while sha1 below is uppercase.
					sb.Append(buffer[i].ToString("x2"));
				}
				efdSha1 = "0x01" + sb.ToString();
				var isStr = BitConverter.ToString(buffer);
				// Removing the dashes gives 40 uppercase hex characters for a 20-byte hash.
				isStr = isStr.Replace("-", "");
				sha1 = isStr;
			}
		}
	}
}
