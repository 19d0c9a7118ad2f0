/*
 * Holds the licensed flag for binding. Change notification is raised only when the value actually
 * changes.
 */
using System;
using System.ComponentModel;

namespace Dashboard.Models {
    public class LicenseModel : INotifyPropertyChanged  {

        ///<summary>
        ///Occurs when a property value changes.
        ///</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private bool m_isLicensed; 
        public bool IsLicensed { 
            get { 
                return m_isLicensed; 
            } 
            set { 
                // Setting the same value again raises no PropertyChanged.
                if(m_isLicensed != value) {
                    m_isLicensed = value;
                    OnPropertyChanged("IsLicensed");
                }
            }
        }

        private void OnPropertyChanged(String property)
        {
            // When there are no subscribers, nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(property);
                PropertyChanged(this, args);
            }
        }

        public LicenseModel() {
            // The starting value is written straight to the field, so no notification is raised
            // during construction.
            m_isLicensed = Dashboard.Components.Context.Current.IsLicense();
        }
    }
}
