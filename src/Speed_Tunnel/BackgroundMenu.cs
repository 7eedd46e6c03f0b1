/*
 * Draws an animated backdrop of screen-wide bolt sprites behind the menus. initAndLoad must run
 * first: it loads the four frame textures into Bolt's shared static array, stores the viewport
 * size in Bolt before building the bolts, then tunes each bolt's colour, range and speed. update
 * and draw both read States.menuState and handle only the first two bolts normally but all five on
 * the game over screen. doExtraSpeed and doNormalSpeed toggle a boost that update and draw pass to
 * every bolt.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Speed_Tunnel
{
    class BackgroundMenu
    {
        private const int NUM_OF_BOLTS = 2;
        private const int NUM_OF_SPECIAL = 3;

        /// <summary>
        /// Indices 0 and 1 are the regular bolts; indices 2 to 4 are extra bolts that are only
        /// updated and drawn on game over.
        /// </summary>
        private Bolt[] bolts = new Bolt[NUM_OF_SPECIAL+NUM_OF_BOLTS];
        private Texture2D[] boltTex = new Texture2D[4];

        private SpriteBatch sprite;

        private float extraSpeed = 0;
        private int extraH=0;
        private int extraColor = 0;

        public BackgroundMenu()
        {
        }

        
        public void initAndLoad(GraphicsDevice dev, ContentManager content,SpriteBatch sb)
        {
            sprite = sb;
            string df = @"textures/menu/";
            boltTex[0] = content.Load<Texture2D>(df + "bolt1");
            boltTex[1] = content.Load<Texture2D>(df + "bolt2");
            boltTex[2] = content.Load<Texture2D>(df + "bolt3");
            boltTex[3] = content.Load<Texture2D>(df + "bolt4");

            Bolt.boltTex = boltTex;

            int i;

            // These are set before the loop below because the Bolt constructor derives its
            // midpoint and default vertical range from H.
            Bolt.H = dev.Viewport.Height;
            Bolt.W = dev.Viewport.Width;

            for (i = 0; i < bolts.Length; i++)
            {
                bolts[i] = new Bolt();
            }

            bolts[0].color= Color.Yellow;
            bolts[1].speed = 25;
            bolts[1].color = Color.Blue;
            bolts[1].space = 100;
            bolts[1].speed = 1;
            bolts[2].color = Color.Red;
            bolts[2].space = 100;
            bolts[2].speed = 1;
            bolts[3].color = Color.Red;
            bolts[3].space = 100;
            bolts[3].speed = 1;
            bolts[4].color = Color.Red;
            bolts[4].space = 100;
            bolts[4].speed = 1;
        }

        public void draw()
        {
            int num=NUM_OF_BOLTS;
            if (States.menuState == States.Menu.gameOver)
                 num = NUM_OF_SPECIAL+NUM_OF_BOLTS;
            sprite.Begin();

            for (int i = 0; i < num; i++)
            {
                bolts[i].drawBolt(sprite, extraColor);
            }
            sprite.End();
        }

        public void update()
        {
            int num = NUM_OF_BOLTS;
            if (States.menuState == States.Menu.gameOver)
                num = NUM_OF_SPECIAL + NUM_OF_BOLTS;

            float speed=extraSpeed;

            for (int i = 0; i < num; i++)
            {
                // Once i reaches 2 the speed stays 100 for the rest of the loop, so the game over
                // bolts move fast while the first two keep extraSpeed.
                if(States.menuState == States.Menu.gameOver && i>1)
                    speed=100;
                bolts[i].updateBolt(speed,extraH);
            }
        }

        public void doExtraSpeed()
        {
            // extraH makes every bolt 50 pixels taller, and a nonzero extraColor makes drawBolt
            // use each bolt's specialColor.
            extraSpeed = 10;
            extraH = 50;
            extraColor = 1;
        }

        public void doNormalSpeed()
        {
            extraSpeed = 0;
            extraH = 0;
            extraColor = 0;
        }
    }
}
