// Stand-in for the native RPC engine's client side (RPCPluginNet::Internal) and the wrapper calls
// RPCPluginNet makes into it. No engine and no licence manager are here: nothing is drawn, no
// dialog opens and no licence is granted.
using System;
using RPCapi;

namespace RPCPluginNet.Internal
{
    public struct RPCClientInternal
    {
    }

    public struct RPCClientInstanceInternal
    {
        public int time;
        public bool invalidate;
    }

    public static unsafe class wrapperImpl
    {
        /// <summary>
        /// Refreshes the engine's licence manager (ACM); there is none here.
        /// </summary>
        public static void UpdateACM(RPCClientInternal* client)
        {
        }

        /// <summary>
        /// A client instance the engine never made (null) keeps nothing.
        /// </summary>
        public static void ClientInstanceSetTime(RPCClientInstanceInternal* clientInstance, int frameTime)
        {
            if (clientInstance != null)
                clientInstance->time = frameTime;
        }

        public static bool ClientInstanceInvalidate(RPCClientInstanceInternal* clientInstance)
        {
            return clientInstance != null && clientInstance->invalidate;
        }

        public static void ClientInstanceSetInvalidate(RPCClientInstanceInternal* clientInstance, bool invalidate)
        {
            if (clientInstance != null)
                clientInstance->invalidate = invalidate;
        }

        /// <summary>
        /// Opens the instance's parameters dialog as a child window of parent.
        /// </summary>
        public static void InstanceInterfaceShowParametersDialog(InstanceInterface* editUI, IntPtr parent)
        {
        }

        /// <summary>
        /// Releases an engine object; the engine here allocates none.
        /// </summary>
        public static void Delete(void* native)
        {
        }
    }
}
