/*
 * Holds the bindable state behind a license admin view: the license, its activity list, its user
 * list and a pending new-user entry. It also holds an integer id derived from the license id. Each
 * property raises PropertyChanged only when its value actually changes, and editing NewUser clears
 * its invalid flag. UserListItem holds one user row, with flags for admin rights, in-use state and
 * pending addition or removal, two of which have their own invalid marker.
 */
using ZalviRa.Elements.Hydrogen.Domain;
using Dashboard.Components;
using Dashboard.Helpers;
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using License = ZalviRa.Elements.Hydrogen.Domain.License;

namespace Dashboard.Models
{
    /// <summary>
    /// Modle for the LicenseAdmin.
    /// Extends License domain to include adminList and activity
    /// </summary>
    public class LicenseAdminModel : INotifyPropertyChanged
    {
        //Property changed event
        public event PropertyChangedEventHandler PropertyChanged;

        //Constructors
        public LicenseAdminModel() { }
        /// <summary>
        /// Starts with empty activity and admin collections and an empty NewUser, whereas the
        /// parameterless constructor leaves all of these null. EncodedId is computed once here and
        /// is not refreshed if AVLicense is later replaced.
        /// </summary>
        public LicenseAdminModel(License license, int currentUser)
        {
            //Init
            AVLicense = license;
            AVLicenseActivity = new ObservableCollection<LicenseActivity>();
            AVAdminList = new ObservableCollection<UserListItem>();
            EncodedId = EncodeId(license.Id);
            NewUser = string.Empty;
        }

        //Encode/decode
        static int Prime = 1580030173;
        static int PrimeInverse = 59260789;
        /// <summary>
        /// Multiplies with wrapping arithmetic, then masks off the sign bit, so the result always
        /// lies in 0..int.MaxValue. For example, 1 gives 1580030173, while 2 gives 3160060346,
        /// which wraps to -1134906950 and masks to 1012576698.
        /// </summary>
        public static int EncodeId(int input) { unchecked { return (input * Prime) & int.MaxValue; } }
        /// <summary>
        /// Uses the same wrap-and-mask steps as EncodeId with the other multiplier, so its output
        /// is never negative either.
        /// </summary>
        public static int DecodeId(int input) { unchecked { return (input * PrimeInverse) & int.MaxValue; } }
        /// <summary>
        /// The setter is public, so callers or bindings can overwrite the value set by the
        /// constructor.
        /// </summary>
        public int EncodedId { get; set; }

        //Members
        private License m_license;
        public License AVLicense
        {
            get { return m_license; }
            set
            {
                if (m_license != value)
                {
                    m_license = value;
                    OnPropertyChanged("AVLicense");
                }
            }
        }
        private ObservableCollection<LicenseActivity> m_licenseActivity;
        public ObservableCollection<LicenseActivity> AVLicenseActivity
        {
            get { return m_licenseActivity; }
            set
            {
                if (m_licenseActivity != value)
                {
                    m_licenseActivity = value;
                    OnPropertyChanged("AVLicenseActivity");
                }
            }
        }
        private ObservableCollection<UserListItem> m_adminList;
        public ObservableCollection<UserListItem> AVAdminList
        {
            get { return m_adminList; }
            set
            {
                if (m_adminList != value)
                {
                    m_adminList = value;
                    OnPropertyChanged("AVAdminList");
                }
            }
        }
        bool m_IsEditable;
        public bool IsEditable
        {
            get { return m_IsEditable; }
            set
            {
                if (m_IsEditable != value)
                {
                    m_IsEditable = value;
                    OnPropertyChanged("IsEditable");
                }
            }
        }
        private string m_newUser;
        public string NewUser
        {
            get { return m_newUser; }
            set
            {
                if (m_newUser != value)
                {
                    m_newUser = value;
                    OnPropertyChanged("NewUser");

                    // Any edit to the entered user clears an earlier invalid mark, so an error
                    // shown for old text disappears once the text changes. The check avoids
                    // touching the flag when it is already false.
                    if (NewUserInvalid)
                        NewUserInvalid = false;
                }
            }
        }
        private bool m_NewUserInvalid;
        public bool NewUserInvalid
        {
            get { return m_NewUserInvalid; }
            set
            {
                if (m_NewUserInvalid != value)
                {
                    m_NewUserInvalid = value;
                    OnPropertyChanged("NewUserInvalid");
                }
            }
        }

        //Private - OnPropertyChanged
        private void OnPropertyChanged(string property)
        {
            // The event is null when no handler is subscribed, so raising it is skipped.
            if (this.PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(property);
                this.PropertyChanged(this, e);
            }
        }
    }

    /// <summary>
    /// One row in the user list. Id, Email and Index are plain auto-properties that raise no change
    /// events, while each flag below notifies on change.
    /// </summary>
    public class UserListItem : INotifyPropertyChanged
    {
        //Property changed event
        public event PropertyChangedEventHandler PropertyChanged;

        //Constructors
        public UserListItem() { }

        //Members
        public int Id { get; set; }
        public string Email { get; set; }
        public string Index { get; set; }

        private bool m_IsAdmin;
        public bool IsAdmin
        {
            get { return m_IsAdmin; }
            set
            {
                if (m_IsAdmin != value)
                {
                    m_IsAdmin = value;
                    OnPropertyChanged("IsAdmin");
                }
            }
        }
        private bool m_IsAdminInvalid;
        public bool IsAdminInvalid
        {
            get { return m_IsAdminInvalid; }
            set
            {
                if (m_IsAdminInvalid != value)
                {
                    m_IsAdminInvalid = value;
                    OnPropertyChanged("IsAdminInvalid");
                }
            }
        }
        /// <summary>
        /// InUse and InUseMachineName are set independently; nothing here keeps the machine name in
        /// step with the flag.
        /// </summary>
        private bool m_InUse;
        public bool InUse
        {
            get { return m_InUse; }
            set
            {
                if (m_InUse != value)
                {
                    m_InUse = value;
                    OnPropertyChanged("InUse");
                }
            }
        }
        private string m_InUseMachineName;
        public string InUseMachineName
        {
            get { return m_InUseMachineName; }
            set
            {
                if (m_InUseMachineName != value)
                {
                    m_InUseMachineName = value;
                    OnPropertyChanged("InUseMachineName");
                }
            }
        }
        private bool m_IsNewUser;
        public bool IsNewUser
        {
            get { return m_IsNewUser; }
            set
            {
                if (m_IsNewUser != value)
                {
                    m_IsNewUser = value;
                    OnPropertyChanged("IsNewUser");
                }
            }
        }

        /// <summary>
        /// RemovedUser and IsNewUser are separate flags, and nothing in this class stops both from
        /// being true at once.
        /// </summary>
        private bool m_removedUser;
        public bool RemovedUser
        {
            get { return m_removedUser; }
            set
            {
                if (m_removedUser != value)
                {
                    m_removedUser = value;
                    OnPropertyChanged("RemovedUser");
                }
            }
        }
        private bool m_RemovedUserInvalid;
        public bool RemovedUserInvalid
        {
            get { return m_RemovedUserInvalid; }
            set
            {
                if (m_RemovedUserInvalid != value)
                {
                    m_RemovedUserInvalid = value;
                    OnPropertyChanged("RemovedUserInvalid");
                }
            }
        }

        //Private - OnPropertyChanged
        private void OnPropertyChanged(string property)
        {
            // The event is null when nothing is subscribed, so the event is only raised if at
            // least one handler is attached.
            if (this.PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(property);
                this.PropertyChanged(this, e);
            }
        }
    }
}
