// Part of the replacement for the outside libraries Csg/CSGLib and Net3dBool: the one mesh boolean
// both use. Closed meshes are turned into convex polygons, each solid into a BSP tree (every node
// splits space by the plane of one of its polygons); one solid's polygons are clipped against the
// other's tree, trees are inverted (inside and outside swapped) and the kept polygons are merged.
// Tree walks use explicit stacks, so deep trees (a convex mesh gives one node per face) do not
// exhaust the call stack.
using System.Collections.Generic;

namespace Csg
{
    /// <summary>A convex polygon with its plane (unit normal N, N.p == W) and a caller's tag.</summary>
    internal sealed class Poly
    {
        public readonly List<Vec> V;
        public Vec N;
        public double W;
        public readonly object Tag;

        public Poly(List<Vec> v, Vec n, double w, object tag)
        {
            V = v;
            N = n;
            W = w;
            Tag = tag;
        }

        /// <summary>The triangle a, b, c (counter-clockwise seen from outside), or null if it has no area.</summary>
        public static Poly Triangle(Vec a, Vec b, Vec c, object tag)
        {
            Vec n = (b - a).Cross(c - a);
            double len = n.Length();
            if (!(len > 1e-12)) return null;
            n = n * (1.0 / len);
            return new Poly(new List<Vec> { a, b, c }, n, n.Dot(a), tag);
        }

        public Poly Clone()
        {
            return new Poly(new List<Vec>(V), N, W, Tag);
        }

        public void Flip()
        {
            V.Reverse();
            N = -N;
            W = -W;
        }
    }

    internal sealed class BspNode
    {
        const double Eps = 1e-5;
        const int Coplanar = 0, Front = 1, Back = 2, Spanning = 3;

        bool hasPlane;
        Vec planeN;
        double planeW;
        BspNode front, back;
        List<Poly> polys = new List<Poly>();

        public BspNode(IEnumerable<Poly> polygons)
        {
            List<Poly> copy = new List<Poly>();
            foreach (Poly p in polygons) copy.Add(p.Clone());
            Build(copy);
        }

        BspNode()
        {
        }

        /// <summary>
        /// Sorts p against this node's plane. Polygons in the plane go to coFront or coBack by
        /// the way they face; spanning polygons are cut in two.
        /// </summary>
        void Split(Poly p, List<Poly> coFront, List<Poly> coBack, List<Poly> frontList, List<Poly> backList)
        {
            int n = p.V.Count;
            int polyType = 0;
            int[] types = new int[n];
            for (int i = 0; i < n; i++)
            {
                double t = planeN.Dot(p.V[i]) - planeW;
                types[i] = t < -Eps ? Back : t > Eps ? Front : Coplanar;
                polyType |= types[i];
            }
            switch (polyType)
            {
                case Coplanar:
                    (planeN.Dot(p.N) > 0 ? coFront : coBack).Add(p);
                    break;
                case Front:
                    frontList.Add(p);
                    break;
                case Back:
                    backList.Add(p);
                    break;
                default:
                    List<Vec> f = new List<Vec>(), b = new List<Vec>();
                    for (int i = 0; i < n; i++)
                    {
                        int j = (i + 1) % n;
                        Vec vi = p.V[i], vj = p.V[j];
                        if (types[i] != Back) f.Add(vi);
                        if (types[i] != Front) b.Add(vi);
                        if ((types[i] | types[j]) == Spanning)
                        {
                            double t = (planeW - planeN.Dot(vi)) / planeN.Dot(vj - vi);
                            Vec v = vi.Lerp(vj, t);
                            f.Add(v);
                            b.Add(v);
                        }
                    }
                    if (f.Count >= 3) frontList.Add(new Poly(f, p.N, p.W, p.Tag));
                    if (b.Count >= 3) backList.Add(new Poly(b, p.N, p.W, p.Tag));
                    break;
            }
        }

        /// <summary>Adds polygons to the tree, making new nodes where they fall outside it.</summary>
        public void Build(List<Poly> polygons)
        {
            Stack<KeyValuePair<BspNode, List<Poly>>> work = new Stack<KeyValuePair<BspNode, List<Poly>>>();
            work.Push(new KeyValuePair<BspNode, List<Poly>>(this, polygons));
            while (work.Count > 0)
            {
                KeyValuePair<BspNode, List<Poly>> item = work.Pop();
                BspNode node = item.Key;
                if (item.Value.Count == 0) continue;
                if (!node.hasPlane)
                {
                    node.hasPlane = true;
                    node.planeN = item.Value[0].N;
                    node.planeW = item.Value[0].W;
                }
                List<Poly> f = new List<Poly>(), b = new List<Poly>();
                foreach (Poly p in item.Value) node.Split(p, node.polys, node.polys, f, b);
                if (f.Count > 0)
                {
                    if (node.front == null) node.front = new BspNode();
                    work.Push(new KeyValuePair<BspNode, List<Poly>>(node.front, f));
                }
                if (b.Count > 0)
                {
                    if (node.back == null) node.back = new BspNode();
                    work.Push(new KeyValuePair<BspNode, List<Poly>>(node.back, b));
                }
            }
        }

