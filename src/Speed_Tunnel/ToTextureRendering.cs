/*
 * Builds a 256×256 lighting texture each frame: the current tunnel texture is stretched onto an
 * offscreen render target, then glow sprites are drawn over it for each pickup in use and for an
 * active shot and rocket. update stores the per-frame state the draw helpers read (angle offset,
 * shot, rocket, stretch), so it must run before renderToTexture. getTexture then returns the
 * render target for drawing elsewhere. Each light's x comes from an inner angle and its y from an
 * outer angle shifted by incAngle. Each light is drawn nine times at ±256-pixel offsets so a glow
 * crossing one edge reappears on the opposite edge.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;

namespace Speed_Tunnel
{
    /// <summary>
    /// Owns the offscreen target and the glow textures. The shot and rocket state is only known
    /// after the first update call, so drawRocketLight and drawShootLight cannot run before it.
    /// </summary>
    class ToTextureRendering
    {
        private GraphicsDevice device;
        /// <summary>
        /// Square texture sized to the viewport height at construction; update replaces it with
        /// whatever texture the caller passes.
        /// </summary>
        private Texture2D texTun1;
        private Texture2D lightTex;

        private SpriteBatch spriteBatch;
        /// <summary>
        /// Offscreen target that receives the baked tunnel-plus-lights image; getTexture hands out
        /// this same object every frame.
        /// </summary>
        private RenderTarget2D renderTarget;
        /// <summary>
        /// Angle offset supplied by update; it shifts every light's y position, so lights scroll
        /// vertically as it changes.
        /// </summary>
        private float incAngle;
        private Shoot shoot;
        private Shoot rocket;
        private BlendState blendState;
        /// <summary>
        /// Horizontal stretch multiplier for every light sprite, set by update; 1 leaves the base
        /// width of s * tc.
        /// </summary>
        private float sz = 1f;
        /// <summary>
        /// Source of the per-call size jitter in drawPointLight, which makes pickup glows flicker
        /// from frame to frame.
        /// </summary>
        private Random rand = new Random();
        private Texture2D itemGlow;

        public ToTextureRendering(GraphicsDevice device, ContentManager Content, SpriteBatch sb)
        {
            this.device = device;
            spriteBatch = sb;
            // The 256 size must stay equal to TunExtent in the draw helpers and to the destination
            // rectangle in renderToTexture, otherwise lights land in the wrong place. A 24-bit
            // depth buffer is attached because renderToTexture clears depth as well as colour.
            renderTarget = new RenderTarget2D(device, 256, 256, false, SurfaceFormat.Color, DepthFormat.Depth24);

            // Created blank here; it holds no pixel data until update swaps in the caller's
            // texture.
            texTun1 = new Texture2D(device, device.Viewport.Height, device.Viewport.Height);

            blendState = new BlendState { AlphaBlendFunction = BlendFunction.Subtract, ColorBlendFunction = BlendFunction.Subtract };
            // Glow sprite used for the shot and rocket lights.
            lightTex = Content.Load<Texture2D>("textures/light2");
            // Glow sprite used for every pickup light.
            itemGlow = Content.Load<Texture2D>("textures/light_on_tunnel");
        }

        /// <summary>
        /// Redirects drawing to the render target, paints the tunnel texture, layers the lights on
        /// top, then restores the back buffer. The result is read through getTexture.
        /// </summary>
        public void renderToTexture(Texture2D currentTunnelTex, ObstManager obstMng)
        {
            device.SamplerStates[0] = SamplerState.LinearWrap;
            device.SetRenderTarget(renderTarget);
            // Clears to fully transparent black so any pixel the sprites do not cover keeps alpha
            // 0, and resets depth to 1.
            device.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, new Color(0f, 0f, 0f, 0f), 1.0f, 0);

            // Begin with no arguments uses deferred sorting, so sprites are drawn in call order.
            // The order of the calls below therefore decides which light covers which.
            spriteBatch.Begin();
            // Stretches the whole tunnel texture over the 256×256 target as the base layer. The
            // tint leaves colour unchanged and scales alpha to 0.99.
            spriteBatch.Draw(currentTunnelTex, new Rectangle(0, 0, 256, 256), new Color(1f, 1f, 1f, 0.99f));

            // Each pickup kind is drawn only while its ball is in use, with its colour looked up
            // in Items.inTunnel_colors by the matching Items index.
            drawPickUpsLight(obstMng.energyBall, Items.ENERGY);
            drawPickUpsLight(obstMng.speedUpBall, Items.HYPER_SPEED);
            drawPickUpsLight(obstMng.boostBall, Items.SPEED_BOOST);
            drawPickUpsLight(obstMng.noCollisionBall, Items.NO_COLLISION);
            drawPickUpsLight(obstMng.starBall, Items.STAR);
            drawPickUpsLight(obstMng.rocketBall, Items.ROCKET);
            drawPickUpsLight(obstMng.teleBall, Items.TELEPORTATION);
            // The rocket light goes before the shot light, so where the two overlap the shot glow
            // ends up on top.
            drawRocketLight();
            drawShootLight();

            spriteBatch.End();

            // Rebinds the back buffer. Without this, later drawing would keep going into the
            // target, and the target could not be sampled as a texture while it is still bound.
            device.SetRenderTarget(null);
        }

        /// <summary>
        /// Skips balls whose inUse flag is false, so inactive pickups leave no glow on the texture.
        /// </summary>
        private void drawPickUpsLight(EnergyBall ball, int item)
        {
            if (ball.inUse)
            {
                drawPointLight(ball.angleInner, ball.angleOuter, Items.inTunnel_colors[item], itemGlow);
            }
        }

        /// <summary>
        /// Draws one glow as nine copies of the same sprite: the base position plus every
        /// combination of ±TunExtent in x and y. A sprite hanging past any edge or corner of the
        /// 256 square is thus completed from the opposite side, and the texture stays seamless when
        /// sampled with wrapping.
        /// </summary>
        private void drawPointLight(float inAngle, float outAngle, Color lightColor, Texture2D tex)
        {
            // TunExtent is the texture size in pixels and must match the render target; tc scales
            // the outer-angle term and also widens the sprite.
            float TunExtent = 256, tc = 5f;

            // Maps an inner angle in degrees linearly to x. For example, 90 gives 90 / 360 * 256 =
            // 64.
            float posX = inAngle / 360f * TunExtent;
            // Example: incAngle 0 and outAngle 180 give (0 * 5 + 57) % 360 = 57, so y = 57 / 360 *
            // 256 ≈ 40.5. With outAngle 200, the term is -20 * 5 + 57 = -43, and C# % keeps the
            // sign, so y ≈ -30.6. The copies shifted by +TunExtent bring that glow back into view
            // near the bottom.
            float posY = ((incAngle - outAngle + 180f) * tc + 57f) % 360f / 360f * TunExtent; 

            // Random scale in [0.15, 0.15 + 1/17), about 0.15 to 0.209, drawn fresh on each call.
            // The horizontal scale is sz * s * 5 and the vertical scale is s, so the glow is an
            // ellipse about five times wider than tall when sz is 1.
            float s = 0.15f + (float)rand.NextDouble() / 17;

            // Base copy, centred on (posX, posY) by the texture-centre origin. The layer depth of
            // 1 has no effect under deferred sorting.
            spriteBatch.Draw(tex,
                            new Vector2(posX , posY),
                            new Rectangle(0, 0, tex.Width, tex.Height), lightColor,
                            0f,
                            new Vector2(tex.Width / 2f, tex.Height / 2f),
                            new Vector2(sz * s*tc, 1f * s),
                            SpriteEffects.None, 1f);
            // Horizontal wrap copies: these cover a glow that crosses the left or right edge.
            spriteBatch.Draw(tex,
                            new Vector2(-TunExtent + posX, posY),
                            new Rectangle(0, 0, tex.Width, tex.Height), lightColor,
                            0f,
                            new Vector2(tex.Width / 2f, tex.Height / 2f),
                            new Vector2(sz * s*tc, 1f * s),
                            SpriteEffects.None, 1f);
            spriteBatch.Draw(tex,
                            new Vector2(TunExtent + posX, posY),
                            new Rectangle(0, 0, tex.Width, tex.Height), lightColor,
                            0f,
                            new Vector2(tex.Width / 2f, tex.Height / 2f),
                            new Vector2(sz * s * tc, 1f * s),
                            SpriteEffects.None, 1f);

            // Vertical wrap copies: these cover a glow that crosses the top or bottom edge.
            spriteBatch.Draw(tex,
                            new Vector2(posX, TunExtent + posY),
                            new Rectangle(0, 0, tex.Width, tex.Height), lightColor,
                            0f,
                            new Vector2(tex.Width / 2f, tex.Height / 2f),
                            new Vector2(sz * s*tc, 1f * s),
                            SpriteEffects.None, 1f);
            spriteBatch.Draw(tex,
                            new Vector2(posX, -TunExtent + posY),
                            new Rectangle(0, 0, tex.Width, tex.Height), lightColor,
                            0f,
                            new Vector2(tex.Width / 2f, tex.Height / 2f),
                            new Vector2(sz * s * tc, 1f * s),
                            SpriteEffects.None, 1f);

            // Diagonal copies: these cover a glow that sits across a corner.
            spriteBatch.Draw(tex,
                            new Vector2(-TunExtent + posX, TunExtent + posY),
                            new Rectangle(0, 0, tex.Width, tex.Height), lightColor,
                            0f,
                            new Vector2(tex.Width / 2f, tex.Height / 2f),
                            new Vector2(sz * s * tc, 1f * s),
                            SpriteEffects.None, 1f);
            spriteBatch.Draw(tex,
                            new Vector2(TunExtent + posX, TunExtent + posY),
                            new Rectangle(0, 0, tex.Width, tex.Height), lightColor,
                            0f,
                            new Vector2(tex.Width / 2f, tex.Height / 2f),
                            new Vector2(sz * s * tc, 1f * s),
                            SpriteEffects.None, 1f);
                                             
            spriteBatch.Draw(tex,
                            new Vector2(-TunExtent + posX, -TunExtent + posY),
                            new Rectangle(0, 0, tex.Width, tex.Height), lightColor,
                            0f,
                            new Vector2(tex.Width / 2f, tex.Height / 2f),
                            new Vector2(sz * s * tc, 1f * s),
                            SpriteEffects.None, 1f);
            spriteBatch.Draw(tex,
                            new Vector2(TunExtent + posX, -TunExtent + posY),
                            new Rectangle(0, 0, tex.Width, tex.Height), lightColor,
                            0f,
                            new Vector2(tex.Width / 2f, tex.Height / 2f),
                            new Vector2(sz * s * tc, 1f * s),
                            SpriteEffects.None, 1f);
        }

        /// <summary>
        /// Same nine-copy scheme as drawPointLight, but with x fixed at 0, a fixed scale and a
        /// light-yellow colour. The shot glow is drawn only while shoot.doShoot is set.
        /// </summary>
        private void drawShootLight()
        {
            float TunExtent = 256, tc = 5f;

            // With x at 0, the sprite's left half falls outside the texture; the copy at
            // +TunExtent supplies it at the right edge.
            float posX = 0;
            // Same outer-angle-to-y mapping as drawPointLight, using the shot's outer angle. It is
            // computed even when nothing is drawn.
            float posY = ((incAngle - shoot.angleOut + 180f) * tc + 57f) % 360f / 360f * TunExtent;

            // Fixed scale with no jitter, so the shot glow does not flicker. With sz of 1 it is
            // 0.6 * 5 = 3 wide and 0.6 tall.
            float s = 0.6f;

            Color lightColor = Color.LightYellow;
            if (shoot.doShoot)
            {
                spriteBatch.Draw(lightTex,
                                new Vector2(posX, posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);
                spriteBatch.Draw(lightTex,
                                new Vector2(-TunExtent + posX, posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);
                spriteBatch.Draw(lightTex,
                                new Vector2(TunExtent + posX, posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);
                
                spriteBatch.Draw(lightTex,
                                new Vector2(posX, TunExtent + posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);
                spriteBatch.Draw(lightTex,
                                new Vector2(posX, -TunExtent + posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);
                
                spriteBatch.Draw(lightTex,
                                new Vector2(-TunExtent + posX, TunExtent + posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);
                spriteBatch.Draw(lightTex,
                                new Vector2(TunExtent + posX, TunExtent + posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);

                spriteBatch.Draw(lightTex,
                                new Vector2(-TunExtent + posX, -TunExtent + posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);
                spriteBatch.Draw(lightTex,
                                new Vector2(TunExtent + posX, -TunExtent + posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);
            }
        }

        //rocket
        private void drawRocketLight()
        {
            // Same as drawShootLight, but with the rocket's own colour and doShoot flag; the glow
            // is drawn only while the rocket is active.
            float TunExtent = 256, tc = 5f;

            float posX = 0;
            // Vertical position from the rocket's outer angle, using the same formula as the
            // pickups and the shot.
            float posY = ((incAngle - rocket.angleOut + 180f) * tc + 57f) % 360f / 360f * TunExtent;

            float s = 0.6f;

            // The rocket supplies its own tint, unlike the fixed colour used for the shot.
            Color lightColor = rocket.color;
            if (rocket.doShoot)
            {
                spriteBatch.Draw(lightTex,
                                new Vector2(posX, posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);
                spriteBatch.Draw(lightTex,
                                new Vector2(-TunExtent + posX, posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);
                spriteBatch.Draw(lightTex,
                                new Vector2(TunExtent + posX, posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);

                spriteBatch.Draw(lightTex,
                                new Vector2(posX, TunExtent + posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);
                spriteBatch.Draw(lightTex,
                                new Vector2(posX, -TunExtent + posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);

                spriteBatch.Draw(lightTex,
                                new Vector2(-TunExtent + posX, TunExtent + posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);
                spriteBatch.Draw(lightTex,
                                new Vector2(TunExtent + posX, TunExtent + posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);

                spriteBatch.Draw(lightTex,
                                new Vector2(-TunExtent + posX, -TunExtent + posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);
                spriteBatch.Draw(lightTex,
                                new Vector2(TunExtent + posX, -TunExtent + posY),
                                new Rectangle(0, 0, lightTex.Width, lightTex.Height), lightColor,
                                0f,
                                new Vector2(lightTex.Width / 2f, lightTex.Height / 2f),
                                new Vector2(sz * s * tc, 1f * s),
                                SpriteEffects.None, 1f);
            }
        }

        /// <summary>
        /// Returns the render target itself. Its contents change with each renderToTexture call, so
        /// callers see the latest baked frame.
        /// </summary>
        public Texture2D getTexture()
        {
            return renderTarget;
        }

        /// <summary>
        /// Caches the per-frame inputs used by the light helpers; renderToTexture reads whatever
        /// was stored here last. The two Shoot arguments are stored, not modified.
        /// </summary>
        public void update(Texture2D texTun1, float incAngle, ref Shoot shoot, ref Shoot rocket, float sz)
        {
            this.texTun1 = texTun1;
            this.incAngle = incAngle;
            this.shoot = shoot;
            this.rocket = rocket;
            this.sz = sz;
        }
    }
}
