/*
 * Runs one shot, either a plain bullet or a rocket, that flies along the curved tunnel as a
 * spinning textured quad. A shot starts idle; fire arms it and records the player's angle around
 * the tunnel, then each update call moves it further along the torus and rebuilds its transform in
 * a frame centred on the player. Once it has travelled far enough, update disarms it, and draw and
 * further movement stop until fire is called again. getPos and draw both read the transform that
 * the latest update produced.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Speed_Tunnel
{
    class Shoot:VBO
    {
        /// <summary>
        /// Holds the shot's placement relative to the player, rebuilt on every update; until the
        /// first update it stays Identity, so getPos returns the origin.
        /// </summary>
        private Matrix bulletTransform = Matrix.Identity;
        public int type;
        public const int SHOOT_TYPE_WHOLE = 0;
        public const int SHOOT_TYPE_DETAIL = 1;
        private Model model;
        private Matrix[] modelTrans;
        private float speed = 0.33f;
        public bool doShoot = false;

        /// <summary>
        /// The shot's position around the tunnel in degrees, fixed at fire time and added to
        /// curvedAngle on every update.
        /// </summary>
        public float inAngle; 
        /// <summary>
        /// The shot's position along the torus in degrees; it starts at ANGLE_OUT_START and only
        /// decreases.
        /// </summary>
        public float angleOut;
        public const float ANGLE_OUT_START = 179f;
        private Vector3 pos = new Vector3();

        private float scale = .8f;
        private float rot1 = 0, rot2 = 0;
        /// <summary>
        /// Passed as the third argument to tunnel.getPosOnTorus when the shot's position is
        /// computed.
        /// </summary>
        public float offset = 10f;

        /// <summary>
        /// How far the quad is shifted from its pivot before it spins, so a larger value makes it
        /// sweep a wider circle.
        /// </summary>
        private float midTrans = .3f;
        private float alpha = 1f;

        const float radius = .8f;
        public BoundingSphere boundingSphere = new BoundingSphere(Vector3.Zero, radius);
        private bool isRocket = false;

        private BasicEffect basicEffect;
        private Texture2D texture;

        private Vector3 fogColor = new Vector3(1, 1f, 1f);

        public Color color = Color.LightYellow;

        public Shoot(GraphicsDevice device, Texture2D tex, bool isRocket)
        {
            this.isRocket = isRocket;

            // A rocket gets a wider spin, a larger quad, a gold tint and more transparency than a
            // bullet.
            if (isRocket)
            {
                midTrans = 1.6f;
                scale = 1.3f;
                color = Color.Gold;
               alpha = .8f;
            }
            texture = tex;

            // Builds a 4 by 4 quad centred on the origin in the XY plane, with UVs covering the
            // whole texture.
            float d = 2;

            AddVertex(new Vector3(-d, d, 0), new Vector3(0, 0, 1), new Vector2(0, 0));
            AddVertex(new Vector3(d, d, 0), new Vector3(0, 0, -1), new Vector2(1, 0));
            AddVertex(new Vector3(d, -d, 0), new Vector3(0, 0, 1), new Vector2(1, 1));
            AddVertex(new Vector3(-d, -d, 0), new Vector3(0, 0, -1), new Vector2(0, 1));

            // Two triangles that share vertices 2 and 0 form the quad.
            AddIndex(2); AddIndex(0); AddIndex(1);
            AddIndex(2); AddIndex(3); AddIndex(0);

            InitializePrimitive(device);

            basicEffect = new BasicEffect(device);

            basicEffect.FogColor = new Vector3(1, 0, 0);
            basicEffect.FogStart = 100; basicEffect.FogEnd = 290;
        }


        /// <summary>
        /// Arms the shot only when it is idle, so calls made while it is in flight change nothing.
        /// </summary>
        public void fire(float playerInAngle, float incAng)
        {
            if (!doShoot)
            {
                doShoot = true;
                angleOut = ANGLE_OUT_START;
                inAngle = playerInAngle;
            }
        }

        public void update(TunnelGeometry tunnel, float curvedAngle, Vector3 playerPos, float playerAngle, float tunnelSpeed)
        {
            if (doShoot)
            {
                rot1 += .1f;
                rot2 -= .13f;

                // With tunnelSpeed 0.01 this step is 0.01 * 1000 * 0.33 = 3.3 degrees, so starting
                // from 179 the shot drops below 130 after 15 updates (179 - 15 * 3.3 = 129.5).
                angleOut -= tunnelSpeed * 1000 * speed;

                pos = tunnel.getPosOnTorus(MathHelper.ToRadians(angleOut), MathHelper.ToRadians(curvedAngle + inAngle), offset);


                 // Applied left to right: scale, turn by the shot's own angle, move to the torus
                 // point relative to the player, then turn by playerAngle, so the player sits at
                 // the origin of the result.
                 bulletTransform = Matrix.CreateScale(scale) * Matrix.CreateRotationZ(MathHelper.ToRadians(-inAngle))
                     * Matrix.CreateTranslation(-playerPos.X + pos.X, -playerPos.Y + pos.Y, -playerPos.Z + pos.Z)
                     * Matrix.CreateRotationZ(MathHelper.ToRadians(playerAngle));

                // Disarms the shot once it has travelled about 49 degrees from its start.
                if (angleOut < 130)
                {
                    doShoot = false;
                }
            }
        }

        public Vector3 getPos()
        {
            // Transforming the origin returns the translation part of bulletTransform, which is
            // the shot's centre in the player-centred frame.
            return Vector3.Transform(Vector3.Zero, bulletTransform);
        }


        public void draw(Matrix view, Matrix proj)
        {
            if (doShoot)
            {
                // Lighting and fog are switched off, so the quad shows only the texture tinted by
                // color with the given alpha.
                basicEffect.World = Matrix.CreateTranslation(midTrans, 0, 0) * Matrix.CreateRotationZ(rot1) * bulletTransform;
                basicEffect.View = view;
                basicEffect.Projection = proj;
                basicEffect.DiffuseColor = color.ToVector3();
                basicEffect.Alpha = alpha;
                basicEffect.Texture = texture;
                basicEffect.TextureEnabled = true;
                basicEffect.FogEnabled = false;
                basicEffect.PreferPerPixelLighting = false;
                basicEffect.LightingEnabled = false;
                basicEffect.GraphicsDevice.BlendState =BlendState.AlphaBlend;

                Draw2(basicEffect);

                // The second pass spins the other way at a different rate and sits 0.01 further
                // along Z, so the two layers overlap without sharing a plane.
                basicEffect.World = Matrix.CreateTranslation(midTrans, 0, .01f) * Matrix.CreateRotationZ(rot2) * bulletTransform;
                Draw2(basicEffect);
            }
        }
    }
}
