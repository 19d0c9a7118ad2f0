using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dashboard.Controls;
using Dashboard.Models;

namespace Dashboard.ViewModels
{
    /// <summary>
    /// The Store tab: one page and no flyout.
    /// </summary>
    public class StoreMenuViewModel : IMenuViewModel
    {
        public ObservableCollection<MenuItemModel> MenuList { get; set; }

        public StoreMenuViewModel()
        {
            MenuList = new ObservableCollection<MenuItemModel>();
            MenuList.Add(new MenuItemModel { MenuDescription = "Store", Enabled = true });
        }

        public Dictionary<string, System.Type> GetMenuItems()
        {
            return new Dictionary<string, System.Type>
            {
                {"Store", typeof (StoreControlPlaceholder)}
            };
        }

        public bool HasChildren()
        {
            return false;
        }
    }
}
