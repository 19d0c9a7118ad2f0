/*
 * Defines a triangle mesh whose faces store three vertex indices and three edge indices, and whose
 * vertices are 3D double points. setInternalData stores the native mesh pointer and then calls
 * Init. The getters return the stored arrays and counts directly.
 */
using System;
using System.Runtime.InteropServices;
using RPCapi;


namespace RPCPluginNet
{
    public partial class RPCMesh : IDisposable
    {
	    public class Face
	    {
            public int Vertex0;
            public int Vertex1;
            public int Vertex2;
            public int Edge0;
            public int Edge1;
            public int Edge2;
            public Face(int iv0, int iv1, int iv2, int ie0, int ie1, int ie2)
            {
                Vertex0 = iv0;
                Vertex1 = iv1;
                Vertex2 = iv2;
                Edge0 = ie0;
                Edge1 = ie1;
                Edge2 = ie2;
            }
	    }

	    public class Vertex
	    {
            public double x;
            public double y;
            public double z;

            public Vertex(double ix, double iy, double iz)
            {
                x = ix;
                y = iy;
                z = iz;
            }
	    }

        /// <summary>
        /// Getters return these arrays themselves, not copies, so changes made by callers are seen
        /// by the mesh.
        /// </summary>
        private Face[] m_faces;
        private Vertex[] m_vertices;
        /// <summary>
        /// The counts are separate fields; the code shown never compares them with the array
        /// lengths.
        /// </summary>
        private int m_numFaces;
        private int m_numVerts;

        internal unsafe RPCapi.Mesh* m_rpcApiMesh;

        public 	RPCMesh(){ }
        

        private void __Dispose()
        {
           __delete();
        }

        public Face[] GetFaces()
        {
            return m_faces;
        }

        public Vertex[] GetVertices()
        {
            return m_vertices;
        }

        public int GetNumFaces()
        {
            return m_numFaces;
        }

        public int GetNumVerts()
        {
            return m_numVerts;
        }

        /// <summary>
        /// The pointer is assigned before Init runs, so Init sees the new mesh.
        /// </summary>
        internal unsafe void setInternalData(RPCapi.Mesh* mesh)
        {
            m_rpcApiMesh = mesh;
		    Init();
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
