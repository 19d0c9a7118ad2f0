/*
 * Wraps a pointer to a native client instance and forwards frame time and the invalidate flag to
 * wrapperImpl through it. The constructor leaves the pointer null.
 */
using System;
using System.Runtime.InteropServices;
using RPCapi;
using RPCPluginNet.Internal;

namespace RPCPluginNet
{
    public partial class RPCClientInstance : IDisposable
    {

        private unsafe RPCClientInstanceInternal* m_clientInstanceInternal;

        public RPCClientInstance()
        { }

        private void __Dispose()
        {
            __delete();
        }

        public unsafe void RPCsetTime(int frameTime)
        {
            wrapperImpl.ClientInstanceSetTime(m_clientInstanceInternal, frameTime);
        }

        /// <summary>
        /// U1 marshals the result as a one-byte boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Invalidate()
        {
            return wrapperImpl.ClientInstanceInvalidate(m_clientInstanceInternal);
        }

        public unsafe void SetInvalidate([MarshalAs(UnmanagedType.U1)] bool invalidate)
        {
            wrapperImpl.ClientInstanceSetInvalidate(m_clientInstanceInternal, invalidate);
        }

        /// <summary>
        /// Both branches reach __delete; the flag only decides whether the call passes through
        /// __Dispose.
        /// </summary>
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
