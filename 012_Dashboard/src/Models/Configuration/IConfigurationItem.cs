namespace Dashboard.Models.Configuration
{
    /// <summary>
    /// A setting that an administrator can lock with Override.
    /// </summary>
    public interface IConfigurationItem
    {
        bool Override { get; set; }
    }
}
