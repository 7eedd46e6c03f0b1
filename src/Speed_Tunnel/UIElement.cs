using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace Speed_Tunnel
{
    /// <summary>
    /// Something on a menu screen that Menu draws and hands every touch of the frame.
    /// </summary>
    abstract class UIElement
    {
        public abstract void Draw(SpriteBatch spriteBatch);

        public abstract void HandleTouch(TouchLocation touch);
    }
}
