/*
 * Typed message that also carries an Exception alongside the action and payload passed to the base
 * constructor.
 */
using Newtonsoft.Json;
using System;

namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class ReturnMessage<T> : Message<T> where T : class
    {
        public System.Exception Exception {get;set;}
        public ReturnMessage(ActionType actionType, Payload<T> obj)
            : base(actionType, obj)
        {

        }
    }
}
