namespace RPCPluginNet
{
    /// <summary>
    /// The plug-in as a whole. ParametersWindow only keeps a static field of this type.
    /// </summary>
    public class RPCPlugin
    {
    }
}
