// Stand-in for the phone's touch screen: the mouse's left button is the finger. MonoGame's
// desktop build never feeds the mouse into TouchPanel, so this component posts the finger's
// Pressed, Moved and Released touches each frame, on the game thread, to TouchPanel, as
// MonoGame's own Android view does (TouchPanel.AddEvent is internal, so it is reached by
// reflection). Touches can also be posted by a caller (Post), one a frame.
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Speed_Tunnel_Android
{
    public class TouchScreen : GameComponent
    {
        private const BindingFlags Internal = BindingFlags.NonPublic | BindingFlags.Static;
        private const int FINGER = 0;

        private static readonly Queue<(TouchLocationState, Vector2)> posted = new Queue<(TouchLocationState, Vector2)>();
        private static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent", Internal, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) }, null);

        private bool fingerDown;
        private Vector2 fingerPos;

        /// <summary>
        /// Puts the touch screen on the game being started (MonoGame keeps it in Game.Instance),
        /// once.
        /// </summary>
        public static void Attach()
        {
            Game game = (Game)typeof(Game).GetProperty("Instance", Internal).GetValue(null);
            if (game == null) return;
            foreach (IGameComponent component in game.Components)
            {
                if (component is TouchScreen) return;
            }
            game.Components.Add(new TouchScreen(game));
        }

        /// <summary>Queues one touch of the finger at a position on the screen.</summary>
        public static void Post(TouchLocationState state, Vector2 position)
        {
            lock (posted) posted.Enqueue((state, position));
        }

        private TouchScreen(Game game) : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            lock (posted)
            {
                if (posted.Count > 0)
                {
                    var (state, at) = posted.Dequeue();
                    Touch(state, at);
                    return;
                }
            }

            MouseState mouse = Mouse.GetState();
            Vector2 position = new Vector2(mouse.X, mouse.Y);
            bool down = mouse.LeftButton == ButtonState.Pressed;
            if (down && !fingerDown)
            {
                Touch(TouchLocationState.Pressed, position);
            }
            else if (down && position != fingerPos)
            {
                Touch(TouchLocationState.Moved, position);
            }
            else if (!down && fingerDown)
            {
                Touch(TouchLocationState.Released, position);
            }
        }

        private void Touch(TouchLocationState state, Vector2 position)
        {
            fingerDown = state != TouchLocationState.Released;
            fingerPos = position;
            addEvent.Invoke(null, new object[] { FINGER, state, position });
        }
    }
}
