/*
 * Animates and draws a textured quad that travels along the tunnel torus. Start activates it at an
 * inner angle 30 degrees on from the previous ball. Update advances its outer angle each frame and
 * rebuilds its world transform relative to the player. DrawEnergy or drawModel then render it with
 * that transform. A ball stays active until its outer angle passes stopAngle or checkCollision
 * reports a hit; both cases clear inUse and return it to startAngle. Only Update rebuilds the
 * transform, so it must run before a draw for the current frame.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Speed_Tunnel
{
    class EnergyBall : VBO
    {
       
        /// <summary>
        /// Outer angles in degrees that bound a ball's trip: it starts at 125 and is retired once
        /// it exceeds 191.
        /// </summary>
        private const float stopAngle = 191;
        private const float startAngle = 125;

      private BasicEffect basicEffect;
      private Matrix transform;

      /// <summary>
      /// Start replaces this with a generator seeded by the caller, so the scale jitter in Update
      /// repeats for a given seed.
      /// </summary>
      private Random random = new Random(10); // dla takiego samego efektu

      private Vector3 pos = new Vector3();

      private Vector3 fogColor = new Vector3(1,1,1);
      
      public EnergyBall(GraphicsDevice device)
      {
          float SIZE = 1.0f;

          AddVertex(new Vector3(-SIZE, SIZE, 0f), 
              new Vector3(0, 0, 1),
              new Vector2(0, 0));

          AddVertex(new Vector3(SIZE, SIZE, 0f),
              new Vector3(0, 0, -1),
              new Vector2(1, 0));

          AddVertex(new Vector3(SIZE, -SIZE, 0f),
              new Vector3(0, 0, 1),
              new Vector2(1, 1));

          AddVertex(new Vector3(-SIZE, -SIZE, 0f),
              new Vector3(0, 0, -1),
              new Vector2(0, 1));

          // Two triangles, 2-0-1 and 2-3-0, cover the 2x2 quad built from the four corners above.
          AddIndex(2);
          AddIndex(0);
          AddIndex(1);
          AddIndex(2);
          AddIndex(3);
          AddIndex(0);

          InitializePrimitive(device);

          basicEffect = new BasicEffect(device);
          basicEffect.FogColor = new Vector3(1, 0, 0);
          basicEffect.FogStart = 100;
          basicEffect.FogEnd = 290;
      }

      public static float globalInnerAngle;
      /// <summary>
      /// Stored for callers; within this class only tFirstStart is read, by reset.
      /// </summary>
      public long tPeriod, tVarry, tStart, tFirstStart;

      public void setPeriodAndVarryAndFirstStart(long p, long v, long fs)
      {
          tPeriod = p;
          tVarry = v;
          tFirstStart = fs;
      }

      public void reset(long tt)
      {
          inUse = false;
          angleOuter = startAngle;

          // The next start time is tt offset by the first-start delay.
          tStart = tt + tFirstStart;
      }

      public float angleInner;
      public float angleOuter = startAngle;

      public bool inUse = false;
      public void DrawEnergy(Matrix view, Matrix proj, Texture2D texture, Color color, float alpha)
      {
            if (inUse)
            {
                basicEffect.World = transform;
                basicEffect.View = view;
                basicEffect.Projection = proj;
                basicEffect.DiffuseColor = color.ToVector3();
                basicEffect.Alpha = alpha;

                basicEffect.Texture = texture;
                basicEffect.TextureEnabled = true;

                basicEffect.FogEnabled = false;

                basicEffect.PreferPerPixelLighting = false;
                basicEffect.LightingEnabled = false;

                GraphicsDevice device = basicEffect.GraphicsDevice;
                // Alpha blending lets the texture's transparency and the alpha argument fade the
                // quad; this state stays on the device after drawing.
                device.BlendState = BlendState.AlphaBlend;

                Draw2(basicEffect);
            }
      }

      public void drawModel(Matrix v, Matrix p, Model myModel, Texture2D texture, Vector3 color)
      {
          Matrix[] absoluteTransforms;
          absoluteTransforms = new Matrix[myModel.Bones.Count];
          myModel.CopyAbsoluteBoneTransformsTo(absoluteTransforms);

          foreach (ModelMesh mesh in myModel.Meshes)
          {
              foreach (BasicEffect effect in mesh.Effects)
              {
                  effect.EnableDefaultLighting();

                  effect.DiffuseColor = color;

                  // In XNA's row-vector order, the ball transform is applied before each bone's
                  // absolute transform.
                  effect.World = transform * absoluteTransforms[mesh.ParentBone.Index];
                  effect.View = v;
                  effect.Projection = p;

                  effect.TextureEnabled = true;
                  effect.Texture = texture;
              }
              mesh.Draw();
          }
      }

      public void Start(int seed, float outerAngleOffset)
      {
          this.random = new Random(seed);

          // All balls share this value, so each Start places the new ball 30 degrees around the
          // tunnel from the previous one; for example, the twelfth start reaches 360 and the
          // modulo puts that ball at 0.
          globalInnerAngle += 30;
          angleInner = globalInnerAngle % 360;

          inUse = true;
          angleOuter = startAngle + outerAngleOffset;
      }

      public void Update(TunnelGeometry tunnel, float speed, float curvedAngle,
          Vector3 playerPos, float playerAngle)
      {
          if (inUse)
          {
              angleOuter += speed;

              // With speed 2, the angle climbs from 125 to 191 after 33 updates and exceeds it on
              // the 34th, retiring the ball; that frame's position below is still computed, from
              // startAngle.
              if (angleOuter > stopAngle)
              {
                  inUse = false;
                  angleOuter = startAngle;
              }

              pos = tunnel.getPosOnTorus(MathHelper.ToRadians(angleOuter),
                  MathHelper.ToRadians(curvedAngle + angleInner), 
                  2.5f);

              // local translation
              float yAngle = 0.0f;
              float yDepth = 0.2f;
              // The scale is drawn afresh every frame in [3.35, 4.65), so the ball's size
              // flickers. Read left to right, the chain then lifts the ball 0.2 off the surface,
              // turns it by its inner angle, moves it to its position relative to the player, and
              // finally rotates everything by the player's angle.
              transform = Matrix.CreateScale(4f + (float)random.NextDouble() * 1.3f - 0.65f)
                   * Matrix.CreateRotationX(yAngle) 
                   * Matrix.CreateTranslation(0, yDepth, 0) 
                   * Matrix.CreateRotationZ(MathHelper.ToRadians(-angleInner)) 
                   * Matrix.CreateTranslation(pos.X - playerPos.X, pos.Y - playerPos.Y, pos.Z - playerPos.Z)
                   * Matrix.CreateRotationZ(MathHelper.ToRadians(playerAngle));
          }
      }

      public bool checkCollision(float playersInnerAnge, float r)
      {
          // Hits count only while the outer angle lies in (178.3, 180], since stopAngle - 11 is
          // 180; within that window the player's inner angle must be within r degrees either side
          // of the ball's.
          if (angleOuter > 178.3f && angleOuter <= stopAngle -11)
          {
              if (playersInnerAnge >= angleInner - r &&
                  playersInnerAnge <= angleInner + r)
              {
                  // A hit retires the ball at once, the same way as passing stopAngle.
                  inUse = false;
                  angleOuter = startAngle;
                  return true;
              }

              return false;
          }
          return false;
      }
    }
}
