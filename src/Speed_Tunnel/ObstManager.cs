/*
 * Spawns, moves, collides and draws the tunnel's obstacles and its seven kinds of pickup ball.
 * init loads one model and one collision shape per model index and fills a fixed pool of
 * obstacles. reset and setLevel prepare a game from the current speed level. Each frame, update
 * advances a distance counter and, once enough distance has passed, starts the next free pooled
 * obstacle and any pickups whose time has come. The check methods then move obstacles and balls
 * and test them against the player or a shot. The model list and the collision list share the same
 * modelNum index, which the level's obstType table supplies.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Speed_Tunnel
{
    class ObstManager
    {
        /// <summary>
        /// Size of the obstacle pool; update starts an obstacle only when a pooled one is free, so
        /// at most this many are in flight at once.
        /// </summary>
        const int OBST_NUM = 30;//can change to be less or greater

        /// <summary>
        /// init loads models base_0 up to base_(NUM_OF_MODELS-1) and reads the same number of
        /// DataObstacles entries, so every index must exist in both.
        /// </summary>
        public const int NUM_OF_MODELS = 14;   //if greater than actual number of model -> exception
        /// <summary>
        /// Carries only view, projection and fog settings; Obstace.Draw copies them into each
        /// mesh's own effect.
        /// </summary>
        BasicEffect obstaclesEffect;
        /// <summary>
        /// Replaced by setLevel with the entry for States.speedLevel; update reads its per-type
        /// tables through TypeNum.
        /// </summary>
        LevelsManager currentLevel = new LevelsManager();
        /// <summary>
        /// Distance that must accumulate in dist between two spawn attempts; update overwrites it
        /// from the current type's tPeriod entry.
        /// </summary>
        float tPeriod = 0.06f;//for diff level diff distance between scale objstacles

        /// <summary>
        /// Reused pool: obstacles are restarted with Start and returned with reset, and are never
        /// added or removed after init.
        /// </summary>
        List<Obstace> obstList;
        public EnergyBall energyBall;
        public EnergyBall speedUpBall;
        public EnergyBall boostBall;
        public EnergyBall noCollisionBall;
        public EnergyBall rocketBall;
        public EnergyBall starBall;
        public EnergyBall teleBall;
        List<Model> models;

        /// <summary>
        /// One collision shape per model index, passed whole to Obstace.checkCollision, which picks
        /// its own entry by modelNum.
        /// </summary>
        List<ObstModelCollidable> modelColl;
        /// <summary>
        /// Model index of the type currently being spawned, taken from
        /// currentLevel.obstType[TypeNum].
        /// </summary>
        public int modelNum=0;

        Random rand = new Random();
        /// <summary>
        /// Alpha given to every obstacle's Draw; obstacles fading after a bullet hit use their own
        /// alpha instead.
        /// </summary>
        public float obstAlpha = 1.0f;
        
        int pickUpCounter_1 = 0;
        /// <summary>
        /// Index into the level's per-type tables: obstType, tPeriod, angleSeries and
        /// obstNumInType.
        /// </summary>
        int TypeNum = 0;//type of obstacles
        /// <summary>
        /// Obstacles spawned with the current TypeNum; compared against obstNumInType plus
        /// variation to decide when to switch type.
        /// </summary>
        int TypeCounter = 0;
        public int level = 0;
        /// <summary>
        /// Running inner angle for types with a non-negative angle step; reset does not clear it,
        /// so a new game continues from the last angle.
        /// </summary>
        float prevAngle = 0.0f;
        /// <summary>
        /// Random extra count, from 0 up to the level's variation minus one, added to obstNumInType
        /// so runs of one type vary in length.
        /// </summary>
        int variation = 0;
        /// <summary>
        /// Value of dist at the last spawn attempt.
        /// </summary>
        float obstStart = 0.0f;
        /// <summary>
        /// Incremented only when the energy ball is collected.
        /// </summary>
        public int artifactCollected = 0;
        public int obstType = 0;

        /// <summary>
        /// Accumulated tunnel travel; grows by tunnelSpeed on every update and is mirrored into
        /// States.dist.
        /// </summary>
        public float dist = 0.0f;
        public void init(ContentManager Content, GraphicsDevice graphicsDevice)
        {

            modelColl = new List<ObstModelCollidable>(ObstManager.NUM_OF_MODELS);
            models = new List<Model>(ObstManager.NUM_OF_MODELS);
            string tempNameModel = "modelsObst/base_";
            // Must run before the loop, which reads DataObstacles.Data[i] for every model index.
            DataObstacles.initData();
            for (int i = 0; i < NUM_OF_MODELS; i++)
            {
                // Loads "modelsObst/base_0", "modelsObst/base_1" and so on, adding the collision
                // shape for the same index right after.
                models.Add(Content.Load<Model>(tempNameModel + i));
                modelColl.Add(new ObstModelCollidable(DataObstacles.Data[i]));
            }



            obstaclesEffect = new BasicEffect(graphicsDevice);
            obstList = new List<Obstace>(ObstManager.OBST_NUM);
            for (int i = 0; i < ObstManager.OBST_NUM; i++)
            {
                obstList.Add(new Obstace());
            }

            energyBall = new EnergyBall(graphicsDevice);
            speedUpBall = new EnergyBall(graphicsDevice);
            boostBall = new EnergyBall(graphicsDevice);
            starBall = new EnergyBall(graphicsDevice);
            noCollisionBall = new EnergyBall(graphicsDevice);
            rocketBall = new EnergyBall(graphicsDevice);
            teleBall = new EnergyBall(graphicsDevice);

            // Pickups are drawn with alpha blending; testing depth without writing it keeps them
            // behind nearer obstacles while one translucent ball does not hide another drawn after
            // it.
            depthBufferState1 = new DepthStencilState()
            {
                DepthBufferEnable = true,
                DepthBufferWriteEnable = false
            };

            // Every pickup except the energy ball gets a first value of at least 6000, so those
            // appear much less often than the energy ball with its 3000.
            energyBall.setPeriodAndVarryAndFirstStart(3000, 1000, 500);
            starBall.setPeriodAndVarryAndFirstStart(4000, 3000, 1000);
            rocketBall.setPeriodAndVarryAndFirstStart(3000 + 3300, 1000 + 3500, 1500);
            speedUpBall.setPeriodAndVarryAndFirstStart(3000 + 3000, 1000 + 2250, 2750);
            boostBall.setPeriodAndVarryAndFirstStart(3000 + 3500, 1000 + 2000, 1750 + 1750);
            noCollisionBall.setPeriodAndVarryAndFirstStart(3000 + 3500, 1000 + 2150, 1750 + 2750);
            teleBall.setPeriodAndVarryAndFirstStart(3000 + 4000, 1000 + 2000, 2000);



        }

        DepthStencilState depthBufferState1;

        /// <summary>
        /// Prepares a new game: clears counters and distance, returns every pooled obstacle,
        /// reschedules the pickups from totalTime, then picks the level's first obstacle type with
        /// setLevel.
        /// </summary>
        public void reset(long totalTime)
        {
            this.obstAlpha = 1.0f;
            // Spawn gap before the first obstacle; the first spawn in update replaces it with the
            // tPeriod of the current type.
            tPeriod = 0.02f;//for diff level diff distance between scale objstacles
            level = 0;
            this.dist = 0.0f;
            artifactCollected = 0;
            obstStart = 0.0f;
            TypeNum = 0;
            modelNum = 0;

            for (int i = 0; i < ObstManager.OBST_NUM; i++)
            {
                obstList[i].reset();
            }

            resetPickUps(totalTime);

            //reset param before each game

            setLevel();
            pickUpCounter_1 = rand.Next(3);//0..2



        }

        public void resetPickUps(long totalTime)
        {
            energyBall.reset(totalTime);
            speedUpBall.reset(totalTime);
            boostBall.reset(totalTime);
            starBall.reset(totalTime);
            noCollisionBall.reset(totalTime);
            rocketBall.reset(totalTime);
            teleBall.reset(totalTime);
        }
        /// <summary>
        /// Picks the level table for States.speedLevel and the first obstacle type: a random type,
        /// or type 0 when the level plays its types as a fixed series. It also draws a fresh
        /// variation and restarts the run count.
        /// </summary>
        public void setLevel()
        {
            currentLevel = LevelsManager.levels[States.speedLevel];
            // Random.Next returns 0 up to variation minus one; a variation of 0 yields 0.
            variation = rand.Next(currentLevel.variation);
            if (!currentLevel.modelSeries)
            {
                TypeNum = rand.Next(currentLevel.obstType.Length);
            }
            else
            {
                TypeNum = 0;
            }
            modelNum = currentLevel.obstType[TypeNum];
            TypeCounter = 0;
        }
        /// <summary>
        /// Runs once per frame and starts at most one obstacle, since the loop returns right after
        /// the first free slot is used.
        /// </summary>
        public void update(Vector3 playerPos, float playerAngle, long totalTime, float tunnelSpeed, float tunnelSpeedLevel)
        {
            dist += tunnelSpeed;
            States.dist = dist;
            // Spawning needs three things: enough distance since the last attempt, no speed-level
            // change in progress, and dist scaled by States.speedPlus above 2, which keeps the
            // opening stretch empty. With speedPlus 1, nothing spawns before dist passes 2.
            if ((dist >= obstStart + tPeriod) && (States.speedLevelChanging == false) && (dist * States.speedPlus > 2.0f))//start obst later, after some tPeriod time atvstart.
            {
                // Set before the free slot is searched, so a full pool or a too-low tunnel speed
                // still postpones the next attempt by a whole tPeriod.
                obstStart = dist;
                for (int i = 0; i < obstList.Count; i++)
                {
                    if (!obstList[i].isInUse())
                    {
                        // Spawning waits until the tunnel reaches the level speed; the break
                        // leaves the spawn to a later attempt.
                        if (!(tunnelSpeed >= tunnelSpeedLevel)) break;

                        this.tPeriod = currentLevel.tPeriod[TypeNum];
                        float angle = 0.0f;
                        // A non-negative step builds a spiral. With step 30 and prevAngle 0,
                        // successive obstacles get 30, 60 and 90 degrees, and Start reduces 390 to
                        // 30.
                        if (currentLevel.angleSeries[TypeNum] >= 0)
                        {
                            angle = prevAngle + currentLevel.angleSeries[TypeNum];
                            prevAngle += currentLevel.angleSeries[TypeNum];

                        }
                        // A negative step gives each obstacle a random inner angle from 0 to 359.
                        if (currentLevel.angleSeries[TypeNum] < 0)//random 
                        {
                            angle = rand.Next(360);
                        }


                        obstList[i].Start((int)angle, modelNum, 0.0f);
                        TypeCounter++;
                        // With obstNumInType 5 and variation 2, the type switches after the
                        // seventh obstacle of the run.
                        if (currentLevel.obstNumInType[TypeNum] + variation <= TypeCounter)
                        {
                            variation = rand.Next(currentLevel.variation);
                            if (!currentLevel.modelSeries)
                            {
                                // Reseeded from the clock's millisecond, 0 to 999, before choosing
                                // a random next type.
                                rand = new Random(DateTime.Now.Millisecond);
                                TypeNum = rand.Next(currentLevel.obstType.Length);
                            }
                            else
                            {
                                // Series levels step to the next type and wrap back to 0 after the
                                // last one.
                                TypeNum++;
                            }

                            if (TypeNum >= currentLevel.obstType.Length)
                            {
                                TypeNum = 0;
                            }

                            modelNum = currentLevel.obstType[TypeNum];
                            this.tPeriod = currentLevel.tPeriod[TypeNum];
                            TypeCounter = 0;

                            // When a series meant to play once wraps back to type 0, modelSeries
                            // is switched off so later types are chosen at random.
                            if (TypeNum == 0 && currentLevel.onlyFirstSeries)
                                currentLevel.modelSeries = false;
                        }


                        // Pickups are only scheduled inside a spawn step, so a due ball waits for
                        // the next obstacle spawn. Each ball starts when its tStart has passed and
                        // it is not already in flight. Its next tStart becomes totalTime plus
                        // tPeriod plus a random 0 to tVarry-1, so a ball with 3000 and 1000
                        // returns 3000 to 3999 after totalTime.
                        if (totalTime >= energyBall.tStart && !energyBall.inUse)
                        {
                            energyBall.Start((int)totalTime / 2, 1.0f);
                            // The seed is dist*tunnelSpeed*10000 truncated to int, so the random
                            // delay depends on the distance travelled and the current speed.
                            rand = new Random((int)(dist * tunnelSpeed * 10000));
                            energyBall.tStart = energyBall.tPeriod + rand.Next((int)energyBall.tVarry) + totalTime;
                        }
                        if (totalTime >= starBall.tStart && !starBall.inUse)
                        {
                            starBall.Start((int)totalTime / 4, 9.0f);
                            rand = new Random((int)(dist * tunnelSpeed * 10000));
                            starBall.tStart = starBall.tPeriod + rand.Next((int)starBall.tVarry) + totalTime;
                        }
                        if (totalTime >= rocketBall.tStart && !rocketBall.inUse)
                        {
                            rocketBall.Start((int)totalTime / 4, 9.0f);
                            rand = new Random((int)(dist * tunnelSpeed * 10000));
                            rocketBall.tStart = rocketBall.tPeriod + rand.Next((int)rocketBall.tVarry) + totalTime;
                        }
                        if (totalTime >= speedUpBall.tStart && !speedUpBall.inUse)
                        {
                            speedUpBall.Start((int)totalTime / 4, 3.0f);
                            rand = new Random((int)(dist * tunnelSpeed * 10000));
                            pickUpCounter_1 = 1;
                            speedUpBall.tStart = speedUpBall.tPeriod + rand.Next((int)speedUpBall.tVarry) + totalTime;
                        }
                        if (totalTime >= boostBall.tStart && !boostBall.inUse)
                        {
                            boostBall.Start((int)totalTime / 4, 6.0f);
                            rand = new Random((int)(dist * tunnelSpeed * 10000));
                            pickUpCounter_1 = 2;
                            boostBall.tStart = boostBall.tPeriod + rand.Next((int)boostBall.tVarry) + totalTime;
                        }
                        if (totalTime >= noCollisionBall.tStart && !noCollisionBall.inUse)
                        {
                            noCollisionBall.Start((int)totalTime / 4, 9.0f);
                            rand = new Random((int)(dist * tunnelSpeed * 10000));
                            pickUpCounter_1 = 3;
                            noCollisionBall.tStart = noCollisionBall.tPeriod + rand.Next((int)noCollisionBall.tVarry) + totalTime;
                        }
                        if (totalTime >= teleBall.tStart && !teleBall.inUse)
                        {
                            teleBall.Start((int)totalTime / 4, 9.0f);
                            rand = new Random((int)(dist * tunnelSpeed * 10000));
                            pickUpCounter_1 = 0;
                            teleBall.tStart = teleBall.tPeriod + rand.Next((int)teleBall.tVarry) + totalTime;
                        }
                        // Leaves after the first started obstacle; the rest of the pool is not
                        // examined this frame.
                        return;
                    }
                }


            }
        }

        /// <summary>
        /// This also moves every obstacle through Update, so obstacles advance only when this is
        /// called. Collisions are tested only in normal mode, with the player placed at outer angle
        /// 180 and its inner angle measured relative to the obstacle.
        /// </summary>
        public bool checkObstCollision(TunnelGeometry tunnel, float obstaclesSpeed, float curveAngle, float playerAngle, Vector3 playerPos, float innerRadius, float pOffset)
        {
            bool collided = false;
            for (int i = 0; i < obstList.Count; i++)
            {
                Obstace obst = obstList[i];
                obst.Update(tunnel, obstaclesSpeed, curveAngle, playerPos, playerAngle, innerRadius);
                if (obst.isInUse() && States.gameMode == States.GAME_MODE_NORMAL)
                {
                    Vector3 posOnTorus = tunnel.getPosOnTorus(MathHelper.ToRadians(180.0f), MathHelper.ToRadians(curveAngle + playerAngle - obst.angleInner), pOffset);
                    if (obst.checkCollision(playerAngle, modelColl, posOnTorus, ref States.playerBoundingSphere))
                    {
                        // A colliding obstacle is removed at once with no fade, unlike after a
                        // bullet hit; the loop goes on so the remaining obstacles still move this
                        // frame.
                        obst.setUse(false);
                        obst.reset();
                        Sounds.playObastacleCollisionSnd();
                        collided = true;
                    }
                }
            }
            return collided;
        }

        /// <summary>
        /// Both shot types need the obstacle within ±1.5 degrees of the shot's outer angle. A
        /// SHOOT_TYPE_WHOLE shot counts as a hit on that alone, while SHOOT_TYPE_DETAIL also needs
        /// the model collision test.
        /// </summary>
        public bool checkObstCollisionWithShoot(TunnelGeometry tunnel, ref Shoot shoot, float playerAngle, float curveAngle, float offset)
        {
            bool collided = false;
            for (int i = 0; i < obstList.Count; i++)
            {
                Obstace obst = obstList[i];
                // The window is exclusive: with shoot.angleOut 179, obstacles with angleOuter
                // strictly between 177.5 and 180.5 qualify.
                float range = 1.5f;
                bool hit = false;
                if (obst.isInUse() && States.gameMode == States.GAME_MODE_NORMAL
                    && shoot.angleOut - range < obst.angleOuter && shoot.angleOut + range > obst.angleOuter
                    && shoot.doShoot)
                {
                    if (shoot.type == Shoot.SHOOT_TYPE_WHOLE)
                    {
                        hit = true;
                    }
                    if (shoot.type == Shoot.SHOOT_TYPE_DETAIL)
                    {
                        Vector3 posOnTorus = tunnel.getPosOnTorus(MathHelper.ToRadians(180.0f), MathHelper.ToRadians(curveAngle + playerAngle - obst.angleInner), offset);
                        if (obst.checkCollision(playerAngle, modelColl, posOnTorus, ref States.playerBoundingSphere))
                        {
                            hit = true;
                        }
                    }
                }
                // collided reports any hit, including a whole-shot match on an obstacle that is
                // already fading; such an obstacle is not struck again and plays no sound.
                collided |= hit;
                // performCollisonWithBullet makes the obstacle inactive, so it fades in
                // Obstace.Update and drops out of later model collision tests.
                if (hit && obst.isActive)
                {
                    obst.performCollisonWithBullet();
                    Sounds.playBulletCollisionSnd();
                }
            }
            return collided;
        }

        /// <summary>
        /// Every pickup check follows the same steps: move the ball, test it against playerAngle
        /// with 21.0f, and on a hit take it out of flight and play its item sound. Only the energy
        /// ball also counts into artifactCollected.
        /// </summary>
        public bool checkArtCollision(TunnelGeometry tunnel, float obstaclesSpeed, float curveAngle, float playerAngle, Vector3 playerPos)
        {
            bool collided = false;
            energyBall.Update(tunnel, obstaclesSpeed, curveAngle, playerPos, playerAngle);
            if (energyBall.inUse && energyBall.checkCollision(playerAngle, 21.0f))
            {
                artifactCollected++;
                // Clearing inUse lets update start this ball again once its tStart has passed.
                energyBall.inUse = false;
                Sounds.playItemSnd(Items.ENERGY);
                collided = true;
            }
            return collided;
        }

        /// <summary>
        /// Same steps as checkArtCollision, for the speed-up ball.
        /// </summary>
        public bool checkHyperSpeedCollision(TunnelGeometry tunnel, float obstaclesSpeed, float curveAngle, float playerAngle, Vector3 playerPos)
        {
            bool collided = false;
            speedUpBall.Update(tunnel, obstaclesSpeed, curveAngle, playerPos, playerAngle);
            if (speedUpBall.inUse && speedUpBall.checkCollision(playerAngle, 21.0f))
            {
                speedUpBall.inUse = false;
                Sounds.playItemSnd(Items.HYPER_SPEED);
                collided = true;
            }
            return collided;
        }

        /// <summary>
        /// Same steps as checkArtCollision, for the boost ball.
        /// </summary>
        public bool checkBoostCollision(TunnelGeometry tunnel, float obstaclesSpeed, float curveAngle, float playerAngle, Vector3 playerPos)
        {
            bool collided = false;
            boostBall.Update(tunnel, obstaclesSpeed, curveAngle, playerPos, playerAngle);
            if (boostBall.inUse && boostBall.checkCollision(playerAngle, 21.0f))
            {
                boostBall.inUse = false;
                Sounds.playItemSnd(Items.SPEED_BOOST);
                collided = true;
            }
            return collided;
        }

        /// <summary>
        /// Same steps as checkArtCollision, for the star ball.
        /// </summary>
        public bool checkStarCollision(TunnelGeometry tunnel, float obstaclesSpeed, float curveAngle, float playerAngle, Vector3 playerPos)
        {
            bool collided = false;
            starBall.Update(tunnel, obstaclesSpeed, curveAngle, playerPos, playerAngle);
            if (starBall.inUse && starBall.checkCollision(playerAngle, 21.0f))
            {
                starBall.inUse = false;
                Sounds.playItemSnd(Items.STAR);
                collided = true;
            }
            return collided;
        }

        /// <summary>
        /// Same steps as checkArtCollision, for the rocket ball.
        /// </summary>
        public bool checkRocketCollision(TunnelGeometry tunnel, float obstaclesSpeed, float curveAngle, float playerAngle, Vector3 playerPos)
        {
            bool collided = false;
            rocketBall.Update(tunnel, obstaclesSpeed, curveAngle, playerPos, playerAngle);
            if (rocketBall.inUse && rocketBall.checkCollision(playerAngle, 21.0f))
            {
                rocketBall.inUse = false;
                Sounds.playItemSnd(Items.ROCKET);
                collided = true;
            }
            return collided;
        }

        /// <summary>
        /// Same steps as checkArtCollision, for the no-collision ball.
        /// </summary>
        public bool checkNoCollsionCollision(TunnelGeometry tunnel, float obstaclesSpeed, float curveAngle, float playerAngle, Vector3 playerPos)
        {
            bool collided = false;
            noCollisionBall.Update(tunnel, obstaclesSpeed, curveAngle, playerPos, playerAngle);
            if (noCollisionBall.inUse && noCollisionBall.checkCollision(playerAngle, 21.0f))
            {
                noCollisionBall.inUse = false;
                Sounds.playItemSnd(Items.NO_COLLISION);
                collided = true;
            }
            return collided;
        }

        /// <summary>
        /// Same steps as checkArtCollision, for the teleport ball.
        /// </summary>
        public bool checkTeleportationCollision(TunnelGeometry tunnel, float obstaclesSpeed, float curveAngle, float playerAngle, Vector3 playerPos)
        {
            bool collided = false;
            teleBall.Update(tunnel, obstaclesSpeed, curveAngle, playerPos, playerAngle);
            if (teleBall.inUse && teleBall.checkCollision(playerAngle, 21.0f))
            {
                teleBall.inUse = false;
                Sounds.playItemSnd(Items.TELEPORTATION);
                collided = true;
            }
            return collided;
        }

        /// <summary>
        /// Obstacles are drawn first under the device's current depth state, then the pickups with
        /// depth writes off. The default depth state is restored at the end so later drawing is not
        /// affected.
        /// </summary>
        public void drawObstaclesAndPickUp(Matrix view, Matrix projection, float fogStart, float fogEnd, Vector3 fogColor, Vector3 playerPos, float playerAngle)
        {
            obstaclesEffect.View = view;
            obstaclesEffect.Projection = projection;
            obstaclesEffect.EnableDefaultLighting();
            obstaclesEffect.PreferPerPixelLighting = false;
            obstaclesEffect.LightingEnabled = true;
            obstaclesEffect.Alpha = 1.0f;
            obstaclesEffect.FogEnabled = true;
            obstaclesEffect.FogStart = fogStart;
            obstaclesEffect.FogEnd = fogEnd;
            obstaclesEffect.FogColor = fogColor;
            // Alpha blending applies to the obstacle meshes, whose alpha drops below 1 while they
            // fade.
            obstaclesEffect.GraphicsDevice.BlendState = BlendState.AlphaBlend;

            for (int i = 0; i < obstList.Count; i++)
            {
                if (obstList[i].isInUse())
                {
                    // Passes obstAlpha; Draw uses the obstacle's own alpha instead while it is
                    // fading.
                    obstList[i].Draw(models, obstaclesEffect, obstAlpha);
                }
            }

            GraphicsDevice graphicsDevice = obstaclesEffect.GraphicsDevice;
            graphicsDevice.BlendState = BlendState.AlphaBlend;
            graphicsDevice.DepthStencilState = depthBufferState1;

            energyBall.DrawEnergy(view, projection, Items.images[Items.ENERGY], Items.colors[Items.ENERGY], 0.7f);
            speedUpBall.DrawEnergy(view, projection, Items.images[Items.HYPER_SPEED], Items.colors[Items.HYPER_SPEED], 0.7f);
            boostBall.DrawEnergy(view, projection, Items.images[Items.SPEED_BOOST], Items.colors[Items.SPEED_BOOST], 0.7f);
            noCollisionBall.DrawEnergy(view, projection, Items.images[Items.NO_COLLISION], Items.colors[Items.NO_COLLISION], 0.7f);
            rocketBall.DrawEnergy(view, projection, Items.images[Items.ROCKET], Items.colors[Items.ROCKET], 0.7f);
            starBall.DrawEnergy(view, projection, Items.images[Items.STAR], Items.colors[Items.STAR], 0.7f);
            teleBall.DrawEnergy(view, projection, Items.images[Items.TELEPORTATION], Items.colors[Items.TELEPORTATION], 0.7f);

            graphicsDevice.DepthStencilState = DepthStencilState.Default;
        }

        /// <summary>
        /// Releases the resources of all seven pickup balls.
        /// </summary>
        public void Dispose_VBO()
        {
            energyBall.Dispose();
            speedUpBall.Dispose();
            boostBall.Dispose();
            starBall.Dispose();
            noCollisionBall.Dispose();
            rocketBall.Dispose();
            teleBall.Dispose();
        }
    }

}
