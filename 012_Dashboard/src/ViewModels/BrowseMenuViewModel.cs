/*
 * Supplies the browse menu as two enabled entries for display, together with a map from each
 * entry's caption to the control type that the entry opens. Each caption in MenuList must exactly
 * match a key in GetMenuItems for the lookup to succeed.
 */
using System;
using System.Collections.Generic;
using Dashboard.Models;
using System.Collections.ObjectModel;
using Dashboard.Controls;

namespace Dashboard.ViewModels
{
    public class BrowseMenuViewModel : IMenuViewModel
    {
        public BrowseMenuViewModel()
        {
            this.MenuList = new ObservableCollection<MenuItemModel>();
            this.MenuList.Add(new MenuItemModel { MenuDescription = "Content Browser", Enabled = true});
            this.MenuList.Add(new MenuItemModel { MenuDescription = "Tag Editor", Enabled = true });
        }

        public ObservableCollection<MenuItemModel> MenuList
        {
            get;
            set;
        }

        public Dictionary<string, Type> GetMenuItems()
        {
            // Builds a new dictionary on each call.
            return new Dictionary<string, Type> {
                { "Content Browser", typeof(BrowseControlPlaceholder) },
               { "Tag Editor", typeof(ModifyTagPlaceholder) }
            };
        }

        public bool HasChildren()
        {
            // Returns true unconditionally, reporting that this menu has sub-entries.
            return true;
        }
    }
}
