using Microsoft.Xna.Framework;

namespace Speed_Tunnel
{
    /// <summary>
    /// Collision geometry of each obstacle model, in the model's own space, by model number.
    /// The obstacle models are all the same placeholder (Content/placeholder/obstacle.obj: a
    /// barrier across one side of the tube, from the wall at radius 5 to 1.5 off the axis), so
    /// every entry holds that geometry: what is drawn is what is hit.
    /// </summary>
    public class DataObstacles
    {
        public Vector3[] vertices;
        public int[] indices;

        public static DataObstacles[] Data;

        public static void initData()
        {
            Data = new DataObstacles[ObstManager.NUM_OF_MODELS];
            for (int i = 0; i < Data.Length; i++)
            {
                Data[i] = new DataObstacles();
                Data[i].vertices = new Vector3[] { new Vector3(-5f, 1.5f, 0f), new Vector3(5f, 1.5f, 0f), new Vector3(5f, 5f, 0f), new Vector3(-5f, 5f, 0f) };
                Data[i].indices = new int[] { 0, 1, 2, 0, 2, 3 };
            }
        }
    }
}
