/*
 * Animates one screen-wide strip that wanders up and down around the middle of the screen.
 * updateBolt advances a four-frame texture cycle on a timer and then steps curY toward a random
 * target. drawBolt renders the current frame into the rectangle that updateBolt last set.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using System.Diagnostics;

namespace Speed_Tunnel
{
    class Bolt
    {
        public static Random rand = new Random();
        public static int W, H;
        public static Texture2D[] boltTex = new Texture2D[4];

        public int t = 0;
        public Color color = Color.White;
        public float space;
        public int boltSpeed = 60;
        public int mid;
        public float speed = 5;
        public float newY,dirY,curY;
        public Rectangle boltRect = new Rectangle();
        public Stopwatch time = new Stopwatch();
        public Color specialColor = Color.Red;

        public Bolt()
        {
            time.Start();
            space = H * 0.8f;
            mid= H / 2;
            newY = mid - 10;
            curY = mid;
            dirY = Math.Sign(newY-curY);
        }

        public void updateBolt(float extraSpeed, int extraH)
        {
            if (time.ElapsedMilliseconds > boltSpeed)
            {
                // The frame index wraps from 3 back to 0, which matches the four textures in
                // boltTex; it advances about every 60 ms by default.
                t++;
                if (t > 3)
                    t = 0;
                time.Reset();
                time.Start();
            }
            boltRect.X = 0;
            boltRect.Width = W;
            boltRect.Height = 120+extraH;
            boltRect.Y = (int)(curY);

            // When curY is close enough to the target, a new target is picked in [mid - space/2,
            // mid + space/2). For example, H = 480 gives mid 240 and space 384, so targets fall
            // between 48 and 431.
            if (MathHelper.Distance(curY, newY) < speed*2+extraSpeed+1)
            {   
                newY = mid - space / 2 + rand.Next((int)(space));
                dirY = Math.Sign(newY - curY);
            }
            curY += (speed +  extraSpeed) * dirY;
        }

        public void drawBolt(SpriteBatch sprite, int extraColor)
        {
            Color c = color;
            if (extraColor > 0)
                c = specialColor;
            sprite.Draw(boltTex[t], boltRect, c);
        }

    }
}