        List<BspNode> Nodes()
        {
            List<BspNode> all = new List<BspNode>();
            Stack<BspNode> work = new Stack<BspNode>();
            work.Push(this);
            while (work.Count > 0)
            {
                BspNode node = work.Pop();
                all.Add(node);
                if (node.front != null) work.Push(node.front);
                if (node.back != null) work.Push(node.back);
            }
            return all;
        }

        /// <summary>Turns the solid inside out.</summary>
        public void Invert()
        {
            foreach (BspNode node in Nodes())
            {
                foreach (Poly p in node.polys) p.Flip();
                node.planeN = -node.planeN;
                node.planeW = -node.planeW;
                BspNode t = node.front;
                node.front = node.back;
                node.back = t;
            }
        }

        /// <summary>The parts of the polygons that lie outside this solid.</summary>
        List<Poly> ClipPolygons(List<Poly> polygons)
        {
            List<Poly> result = new List<Poly>();
            Stack<KeyValuePair<BspNode, List<Poly>>> work = new Stack<KeyValuePair<BspNode, List<Poly>>>();
            work.Push(new KeyValuePair<BspNode, List<Poly>>(this, polygons));
            while (work.Count > 0)
            {
                KeyValuePair<BspNode, List<Poly>> item = work.Pop();
                BspNode node = item.Key;
                if (!node.hasPlane)
                {
                    result.AddRange(item.Value);
                    continue;
                }
                List<Poly> f = new List<Poly>(), b = new List<Poly>();
                foreach (Poly p in item.Value) node.Split(p, f, b, f, b);
                if (node.front != null) work.Push(new KeyValuePair<BspNode, List<Poly>>(node.front, f));
                else result.AddRange(f);
                if (node.back != null) work.Push(new KeyValuePair<BspNode, List<Poly>>(node.back, b));
            }
            return result;
        }

        /// <summary>Removes from this tree every polygon part inside the other solid.</summary>
        public void ClipTo(BspNode other)
        {
            foreach (BspNode node in Nodes()) node.polys = other.ClipPolygons(node.polys);
        }

        public List<Poly> AllPolygons()
        {
            List<Poly> all = new List<Poly>();
            foreach (BspNode node in Nodes()) all.AddRange(node.polys);
            return all;
        }

        public static List<Poly> Union(IEnumerable<Poly> a, IEnumerable<Poly> b)
        {
            BspNode na = new BspNode(a), nb = new BspNode(b);
            na.ClipTo(nb);
            nb.ClipTo(na);
            nb.Invert();
            nb.ClipTo(na);
            nb.Invert();
            na.Build(nb.AllPolygons());
            return na.AllPolygons();
        }

        /// <summary>a minus b.</summary>
        public static List<Poly> Subtract(IEnumerable<Poly> a, IEnumerable<Poly> b)
        {
            BspNode na = new BspNode(a), nb = new BspNode(b);
            na.Invert();
            na.ClipTo(nb);
            nb.ClipTo(na);
            nb.Invert();
            nb.ClipTo(na);
            nb.Invert();
            na.Build(nb.AllPolygons());
            na.Invert();
            return na.AllPolygons();
        }

        public static List<Poly> Intersect(IEnumerable<Poly> a, IEnumerable<Poly> b)
        {
            BspNode na = new BspNode(a), nb = new BspNode(b);
            na.Invert();
            nb.ClipTo(na);
            nb.Invert();
            na.ClipTo(nb);
            nb.ClipTo(na);
            na.Build(nb.AllPolygons());
            na.Invert();
            return na.AllPolygons();
        }

        /// <summary>Fans each convex polygon into triangles.</summary>
        public static List<Vec[]> Triangles(List<Poly> polygons)
        {
            List<Vec[]> tris = new List<Vec[]>();
            foreach (Poly p in polygons)
                for (int i = 1; i + 1 < p.V.Count; i++)
                    tris.Add(new Vec[] { p.V[0], p.V[i], p.V[i + 1] });
            return tris;
        }
    }
}
