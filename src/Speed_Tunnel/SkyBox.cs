/*
 * Builds a textured skybox from one 2s-by-2s quad drawn six times. TextureSet holds one set's six
 * face textures plus static matrices that turn the quad and push it out to each face of a cube.
 * SkyBox builds the quad, loads the texture sets and draws every face using the chosen set.
 * loadAndInit must run first; until it does, drawSkybox draws nothing. update sets the rotation
 * that is applied to the whole cube after each face's placement.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Speed_Tunnel
{
    class TextureSet
    {
        /// <summary>
        /// Static, so every TextureSet constructor overwrites them with its own s, and all sets
        /// share the placement from the last one built.
        /// </summary>
        public static Matrix Matrix_Front, Matrix_Back, Matrix_Left, Matrix_Right, Matrix_Top, Matrix_Down;
        public Texture2D Front, Back, Left, Right, Top, Down;
        
        public TextureSet(float s, Texture2D Front, Texture2D Back, Texture2D Left, Texture2D Right, Texture2D Top, Texture2D Down)
        {
            this.Front = Front;
            this.Back = Back;
            this.Left = Left;
            this.Right = Right;
            this.Top = Top;
            this.Down = Down;

            // With s = 20, each face sits 20 units from the centre and spans -20 to 20, so the six
            // faces close into a cube of edge 40; every face but the front is first turned by a
            // half or quarter turn before being moved to its side.
            Matrix_Front = Matrix.CreateTranslation(0, 0, -s);
            Matrix_Back = Matrix.CreateRotationY(MathHelper.Pi) * Matrix.CreateTranslation(0, 0, s);
            Matrix_Left = Matrix.CreateRotationY(-MathHelper.PiOver2) * Matrix.CreateTranslation(s, 0, 0);
            Matrix_Right = Matrix.CreateRotationY(MathHelper.PiOver2) * Matrix.CreateTranslation(-s, 0, 0);
            Matrix_Top = Matrix.CreateRotationX(MathHelper.PiOver2) * Matrix.CreateTranslation(0, s, 0);
            Matrix_Down = Matrix.CreateRotationX(-MathHelper.PiOver2) * Matrix.CreateTranslation(0, -s, 0);

        }
    }
    
    class SkyBox : VBO
    {
        /// <summary>
        /// Sets load from folders numbered 1 up to this count, e.g. textures/skybox/1/front for the
        /// single set.
        /// </summary>
        private const int NUM_OF_SKYBOXES = 1;

        private BasicEffect basicEffect;

        /// <summary>
        /// Index into texSet; it must stay below the number of loaded sets, so with one set only 0
        /// is valid.
        /// </summary>
        public int skyBoxNo;
        private float s = 20;

        public Matrix transform = Matrix.Identity;
        bool playerRotLock = true;

        private List<TextureSet> texSet = new List<TextureSet>();

        private bool isLoaded = false;

        public SkyBox()
        {
        }

        public void loadAndInit(GraphicsDevice device, ContentManager content)
        {
            AddVertex(new Vector3(-s, s, 0f),
                new Vector3(0, 0, 1),
                new Vector2(0, 0));

            AddVertex(new Vector3(s, s, 0f),
                new Vector3(0, 0, -1),
                new Vector2(1, 0));

            AddVertex(new Vector3(s, -s, 0f),
                new Vector3(0, 0, 1),
                new Vector2(1, 1));

            AddVertex(new Vector3(-s, -s, 0f),
                new Vector3(0, 0, -1),
                new Vector2(0, 1));

            AddIndex(2);
            AddIndex(0);
            AddIndex(1);

            AddIndex(2);
            AddIndex(3);
            AddIndex(0);
 
            InitializePrimitive(device);
            basicEffect = new BasicEffect(device);
            basicEffect.LightingEnabled = false;
            basicEffect.PreferPerPixelLighting = false;
            basicEffect.TextureEnabled = true;

            string dirPath = "textures/skybox/";
            for (int i = 0; i < NUM_OF_SKYBOXES; i++)
                texSet.Add(new TextureSet(s,
                    content.Load<Texture2D>(dirPath + (i + 1).ToString() + "/front"), 
                    content.Load<Texture2D>(dirPath + (i + 1).ToString() + "/back"), 
                    content.Load<Texture2D>(dirPath + (i + 1).ToString() + "/left"), 
                    content.Load<Texture2D>(dirPath + (i + 1).ToString() + "/right"), 
                    content.Load<Texture2D>(dirPath + (i + 1).ToString() + "/top"), 
                    content.Load<Texture2D>(dirPath + (i + 1).ToString() + "/down")));


            // Marks the quad, effect and textures as ready, which lets drawSkybox draw.
            isLoaded = true;
        }

        public void update(float playerAngle)
        {
                if (!playerRotLock)
                {
                    transform = Matrix.CreateRotationZ(MathHelper.ToRadians(playerAngle));
                }
                // After every call, transform holds this Y rotation by the player's angle in
                // degrees.
                transform = Matrix.CreateRotationY(MathHelper.ToRadians(playerAngle));
        }

        public void drawSkybox(Matrix view, Matrix proj)
        {
            if (isLoaded)
            {
                basicEffect.View = view;
                basicEffect.Projection = proj;

                GraphicsDevice device = basicEffect.GraphicsDevice;
                device.BlendState = BlendState.Opaque;
                // With depth testing and writing off, the cube never hides geometry drawn later,
                // and later draws paint over it; these states stay set on the device after
                // returning.
                device.DepthStencilState = DepthStencilState.None;

                // Each face is placed by its own matrix first, and transform then turns the whole
                // cube.
                basicEffect.World = TextureSet.Matrix_Front * transform;
                basicEffect.Texture = texSet[skyBoxNo].Front; 
                Draw2(basicEffect);

                basicEffect.World = TextureSet.Matrix_Down * transform;
                basicEffect.Texture = texSet[skyBoxNo].Down; 
                Draw2(basicEffect);

                basicEffect.World = TextureSet.Matrix_Left  * transform;
                basicEffect.Texture = texSet[skyBoxNo].Left; 
                Draw2(basicEffect);

                basicEffect.World = TextureSet.Matrix_Right  * transform;
                basicEffect.Texture = texSet[skyBoxNo].Right; 
                Draw2(basicEffect);

                basicEffect.World = TextureSet.Matrix_Back * transform;
                basicEffect.Texture = texSet[skyBoxNo].Back; 
                Draw2(basicEffect);

                basicEffect.World = TextureSet.Matrix_Top * transform;
                basicEffect.Texture = texSet[skyBoxNo].Top; 
                Draw2(basicEffect);
            }
        }


    }
}
