/*
 * Keeps one native client pointer, shared by every RPCClient, and passes it to wrapperImpl to
 * update the ACM. Explicit disposal and finalizer-driven disposal both end in __delete, and
 * Dispose() then suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using RPCapi;
using RPCPluginNet.Internal;


namespace RPCPluginNet
{
    public partial class RPCClient : IDisposable
    {
        
        /// <summary>
        /// Static, so every RPCClient object reads and writes this same pointer.
        /// </summary>
        internal static unsafe RPCClientInternal* m_RPCClient;

        private void __Dispose()
        {
            __delete();
        }

        public unsafe void updateACM()
        {
            wrapperImpl.UpdateACM(m_RPCClient);
        }

        internal static unsafe RPCClientInternal* Client()
        {
            return m_RPCClient;

        }       
        
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                __Dispose();
            else
            {
                __delete();
            }

        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

}
