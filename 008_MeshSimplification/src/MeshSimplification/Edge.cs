namespace MeshSimplification
{
    /// <summary>
    /// A vertex pair i to j (-1 for none), linked into an EdgeStack through tail.
    /// </summary>
    public class Edge
    {
        public int i;
        public int j;
        public Edge tail;
    }
}
