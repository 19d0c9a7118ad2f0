// Stand-in for the native RPC engine's objects (RPCapi::Instance, Mesh, Texture, TextureMesh,
// InstanceInterface) that RPCPluginNet wraps. Only the mesh carries data here.
namespace RPCapi
{
    public struct Instance
    {
    }

    /// <summary>
    /// An instance's edit interface, which shows its parameters dialog.
    /// </summary>
    public struct InstanceInterface
    {
    }

    /// <summary>
    /// A triangle mesh: six ints per face (three vertex indices, then three edge values) and three
    /// doubles per vertex (x, y, z).
    /// </summary>
    public unsafe struct Mesh
    {
        public int numFaces;
        public int numVerts;
        public int* faces;
        public double* vertices;
    }

    public struct Texture
    {
    }

    public struct TextureMesh
    {
    }
}
