/*
 * Response envelope with a status, a message, the data's type name and the data as JSON text.
 * DeserializeToRawObject resolves that name and decodes data into it, but only when the type
 * passes the IsDataType whitelist.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class JsonResponse
    {
        public int status { set; get; }
        public string message { set; get; }
        public string data_type { set; get; }
        public string data { set; get; }

        public object DeserializeToRawObject()
        {
            // A name that is not assembly-qualified resolves only in the executing assembly and
            // the core library. An unresolved name gives null, and JsonConvert then decodes into
            // untyped tokens without any check.
            Type t = Type.GetType(this.data_type);
            if (t != null && !IsDataType(t))
            {
                throw new InvalidOperationException("Unsupported data type: " + this.data_type);
            }
            return JsonConvert.DeserializeObject(this.data, t);
        }

        private static bool IsDataType(Type t)
        {
            if (t.IsArray)
                return IsDataType(t.GetElementType());
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid))
                return true;
            // Example: List<int> passes as a core generic whose argument is primitive. TimeSpan
            // fails, because it is a core type that is neither generic nor listed above.
            bool ownOrCore = t.Assembly == typeof(JsonResponse).Assembly
                || (t.IsGenericType && t.Assembly == typeof(object).Assembly);
            return ownOrCore && (!t.IsGenericType || t.GetGenericArguments().All(IsDataType));
        }
    }
}
