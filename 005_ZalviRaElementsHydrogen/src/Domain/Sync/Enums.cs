/*
 * Defines sync action, operation and plugin connection enums; members have no explicit values, so
 * they number from zero.
 */
namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public enum ActionType
    {
        verifyContentIdentity
    }
    public enum Operation
    {
        Create,
        Download,
        Delete,
        Send
    }


    public enum PluginConnectionType
    {
        licenseRequest,
        contentRequest,
    };
}
