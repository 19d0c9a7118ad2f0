/*
 * Holds a native instance pointer, an edit UI pointer and a managed RPCClientInstance, and passes
 * time and invalidate calls on to that client instance. SetRPCClientInstance must run before
 * RPCsetTime, RPCInvalidate or RPCsetInvalidate, because the field is otherwise null and those
 * calls would throw NullReferenceException. The buffer helpers dispose textures, texture meshes
 * and meshes that callers hand back.
 */
using System;
using System.Runtime.InteropServices;
using RPCapi;
using System.Windows;


namespace RPCPluginNet
{
    public partial class RPCInstance : IDisposable
    {
        public enum CONTENT_TYPE
        {
            TwoD = 1,
            TwoPointFiveD = 2,
            ThreeD = 3,
            ThreePointFiveD = 4,
            SMART = 5
        };

        /// <summary>
        /// Values don't follow declaration order: each dependent member takes the odd value and its
        /// independent partner the next even one, e.g. VIEW_DEPENDENT_MESH 3 and
        /// VIEW_INDEPENDENT_MESH 4, so integer casts must use these numbers.
        /// </summary>
        public enum PROPERTY
        {
            GEOMETRY = 1,
            SPEED = 2,
            VIEW_INDEPENDENT_MESH = 4,
            VIEW_DEPENDENT_MESH = 3,
            VIEW_INDEPENDENT_TEXTURE = 6,
            VIEW_DEPENDENT_TEXTURE = 5,
            TIME_INDEPENDENT_MESH = 8,
            TIME_DEPENDENT_MESH = 7,
            TIME_DEPENDENT_TEXTURE = 9,
            TIME_INDEPENDENT_TEXTURE = 10
        };

        private RPCClientInstance m_rpcClientInstance;

        internal unsafe RPCapi.Instance* m_instance;
        internal unsafe InstanceInterface* m_editUI;
        
       private void __Dispose()
        {
            __delete();
        }

        

        public RPCClientInstance GetClientInstance()
        {
            return m_rpcClientInstance;
        }        

        /// <summary>
        /// Always returns true; null is accepted, and any earlier instance is replaced without
        /// being disposed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetRPCClientInstance(RPCClientInstance clientInstance)
        {
            bool returnValue = true;
	        m_rpcClientInstance = clientInstance;

            return returnValue;
        }

        /// <summary>
        /// numTextures must not exceed textures.Length; null entries are skipped, and only the
        /// caller's array reference is cleared, not the textureMesh one.
        /// </summary>
        public void DeleteTxtureBuffer(int numTextures, ref RPCTexture[] textures, ref RPCTextureMesh textureMesh)
        {
            for (int i = 0; i < numTextures; i++)
            {
                if(null != textures[i])
                    textures[i].Dispose();
                
            }
            textures = null;

            if(null != textureMesh)
                textureMesh.Dispose();
            
        }

        public void DeleteMeshBuffer(ref RPCMesh mesh)
        {
            if (null != mesh)
                mesh.Dispose();
        }

        /// <summary>
        /// Throws if no client instance has been set.
        /// </summary>
        public void RPCsetTime(int timeFrame)
        {
            m_rpcClientInstance.RPCsetTime(timeFrame);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool RPCInvalidate()
        {
            return m_rpcClientInstance.Invalidate();
        }

        public void RPCsetInvalidate([MarshalAs(UnmanagedType.U1)] bool invalidate)
        {
            m_rpcClientInstance.SetInvalidate(invalidate);
        }

	    internal unsafe void SetInternalData(RPCapi.Instance* instance)
        {
            m_instance = instance;
        }

	    internal unsafe RPCapi.Instance* GetInternalData()
        {
            return m_instance;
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
