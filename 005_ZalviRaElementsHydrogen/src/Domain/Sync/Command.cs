/*
 * Carries one sync action with the object it acts on, stored as a type name plus JSON text so the
 * command itself can be written as JSON. The two-argument constructor fills both from a live
 * object. DeserializeToRawObject turns them back into RawObject, which Serialize leaves out.
 */
using System;
using Newtonsoft.Json;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class Command
    {
        public enum ActionType { 
            Save, 
            Update, 
            Delete, 
            Download, 
            Upload, 
            SyncTags, 
            SyncChannelContent 
        }

        public virtual ActionType Action { get; set; }
        public virtual string ObjectType { get; set; }
        public virtual string Object { get; set; }

        [JsonIgnore]
        public virtual object RawObject { get; set; }

        public Command() { }

        public Command(ActionType action, object o)
        {
            Action = action;
            // Stores the full type name, such as "ZalviRa.Elements.Hydrogen.Domain.ContentTag"; a
            // null o throws NullReferenceException here.
            ObjectType = o.GetType().ToString();
            Object = JsonConvert.SerializeObject(o);
        }

        public void DeserializeToRawObject()
        {
           // GetType searches only the assembly holding Command and returns null instead of
           // throwing for an unknown name. With no type, Json.NET deserializes into its untyped
           // form.
           Type t = String.IsNullOrEmpty(ObjectType) ? null : typeof(Command).Assembly.GetType(ObjectType, false);
           RawObject = JsonConvert.DeserializeObject(Object, t);
        }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
