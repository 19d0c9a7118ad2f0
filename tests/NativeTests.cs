using RPCPluginNet;
using Xunit;

namespace ZalviRa.Dashboard.Tests
{
    public unsafe class NativeTests
    {
        [Fact]
        public void TileContextSplitsTheImageIntoRowsAndColumns()
        {
            TileContext* tr = Module1.trNew();
            Module1.trTileSize(tr, 256, 256, 0);
            Module1.trImageSize(tr, 600, 1000);
            Module1.trRowOrder(tr, TRenum.TR_ROWS);
            Assert.Equal(3, Module1.trGet(tr, TRenum.TR_COLUMNS));
            Assert.Equal(4, Module1.trGet(tr, TRenum.TR_ROWS));
            Assert.Equal((int)TRenum.TR_BOTTOM_TO_TOP, Module1.trGet(tr, TRenum.TR_ROW_ORDER));
            Module1.trDelete(tr);
        }

        [Fact]
        public void MeshTakesFacesAndVerticesFromTheNativeMesh()
        {
            int* faces = stackalloc int[] { 0, 1, 2, 7, 8, 9 };
            double* vertices = stackalloc double[] { 0, 0, 0, 1, 0, 0, 0, 1, 0.5 };
            RPCapi.Mesh native = new RPCapi.Mesh { numFaces = 1, numVerts = 3, faces = faces, vertices = vertices };
            RPCMesh mesh = new RPCMesh();
            mesh.setInternalData(&native);
            RPCMesh.Face face = mesh.GetFaces()[0];
            Assert.Equal(new[] { 1, 3, 0, 1, 2, 7, 8, 9 }, new[] { mesh.GetNumFaces(), mesh.GetNumVerts(), face.Vertex0, face.Vertex1, face.Vertex2, face.Edge0, face.Edge1, face.Edge2 });
            Assert.Equal(0.5, mesh.GetVertices()[2].z);
        }
    }
}
