/*
 * Abstract JSON round-trip base: subclasses implement ToJSON and FromJSON on top of the protected
 * Serialize and Deserialize helpers, both built on Json.NET.
 */
using Newtonsoft.Json;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public abstract class ASerializable2
    {

        public abstract string ToJSON();

        public abstract void FromJSON(string json);

        /// <summary>
        /// Writes indented JSON with $id and $ref metadata, so an object referenced twice is
        /// written once.
        /// </summary>
        protected string Serialize<T>(T objToSerialize)
        {
            return JsonConvert.SerializeObject(objToSerialize, Formatting.Indented, new JsonSerializerSettings { PreserveReferencesHandling = PreserveReferencesHandling.All });
        }

        /// <summary>
        /// The input is JSON text parsed by Json.NET.
        /// </summary>
        protected T Deserialize<T>(string jsonToDeserialize) where T : class
        {
            return JsonConvert.DeserializeObject<T>(jsonToDeserialize);
        }
    }
}
