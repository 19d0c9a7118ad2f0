namespace Dashboard.Utilities
{
    /// <summary>
    /// Where the content synchronization with the server stands.
    /// </summary>
    public enum SyncStateEnum
    {
        SyncStart
    }
}
