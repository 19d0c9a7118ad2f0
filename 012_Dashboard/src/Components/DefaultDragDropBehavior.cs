namespace Dashboard.Components
{
    /// <summary>
    /// Where dragged content goes: Revit over its pipe, other programs as files, or whichever is
    /// found.
    /// </summary>
    public enum DefaultDragDropBehavior
    {
        Revit,
        Autodetect,
        Other
    }
}
