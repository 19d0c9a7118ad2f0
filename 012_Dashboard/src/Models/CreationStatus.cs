namespace Dashboard.Models
{
    /// <summary>
    /// Where a creation stands: waiting for a title and height, ready to create, queued, created,
    /// or not creatable.
    /// </summary>
    public enum CreationStatus
    {
        NotReady,
        Ready,
        Queued,
        Unavailable,
        Finished
    }
}
