using System;
using System.Collections.Generic;
using System.Linq;

namespace MeshSimplification
{
    public abstract class ReduceableMesh
    {
        /// <summary>
        /// These are sentinel costs; zero is the only cost that counts as a free collapse.
        /// </summary>
        public static int INVALID_COLLAPSE = 9999999;
        public static int DETACHED_VERTEX = -9999999;

        public Mesh mesh;
        public List<int> map;
        public List<int> permutation;

        public List<ProgVertex> verts;
        public List<ProgFace> faces;
        public Edge[] edges;

        public EdgeStack invalidEdges;
        public CostStack costStack;

        public int invisibleTotal;  //hierachy support, hide faces that will be removed...

        // transformation
        public double sizeX, sizeY, sizeZ;
        public double transX, transY, transZ;
        public abstract int Reduce(double thresh);

        public abstract void ComputeEdgeCostAtVertex(ProgVertex v, bool insertCostStack);
        public abstract void ComputeEdgeCostAtVertex(ProgVertex v);

        public abstract void Collapse(ProgVertex u, ProgVertex v);

        public ReduceableMesh()
        {
            costStack = null;
            invisibleTotal = 0;
            mesh = null;
            edges = null;
            invalidEdges = null;
        }
        public ReduceableMesh(Mesh m)
        {
        }
        public void ComputeAllEdgeCollapseCosts()
        {
            for (int i = 0; i < verts.Count; ++i)
            {
                if (i % 1000 == 0)
                    Console.WriteLine("Commputing vertex cost {0} {1}\r", i, verts.Count);

                // compute the edge collpase cost for all edges that start from vertex v since v is the vertex ID
                ComputeEdgeCostAtVertex(verts[i]);
            }
        }

