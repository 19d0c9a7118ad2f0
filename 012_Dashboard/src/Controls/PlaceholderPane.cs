namespace Dashboard.Controls
{
    /// <summary>
    /// The pane shared by the placeholders of one category (BasePlaceholder.BasePane).
    /// </summary>
    public class PlaceholderPane
    {
    }

    /// <summary>
    /// The tree shared by the placeholders of one category (BasePlaceholder.BaseTreeModel).
    /// </summary>
    public class TreeModel
    {
    }
}
