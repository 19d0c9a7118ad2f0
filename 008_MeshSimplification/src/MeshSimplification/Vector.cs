using System;

namespace MeshSimplification
{
    public class Vector
    {
        public double x, y, z;

        /// <summary>
        /// Cross product.
        /// </summary>
        public static Vector operator *(Vector a, Vector b)
        {
            Vector c = new Vector();
            c.x = a.y * b.z - a.z * b.y;
            c.y = a.z * b.x - a.x * b.z;
            c.z = a.x * b.y - a.y * b.x;
            return c;
        }

        public double Magnitude()
        {
            return Math.Sqrt(x * x + y * y + z * z);
        }
    }
}
