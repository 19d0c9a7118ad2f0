/*
 * Builds a two-entry license menu and pairs each entry's description with a placeholder control
 * type; the administration entry is enabled only for users holding the LicenseAdmin role.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Dashboard.Components;

using Dashboard.Models;

using Dashboard.Controls;

namespace Dashboard.ViewModels
{
    public class LicenseMenuViewModel : IMenuViewModel
    {
        public ObservableCollection<MenuItemModel> MenuList { get; set; }

        public LicenseMenuViewModel()
        {
            MenuList = new ObservableCollection<MenuItemModel>();

            // The role test is read once here, so a role change later does not update Enabled on
            // the existing item.
            bool ayes = Context.Current.UserRoles.Contains("LicenseAdmin");

            MenuList.Add(new MenuItemModel { MenuDescription = "License Administration", Enabled = ayes});            

            MenuList.Add(new MenuItemModel { MenuDescription = "Account Information", Enabled = true });
        }
      
        public Dictionary<string, Type> GetMenuItems()
        {           
            // Keys repeat the MenuDescription texts above, and a new dictionary is built on each
            // call.
            return new Dictionary<string, Type>
            {
                {"License Administration", typeof(AdminControlPlaceholder)},                
                {"Account Information", typeof(AccountControlPlaceholder)}
            };
        }

        public bool HasChildren()
        {
            return true; 
        }
        
      }

 }
