using System.Collections.Generic;

namespace Dashboard.ViewModels
{
    /// <summary>
    /// View model of an outer tab: the inner tabs it holds, by menu text, and the placeholder type
    /// shown for each.
    /// </summary>
    public interface IMenuViewModel
    {
        Dictionary<string, System.Type> GetMenuItems();

        bool HasChildren();
    }
}
