/*
 * TriangleTests places spheres of radius 0.25 just inside and just outside reach of a right
 * triangle with legs of 4 in the z = 0 plane; ObstacleGeometryTests loads each obstacle model
 * through the shared game fixture and checks its positions against DataObstacles.
 */
using System.Linq;
using Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Speed_Tunnel.Tests
{
    public class TriangleTests
    {
        private static readonly Vector3[] Vertices = { new Vector3(0, 0, 0), new Vector3(4, 0, 0), new Vector3(0, 4, 0) };
        private static readonly int[] Indices = { 0, 1, 2 };

        private static bool Hits(float x, float y, float z)
        {
            BoundingSphere sphere = new BoundingSphere(new Vector3(x, y, z), 0.25f);
            return new Triangle().ModelSphereCollision(Vertices, Indices, ref sphere);
        }

        [Fact]
        public void ASphereHitsATriangleOnlyWithinItsRadius()
        {
            // The closest point is on the face, so the distance is just z: 0.2 hits, 0.3 misses.
            Assert.True(Hits(1, 1, 0.2f));      // over the face
            Assert.False(Hits(1, 1, 0.3f));
            // The closest point is (2, 0, 0) on the edge along x, 0.2 or 0.3 away.
            Assert.True(Hits(2, -0.2f, 0));     // beyond an edge
            Assert.False(Hits(2, -0.3f, 0));
            // The long edge is x + y = 4; (2.1, 2.1) lies 0.2/√2 ≈ 0.14 from it, (2.2, 2.2) 0.4/√2
            // ≈ 0.28.
            Assert.True(Hits(2.1f, 2.1f, 0));   // beyond the long edge
            Assert.False(Hits(2.2f, 2.2f, 0));
            // The closest point is corner (0, 0, 0): 0.15·√2 ≈ 0.21 hits, 0.2·√2 ≈ 0.28 misses.
            Assert.True(Hits(-0.15f, -0.15f, 0)); // beyond a corner
            Assert.False(Hits(-0.2f, -0.2f, 0));
        }
    }

    [Collection("game")]
    public class ObstacleGeometryTests
    {
        private readonly GameFixture game;

        public ObstacleGeometryTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void EachObstaclesCollisionDataIsTheGeometryOfItsModel()
        {
            game.Do(() =>
            {
                for (int i = 0; i < ObstManager.NUM_OF_MODELS; i++)
                {
                    Model model = game.Game.Content.Load<Model>("modelsObst/base_" + i);
                    VertexHelper.GetVerticesAndIndicesFromModel(model, out Vector3[] vertices, out int[] indices);
                    // Distinct drops positions the model repeats, and both sides are sorted by X
                    // then Y so only the set of corners is compared.
                    Assert.Equal(DataObstacles.Data[i].vertices.OrderBy(v => v.X).ThenBy(v => v.Y),
                                 vertices.Distinct().OrderBy(v => v.X).ThenBy(v => v.Y));
                    Assert.Equal(0, indices.Length % 3);
                    // The model may hold more triangles than the collision data, so only a lower
                    // bound is checked.
                    Assert.True(indices.Length >= DataObstacles.Data[i].indices.Length);
                }
            });
        }
    }
}
