// Stand-in for Spring.NET (not served): the factory object contract of the object container.
namespace Spring.Objects.Factory
{
    /// <summary>
    /// An object whose product, not itself, is what the context hands out under its name.
    /// </summary>
    public interface IFactoryObject
    {
        object GetObject();
    }
}
