namespace Dashboard.Controls
{
    /// <summary>
    /// How the browse results are shown.
    /// </summary>
    public enum CurrentViewEnum
    {
        IconView,
        ListView,
        ViewportView
    }

    /// <summary>
    /// Order of the tag filter list.
    /// </summary>
    public enum TagSortEnum
    {
        popular,
        alphabetical
    }
}
