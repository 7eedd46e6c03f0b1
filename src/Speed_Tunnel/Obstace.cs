/*
 * Holds one pooled obstacle moving along the tunnel torus. Start places it at a given inner angle
 * with outer angle 125. Each Update adds the speed to the outer angle, rebuilds its world
 * transform relative to the player, and resets it once the angle passes 191. checkCollision tests
 * only while the outer angle is strictly between 179 and 180. A bullet hit makes it inactive with
 * alpha 0.75, after which Update lowers alpha by 0.075 per call until it reaches 0 and the
 * obstacle resets, about ten updates later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Speed_Tunnel
{
    public class Obstace
    {
        private const float stopAngle = 191.0f;
        private const float startAngle = 125.0f;

        public float angleInner = 0;
        public float angleOuter = startAngle; // [0-180]
        /// <summary>
        /// Every instance seeds its own Random with 10, so all obstacles get the same inner angle
        /// in the constructor until Start replaces it.
        /// </summary>
        private Random random = new Random(10);
        private bool inUse = false;
        private Matrix obstTransform;
        private int modelNum = 0;
        private Vector3 pos = new Vector3(200.0f, -200.0f, 200.0f);
        private float oneScaleZ = 0.9f;
        private int TexId = -1;
        public bool isActive = false;
        private float alpha = 1.0f;

        public Obstace()
        {
            this.angleInner = random.Next(360);
        }


        public void performCollisonWithBullet()
        {
            isActive = false;
            alpha = 0.75f;
        }
        public void reset()
        {
            this.isActive = false;
            this.inUse = false;
            this.alpha = 1.0f;
            this.angleOuter = startAngle;
            this.modelNum = 0;
            this.TexId = -1;
        }

        public bool isInUse()
        {
            return this.inUse;
        }
        public void setUse(bool use)
        {
            this.inUse = use;
        }

        public int getTexId()
        {
            return this.TexId;
        }
        public void Start(float innerAngle, int mn, float outerAngleOffset)
        {

            // The modulo turns 390 into 30; a negative input stays negative.
            angleInner = (innerAngle % 360.0f);
            inUse = true;
            isActive = true;
            angleOuter = startAngle + outerAngleOffset;
            modelNum = mn;

        }

        public float getInnerAngle()
        {
            return angleInner;
        }

        public void Update(TunnelGeometry tunnel, float speed, float curvedAngle, Vector3 playerPos, float playerAngle, float innerRadius)
        {
            if (inUse)
            {
                // Checked before the decrement, so the reset happens on the update after alpha has
                // reached 0 or below.
                if (alpha <= 0.0f)
                {
                    reset();
                }
                if (!isActive)
                {
                    alpha -= 0.075f;
                }

                angleOuter += speed;
                if (angleOuter > stopAngle)
                {
                    reset();
                }
                //calculate position on the torus from curve offset
                pos = tunnel.getPosOnTorus(MathHelper.ToRadians(angleOuter), MathHelper.ToRadians(curvedAngle + angleInner), innerRadius);

                // Order matters: the model is first turned by -angleInner to its wall position,
                // then moved into player-relative coordinates, and then the whole result is turned
                // by playerAngle around Z.
                obstTransform =
                     Matrix.CreateScale(1, 1, 1)
                    * Matrix.CreateRotationZ(MathHelper.ToRadians(-angleInner))
                    * Matrix.CreateTranslation(-playerPos.X + pos.X, -playerPos.Y + pos.Y, -playerPos.Z + pos.Z) * 
                    Matrix.CreateRotationZ(MathHelper.ToRadians(playerAngle));
            }
        }

        public void Draw(List<Model> model, BasicEffect obstaclesEffect, float alpha_2)
        {
            if (inUse)
            {
                if (!isActive)
                {
                    // A fading obstacle draws with its own falling alpha instead of the manager's
                    // value.
                    alpha_2 = alpha;
                }
                Matrix[] transforms = new Matrix[model[modelNum].Bones.Count];   // per model state of bones in array
                model[modelNum].CopyAbsoluteBoneTransformsTo(transforms);    // transform per eachmodel bones

                foreach (ModelMesh mesh in model[modelNum].Meshes)    //draw
                {
                    // Each mesh effect is cast to BasicEffect, so the models must be built with
                    // BasicEffect.
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        effect.World = transforms[mesh.ParentBone.Index] * obstTransform;
                        effect.View = obstaclesEffect.View;
                        effect.Projection = obstaclesEffect.Projection;
                        effect.EnableDefaultLighting();
                        effect.LightingEnabled = true;
                        effect.AmbientLightColor = Color.Gray.ToVector3();
                        effect.DiffuseColor = Color.Gray.ToVector3();
                        effect.Alpha = alpha_2;
                        effect.FogEnabled = true;
                        effect.FogStart = obstaclesEffect.FogStart;
                        effect.FogEnd = obstaclesEffect.FogEnd;
                        effect.FogColor = obstaclesEffect.FogColor;
                        effect.TextureEnabled = true;
                    }
                    mesh.Draw();
                }
            }
        }

        public bool checkCollision(float playersInnerAnge, List<ObstModelCollidable> modelColl, Vector3 playerPos, ref BoundingSphere boundingSphere)
        {
            if ((this.angleOuter) > 179.0f && (this.angleOuter) < 180.0f && isActive)
            {
                if (modelColl[modelNum].checkCollision(obstTransform, playerPos, ref boundingSphere))
                    return true;
                else return false;

            }
            else return false;
        }
    }
}
