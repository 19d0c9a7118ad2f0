/*
 * Abstract payload base whose GetData returns null unless a subclass overrides it.
 */
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public abstract class Payload : ASerializable2
    {
        public virtual T GetData<T>() where T : class
        {
            return null;
        }
    }
}
