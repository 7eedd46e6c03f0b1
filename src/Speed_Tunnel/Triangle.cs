using Microsoft.Xna.Framework;

namespace Engine
{
    /// <summary>
    /// Collision of a triangle mesh with a sphere.
    /// </summary>
    public class Triangle
    {
        /// <summary>
        /// True when any triangle (three indices into vertices each) comes within the sphere's
        /// radius of its centre.
        /// </summary>
        public bool ModelSphereCollision(Vector3[] vertices, int[] indices, ref BoundingSphere sphere)
        {
            float r2 = sphere.Radius * sphere.Radius;
            for (int i = 0; i + 2 < indices.Length; i += 3)
            {
                Vector3 closest = ClosestPoint(sphere.Center, vertices[indices[i]], vertices[indices[i + 1]], vertices[indices[i + 2]]);
                if (Vector3.DistanceSquared(closest, sphere.Center) <= r2)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The point of triangle abc nearest to p: a vertex, a point on an edge, or the
        /// projection of p onto the face, found from p's place against the triangle's regions.
        /// </summary>
        private static Vector3 ClosestPoint(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
        {
            Vector3 ab = b - a, ac = c - a, ap = p - a;
            float d1 = Vector3.Dot(ab, ap), d2 = Vector3.Dot(ac, ap);
            if (d1 <= 0 && d2 <= 0) return a;

            Vector3 bp = p - b;
            float d3 = Vector3.Dot(ab, bp), d4 = Vector3.Dot(ac, bp);
            if (d3 >= 0 && d4 <= d3) return b;

            float vc = d1 * d4 - d3 * d2;
            if (vc <= 0 && d1 >= 0 && d3 <= 0) return a + ab * (d1 / (d1 - d3));

            Vector3 cp = p - c;
            float d5 = Vector3.Dot(ab, cp), d6 = Vector3.Dot(ac, cp);
            if (d6 >= 0 && d5 <= d6) return c;

            float vb = d5 * d2 - d1 * d6;
            if (vb <= 0 && d2 >= 0 && d6 <= 0) return a + ac * (d2 / (d2 - d6));

            float va = d3 * d6 - d5 * d4;
            if (va <= 0 && (d4 - d3) >= 0 && (d5 - d6) >= 0) return b + (c - b) * ((d4 - d3) / ((d4 - d3) + (d5 - d6)));

            float denom = 1f / (va + vb + vc);
            return a + ab * (vb * denom) + ac * (vc * denom);
        }
    }
}
