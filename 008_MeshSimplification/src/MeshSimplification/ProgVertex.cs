using System.Collections.Generic;

namespace MeshSimplification
{
    /// <summary>
    /// A vertex of the progressive mesh: its adjacency, its collapse cost and partner, and its
    /// links (head, tail) in the CostStack.
    /// </summary>
    public class ProgVertex
    {
        public Vector position;
        public int id;
        public double cost;
        public bool dirty;
        public ProgVertex partner;

        public ProgVertex head;
        public ProgVertex tail;

        public List<ProgVertex> neighborVerts;
        public List<ProgFace> neighborFaces;
        public List<ProgVertex> invalidCandidates;

        public ProgVertex()
        {
            position = new Vector();
            neighborVerts = new List<ProgVertex>();
            neighborFaces = new List<ProgFace>();
            invalidCandidates = new List<ProgVertex>();
        }

        public ProgVertex(double x, double y, double z, int id)
            : this()
        {
            position.x = x;
            position.y = y;
            position.z = z;
            this.id = id;
        }

        /// <summary>
        /// Sums the current areas of the faces around this vertex.
        /// </summary>
        public double computeNeighboringArea()
        {
            double area = 0;
            for (int i = 0; i < neighborFaces.Count; i++)
            {
                Vector a = neighborFaces[i].vertex[0].position;
                Vector b = neighborFaces[i].vertex[1].position;
                Vector c = neighborFaces[i].vertex[2].position;

                Vector u = new Vector();
                Vector v = new Vector();
                u.x = a.x - b.x;
                u.y = a.y - b.y;
                u.z = a.z - b.z;
                v.x = a.x - c.x;
                v.y = a.y - c.y;
                v.z = a.z - c.z;

                area += (u * v).Magnitude() / 2;
            }
            return area;
        }

        /// <summary>
        /// Drops n from the neighbours unless a face of this vertex still holds it.
        /// </summary>
        public void RemoveIfNonNeighbor(ProgVertex n)
        {
            if (!neighborVerts.Contains(n))
                return;

            for (int i = 0; i < neighborFaces.Count; i++)
            {
                if (neighborFaces[i].HasVertex(n))
                    return;
            }

            neighborVerts.Remove(n);
        }
    }
}
