using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace Speed_Tunnel
{
    /// <summary>
    /// A framed text button. position is its top-left corner and Size its extent, in screen
    /// pixels. A touch pressed inside a visible button holds it (pressId keeps that touch's id, 0
    /// when free); released while held and inside, it clicks it. A hidden button takes no touch.
    /// </summary>
    class Button : UIElement
    {
        /// <summary>
        /// Shared by every button: the frame (middle, left and right caps), the plain frame used
        /// by the custom-size draws, their look while held, and the frame tint.
        /// </summary>
        public static Texture2D frame1, frame1L, frame1R, frameBack, frameBackBlurr;
        public static SpriteFont buttonFontBlurr;
        public static Color mainColor = Color.White;

        public delegate void ClickEventHandler(object sender);
        public event ClickEventHandler OnClick;

        public Vector2 position;
        public Vector2 Size;
        /// <summary>
        /// Text scale, on top of States.ms.
        /// </summary>
        public Vector2 scale = Vector2.One;
        public string Text;
        public bool IsVisible = true;
        public int pressId = 0;

        private SpriteFont spriteFont;

        public Button(GraphicsDevice device, SpriteFont spriteFont, string text)
        {
            this.spriteFont = spriteFont;
            Text = text;
        }

        public Button(GraphicsDevice device, SpriteFont spriteFont, string text, Vector2 size, Vector2 position)
            : this(device, spriteFont, text)
        {
            Size = size;
            this.position = position;
        }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        private Rectangle Bounds
        {
            get { return new Rectangle((int)position.X, (int)position.Y, (int)Size.X, (int)Size.Y); }
        }

        public override void HandleTouch(TouchLocation touch)
        {
            if (!IsVisible)
            {
                return;
            }
            bool inside = Bounds.Contains(touch.Position);
            if (touch.State == TouchLocationState.Pressed && inside)
            {
                pressId = touch.Id;
            }
            else if (touch.State == TouchLocationState.Released && pressId == touch.Id)
            {
                pressId = 0;
                if (inside && OnClick != null)
                {
                    OnClick(this);
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            DrawAlpha3(spriteBatch, 1f, 1f);
        }

        public void DrawAlpha2(SpriteBatch spriteBatch, float alpha)
        {
            DrawAlpha3(spriteBatch, alpha, alpha);
        }

        /// <summary>
        /// The frame is drawn at alpha and the text at textAlpha.
        /// </summary>
        public void DrawAlpha3(SpriteBatch spriteBatch, float alpha, float textAlpha)
        {
            if (!IsVisible)
            {
                return;
            }
            Rectangle r = Bounds;
            // The caps keep their texture's proportions at the button's height.
            int cap = Math.Min(r.Height * frame1L.Width / frame1L.Height, r.Width / 2);
            Color tint = mainColor * alpha;

            spriteBatch.Begin();
            spriteBatch.Draw(frame1L, new Rectangle(r.X, r.Y, cap, r.Height), tint);
            spriteBatch.Draw(frame1, new Rectangle(r.X + cap, r.Y, r.Width - 2 * cap, r.Height), tint);
            spriteBatch.Draw(frame1R, new Rectangle(r.Right - cap, r.Y, cap, r.Height), tint);
            drawText(spriteBatch, Text, 0.5f, scale, textAlpha);
            spriteBatch.End();
        }

        /// <summary>
        /// The plain frame stretched over the button's own size, with the text in its middle.
        /// </summary>
        public void DrawCustomSize(SpriteBatch spriteBatch)
        {
            if (!IsVisible)
            {
                return;
            }
            spriteBatch.Begin();
            drawFrameBack(spriteBatch);
            drawText(spriteBatch, Text, 0.5f, scale, 1f);
            spriteBatch.End();
        }

        /// <summary>
        /// The plain frame with two lines, in its upper and lower third, each at its own scale.
        /// </summary>
        public void DrawCustomSizeTwoLines(SpriteBatch spriteBatch, string line1, string line2, Vector2 scale1, Vector2 scale2)
        {
            if (!IsVisible)
            {
                return;
            }
            spriteBatch.Begin();
            drawFrameBack(spriteBatch);
            drawText(spriteBatch, line1, 1f / 3f, scale1, 1f);
            drawText(spriteBatch, line2, 2f / 3f, scale2, 1f);
            spriteBatch.End();
        }

        private void drawFrameBack(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(pressId != 0 ? frameBackBlurr : frameBack, Bounds, mainColor);
        }

        /// <summary>
        /// Centres the text across the button, at a fraction of its height.
        /// </summary>
        private void drawText(SpriteBatch spriteBatch, string text, float height, Vector2 textScale, float alpha)
        {
            SpriteFont font = pressId != 0 ? buttonFontBlurr : spriteFont;
            Vector2 s = textScale * States.ms;
            Vector2 centre = position + Size * new Vector2(0.5f, height);
            spriteBatch.DrawString(font, text, centre - font.MeasureString(text) * s / 2f, Menu.txtColor * alpha, 0, Vector2.Zero, s, SpriteEffects.None, 1);
        }
    }
}
