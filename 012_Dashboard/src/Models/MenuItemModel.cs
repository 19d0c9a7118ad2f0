namespace Dashboard.Models
{
    /// <summary>
    /// One entry of a tab's flyout menu.
    /// </summary>
    public class MenuItemModel
    {
        public string MenuDescription { get; set; }
        public bool Enabled { get; set; }
    }
}
