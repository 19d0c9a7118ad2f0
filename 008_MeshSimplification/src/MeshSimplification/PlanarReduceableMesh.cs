/*
 * Simplifies a triangle mesh by collapsing a vertex into a neighbour only when the summed area of
 * the surrounding faces stays the same, as it does for vertices inside flat regions. The first
 * constructor loads the mesh into linked ProgVertex/ProgFace lists, prices every vertex and fills
 * the CostStack. Reduce then repeatedly takes a vertex from that stack, recomputes it if a
 * neighbouring collapse marked it dirty, and calls Collapse, recording the order for a later
 * vertex permutation. ReduceForce instead rescans all vertices in passes and does not use the
 * stack. Face areas are cached on each ProgFace, and -1 marks the cache as out of date.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeshSimplification
{
    public class PlanarReduceableMesh : ReduceableMesh
    {
        public PlanarReduceableMesh(Mesh m)
        {
            // loadMesh must run before costs are computed because it creates costStack, verts and
            // faces with their neighbour lists; mesh is then pointed at the caller's Mesh, which
            // PermuteVertices later rewrites in place.
            invalidEdges = null;
            mesh = new Mesh();
            loadMesh(m, false);

            mesh = m;

            // calculate vertex collapse costs
            ComputeAllEdgeCollapseCosts();

            // The lists are filled with zeros, not just given capacity, because Reduce writes them
            // by index and List<T> indexing needs existing elements.
            permutation = new List<int>(verts.Count);
            map = new List<int>(verts.Count);

            for (int i = 0; i < verts.Count; i++)
            {
                permutation.Add(0);
                map.Add(0);
            }
        }

        /// <summary>
        /// Loads the mesh without pricing vertices or creating permutation/map, so costStack stays
        /// empty; b is not read. ReduceForce and ExportProgMesh work without these, while Reduce
        /// relies on the stack and lists that only the other constructor fills.
        /// </summary>
        public PlanarReduceableMesh(Mesh m, bool b)
        {
            invalidEdges = null;
            mesh = new Mesh();
            loadMesh(m, false);

            mesh = m;
        }

        /// <summary>
        /// Builds a standalone Mesh from the current, partly collapsed vertex and face lists;
        /// vertex indices are renumbered by position in verts, found with IndexOf, a linear search
        /// for each corner.
        /// </summary>
        public Mesh ExportProgMesh()
        {
            Mesh ml = new Mesh();

            // convert vertices and add to list
            for (int i = 0; i < verts.Count; i++)
                ml.verts.Add(new Vertex(verts[i].position.x, verts[i].position.y, verts[i].position.z));

            // convert faces 
            for (int i = 0; i < faces.Count; i++)
            {
                // identify index of v[0] vertices from list
                ProgVertex v1 = faces[i].vertex[0];
                Face face = new Face(verts.IndexOf(faces[i].vertex[0]), verts.IndexOf(faces[i].vertex[1]), verts.IndexOf(faces[i].vertex[2]), 1, 1, 1);
                ml.faces.Add(face);
            }

            return ml;
        }

        /// <summary>
        /// Collapses zero-cost vertices in full passes until a pass finds none, pricing each vertex
        /// with insertCostStack false so the CostStack is not touched. Returns the vertex count
        /// left after the last collapse, or the starting count if nothing collapsed.
        /// </summary>
        public int ReduceForce()
        {
            bool nomore = false;
            int minimum = verts.Count;
            int force_counter = 0;
            while (verts.Count > 0 && !nomore)
            {
                DateTime current = DateTime.Now;
                nomore = true;
                for (int i = 0; i < verts.Count; i++)
                {
                    ComputeEdgeCostAtVertex(verts[i], false);
                    if (verts[i].cost == 0)
                    {
                        // get the first vertex out, and get it's partner
                        ProgVertex start = verts[i];
                        nomore = false;
                        // Taken before Collapse, so it equals the count after start is removed.
                        minimum = verts.Count - 1;
                        Collapse(start, start.partner);
                        // Collapse removes verts[i], which shifts the next vertex into slot i, so
                        // the index steps back to visit it.
                        i--;
                    }
                }

                DateTime next = DateTime.Now;
                TimeSpan time = next - current;
                Console.WriteLine("Pass {0} : {1} ms", force_counter++, time.TotalMilliseconds);
            }

            return minimum;
        }

        /// <summary>
        /// Removes every vertex, one collapse per productive loop pass, and returns the vertex
        /// count left after the last collapse made while costs were still below thresh. The order
        /// is recorded in edges, permutation and map so that Map and exportMesh can rebuild any
        /// level of detail afterwards.
        /// </summary>
        public override int Reduce(double thresh)
        {
            int numCollapses = 0;
            int progMeshIdx = 0;
            bool oktozero = false;

            int minimum = verts.Count;
            while (verts.Count > 0)
            {
                if (verts.Count % 10 == 0)
                    Console.WriteLine("Total vertices left to reduce {0}\r", verts.Count);

                ProgVertex minvert = new ProgVertex();

                // While oktozero is false, the stack is searched for a zero-cost vertex, falling
                // back to its last entry; once it is true, vertices are simply popped from the
                // front.
                if (!oktozero)
                    minvert = costStack.getZeroCostVertex();
                else
                    minvert = costStack.remove();

                // A dirty vertex has already been unlinked from the stack; recomputing reinserts
                // it with a fresh cost and partner, and the loop retries without recording a
                // collapse.
                if (minvert.dirty == true)
                {
                    // recalculate, as we have an old value stored, and we don't know if this is relevant or not anymore
                    ComputeEdgeCostAtVertex(minvert);
                    continue;
                }

                if (minvert.cost > DETACHED_VERTEX)
                    numCollapses++;

                // The first vertex at or above thresh turns oktozero on for good, so minimum stops
                // changing from then on.
                if (minvert.cost < thresh && !oktozero)
                    minimum = verts.Count - 1;
                else
                    oktozero = true;

                // progMeshIdx advances only on real collapses, so edges[k] holds the k-th
                // collapse; a partner id of -1 marks a detached vertex.
                edges[progMeshIdx] = new Edge();
                edges[progMeshIdx].i = minvert.id;
                edges[progMeshIdx].j = (minvert.partner != null) ? minvert.partner.id : -1;

                // attempt to fix prog mesh
                permutation[minvert.id] = (verts.Count - 1);
                map[verts.Count - 1] = (minvert.partner != null) ? minvert.partner.id : -1;

                Collapse(minvert, minvert.partner);

                progMeshIdx++;
            }

            // Converts the partner ids in map to permuted indices, sending detached entries to 0,
            // before PermuteVertices reorders the mesh; Map(a, mx) then follows map from any index
            // at or above mx down to a vertex that is kept.
            for (int i = 0; i < map.Count; i++)
                map[i] = map[i] == -1 ? 0 : permutation[map[i]];

            PermuteVertices();

            return minimum;
        }

        public override void ComputeEdgeCostAtVertex(ProgVertex v)
        {
            ComputeEdgeCostAtVertex(v, true);
        }
        //This will assume we are going to merge with our neighbor of least area
        public override void ComputeEdgeCostAtVertex(ProgVertex v, bool insertCostStack)
        {
            // Cost 0 is given to the first valid neighbour whose collapse keeps the area exactly,
            // and INVALID_COLLAPSE is given otherwise; a partner is still chosen whenever v has
            // neighbours, so Collapse always has a target.
            v.dirty = false;

            // if there are no neighbors, then this vertex cannot be valid
            if (v.neighborVerts.Count == 0)
            {
                // A null partner tells Collapse to delete v as a detached vertex.
                v.partner = null;
                v.cost = INVALID_COLLAPSE;
                if (insertCostStack)
                    costStack.insert(v);
                return;
            }

            v.cost = INVALID_COLLAPSE;
            v.partner = null;

            int i;
            for (i = 0; i < v.neighborVerts.Count; i++)
            {
                // The first pass considers only neighbours that pass checkCollapseValidity.
                if (!checkCollapseValidity(v, v.neighborVerts[i]))
                    continue;

                double cost = ComputeCollapsedLocalArea(v, v.neighborVerts[i]);
                double nl_area = v.computeNeighboringArea();

                // check for internal collapse, we should discount these as, they will lead to vertices with zero area
                double zeroArea = Math.Abs(nl_area - cost);

                // Exact equality with the value from computeNeighboringArea gives cost 0. Any
                // difference, or a collapsed area of 0 (returned when a surviving face would
                // flatten), gives INVALID_COLLAPSE, and because the test is exact, rounding
                // differences count as a change.
                if (zeroArea > 0 || cost == 0)
                    cost = INVALID_COLLAPSE;
                else
                    cost = 0;

                if (cost < v.cost)
                {
                    // try to find the first partner with zero cost
                    v.partner = v.neighborVerts[i];
                    v.cost = cost;
                    // Setting i to Count ends the loop at the first zero-cost neighbour.
                    i = v.neighborVerts.Count;
                }
            }

            // Fallback when no neighbour qualified: this loop skips the validity test and keeps
            // the lowest score, where an area change scores 1 and an unchanged area scores the
            // area itself.
            if (v.partner == null && v.neighborVerts.Count > 0)
            {
                // neighbor partner based on cost
                for (i = 0; i < v.neighborVerts.Count; i++)
                {
                    double cost = ComputeCollapsedLocalArea(v, v.neighborVerts[i]);
                    double nl_area = v.computeNeighboringArea();

                    double zeroArea = Math.Abs(nl_area - cost);

                    if (zeroArea > 0)
                        cost = 1;

                    if (cost < v.cost)
                    {
                        v.partner = v.neighborVerts[i];
                        v.cost = cost;
                    }
                }

                // Only the partner survives from the fallback; the cost is forced back to
                // INVALID_COLLAPSE, so insert places the vertex at the back of the stack.
                v.cost = INVALID_COLLAPSE;

                // Reached only when every score was at least INVALID_COLLAPSE; neighbour 0 is
                // taken so that the partner is set.
                if (v.partner == null && v.neighborVerts.Count > 0)
                    v.partner = v.neighborVerts[0];
            }

            if (insertCostStack) costStack.insert(v);
        }
        public override void Collapse(ProgVertex u, ProgVertex v)
        // v == null indicates a detached vertex that can be deleted
        {
            // Detached case: the links between u and its neighbours are removed in both directions
            // and u leaves verts, while its faces are left as they are.
            if (v == null)
            { // collapse the vertex by removing the neigbour faces
                while (u.neighborVerts.Count > 0)
                {
                    u.neighborVerts[0].neighborVerts.Remove(u);
                    u.neighborVerts.Remove(u.neighborVerts[0]);
                }

                verts.Remove(u);
                u = null;

                return;
            }

            int i;
            // Copied first because u's neighbour list is emptied below but the neighbours still
            // have to be marked dirty.
            List<ProgVertex> uNeighbors = new List<ProgVertex>();   // save u's neighbors
            for (i = 0; i < u.neighborVerts.Count; i++)
                uNeighbors.Add(u.neighborVerts[i]);

            // delete triangles on edge uv:
            for (i = u.neighborFaces.Count - 1; i >= 0; i--)
            {
                // Backward iteration keeps the indices valid while faces are removed from
                // u.neighborFaces inside the loop; each face of u gets area -1 so its cached area
                // is recomputed after the move.
                u.neighborFaces[i].area = -1;
                if (u.neighborFaces[i].HasVertex(v))
                {
                    // Faces containing both u and v lose their area, so they are taken out of
                    // faces and out of each corner's face list.
                    ProgFace face = u.neighborFaces[i];
                    faces.Remove(u.neighborFaces[i]);

                    // fix the neighbor faces
                    int j = 0;
                    for (j = 0; j < 3; j++)
                    {
                        // if a face is removed then we need to remove it as a neighbor to all the opposite vertices
                        if (face.vertex[j] != null)
                            face.vertex[j].neighborFaces.Remove(face);
                    }

                    // fix the neighbor vertices
                    for (j = 0; j < 3; j++)
                    {
                        // go around in a circle, because all the vertices respond to each other as neighbors
                        int jj = (j + 1) % 3;
                        if (face.vertex[j] != null && face.vertex[jj] != null)
                        {
                            // RemoveIfNonNeighbor is applied in both directions for each of the
                            // face's three edges.
                            face.vertex[j].RemoveIfNonNeighbor(face.vertex[jj]);
                            face.vertex[jj].RemoveIfNonNeighbor(face.vertex[j]);
                        }
                    }
                }
            }

            for (i = u.neighborFaces.Count - 1; i >= 0; i--)
            {
                ProgFace face = u.neighborFaces[i];
                // The faces of u that remain are rewired to use v in place of u.
                face.ReplaceVertex(u, v);
            }

            // remove all the neighbouring vertices
            while (u.neighborVerts.Count > 0)
            {
                // Unlinks u from each neighbour and each neighbour from u until u has no
                // neighbours left.
                u.neighborVerts[0].neighborVerts.Remove(u);
                u.neighborVerts.Remove(u.neighborVerts[0]);
            }

            // the faces around u's neighbours changed, so their stored costs are stale
            for (i = 0; i < uNeighbors.Count; i++)
                uNeighbors[i].dirty = true;

            verts.Remove(u);
        }
        /// <summary>
        /// Sums the area of every face around u with u moved to v's position, and returns 0 early
        /// if a face not on the collapsed edge would fall below 1e-16.
        /// </summary>
        double ComputeCollapsedLocalArea(ProgVertex u, ProgVertex v)
        // computes the area of the neighborURounding faces, after edge u->v (edge's face are assumed to be deleted)
        {
            // check for the end result triangles
            double area = 0.0f;

            int numDegenerates = 0;
            for (int j = 0; j < u.neighborFaces.Count; j++)
            {
                ProgFace f = u.neighborFaces[j];
                ProgVertex v0 = new ProgVertex();
                ProgVertex v1 = new ProgVertex();
                ProgVertex v2 = new ProgVertex();

                int same = 0;
                // same counts the corners at u's or v's position; a face (u, v, w) has 2 and
                // becomes (v, v, w) with area 0, which is added rather than treated as a flattened
                // face.
                for (int k = 0; k < 3; k++)
                {
                    if ((f.vertex[k].position.x == v.position.x && f.vertex[k].position.y == v.position.y && f.vertex[k].position.z == v.position.z)
                       || (f.vertex[k].position.x == u.position.x && f.vertex[k].position.y == u.position.y && f.vertex[k].position.z == u.position.z))
                        same++;
                }

                // degenerate face, we have 2 vertices in the same position
                bool newVertex = false;
                // Each corner is copied into a new ProgVertex, with v's position in place of u, so
                // the real face is not modified.
                if (f.vertex[0] == u)
                {
                    v0.position.x = v.position.x;
                    v0.position.y = v.position.y;
                    v0.position.z = v.position.z;
                    newVertex = true;
                }
                else
                {
                    v0.position.x = f.vertex[0].position.x;
                    v0.position.y = f.vertex[0].position.y;
                    v0.position.z = f.vertex[0].position.z;
                }

                if (f.vertex[1] == u)
                {
                    v1.position.x = v.position.x;
                    v1.position.y = v.position.y;
                    v1.position.z = v.position.z;
                    newVertex = true;
                }
                else
                {
                    v1.position.x = f.vertex[1].position.x;
                    v1.position.y = f.vertex[1].position.y;
                    v1.position.z = f.vertex[1].position.z;
                }

                if (f.vertex[2] == u)
                {
                    v2.position.x = v.position.x;
                    v2.position.y = v.position.y;
                    v2.position.z = v.position.z;
                    newVertex = true;
                }
                else
                {
                    v2.position.x = f.vertex[2].position.x;
                    v2.position.y = f.vertex[2].position.y;
                    v2.position.z = f.vertex[2].position.z;
                }

                double areaCalculation = 0;
                // Faces that contained u get a fresh area; the others reuse the cached f.area,
                // which is computed and stored first when it is negative.
                if (newVertex)
                {
                    areaCalculation = calculateArea(v0, v1, v2);
                }
                else if (f.area < 0)
                {
                    f.area = calculateArea(v0, v1, v2);

                    areaCalculation = f.area;
                }
                else
                {
                    areaCalculation = f.area;
                }

                if (same < 2 && areaCalculation < 1e-16)
                    return 0;
                else
                    area += areaCalculation;

            }
            if (numDegenerates > 0)
                return 0;

            return area;
        }

        /// <summary>
        /// Counts the faces around u whose area, computed first when marked -1, is below 1e-8; more
        /// than 2 such faces makes the collapse invalid.
        /// </summary>
        private bool checkAreaValidity(ProgVertex u, ProgVertex v)
        {
            int count = 0;
            for (int i = 0; i < u.neighborFaces.Count; i++)
            {
                ProgFace f = u.neighborFaces[i];

                if (f.area < 0)
                {
                    ProgVertex v0 = new ProgVertex();
                    ProgVertex v1 = new ProgVertex();
                    ProgVertex v2 = new ProgVertex();

                    v0.position.x = f.vertex[0].position.x;
                    v0.position.y = f.vertex[0].position.y;
                    v0.position.z = f.vertex[0].position.z;

                    v1.position.x = f.vertex[1].position.x;
                    v1.position.y = f.vertex[1].position.y;
                    v1.position.z = f.vertex[1].position.z;

                    v2.position.x = f.vertex[2].position.x;
                    v2.position.y = f.vertex[2].position.y;
                    v2.position.z = f.vertex[2].position.z;

                    f.area = calculateArea(v0, v1, v2);
                }

                if (f.area < 0.00000001)
                {
                    count++;
                }
            }

            if (count > 2)
                return false;

            return true;
        }

        /// <summary>
        /// Returns half the length of the product of the edge vectors a-b and a-c. For a=(0,0,0),
        /// b=(1,0,0), c=(0,1,0) these are (-1,0,0) and (0,-1,0), the cross product is (0,0,1) and
        /// the area is 0.5.
        /// </summary>
        private double calculateArea(ProgVertex a, ProgVertex b, ProgVertex c)
        {
            //find the vectors
            Vector u = new Vector();
            Vector v = new Vector();

            u.x = a.position.x - b.position.x;
            u.y = a.position.y - b.position.y;
            u.z = a.position.z - b.position.z;

            v.x = a.position.x - c.position.x;
            v.y = a.position.y - c.position.y;
            v.z = a.position.z - c.position.z;

            //cross the vectors to get perpendicular, want into double area
            Vector crv = u * v;
            double thearea = crv.Magnitude() / 2;
            return thearea;
        }

        /// <summary>
        /// Repeats the constructors' load steps; permutation and map get capacity only, with no
        /// elements, so they cannot be indexed until they are filled.
        /// </summary>
        private void initialize(Mesh m)
        {
            invalidEdges = null;
            mesh = new Mesh();
            loadMesh(m, false);

            mesh = m;

            permutation = new List<int>(verts.Count);
            map = new List<int>(verts.Count);
        }

        /// <summary>
        /// Puts v in place of u in each of u's faces and builds the resulting face when it stays
        /// non-degenerate; the result returned comes from checkAreaValidity.
        /// </summary>
        private bool checkCollapseValidity(ProgVertex u, ProgVertex v)
        {
            for (int io = 0; io < u.neighborFaces.Count; io++)
            {
                ProgFace f = u.neighborFaces[io];

                ProgVertex vOne = f.vertex[0];
                ProgVertex vTwo = f.vertex[1];
                ProgVertex vThree = f.vertex[2];

                if (vOne == u)
                    vOne = v;

                if (vTwo == u)
                    vTwo = v;

                if (vThree == u)
                    vThree = v;

                if (vOne != vTwo && vTwo != vThree && vThree != vOne)
                {
                    ProgFace newFace = new ProgFace(vOne, vTwo, vThree);
                    double rankings = 0;

                    if (rankings < 0)
                        return false;
                }
            }

            return checkAreaValidity(u, v);
        }
    }
}
