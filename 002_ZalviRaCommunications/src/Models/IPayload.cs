namespace ZalviRa.Communications.Models
{
    public interface IPayload
    {
        /// <summary>
        /// Serializes this payload to the string that Deconstruct reads back.
        /// </summary>
        string Construct();


        IPayload Deconstruct(string json);

        bool Equals(IPayload p);

        /// <returns>A string that contains the assembly name that u need to deconstruct to</returns>
        string AssemblyString();

        /// <returns>A string that contains the type of the object used to deconstruct to</returns>
        string TypeString();
    }
}
