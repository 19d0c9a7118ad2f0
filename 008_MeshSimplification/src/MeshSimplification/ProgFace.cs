namespace MeshSimplification
{
    /// <summary>
    /// A triangle of the progressive mesh. area caches the face's area; below zero it is stale.
    /// </summary>
    public class ProgFace
    {
        public ProgVertex[] vertex;
        public ProgFace opposite;
        public double area;

        /// <summary>
        /// The face is not added to its vertices' neighbour lists; the caller does that.
        /// </summary>
        public ProgFace(ProgVertex v0, ProgVertex v1, ProgVertex v2)
        {
            vertex = new ProgVertex[] { v0, v1, v2 };
            opposite = null;
            area = -1;
        }

        public bool HasVertex(ProgVertex v)
        {
            return vertex[0] == v || vertex[1] == v || vertex[2] == v;
        }

        /// <summary>
        /// Puts vnew in the place of vold, moves this face from vold's faces to vnew's, and
        /// updates the neighbour lists of the vertices involved.
        /// </summary>
        public void ReplaceVertex(ProgVertex vold, ProgVertex vnew)
        {
            for (int i = 0; i < 3; i++)
            {
                if (vertex[i] == vold)
                    vertex[i] = vnew;
            }

            vold.neighborFaces.Remove(this);
            vnew.neighborFaces.Add(this);
            area = -1;

            for (int i = 0; i < 3; i++)
            {
                vold.RemoveIfNonNeighbor(vertex[i]);
                vertex[i].RemoveIfNonNeighbor(vold);
            }

            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (i != j && !vertex[i].neighborVerts.Contains(vertex[j]))
                        vertex[i].neighborVerts.Add(vertex[j]);
                }
            }
        }
    }
}
