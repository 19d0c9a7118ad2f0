/*
 * A recent-download entry used for binding and persistence, with change-notifying properties and
 * equality and hashing keyed on ID alone. A static helper keeps a collection to the five newest
 * entries. XML reading and writing go through the Item base's FromXML and ToXML overrides. ToXML
 * writes one RecentDownload element with a child per property and FromXML reads the same child
 * names back, so both sides must keep identical element names.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Xml;

using Dashboard.Models;
using Dashboard.Models.Configuration;

namespace Dashboard.Models
{
    public class RecentDownload : Item, INotifyPropertyChanged
    {
        #region Properties
        public event PropertyChangedEventHandler PropertyChanged;

        private int m_id;
        public int ID
        {
            get { return m_id; }
            set
            {
                // As in every setter here, an unchanged value raises nothing, and the string
                // passed to OnPropertyChanged must match the property name for bindings to
                // refresh.
                if (m_id != value)
                {
                    m_id = value;
                    OnPropertyChanged("ID");
                }
            }
        }

        private string m_title;
        public string Title
        {
            get { return m_title; }
            set
            {
                if (m_title != value)
                {
                    m_title = value;
                    OnPropertyChanged("Title");
                }
            }
        }

        private string m_filename;
        public string FileName
        {
            get { return m_filename; }
            set
            {
                if (m_filename != value)
                {
                    m_filename = value;
                    OnPropertyChanged("FileName");
                }
            }
        }

        private string m_directory;
        public string Directory
        {
            get { return m_directory; }
            set
            {
                if (m_directory != value)
                {
                    m_directory = value;
                    OnPropertyChanged("Directory");
                }
            }
        }

        private int m_downloadProgress;
        /// <summary>
        /// No range is enforced; any int, negatives included, is stored and written as it is.
        /// </summary>
        public int DownloadProgress
        {
            get { return m_downloadProgress; }
            set
            {
                if (m_downloadProgress != value)
                {
                    m_downloadProgress = value;
                    OnPropertyChanged("DownloadProgress");
                }
            }
        }
        #endregion

        private void OnPropertyChanged(string property)
        {
            // The handler is read once into a local so an unsubscribe between the test and the
            // call cannot leave a null to invoke.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler.Invoke(this, new PropertyChangedEventArgs(property));
            }
        }

        #region List Management
        /// <summary>
        /// Puts the item at the front so the collection reads newest first, then trims the oldest.
        /// Example: with five entries, inserting a sixth makes the count 6, so the last is removed
        /// and five remain with the new one at index 0. No duplicate check is made, so an item
        /// whose ID is already present appears twice. Insert and RemoveAt each raise a collection
        /// change on the ObservableCollection.
        /// </summary>
        public static void AddToList(RecentDownload item, ObservableCollection<RecentDownload> list)
        {
            list.Insert(0, item);
            if (list.Count > 5)
                list.RemoveAt(list.Count - 1);
        }
        #endregion

        #region IEquatable
        /// <summary>
        /// Two entries are equal when their IDs match, even if their titles, files or progress
        /// differ; null is never equal.
        /// </summary>
        public bool Equals(RecentDownload other)
        {
            if (other == null)
            {
                return false;
            }

            if(this.ID == other.ID)
            {
                return true;
            }

            return false;
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            RecentDownload downloadItem = obj as RecentDownload;
            if (downloadItem == null)
            {
                return false;
            }

            return Equals(downloadItem);
        }
        /// <summary>
        /// Hashing on ID alone keeps the hash consistent with Equals, so equal entries land in the
        /// same bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.ID.GetHashCode());
        }
        /// <summary>
        /// The casts to object make these null tests use reference comparison instead of calling
        /// this operator again, which would recurse. When either side is null, object.Equals gives
        /// true only when both are null.
        /// </summary>
        public static bool operator ==(RecentDownload downloadItem1, RecentDownload downloadItem2)
        {
            if (((object)downloadItem1 == null) || ((object)downloadItem2 == null))
            {
                return object.Equals(downloadItem1, downloadItem2);
            }

            return downloadItem1.Equals(downloadItem2);
        }
        public static bool operator !=(RecentDownload downloadItem1, RecentDownload downloadItem2)
        {
            if (((object)downloadItem1 == null) || ((object)downloadItem2 == null))
            {
                return !object.Equals(downloadItem1, downloadItem2);
            }

            return !(downloadItem1.Equals(downloadItem2));
        }
        #endregion

        #region Misc Methods
        /// <summary>
        /// Example: an entry with ID 7 gives "ID:7".
        /// </summary>
        public override string ToString()
        {
            return string.Format("ID:{0}",this.ID);
        }
        #endregion

        #region IXmlSerializable
        /// <summary>
        /// ReadString leaves the reader on each child's closing tag, which the next Read steps
        /// over. The loop's end-element check therefore normally meets the enclosing element's
        /// closing tag and stops there. Unmatched names are passed over, and a child with empty
        /// text leaves its property at its prior value.
        /// </summary>
        public override void FromXML(XmlReader reader)
        {
            while (reader.Read())
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case "ID":
                            if (reader.MoveToContent() == XmlNodeType.Element)
                            {
                                string value = reader.ReadString();
                                if (!string.IsNullOrEmpty(value))
                                {
                                    // Convert.ToInt32 throws FormatException on non-numeric text
                                    // and OverflowException outside the int range.
                                    ID = System.Convert.ToInt32(value);
                                }
                            }
                            break;

                        case "Title":
                            if (reader.MoveToContent() == XmlNodeType.Element)
                            {
                                string value = reader.ReadString();
                                if (!string.IsNullOrEmpty(value))
                                {
                                    Title = value;
                                }
                            }
                            break;

                        case "FileName":
                            if (reader.MoveToContent() == XmlNodeType.Element)
                            {
                                string value = reader.ReadString();
                                if (!string.IsNullOrEmpty(value))
                                {
                                    FileName = value;
                                }
                            }
                            break;

                        case "Directory":
                            if (reader.MoveToContent() == XmlNodeType.Element)
                            {
                                string value = reader.ReadString();
                                if (!string.IsNullOrEmpty(value))
                                {
                                    Directory = value;
                                }
                            }
                            break;

                        case "DownloadProgress":
                            if (reader.MoveToContent() == XmlNodeType.Element)
                            {
                                string value = reader.ReadString();
                                if (!string.IsNullOrEmpty(value))
                                {
                                    DownloadProgress = System.Convert.ToInt32(value);
                                }
                            }
                            break;
                    }
                }
                else if (reader.NodeType == XmlNodeType.EndElement)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Writes the shape FromXML expects: one RecentDownload element, an Override attribute only
        /// when the inherited flag is true, then one child per property. A null string gives an
        /// element with no text, and reading that back leaves the property as it was.
        /// </summary>
        public override void ToXML(XmlWriter writer)
        {
            writer.WriteStartElement("RecentDownload");
            if (this.Override)
            {
                writer.WriteAttributeString("Override", "True");
            }

            writer.WriteStartElement("ID");
            writer.WriteString(System.Convert.ToString(this.ID));
            writer.WriteEndElement(); // ID

            writer.WriteStartElement("Title");
            writer.WriteString(System.Convert.ToString(this.Title));
            writer.WriteEndElement(); // title

            writer.WriteStartElement("FileName");
            writer.WriteString(System.Convert.ToString(this.FileName));
            writer.WriteEndElement(); // filename

            writer.WriteStartElement("Directory");
            writer.WriteString(System.Convert.ToString(this.Directory));
            writer.WriteEndElement(); // directory

            writer.WriteStartElement("DownloadProgress");
            writer.WriteString(System.Convert.ToString(this.DownloadProgress));
            writer.WriteEndElement(); // DownloadProgress

            writer.WriteEndElement(); // RecentDownload
        }
        #endregion
    }
}
