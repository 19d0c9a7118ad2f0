/*
 * Holds the bindable state for one software title in the dashboard: its status, name, update
 * count, progress values and a list of versions. Each property setter raises PropertyChanged only
 * when the new value differs from the stored one, so bound views refresh without redundant
 * notifications. SoftwareItem carries per-version data with its own status but raises no change
 * events of its own.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;


namespace Dashboard.Models
{
    public enum SoftwareStatusType
    {
        /// <summary>
        /// Values start at zero for Unmanaged and rise by one in declaration order, so Downloaded
        /// is 6.
        /// </summary>
        Unmanaged = 0,
        NotDeployed,
        Deployed,
        Installed,
        Native,
        Update,
        Downloaded
    }

    public class SoftwareTitleModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public SoftwareTitleModel()
        {
            // Without this, the field would start at Visibility.Visible, which is the enum's zero
            // value.
            ShowStatus = Visibility.Collapsed;
        }

        private string m_title;
        private int m_updateCount;
        /// <summary>
        /// Starts as an empty string rather than null, so bound text shows blank.
        /// </summary>
        private string m_progressItemCount = string.Empty;
        /// <summary>
        /// Raises no notification when the collection itself is replaced, though item adds and
        /// removes are reported by ObservableCollection. The property is never initialized here, so
        /// it stays null until assigned.
        /// </summary>
        public ObservableCollection<SoftwareItem> VersionList { get; set; }
        private SoftwareStatusType m_titleSoftwareStatus;
        private int m_ProgressCounter;
        private Visibility m_showStatus;

        public SoftwareStatusType TitleSoftwareStatus
        {
            get { return m_titleSoftwareStatus; }

            set
            {
                if (m_titleSoftwareStatus != value)
                {
                    m_titleSoftwareStatus = value;
                    OnPropertyChanged("TitleSoftwareStatus");
                }
            }
        }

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
        public int UpdateCount
        {
            get { return m_updateCount; }

            set
            {
                if (m_updateCount != value)
                {
                    m_updateCount = value;
                    OnPropertyChanged("UpdateCount");
                }
            }
        }
        public int ProgressCounter
        {
            get { return m_ProgressCounter; }

            set
            {
                if (m_ProgressCounter != value)
                {
                    m_ProgressCounter = value;
                    OnPropertyChanged("ProgressCounter");
                }
            }
        }
        public string ProgressItemCount
        {
            get { return m_progressItemCount; }

            set
            {
                if (m_progressItemCount != value)
                {
                    m_progressItemCount = value;
                    OnPropertyChanged("ProgressItemCount");
                }
            }
        }

        public Visibility ShowStatus
        {
            get
            {
                return m_showStatus;
            }
            set
            {
                if (m_showStatus != value)
                {
                    m_showStatus = value;
                    OnPropertyChanged("ShowStatus");
                }
            }
        }
        private void OnPropertyChanged(string property)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(property));
            }
        }

    }

    /// <summary>
    /// Does not implement INotifyPropertyChanged, so changes to these properties after binding do
    /// not refresh views.
    /// </summary>
    public class SoftwareItem
    {
        public string Version { get; set; }
        public string Guid { get; set; }
        public string Architecture { get; set; }
        public SoftwareStatusType SoftwareStatus { get; set; }
    }

}
