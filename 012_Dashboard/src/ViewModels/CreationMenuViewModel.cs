/*
 * Offers one enabled menu entry labelled RPC Creator and maps that same label to the
 * CreationControlPlaceholder type, so the displayed item and its control type share one string
 * key.
 */
using Dashboard.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dashboard.Models;

namespace Dashboard.ViewModels
{
    public class CreationMenuViewModel : IMenuViewModel
    {
        public ObservableCollection<MenuItemModel> MenuList { get; set; }

        public CreationMenuViewModel()
        {
            MenuList = new ObservableCollection<MenuItemModel>();
            MenuList.Add(new MenuItemModel {MenuDescription = "RPC Creator", Enabled = true});
        }

        public Dictionary<string, System.Type> GetMenuItems()
        {
            return new Dictionary<string, System.Type>
            {
                {"RPC Creator", typeof (CreationControlPlaceholder)}
            };
        }

        public bool HasChildren()
        {
            // Reports children whatever MenuList currently holds.
            return true;
        }
    }
}
