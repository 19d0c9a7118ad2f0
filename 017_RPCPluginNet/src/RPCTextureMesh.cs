/*
 * Defines a texture mesh whose faces hold three vertex indices plus a texture index, and whose
 * vertices carry two coordinates. A native texture mesh pointer starts null and is set through
 * setInternalData. Disposal follows the same pattern as the other wrappers.
 */
using System;
using System.Runtime.InteropServices;
using RPCapi;


namespace RPCPluginNet
{
    public partial class RPCTextureMesh : IDisposable
    {
        public class Face
        {
            public int Vertex0;
            public int Vertex1;
            public int Vertex2;
            public int textureIndex;
            public Face(int iv0, int iv1, int iv2, int iTextureIndex)
            {
                Vertex0 = iv0;
                Vertex1 = iv1;
                Vertex2 = iv2;
                textureIndex = iTextureIndex;
            }
        }

        /// <summary>
        /// Has only x and y, unlike RPCMesh.Vertex, which also carries z.
        /// </summary>
        public class Vertex
        {
            public double x;
            public double y;
            public Vertex(double ix, double iy)
            {
                x = ix;
                y = iy;
            }
        }

        internal unsafe RPCapi.TextureMesh* m_textureMesh;

        public unsafe RPCTextureMesh()
        {
            m_textureMesh = null;
        }

        private void __Dispose()
        {
            
            __delete();
        }

        /// <summary>
        /// Stores the pointer only; unlike RPCMesh.setInternalData it calls no Init afterwards.
        /// </summary>
        internal unsafe void setInternalData(RPCapi.TextureMesh* textureMesh)
        {
            m_textureMesh = textureMesh;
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
