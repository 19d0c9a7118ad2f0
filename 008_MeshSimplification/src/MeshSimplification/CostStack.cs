/*
 * Keeps ProgVertex objects in a doubly linked list threaded through their own head (previous) and
 * tail (next) fields, with root at the front, tail at the back and total counting entries. insert
 * puts zero-cost vertices at the front, costs above 1 at the back and other costs at the first
 * slot whose cost is not lower. remove pops the front, getZeroCostVertex pulls a zero-cost entry
 * out of the middle, and remove(p) unlinks any entry. Because the links live on the vertices, a
 * vertex can sit in only one position at a time and should be unlinked before it is inserted
 * again.
 */
using System.Linq;

namespace MeshSimplification
{
    public class CostStack
    {
        /// <summary>
        /// First entry; remove() and getZeroCostVertex start here, and it is null when the list is
        /// empty.
        /// </summary>
        public ProgVertex root;
        /// <summary>
        /// Last entry; inserts with cost above 1 are appended after it.
        /// </summary>
        public ProgVertex tail;
        public int capacity;
        public int increment;
        /// <summary>
        /// Number of entries, raised by insert and lowered by both remove overloads.
        /// </summary>
        public int total;

        public CostStack()
        {
            init();
        }
        public void init()
        {
            // Forgets the list by dropping its ends; the vertices keep whatever head/tail links
            // they had.
            root = null;
            tail = null;
            total = 0;
        }

        /// <summary>
        /// Walks from root along tail links and returns the final entry, or null when empty; insert
        /// uses it to recover the end when tail is null. For A-B-C, current becomes B, then C, and
        /// the loop stops after C.
        /// </summary>
        public ProgVertex getLast()
        {
            ProgVertex current = null;
            if (root != null)
            {
                ProgVertex runner = root;
                current = runner;

                for (; runner != null; runner = runner.tail)
                {
                    if (runner.tail != null)
                        current = runner.tail;
                }
            }

            return current;
        }

        //we want to sort the stack least value to highest value
        public void insert(ProgVertex e)
        {
            // Links are cleared first so head/tail values from an earlier position cannot leak
            // into the new one.
            e.head = null;
            e.tail = null;

            if (root == null)
            {
                root = e;
                tail = e;
                tail.head = null;
                tail.tail = null;

                root.head = null;
                root.tail = null;
            }
            else
            {
                // Costs above 1 are appended without comparing against existing entries, so
                // INVALID_COLLAPSE vertices go to the back in constant time.
                if (e.cost > 1)
                {
                    // start from end of the list if the cost is greater than min collapse cost
                    ProgVertex current = tail;

                    // failed to identify tail, search through list
                    if (current == null)
                        current = getLast();

                    if (current == null)
                    {
                        root = tail = e;
                        tail.head = null;
                        tail.tail = null;

                        root.head = null;
                        root.tail = null;
                    }
                    else
                    {
                        // we found the tail and insert the node that has cost greter than min
                        current.tail = e;
                        e.head = current;
                        e.tail = null;
                        tail = e;
                    }
                }
                else if (e.cost == 0)
                {
                    // we entered a node that had a zero cost, insert it at the head
                    ProgVertex oldRoot = root;
                    // Zero costs go in front of the current root without any search; tail is left
                    // alone because the list already has an end.
                    root = e;
                    oldRoot.head = root;
                    root.tail = oldRoot;
                }
                else
                {
                    // start from root node
                    ProgVertex current = root;

                    // search through the list to find the right spot for the node with cost less than the min cost
                    // and greater than 0
                    while (current.tail != null && e.cost > current.cost)
                    {
                        // The walk stops at the first entry whose cost is not below e.cost, or at
                        // the last entry; with costs 0, 0.5, 0.8 and e.cost 0.6 it stops at 0.8.
                        current = current.tail;
                    }

                    // insert it into the list
                    if (current.cost >= e.cost)
                    {
                        // e goes in front of current; when current was the root there is no
                        // predecessor to relink, so root moves to e instead.
                        if (current.head != null)
                            current.head.tail = e;
                        e.head = current.head;
                        e.tail = current;
                        current.head = e;

                        if (current == root)
                            root = e;
                    }
                    else
                    {
                        // Every entry was cheaper than e, so e becomes the new last entry.
                        e.head = current;
                        current.tail = e;
                        tail = e;
                    }
                }
            }

            total++;
        }
        /// <summary>
        /// An empty list returns null.
        /// </summary>
        public ProgVertex remove()
        {
            if (root == null)
                return null;

            // Pops the root: a single entry resets both ends to null, otherwise the next entry
            // becomes root and loses its back link. The popped vertex's own tail still points into
            // the list.
            ProgVertex temp = root;
            if (root.tail == null)
            {
                root = null;
                tail = null;
                total--;
                return temp;
            }

            root = root.tail;
            root.head = null;
            total--;
            return temp;
        }

        /// <summary>
        /// Returns the first entry whose cost is exactly 0, unlinked; if there is none it unlinks
        /// and returns the last entry instead, and it returns null only for an empty list. With
        /// costs 9999999, 0 the second entry is returned; with 9999999, 2 the 2 is.
        /// </summary>
        public ProgVertex getZeroCostVertex()
        {
            ProgVertex rVert = null;

            if (root != null)
            {
                ProgVertex current = root;
                rVert = current;
                if (current.cost == 0)
                {
                    remove(current);
                    return current;
                }

                while (current != null)
                {
                    if (current.tail != null)
                    {
                        rVert = current.tail;
                        current = current.tail;

                        if (current.cost == 0)
                        {
                            remove(current);
                            return current;
                        }
                    }
                    else
                    {
                        remove(current);
                        return current;
                    }
                }


            }

            return rVert;
        }

        /// <summary>
        /// This unlink does not clear p's own links.
        /// </summary>
        public void remove(ProgVertex p)
        {
            // An entry with both neighbours is bridged over.
            if (p.head != null && p.tail != null)
            {
                p.head.tail = p.tail;
                p.tail.head = p.head;
            }
            else if (p.tail != null)
            {
                // With no predecessor, p is taken to be the root, so its successor becomes root.
                p.tail.head = p.head;
                root = p.tail;
            }
            else if (p.head != null)
            {
                // With no successor, p is taken to be the last entry, so its predecessor becomes
                // tail.
                p.head.tail = p.tail;
                tail = p.head;
            }
            else
                root = tail = null;
            total--;
        }
        public bool isNoEntrys()
        {
            if (root == null)
                return true;
            return false;
        }
        public bool isLastEntry()
        {
            // Requires a non-empty list; with root null this throws a NullReferenceException.
            if (root.tail == null)
                return true;
            return false;
        }
    }
}
