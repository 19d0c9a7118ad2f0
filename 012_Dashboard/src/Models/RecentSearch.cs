/*
 * Holds one recent search for a channel, raises change notifications on each property so bound
 * views refresh, and compares by value. AddToList keeps a most-recent-first list capped at five
 * entries, and UpdateIndexes maps each entry's channel to a tab position. ToXML writes the fields
 * as child elements of a RecentSearch element, and FromXML reads those children back until it
 * reaches the enclosing end tag.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Dashboard.Models.Configuration;

#endregion

namespace Dashboard.Models {
#pragma warning disable 659
    public class RecentSearch : Item, INotifyPropertyChanged, IEquatable<RecentSearch> {
        public event PropertyChangedEventHandler PropertyChanged;

        #region Backing Fields

        #region Properties

        /// <summary>
        /// Private auto-properties act as the backing store for the public accessors below. Only
        /// the accessors raise PropertyChanged, so code inside the class that writes these directly
        /// will not notify bindings.
        /// </summary>
        private int m_tabIndex { get; set; }
        private int m_channelID { get; set; }
        private string m_channelHeader { get; set; }
        private string m_channelColor { get; set; }
        private string m_location { get; set; }
        private bool m_isLocal { get; set; }
        private string m_searchTerm { get; set; }
        private int m_searchResults { get; set; }

        #endregion

        /// <summary>
        /// Compares six of the eight fields: TabIndex and IsLocal are left out, so two searches
        /// that differ only in tab or locality count as equal. Because the class implements
        /// IEquatable, ObservableCollection.Contains, IndexOf and Remove use this method, which is
        /// how AddToList detects duplicates.
        /// </summary>
        public bool Equals(RecentSearch other)
        {
            return m_channelID == other.m_channelID &&
                   m_channelHeader == other.m_channelHeader &&
                   m_channelColor == other.m_channelColor &&
                   m_location == other.m_location &&
                   m_searchTerm == other.m_searchTerm &&
                   m_searchResults == other.m_searchResults;
        }

        #endregion

        #region Accessors

        /// <summary>
        /// Each setter assigns and notifies only when the value really differs, so setting the same
        /// value again fires no event. String setters compare by value, not by reference.
        /// </summary>
        public int TabIndex {
            get { return m_tabIndex; }
            set {
                if (m_tabIndex != value) {
                    m_tabIndex = value;
                    OnPropertyChanged("TabIndex");
                }
            }
        }

        public int ChannelID {
            get { return m_channelID; }
            set {
                if (m_channelID != value) {
                    m_channelID = value;
                    OnPropertyChanged("ChannelID");
                }
            }
        }

        public string ChannelHeader {
            get { return m_channelHeader; }
            set {
                if (m_channelHeader != value) {
                    m_channelHeader = value;
                    OnPropertyChanged("ChannelHeader");
                }
            }
        }

        public string ChannelColor {
            get { return m_channelColor; }
            set {
                if (m_channelColor != value) {
                    m_channelColor = value;
                    OnPropertyChanged("ChannelColor");
                }
            }
        }

        /// <summary>
        /// Marked obsolete with error set to false, so uses compile with a warning only. FromXML
        /// and ToXML still read and write the Location element.
        /// </summary>
        [System.Obsolete("Property is obsolete. Use IsLocal instead", false)]
        public string Location {
            get { return m_location; }
            set {
                if (m_location != value) {
                    m_location = value;
                    OnPropertyChanged("Location");
                }
            }
        }

        public bool IsLocal {
            get { return m_isLocal; }
            set {
                if (m_isLocal != value) {
                    m_isLocal = value;
                    OnPropertyChanged("IsLocal");
                }
            }
        }

        public string SearchTerm {
            get { return m_searchTerm; }
            set {
                if (m_searchTerm != value) {
                    m_searchTerm = value;
                    OnPropertyChanged("SearchTerm");
                }
            }
        }

        public int SearchResults {
            get { return m_searchResults; }
            set {
                if (m_searchResults != value) {
                    m_searchResults = value;
                    OnPropertyChanged("SearchResults");
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copying the delegate to a local first means a handler removed between the null check and
        /// the call cannot make the invocation fail.
        /// </summary>
        private void OnPropertyChanged(string property)
        {
            var propChanged = PropertyChanged;
            
            if (propChanged != null) {
                var args = new PropertyChangedEventArgs(property);
                propChanged(this, args);
            }
        }

        /// <summary>
        /// Moves or inserts the item at the front. Example with [A,B,C]: adding something equal to
        /// B finds it at index 1, removes the old B and inserts the passed instance at 0, giving
        /// [B,A,C]. A match already at index 0 changes nothing, not even the stored instance. A new
        /// item added to five entries [A..E] gives six, and the last is dropped, leaving
        /// [F,A,B,C,D].
        /// </summary>
        public static void AddToList(RecentSearch item, ObservableCollection<RecentSearch> list)
        {
            if (list.Contains(item)) {
                if (list.IndexOf(item) > 0) {
                    list.Remove(item);
                    list.Insert(0, item);
                }
            } else {
                list.Insert(0, item);
                // Only one entry is trimmed per call, so the cap of five holds only if the list
                // had at most five entries before the call.
                if (list.Count > 5) {                    
                    list.RemoveAt(list.Count - 1);
                }
            }
        }

        /// <summary>
        /// indexes lists channel IDs in tab order, so a channel's position in it is its tab index.
        /// Example: with indexes [7,3,9], ChannelID 3 gets TabIndex 1 and ChannelID 5 gets
        /// IndexOf's -1, clamped to 0.
        /// </summary>
        public static void UpdateIndexes(IList<int> indexes, ObservableCollection<RecentSearch> list)
        {
            foreach (var search in list) {
                // A channel that has no tab any more falls back to the first tab.
                search.TabIndex = Math.Max(0, indexes.IndexOf(search.ChannelID));                
            }
        }

        #region overrides        

        /// <summary>
        /// Reads the child elements of the current element until Read reaches an end tag.
        /// ReadString consumes each known child's text, so the end tag that stops the loop is the
        /// parent's closing tag. An empty element leaves its property unchanged and keeps its
        /// default. Element order does not matter.
        /// </summary>
        public override void FromXML(XmlReader reader)
        {
            while (reader.Read()) {
                if (reader.IsStartElement()) {
                    switch (reader.Name) {
                    case "TabIndex":
                        if (reader.MoveToContent() == XmlNodeType.Element) {
                            string value = reader.ReadString();
                            // Inside the switch, continue goes on to the next loop iteration and
                            // skips the conversion below.
                            if (string.IsNullOrEmpty(value)) continue;

                            // Convert.ToInt32 throws on non-numeric text, and the exception ends
                            // the whole read.
                            TabIndex = System.Convert.ToInt32(value);
                        }
                        continue;
                    case "ChannelID":
                        if (reader.MoveToContent() == XmlNodeType.Element) {
                            string value = reader.ReadString();
                            if (string.IsNullOrEmpty(value)) continue;

                            ChannelID = System.Convert.ToInt32(value);
                        }
                        continue;
                    case "ChannelHeader":
                        if (reader.MoveToContent() == XmlNodeType.Element) {
                            string value = reader.ReadString();
                            if (string.IsNullOrEmpty(value)) continue;

                            ChannelHeader = value;
                        }
                        continue;
                    case "ChannelColor":
                        if (reader.MoveToContent() == XmlNodeType.Element) {
                            string value = reader.ReadString();
                            if (string.IsNullOrEmpty(value)) continue;

                            ChannelColor = value;
                        }
                        continue;
                    case "Location":
                        if (reader.MoveToContent() == XmlNodeType.Element) {
                            string value = reader.ReadString();
                            if (string.IsNullOrEmpty(value)) continue;
                            
                            Location = value;
                        }
                        continue;
                    case "IsLocal":
                        if (reader.MoveToContent() == XmlNodeType.Element) {
                            string value = reader.ReadString();
                            if (string.IsNullOrEmpty(value)) continue;

                            // Convert.ToBoolean accepts "True" and "False" in any letter case,
                            // which covers what ToXML writes via Convert.ToString(bool).
                            IsLocal = System.Convert.ToBoolean(value);
                        }
                        continue;
                    case "SearchTerm":
                        if (reader.MoveToContent() == XmlNodeType.Element) {
                            string value = reader.ReadString();
                            if (string.IsNullOrEmpty(value)) continue;
                            
                            SearchTerm = value;
                        }
                        continue;
                    case "SearchResults":
                        if (reader.MoveToContent() == XmlNodeType.Element) {
                            string value = reader.ReadString();
                            if (string.IsNullOrEmpty(value)) continue;

                            SearchResults = System.Convert.ToInt32(value);
                        }
                        continue;
                    }
                } else if (reader.NodeType == XmlNodeType.EndElement) {
                    break;
                }
            }
        }

        /// <summary>
        /// Writes every field in a fixed order. FromXML matches children by name, so the order only
        /// matters to readers of the raw XML.
        /// </summary>
        public override void ToXML(XmlWriter writer)
        {
            writer.WriteStartElement("RecentSearch");
            // The Override flag comes from the base Item and is written only when true. An absent
            // attribute therefore means false.
            if (Override)
                writer.WriteAttributeString("Override", "True");


            writer.WriteStartElement("TabIndex");
            writer.WriteString(System.Convert.ToString(TabIndex));
            writer.WriteEndElement();

            writer.WriteStartElement("ChannelID");
            writer.WriteString(System.Convert.ToString(ChannelID));
            writer.WriteEndElement();

            writer.WriteStartElement("ChannelHeader");
            // A null string passes through Convert.ToString as null, and WriteString then writes
            // an empty element. FromXML skips empty elements, so the property stays null after a
            // round trip.
            writer.WriteString(System.Convert.ToString(ChannelHeader));
            writer.WriteEndElement();

            writer.WriteStartElement("ChannelColor");
            writer.WriteString(System.Convert.ToString(ChannelColor));
            writer.WriteEndElement();

            writer.WriteStartElement("Location");
            writer.WriteString(System.Convert.ToString(Location));
            writer.WriteEndElement();

            writer.WriteStartElement("IsLocal");
            writer.WriteString(System.Convert.ToString(IsLocal));
            writer.WriteEndElement();

            writer.WriteStartElement("SearchTerm");
            writer.WriteString(System.Convert.ToString(SearchTerm));
            writer.WriteEndElement();

            writer.WriteStartElement("SearchResults");
            writer.WriteString(System.Convert.ToString(SearchResults));
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        #endregion overrides

        #endregion
    }
}
