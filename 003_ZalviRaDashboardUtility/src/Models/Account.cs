/*
 * Account extends the domain Accounts type so a view can bind to it. Each overridden property
 * keeps its value in the base class and raises PropertyChanged only when the new value differs
 * from the old one. The constructor copies an existing Accounts by reflection, and because the
 * overriding setters are the ones invoked, every copy goes through the same change checks, though
 * no handler can be attached yet. Validation works through IDataErrorInfo: each indexer lookup
 * checks one column for a required value and adds or removes that column in errorList. Error joins
 * whatever that list holds, so it reports only columns whose indexer has already been read.
 */
namespace ZalviRa.Dashboard.Utility.Models
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using ZalviRa.Elements.Hydrogen.Domain;
	using System.Reflection;
	using System.ComponentModel;

	public class Account: Accounts, INotifyPropertyChanged, IDataErrorInfo
	{
		/// <summary>
		/// Held here and not in Accounts; the indexer checks only that it is non-empty.
		/// </summary>
		private string m_confirmPassword;

		public string ConfirmPassword
		{
			get { return m_confirmPassword; }
			set
			{
				if (m_confirmPassword != value)
				{
					m_confirmPassword = value;
					this.OnPropertyChanged("ConfirmPassword");
				}
			}
		}

		/// <summary>
		/// Each override below follows one pattern: read from the base, and on set compare with !=
		/// first so that assigning the same value raises no event; for strings this compares
		/// values, so a new but equal string stays silent.
		/// </summary>
		public override int CommerceAccountId
		{
			get
			{
				return base.CommerceAccountId;
			}
			set
			{
				if (base.CommerceAccountId != value)
				{
					base.CommerceAccountId = value;
					this.OnPropertyChanged("CommerceAccountId");
				}
			}
		}

		public override string Company
		{
			get
			{
				return base.Company;
			}
			set
			{
				if (base.Company != value)
				{
					base.Company = value;
					this.OnPropertyChanged("Company");
				}
			}
		}

		public override string Email
		{
			get
			{
				return base.Email;
			}
			set
			{
				if (base.Email != value)
				{
					base.Email = value;
					this.OnPropertyChanged("Email");
				}
			}
		}

		public override string FirstName
		{
			get
			{
				return base.FirstName;
			}
			set
			{
				if (base.FirstName != value)
				{
					base.FirstName = value;
					this.OnPropertyChanged("FirstName");
				}
			}
		}

		public override int Id
		{
			get
			{
				return base.Id;
			}
			set
			{
				if (base.Id != value)
				{
					base.Id = value;
					this.OnPropertyChanged("Id");
				}
			}
		}

		public override bool IsAdmin
		{
			get
			{
				return base.IsAdmin;
			}
			set
			{
				if (base.IsAdmin != value)
				{
					base.IsAdmin = value;
					this.OnPropertyChanged("IsAdmin");
				}
			}
		}

		public override bool IsReseller
		{
			get
			{
				return base.IsReseller;
			}
			set
			{
				if (base.IsReseller != value)
				{
					base.IsReseller = value;
					this.OnPropertyChanged("IsReseller");
				}
			}
		}

		public override DateTime? LastLogin
		{
			get
			{
				return base.LastLogin;
			}
			set
			{
				// Lifted comparison on DateTime?: null against null is equal, and null against a
				// date counts as a change.
				if (base.LastLogin != value)
				{
					base.LastLogin = value;
					this.OnPropertyChanged("LastLogin");
				}
			}
		}

		public override string LastName
		{
			get
			{
				return base.LastName;
			}
			set
			{
				if (base.LastName != value)
				{
					base.LastName = value;
					this.OnPropertyChanged("LastName");
				}
			}
		}

		public override int MothershipId
		{
			get
			{
				return base.MothershipId;
			}
			set
			{
				if (base.MothershipId != value)
				{
					base.MothershipId = value;
					this.OnPropertyChanged("MothershipId");
				}
			}
		}

		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				if (base.Name != value)
				{
					base.Name = value;
					this.OnPropertyChanged("Name");
				}
			}
		}

		public override string Password
		{
			get
			{
				return base.Password;
			}
			set
			{
				if (base.Password != value)
				{
					base.Password = value;
					this.OnPropertyChanged("Password");
				}
			}
		}

		public override int ProfileId
		{
			get
			{
				return base.ProfileId;
			}
			set
			{
				if (base.ProfileId != value)
				{
					base.ProfileId = value;
					this.OnPropertyChanged("ProfileId");
				}
			}
		}

		public override string Salt
		{
			get
			{
				return base.Salt;
			}
			set
			{
				if (base.Salt != value)
				{
					base.Salt = value;
					this.OnPropertyChanged("Salt");
				}
			}
		}

		public override string Token
		{
			get
			{
				return base.Token;
			}
			set
			{
				if (base.Token != value)
				{
					base.Token = value;
					this.OnPropertyChanged("Token");
				}
			}
		}
		/// <summary>
		/// Handlers are read from the event field; with none attached, as during the constructor,
		/// nothing is raised.
		/// </summary>
		private void OnPropertyChanged(string property)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Maps a column name to its current message; filled and emptied only by the indexer, and
		/// initialized before the constructor body runs.
		/// </summary>
		Dictionary<string, string> errorList = new Dictionary<string, string>();

		/// <summary>
		/// Copies every settable public property of the given account onto this one through the setters
		/// above. The argument must not be null. If it is a plain Accounts, ConfirmPassword is not
		/// copied and stays null.
		/// </summary>
		public Account(Accounts account)
		{
			foreach (var prop in account.GetType().GetProperties())
			{
				// Indexers can't be set with a plain value and read-only properties have no
				// setter, so both are skipped.
				if (prop.GetIndexParameters().Length > 0 || !prop.CanWrite)
				{
					continue;
				}

				// The setter is looked up on the argument's runtime type but invoked on this; for
				// a virtual property, reflection dispatches to the override in Account.
				PropertyInfo info = account.GetType().GetProperty(prop.Name);
				info.SetValue(this, prop.GetValue(account, null), null);
			}
		}

		public string Error
		{
			get
			{
				string error = string.Empty;
				if (errorList.Count > 0)
				{
					error = string.Join(";", (from x in errorList select x.Key + "=" + x.Value).ToArray());
				}
				return error;
			}
		}

		public string this[string columnName]
		{
			get
			{
				string error = string.Empty;
				// Columns not listed here always yield an empty string.
				switch (columnName)
				{
					case "FirstName":
						if (string.IsNullOrEmpty(FirstName))
						{
							error = "first name is required";
						}

						break;

					case "LastName":
						if (string.IsNullOrEmpty(LastName))
						{
							error = "last name is required";
						}

						break;

					case "Email":
						if (string.IsNullOrEmpty(Email))
						{
							error = "email@yourcompany.com";
						}

						break;

					case "Password":
						if (string.IsNullOrEmpty(Password))
						{
							error = "please enter your password";
						}

						break;

					case "ConfirmPassword":
						if (string.IsNullOrEmpty(ConfirmPassword))
						{
							error = "please re-enter your password";
						}

						break;
				}

				string existingError = string.Empty;
				if (!string.IsNullOrEmpty(error))
				{
					// An existing entry is kept as it is; each column has one fixed message, so it
					// already matches.
					if (!errorList.TryGetValue(columnName, out existingError))
					{
						errorList.Add(columnName, error);
					}
				}

				// A valid column clears any earlier entry, so Error shrinks as fields are filled
				// in.
				if (string.IsNullOrEmpty(error))
				{
					if (errorList.TryGetValue(columnName, out existingError))
					{
						errorList.Remove(columnName);
					}
				}

				return error;
			}
		}
	}
}
