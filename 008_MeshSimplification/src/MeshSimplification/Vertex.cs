/*
 * Holds a 3D point as three doubles and compares points exactly or per axis within a tolerance.
 */
using System;

namespace MeshSimplification
{
    public class Vertex
    {
        public double x, y, z;

        public Vertex()
        {
            x = y = z = 0;
        }

        public Vertex(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Exact per-component match, so values that differ only by rounding count as different.
        /// </summary>
        public bool Equals(Vertex v)
        {
            if (x == v.x && y == v.y && z == v.z)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Checks each axis on its own, a cube rather than a sphere: with tolerance 0.1, (0,0,0)
        /// and (0.1,0.1,0.1) match though they are about 0.17 apart.
        /// </summary>
        public bool IsCloseTo(Vertex v, double tolerance)
        {
            if (Math.Abs(x - v.x) <= tolerance && Math.Abs(y - v.y) <= tolerance && Math.Abs(z - v.z) <= tolerance)
            {
                return true;
            }
            return false;
        }
    }
}
