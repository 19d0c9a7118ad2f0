/*
 * Typed message that adds a Payload<T>. The JSON constructor calls the virtual FromJSON, which
 * deserializes a separate instance and copies its action and payload into this one.
 */
using Newtonsoft.Json;
using System;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class Message<T> : Message where T : class
    {
        public Message()
            : base()
        {
        }

        public Message(String json) : base()
        {
            this.FromJSON(json);
        }

        public Message(ActionType action, Payload<T> payload)
        {
            this.Action = action;
            this.Payload = payload;
        }

        /// <summary>
        /// The object being transmitted.
        /// </summary>
        public virtual Payload<T> Payload { get; set; }

        public Payload<T> GetPayload()
        {
            return Payload;
        }

        public void SetPayload(Payload<T> payload)
        {
            this.Payload = payload;
        }

        public override string ToJSON()
        {
            return Serialize<Message<T>>(this);
        }

        /// <summary>
        /// Only Action and Payload are taken from the parsed message; sender fields such as
        /// IPAddress or MachineName keep their current values.
        /// </summary>
        public override void FromJSON(string json)
        {
            Message<T> m = Deserialize<Message<T>>(json);

            CopyFrom(m);
        }

        public void CopyFrom(Message<T> other)
        {
            this.Action = other.Action;
            this.Payload = other.Payload;
        }
    }
}
