using System;
using System.Collections.Generic;
using System.Linq;
using MeshSimplification;
using Xunit;

namespace ZalviRa.Dashboard.Tests
{
    public class MeshSimplificationTests
    {
        // Adds the unit squares of an n by n side, two triangles each; corner(a, b) gives a point on it.
        static void AddSide(Mesh m, int n, Func<int, int, double[]> corner)
        {
            Func<int, int, int> at = (a, b) =>
            {
                double[] p = corner(a, b);
                int k = m.verts.FindIndex(v => v.x == p[0] && v.y == p[1] && v.z == p[2]);
                if (k < 0)
                    m.verts.Add(new Vertex(p[0], p[1], p[2]));
                return k < 0 ? m.verts.Count - 1 : k;
            };
            for (int a = 0; a < n; a++)
                for (int b = 0; b < n; b++)
                {
                    m.faces.Add(new Face(at(a, b), at(a + 1, b), at(a + 1, b + 1), 1, 1, 1));
                    m.faces.Add(new Face(at(a, b), at(a + 1, b + 1), at(a, b + 1), 1, 1, 1));
                }
        }

        static double Area(Mesh m)
        {
            return m.faces.Sum(f =>
            {
                Vertex a = m.verts[f.v1], b = m.verts[f.v2], c = m.verts[f.v3];
                Vector u = new Vector { x = b.x - a.x, y = b.y - a.y, z = b.z - a.z };
                Vector v = new Vector { x = c.x - a.x, y = c.y - a.y, z = c.z - a.z };
                return (u * v).Magnitude() / 2;
            });
        }

        static Mesh Reduce(Mesh m)
        {
            PlanarReduceableMesh pm = new PlanarReduceableMesh(m);
            return pm.exportMesh(pm.Reduce(0.5));
        }

        [Fact]
        public void FlatGridReducesToFewerFacesWithSameOutlineAndArea()
        {
            Mesh grid = new Mesh();
            AddSide(grid, 4, (a, b) => new double[] { a, b, 0 });

            Mesh reduced = Reduce(grid);

            Assert.InRange(reduced.faces.Count, 1, 31);
            Assert.Equal(16, Area(reduced));
            // the outline: edges of one face only lie on the square's sides and add up to 16
            var outline = reduced.faces.SelectMany(f => new[] { new[] { f.v1, f.v2 }, new[] { f.v2, f.v3 }, new[] { f.v3, f.v1 } })
                .GroupBy(e => Tuple.Create(e.Min(), e.Max())).Where(g => g.Count() == 1)
                .Select(g => new[] { reduced.verts[g.Key.Item1], reduced.verts[g.Key.Item2] }).ToList();
            Assert.All(outline, e => Assert.True((e[0].x == e[1].x && e[0].x % 4 == 0) || (e[0].y == e[1].y && e[0].y % 4 == 0)));
            Assert.Equal(16, outline.Sum(e => Math.Abs(e[0].x - e[1].x) + Math.Abs(e[0].y - e[1].y)));
        }

        [Fact]
        public void CubeKeepsItsCorners()
        {
            Mesh cube = new Mesh();
            for (int axis = 0; axis < 3; axis++)
                for (int s = 0; s <= 2; s += 2)
                    AddSide(cube, 2, (a, b) =>
                    {
                        double[] p = new double[3];
                        p[axis] = s;
                        p[(axis + 1) % 3] = a;
                        p[(axis + 2) % 3] = b;
                        return p;
                    });

            Mesh reduced = Reduce(cube);

            List<Vertex> used = reduced.faces.SelectMany(f => new[] { f.v1, f.v2, f.v3 }).Distinct().Select(k => reduced.verts[k]).ToList();
            Assert.Equal(8, used.Count(v => v.x % 2 == 0 && v.y % 2 == 0 && v.z % 2 == 0));
            Assert.InRange(reduced.faces.Count, 12, 47);
            Assert.Equal(24, Area(reduced));
        }

        [Fact]
        public void CostStackRemovesInCostOrderWithoutLosingAnAppendedVertex()
        {
            var stack = new CostStack();
            var low = new ProgVertex { cost = 0.2 };
            var high = new ProgVertex { cost = 0.7 };
            var invalid = new ProgVertex { cost = 2 };
            stack.insert(low);
            stack.insert(high);
            stack.insert(invalid);

            Assert.Same(low, stack.remove());
            Assert.Same(high, stack.remove());
            Assert.Same(invalid, stack.remove());
            Assert.True(stack.isNoEntrys());
        }
    }
}
