using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace MeshSimplification
{
    public class Mesh
    {
        public List<Vertex> verts;
        public List<Face> faces;

        public Mesh()
        {
            verts = new List<Vertex>();
            faces = new List<Face>();
        }

        /// <summary>
        /// Writes the mesh as a Wavefront OBJ file; face indices are 1-based.
        /// </summary>
        public void save(string fname)
        {
            using (StreamWriter writer = new StreamWriter(fname))
            {
                foreach (Vertex v in verts)
                    writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "v {0} {1} {2}", v.x, v.y, v.z));

                foreach (Face f in faces)
                    writer.WriteLine("f {0} {1} {2}", f.v1 + 1, f.v2 + 1, f.v3 + 1);
            }
        }
    }
}