        /// <summary>
        /// Builds the vertex and face adjacency from m and records the bounding box of m: trans
        /// holds the minimum corner and size the extent.
        /// </summary>
        public void loadMesh(Mesh m, bool twoSided)
        {
            costStack = new CostStack();

            edges = new Edge[m.verts.Count];
            sizeX = sizeY = sizeZ = 0;
            // The minimum and maximum start at the first vertex, or at 0 for an empty mesh.
            transX = transY = transZ = 0;
            if (m.verts.Count > 0)
            {
                sizeX = transX = m.verts[0].x;
                sizeY = transY = m.verts[0].y;
                sizeZ = transZ = m.verts[0].z;
            }
            int i = 0;
            for (i = 0; i < m.verts.Count; i++)
            {
                if (m.verts[i].x > sizeX)
                    sizeX = m.verts[i].x;

                if (m.verts[i].y > sizeY)
                    sizeY = m.verts[i].y;

                if (m.verts[i].z > sizeZ)
                    sizeZ = m.verts[i].z;

                if (m.verts[i].x < transX)
                    transX = m.verts[i].x;

                if (m.verts[i].y < transY)
                    transY = m.verts[i].y;

                if (m.verts[i].z < transZ)
                    transZ = m.verts[i].z;
            }
            sizeX -= transX;
            sizeY -= transY;
            sizeZ -= transZ;
            // A zero extent is set to 1, so that any later division by size cannot divide by zero.
            if (sizeX == 0) sizeX = 1;
            if (sizeY == 0) sizeY = 1;
            if (sizeZ == 0) sizeZ = 1;

            verts = new List<ProgVertex>();
            for (i = 0; i < m.verts.Count; i++)
            {
                ProgVertex v = new ProgVertex(m.verts[i].x, m.verts[i].y, m.verts[i].z, i);
                verts.Add(v);
            }

            // can't to this if it's two sided, since it needs to do this for the reverse faces too !
            faces = new List<ProgFace>();
            for (i = 0; i < m.faces.Count; i++)
            {
                ProgFace pf = new ProgFace(verts[m.faces[i].v1], verts[m.faces[i].v2], verts[m.faces[i].v3]);

                //add the progressive faces
                faces.Add(pf);

                //add the neighbor face to these triangles
                for (int j = 0; j < 3; j++)
                {
                    //add the triangle to its neighbor triangles
                    pf.vertex[j].neighborFaces.Add(pf);

                    for (int k = 0; k < 3; k++)
                    {
                        if (j != k && !pf.vertex[j].neighborVerts.Contains(pf.vertex[k]))
                            pf.vertex[j].neighborVerts.Add(pf.vertex[k]);
                    }
                }
            }

            // need to also add neighbors for the inside polygons - remember for an extrusion it will contain <face, -face, face>
            // so all the inside faces dont come next to the outside faces, we can double the faces , i.e. make 2 sided extrusion.
            for (i = 0; i < m.faces.Count; i++)
            {
                ProgFace pf = faces[i];

                // For a two-sided mesh, the first half of the faces is paired with the second
                // half. When twoSided is false, each face is its own opposite.
                if (m.faces.Count / 2 > i)
                    pf.opposite = faces[i + (m.faces.Count / 2)];
                else
                    pf.opposite = faces[i - (m.faces.Count / 2)];

                if (twoSided == false)
                    pf.opposite = pf;
            }

            // check for the count of the original m2, before adding the extra two sided faces
            int total = m.faces.Count();

            Edge tailE;
            if (invalidEdges != null)
            {
                for (tailE = invalidEdges.getRoot(); tailE != null; tailE = tailE.tail)
                {
                    if (tailE.i != -1 && tailE.j != -1)
                    {
                        verts[tailE.i].invalidCandidates.Add(verts[tailE.j]);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the mesh at a level of detail of total vertices, and drops faces that become
        /// degenerate. The vertex list is kept whole.
        /// </summary>
        public Mesh exportMesh(int total)
        {
            Mesh m = new Mesh();

            // the degenerates can only be calculated against the whole mesh, since they are not an individual merges
            // the removal of vertices 1 total, gives back a value of 7 (for example) degenerates which does not show up a
            // the effect the collapse has, since it is dependent on the state of the mesh, which is not constant in progressive 
            // remesh, since progressive remesh calculates it all upfront on the prefaction of the format.
            int degenerates = 0;
            int i;
            for (i = 0; i < mesh.faces.Count; i++)
            {
                int v1 = Map(mesh.faces[i].v1, total);
                int v2 = Map(mesh.faces[i].v2, total);
                int v3 = Map(mesh.faces[i].v3, total);
                if (v1 == v2 || v2 == v3 || v3 == v1)
                    degenerates++;
            }

            int num_faces = 0;
            for (i = 0; i < mesh.verts.Count; i++)
            {
                m.verts.Add(mesh.verts[i]);
            }

            // copy the faces to the mesh
            for (i = 0; i < mesh.faces.Count; i++)
            {
                int v1 = Map(mesh.faces[i].v1, total);
                int v2 = Map(mesh.faces[i].v2, total);
                int v3 = Map(mesh.faces[i].v3, total);

                if (v1 != v2 && v2 != v3 && v3 != v1)
                {
                    num_faces++;
                    Face f = new Face(v1, v2, v3, 1.0, 1.0, 1.0);
                    m.faces.Add(f);
                }
            }
            return m;
        }
        // saves the first (total - degenerates) faces in the progressive mesh
        public Mesh export(int render_num)
        {
            Mesh m = new Mesh();

            // the degenerates can only be calculated against the whole mesh, since they are not an individual merges
            // the removal of vertices 1 total, gives back a value of 7 (for example) degenerates which does not show up a
            // the effect the collapse has, since it is dependent on the state of the mesh, which is not constant in progressive 
            // remesh, since progressive remesh calculates it all upfront on the prefaction of the format.
            int degenerates = 0;
            int i;
            for (i = 0; i < mesh.faces.Count; i++)
            {
                int v1 = Map(mesh.faces[i].v1, render_num);
                int v2 = Map(mesh.faces[i].v2, render_num);
                int v3 = Map(mesh.faces[i].v3, render_num);
                if (v1 == v2 || v2 == v3 || v3 == v1)
                    degenerates++;
            }

            int num_faces = 0;

            // copy the faces to the mesh
            for (i = 0; i < mesh.faces.Count; i++)
            {
                int v1 = Map(mesh.faces[i].v1, render_num);
                int v2 = Map(mesh.faces[i].v2, render_num);
                int v3 = Map(mesh.faces[i].v3, render_num);

                if (v1 != v2 && v2 != v3 && v3 != v1)
                {
                    num_faces++;

                    Vector v1v = new Vector();
                    Vector v2v = new Vector();
                    Vector v3v = new Vector();

                    v1v.x = mesh.verts[v1].x;
                    v1v.y = mesh.verts[v1].y;
                    v1v.z = mesh.verts[v1].z;
                    v2v.x = mesh.verts[v2].x;
                    v2v.y = mesh.verts[v2].y;
                    v2v.z = mesh.verts[v2].z;
                    v3v.x = mesh.verts[v3].x;
                    v3v.y = mesh.verts[v3].y;
                    v3v.z = mesh.verts[v3].z;

                    Vertex mv = new Vertex(v1v.x, v1v.y, v1v.z);
                    m.verts.Add(mv);
                    mv = new Vertex(v2v.x, v2v.y, v2v.z);
                    m.verts.Add(mv);
                    mv = new Vertex(v3v.x, v3v.y, v3v.z);
                    m.verts.Add(mv);

                    Face f = new Face(m.verts.Count - 3, m.verts.Count - 2, m.verts.Count - 1, 1.0, 1.0, 1.0);
                    m.faces.Add(f);
                }
            }

            return m;
        }

        public void save(string fname, int type, int render_num)
        {
            Mesh m = export(render_num);
            m.save(fname);
        }

        public int getFaceCount(int render_num)
        {
            int count = 0;
            // the degenerates can only be calculated against the whole mesh, since they are not an individual merges
            // the removal of vertices 1 total, gives back a value of 7 (for example) degenerates which does not show up a
            // the effect the collapse has, since it is dependent on the state of the mesh, which is not constant in progressive 
            // remesh, since progressive remesh calculates it all upfront on the prefaction of the format.
            int degenerates = 0;
            for (int i = 0; i < mesh.faces.Count; i++)
            {
                int v1 = Map(mesh.faces[i].v1, render_num);
                int v2 = Map(mesh.faces[i].v2, render_num);
                int v3 = Map(mesh.faces[i].v3, render_num);

                if (v1 == v2 || v2 == v3 || v3 == v1)
                    degenerates++;
                else
                    count++;
            }

            return count;
        }

        /// <summary>
        /// This indexes the collapse record by how many vertices have been removed, so renderNum
        /// must be between 1 and the vertex count.
        /// </summary>
        public Edge getEdgeCollapse(int renderNum)
        {
            return edges[mesh.verts.Count - renderNum];
        }

        /// <summary>
        /// Moves each vertex to its collapse slot and rewrites the face indices to match.
        /// permutation must be a full permutation of 0 to n-1.
        /// </summary>
        public void PermuteVertices()
        {
            List<Vertex> vert_new = new List<Vertex>();
            Vertex[] tmp_vert = new Vertex[mesh.verts.Count];
            Edge[] tmp_edges = new Edge[mesh.verts.Count];

            Console.WriteLine("permuting vertices: initialize");
            for (int i = 0; i < mesh.verts.Count; i++)
            {
                tmp_vert[i] = mesh.verts[i];
                tmp_edges[i] = edges[i];
            }

            Console.WriteLine("performing vertex permutation");
            for (int i = 0; i < mesh.verts.Count; i++)
            {
                mesh.verts[permutation[i]] = tmp_vert[i];
            }

            Console.WriteLine("performing face permutation");
            for (int i = 0; i < mesh.faces.Count; i++)
            {
                int[] v = new int[3];
                v[0] = permutation[mesh.faces[i].v1];
                v[1] = permutation[mesh.faces[i].v2];
                v[2] = permutation[mesh.faces[i].v3];
                Face f = mesh.faces[i];
                f.v1 = v[0];
                f.v2 = v[1];
                f.v3 = v[2];
                mesh.faces[i] = f;
            }
            Console.WriteLine("done");
        }

        /// <summary>
        /// Follows collapse links until the index falls below mx, so a higher index resolves to the
        /// vertex that survives at mx vertices. A cycle in map would loop forever.
        /// </summary>
        public int Map(int a, int mx)
        {
            if (mx <= 0) return 0;

            while (a >= mx)
                a = map[a];

            return a;
        }

        public int getIndexFromID(int id)
        {
            for (int i = 0; i < verts.Count; i++)
            {
                if (verts[i].id == id) return i;
            }

            // An unknown id returns 0, which cannot be told apart from a real first vertex.
            return 0;
        }
    }
}
