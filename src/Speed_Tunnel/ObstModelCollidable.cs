using Engine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Speed_Tunnel
{
    /// <summary>
    /// Holds an obstacle's vertex and index arrays for sphere collision tests.
    /// </summary>
    public class ObstModelCollidable
    {
        private Vector3[] vertices;
        private int[] indices;

        private static int counter;
        public bool isCollision;
        private Triangle engine = new Triangle();

        public ObstModelCollidable(Model model)
        {
            VertexHelper.GetVerticesAndIndicesFromModel(model, out vertices, out indices);
        }
        /// <summary>
        /// The arrays are shared with data, not copied, so changes to data's arrays show up here.
        /// </summary>
        public ObstModelCollidable(DataObstacles data)
        {
            vertices = data.vertices;
            indices = data.indices;
        }

        public static void printData(Model model, int I)
        {
            Vector3[] ver;
            int[] ind;

            VertexHelper.GetVerticesAndIndicesFromModel(model, out ver, out ind);
            int c=0;
            foreach (Vector3 V in ver)
            {
                int index=c,last=ver.Length-1;
                if (c % 6 == 0)
                {
                }

                c++;
            }
            c = 0;
            foreach (int V in ind)
            {
                int index = c, last = ind.Length - 1;
                c++;
            }
        }

        /// <summary>
        /// Checks whether model collides with a given bounding sphere (e.g., the player model's bounding sphere)
        /// </summary>
        /// <param name="modelTransform">both world (defines position blocks are drawn at) and local (defines blocks position in model) transformations</param>
        /// <param name="boundingSphere">player model's bounding sphere</param>
        /// <returns>whether the model collides with the bounding sphere</returns>
        public bool checkCollision(Matrix modelTransform, Vector3 playerPos,ref BoundingSphere boundingSphere)
        {
            // Zeroing Z tests the player in the XY plane only, whatever depth the player is at.
            playerPos.Z = 0;
                // boundingSphere is passed by ref, so the caller's sphere keeps this center after
                // the call.
                boundingSphere.Center = playerPos;
                //check if this model and the player's model collide
                 if (engine.ModelSphereCollision(vertices, indices, ref boundingSphere))
                {
                    return true;
                }
            //the collision failed- return false
            return false;
        }
    }
}
