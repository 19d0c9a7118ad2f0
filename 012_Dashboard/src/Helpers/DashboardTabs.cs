/*
 * Builds the dashboard's tab list, mapping each tab title to its view model type.
 */
using Dashboard.Components;
using Dashboard.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Dashboard.Helpers
{
    public static class DashboardTabs
    {
		/// <summary>
		/// The last tab's title is the current user's email; if it matches another title, the
		/// initializer throws on the duplicate key.
		/// </summary>
		public static Dictionary<string, Type> GetTabs()
		{
			Dictionary<string, Type> tabs = new Dictionary<string, Type>
				{
					{ "Browse / Organize", typeof(BrowseMenuViewModel) },
					{ "Create", typeof (CreationMenuViewModel)},
					{ "Store", typeof(StoreMenuViewModel) },
					{ Context.Current.CurrentUser.Email, typeof(LicenseMenuViewModel)}
				};

			return tabs;
		}
    }
}
