/*
 * Wraps a native texture pointer that starts null and is set through setInternalData, and defines
 * codes for channel, scaling and material property names. Disposal ends in __delete on both paths.
 */
using System;
using System.Runtime.InteropServices;
using RPCapi;


namespace RPCPluginNet
{
    public partial class RPCTexture : IDisposable
    {
        public enum CHANNEL_CODE
        {
        	RGB = 0,
        	ALPHA = 1
        };

        public enum SCALE_CODE
        {
            FAST = 1,
        	SLOW = 2
        };

        public enum PROPERTY_NAMES
        {
            SHININESS = 0,
            SHININESS_STRENGTH = 1,
            SELF_ILLUMINATION = 2,
            TWO_SIDED = 3
        }


        internal unsafe RPCapi.Texture* m_texture;

        public unsafe RPCTexture()
        {
            // Explicit null, though the field would be null by default.
            m_texture = null;
        }


        private void __Dispose()
        {
            __delete();
        }

        /// <summary>
        /// Only the caller's variable is set to null; other references keep the array alive, and no
        /// native memory is touched here.
        /// </summary>
        public void DeleteBuffer(ref byte[] buffer)
        {
	        buffer = null;
        }

        internal unsafe void setInternalData(RPCapi.Texture* texture)
        {
            m_texture = texture;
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
