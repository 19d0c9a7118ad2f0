/*
 * Message carrying a Contents payload. One constructor fills the message from JSON through the
 * base FromJSON, and the other wraps a Contents in a new Payload with an action.
 */
using Newtonsoft.Json;
using System;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class ContentMessage : Message<Contents>
    {
        public ContentMessage(String json)
            : base(json)
        {
        }

        public ContentMessage(ActionType action, Contents payload)
            : base(action, new Payload<Contents>(payload))
        {
        }

        public override Payload<Contents> Payload 
        {
            get
            {
                return base.Payload;
            }
            set
            {
                base.Payload = value;
            }
        }
    }
}
