// Stand-in for the phone's accelerometer, the only reading Game1 takes of the device. The Left
// and Right arrow keys tilt it along Y; with neither held it lies flat.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Speed_Tunnel
{
    public static class AccelerometerXL
    {
        /// <summary>How far a held arrow key tilts the phone, in g.</summary>
        public const float TILT = 0.2f;

        public class State
        {
            public Vector3 Acceleration;
        }

        private static bool started;

        public static void Initialize()
        {
            started = true;
        }

        public static void DeInit()
        {
            started = false;
        }

        public static State GetState()
        {
            State state = new State();
            if (started)
            {
                KeyboardState keys = Keyboard.GetState();
                if (keys.IsKeyDown(Keys.Left)) state.Acceleration.Y -= TILT;
                if (keys.IsKeyDown(Keys.Right)) state.Acceleration.Y += TILT;
            }
            return state;
        }
    }
}
