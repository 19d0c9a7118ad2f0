using System;
using System.Runtime.CompilerServices;
using RPCapi;
using RPCPluginNet.Internal;

[assembly: InternalsVisibleTo("ZalviRa.Dashboard.Tests")]

namespace RPCPluginNet
{
    public partial class RPCClient
    {
        /// <summary>
        /// Releases the shared native client, the one every RPCClient object holds.
        /// </summary>
        private unsafe void __delete()
        {
            wrapperImpl.Delete(m_RPCClient);
            m_RPCClient = null;
        }
    }

    public partial class RPCClientInstance
    {
        private unsafe void __delete()
        {
            wrapperImpl.Delete(m_clientInstanceInternal);
            m_clientInstanceInternal = null;
        }
    }

    public partial class RPCInstance
    {
        /// <summary>
        /// Opens the plug-in's parameters dialog for this instance as a child window of parent.
        /// </summary>
        public unsafe void ShowParametersDialog(IntPtr parent)
        {
            wrapperImpl.InstanceInterfaceShowParametersDialog(m_editUI, parent);
        }

        private unsafe void __delete()
        {
            wrapperImpl.Delete(m_editUI);
            wrapperImpl.Delete(m_instance);
            m_editUI = null;
            m_instance = null;
        }
    }

    public partial class RPCMesh
    {
        /// <summary>
        /// Copies the native mesh's faces and vertices into the managed arrays and counts.
        /// </summary>
        private unsafe void Init()
        {
            m_numFaces = m_rpcApiMesh->numFaces;
            m_numVerts = m_rpcApiMesh->numVerts;
            m_faces = new Face[m_numFaces];
            int* face = m_rpcApiMesh->faces;
            for (int i = 0; i < m_numFaces; i++, face += 6)
                m_faces[i] = new Face(face[0], face[1], face[2], face[3], face[4], face[5]);

            m_vertices = new Vertex[m_numVerts];
            double* vertex = m_rpcApiMesh->vertices;
            for (int i = 0; i < m_numVerts; i++, vertex += 3)
                m_vertices[i] = new Vertex(vertex[0], vertex[1], vertex[2]);
        }

        private unsafe void __delete()
        {
            wrapperImpl.Delete(m_rpcApiMesh);
            m_rpcApiMesh = null;
        }
    }

    public partial class RPCTexture
    {
        private unsafe void __delete()
        {
            wrapperImpl.Delete(m_texture);
            m_texture = null;
        }
    }

    public partial class RPCTextureMesh
    {
        private unsafe void __delete()
        {
            wrapperImpl.Delete(m_textureMesh);
            m_textureMesh = null;
        }
    }
}
