namespace MeshSimplification
{
    /// <summary>
    /// A triangle of three vertex indices into Mesh.verts; r, g and b are kept as given.
    /// </summary>
    public struct Face
    {
        public int v1, v2, v3;
        public double r, g, b;

        public Face(int v1, int v2, int v3, double r, double g, double b)
        {
            this.v1 = v1;
            this.v2 = v2;
            this.v3 = v3;
            this.r = r;
            this.g = g;
            this.b = b;
        }
    }
}
