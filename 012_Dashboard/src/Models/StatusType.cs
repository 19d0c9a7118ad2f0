namespace Dashboard.Models
{
    /// <summary>
    /// State of a window waiting on a server call.
    /// </summary>
    public enum StatusType
    {
        Waiting,
        OK,
        Critical,
        Error
    }
}
