namespace MeshSimplification
{
    /// <summary>
    /// Singly linked list of edges threaded through Edge.tail.
    /// </summary>
    public class EdgeStack
    {
        public Edge root;

        public Edge getRoot()
        {
            return root;
        }
    }
}
