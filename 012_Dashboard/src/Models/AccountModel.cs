/*
 * Wraps an Accounts record so a WPF view can bind to it. The constructor copies every public
 * property of a given Accounts object onto the new instance through reflection. Each overridden
 * property then raises PropertyChanged only when its value actually changes. IDataErrorInfo
 * reports required-field errors: the indexer checks one field at a time and records or clears that
 * field's message in a shared dictionary. Error joins whatever that dictionary holds, so it
 * reflects only fields whose indexer has already been queried.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using ZalviRa.Elements.Hydrogen.Domain;
using Dashboard.Models;

namespace Dashboard.Models
{
    public class AccountModel : Accounts, INotifyPropertyChanged, IDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private string m_confirmPassword;

        #region Data Binding Properties
        public string ConfirmPassword
        {
            get { return m_confirmPassword; }
            set
            {
                // Each setter follows this pattern. The comparison with the current value keeps
                // repeated assignments of the same value from raising PropertyChanged, so bindings
                // update only on real changes. Strings compare by content, and the name passed
                // must match the property name exactly or the binding will not refresh.
                if (m_confirmPassword != value)
                {
                    m_confirmPassword = value;
                    OnPropertyChanged("ConfirmPassword");
                }
            }
        }
        /// <summary>
        /// These overrides store nothing locally; they delegate to base and add change
        /// notification. Code holding the object as a plain Accounts still reaches them through
        /// virtual dispatch, so it also triggers the event.
        /// </summary>
        public override int CommerceAccountId
        {
            get { return base.CommerceAccountId; }
            set
            {
                if (base.CommerceAccountId != value)
                {
                    base.CommerceAccountId = value;
                    OnPropertyChanged("CommerceAccountId");
                }
            }
        }
        public override string Company
        {
            get { return base.Company; }
            set
            {
                if (base.Company != value)
                {
                    base.Company = value;
                    OnPropertyChanged("Company");
                }
            }
        }
        public override string Email
        {
            get { return base.Email; }
            set
            {
                if (base.Email != value)
                {
                    base.Email = value;
                    OnPropertyChanged("Email");
                }
            }
        }
        public override string FirstName
        {
            get { return base.FirstName; }
            set
            {
                if (base.FirstName != value)
                {
                    base.FirstName = value;
                    OnPropertyChanged("FirstName");
                }
            }
        }
        public override int Id
        {
            get { return base.Id; }
            set
            {
                if (base.Id != value)
                {
                    base.Id = value;
                    OnPropertyChanged("Id");
                }
            }
        }
        public override Boolean IsAdmin
        {
            get { return base.IsAdmin; }
            set
            {
                if (base.IsAdmin != value)
                {
                    base.IsAdmin = value;
                    OnPropertyChanged("IsAdmin");
                }
            }
        }
        public override Boolean IsReseller
        {
            get { return base.IsReseller; }
            set
            {
                if (base.IsReseller != value)
                {
                    base.IsReseller = value;
                    OnPropertyChanged("IsReseller");
                }
            }
        }
        /// <summary>
        /// For the nullable date, != is lifted: two nulls count as equal and raise nothing, while
        /// null against a date counts as a change.
        /// </summary>
        public override DateTime? LastLogin
        {
            get { return base.LastLogin; }
            set
            {
                if (base.LastLogin != value)
                {
                    base.LastLogin = value;
                    OnPropertyChanged("LastLogin");
                }
            }
        }
        public override string LastName
        {
            get { return base.LastName; }
            set
            {
                if (base.LastName != value)
                {
                    base.LastName = value;
                    OnPropertyChanged("LastName");
                }
            }
        }
        public override int MothershipId
        {
            get { return base.MothershipId; }
            set
            {
                if (base.MothershipId != value)
                {
                    base.MothershipId = value;
                    OnPropertyChanged("MothershipId");
                }
            }
        }
        public override string Name
        {
            get { return base.Name; }
            set
            {
                if (base.Name != value)
                {
                    base.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        public override string Password
        {
            get { return base.Password; }
            set
            {
                if (base.Password != value)
                {
                    base.Password = value;
                    OnPropertyChanged("Password");
                }
            }
        }
        public override int ProfileId
        {
            get { return base.ProfileId; }
            set
            {
                if (base.ProfileId != value)
                {
                    base.ProfileId = value;
                    OnPropertyChanged("ProfileId");
                }
            }
        }
        public override string Salt
        {
            get { return base.Salt; }
            set
            {
                if (base.Salt != value)
                {
                    base.Salt = value;
                    OnPropertyChanged("Salt");
                }
            }
        }
        public override string Token
        {
            get { return base.Token; }
            set
            {
                if (base.Token != value)
                {
                    base.Token = value;
                    OnPropertyChanged("Token");
                }
            }
        }
        #endregion

        private void OnPropertyChanged(String property)
        {
            // Copying the delegate into a local before the null test means a handler removed on
            // another thread between the check and the call cannot leave a null to invoke.
            PropertyChangedEventHandler propertyChanged = PropertyChanged;
            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        /// <summary>
        /// Maps field name to its current error message; it is filled and emptied only by the
        /// indexer below and read by Error.
        /// </summary>
        private Dictionary<string, string> errorList = new Dictionary<string, string>();

        /// <summary>
        /// Copies every public property of the source onto this instance. Each assignment runs
        /// through the overriding setters, but nothing can have subscribed yet, so no event reaches
        /// a handler. A null account throws NullReferenceException at GetType.
        /// </summary>
        public AccountModel(Accounts account)
        {
            // really surprised that there isn't a better way to do this
            PropertyInfo md;
            foreach(var prop in account.GetType().GetProperties())
            {
                // The property is looked up on the source's runtime type and then applied to this
                // instance. PropertyInfo.SetValue needs the target to be an instance of the
                // declaring type, so a source type that this object does not derive from makes
                // SetValue throw.
                md = account.GetType().GetProperty(prop.Name);
                md.SetValue(this, prop.GetValue(account, null), null);
            }
        }

        public string Error
        {
            get
            {
                string error = string.Empty;
                if (errorList.Count != 0)
                {
                    error = string.Join(";", errorList.Select(x => x.Key + "=" + x.Value).ToArray());
                }

                return error;
            }
        }

        /// <summary>
        /// Validates a single named field; any name outside the five cases passes with an empty
        /// message. Only null or empty text fails, so whitespace is accepted. ConfirmPassword is
        /// checked for presence alone, not compared with Password.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string errorMessage = string.Empty;

                switch(columnName)
                {
                    case "FirstName":
                        if (string.IsNullOrEmpty(FirstName))
                        {
                            errorMessage = "first name is required";
                        }
                        break;
                    case "LastName":
                        if (string.IsNullOrEmpty(LastName))
                        {
                            errorMessage = "last name is required";
                        }
                        break;
                    case "Email":
                        if (string.IsNullOrEmpty(Email))
                        {
                            errorMessage = "email@yourcompany.com";
                        }
                        break;
                    case "Password":
                        if (string.IsNullOrEmpty(Password))
                        {
                            errorMessage = "please enter your password";
                        }
                        break;
                    case "ConfirmPassword":
                        if (string.IsNullOrEmpty(ConfirmPassword))
                        {
                            errorMessage = "please re-enter your password";
                        }
                        break;
                } // switch..case

                // Keeps errorList in step with the result: a new failure is added once, and a
                // field that now passes is removed. The TryGetValue before Add avoids the
                // duplicate-key exception Dictionary.Add would throw when the same field fails
                // twice in a row.
                string lastValue = string.Empty;
                if ( (!string.IsNullOrEmpty(errorMessage)) && (!errorList.TryGetValue(columnName, out lastValue)) )
                    errorList.Add(columnName, errorMessage);
                if ( (string.IsNullOrEmpty(errorMessage)) && (errorList.TryGetValue(columnName, out lastValue)) )
                    errorList.Remove(columnName);

                return errorMessage;
            }
        }
    } // class
} // namespace
