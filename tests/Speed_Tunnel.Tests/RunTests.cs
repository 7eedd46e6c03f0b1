/*
 * Plays runs of the one shared game and checks their rules: launch and speed, steering, hits,
 * shots, jumps, pickups, level changes, the in-run menu and the end-of-run table. Most tests start
 * from Flying, a run at full speed with an empty tunnel. They then place an obstacle or pickup, or
 * set energy, damage, distance or mode, by writing private fields inside game.Do, so each change
 * lands between frames on the game thread. Frames let the game react, and the asserts read States
 * and private fields while the game thread waits for its next call.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Speed_Tunnel.Tests
{
    /// <summary>The run's jobs, from start through the countdown, with the HUD's taps and keys.</summary>
    [Collection("game")]
    public class RunTests
    {
        private readonly GameFixture game;

        public RunTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Each read fetches the field by name anew, so it gives the value after the last frame.
        /// </summary>
        private float Speed => game.Field<float>("tunnelSpeed");
        private float LevelSpeed => game.Field<float>("tunnelSpeedLevel");
        private float PlayerAngle => game.Field<float>("playerAngle");
        private float Energy
        {
            get => game.Field<float>("energy");
            // The write happens on the game thread, between frames.
            set => game.Do(() => game.Field("energy", value));
        }
        private float Distance => GameFixture.Get<float>(game.Obstacles, "dist");
        private List<Obstace> ObstacleList => GameFixture.Get<List<Obstace>>(game.Obstacles, "obstList");

        /// <summary>A run at its level's speed, with no obstacle in the tunnel.</summary>
        private void Flying()
        {
            game.StartRun();
            Assert.True(game.FramesUntil(() => Speed >= LevelSpeed, 150));
            // Every obstacle is reset, so only the ones a test places can reach the player.
            game.Do(() => ObstacleList.ForEach(o => o.reset()));
        }

        /// <summary>
        /// Puts an obstacle just before the player's collision window, around the tube from the
        /// player by aroundFromPlayer degrees (180: the barrier is on the player's side).
        /// </summary>
        private Obstace PlaceObstacle(int index, float aroundFromPlayer, float outer)
        {
            Obstace obstacle = ObstacleList[index];
            game.Do(() =>
            {
                // The angle wraps into 0 to 360: with the player at 300 and 180 around, it gives
                // 120.
                obstacle.Start((PlayerAngle + aroundFromPlayer) % 360f, 0, 0f);
                obstacle.angleOuter = outer;
            });
            return obstacle;
        }

        [Fact]
        public void TheCraftLaunchesSpeedsUpToItsLevelAndTiltSteers()
        {
            game.StartRun();
            Assert.True(game.FramesUntil(() => game.Field<bool>("craftLaunched"), 30));
            float fov = game.Field<float>("starting_fov");
            Assert.True(game.FramesUntil(() => Speed >= LevelSpeed, 150));
            // The field of view widens while the craft speeds up.
            Assert.True(game.Field<float>("starting_fov") > fov);
            float distance = Distance, turn = game.Field<float>("incAng");
            game.Frames(2);
            Assert.True(Distance > distance);
            Assert.NotEqual(turn, game.Field<float>("incAng"));
            // The manager's distance is the one published to States.
            Assert.Equal(Distance, States.dist);

            States.invertControls = 1;
            float angle = PlayerAngle;
            game.Keys(Keys.Right);
            game.Frames(3);
            game.Keys();
            // Adding 360 before the modulo keeps a turn across zero positive: from 359 to 4 gives
            // (4 - 359 + 360) % 360 = 5.
            float right = (PlayerAngle - angle + 360f) % 360f;
            Assert.InRange(right, 1f, 90f);
            States.invertControls = -1;
            angle = PlayerAngle;
            game.Keys(Keys.Right);
            game.Frames(3);
            game.Keys();
            // Inversion is restored before the assert, so a failure cannot leave later tests
            // inverted.
            States.invertControls = 1;
            Assert.InRange((angle - PlayerAngle + 360f) % 360f, 1f, 90f);
        }

        [Fact]
        public void HittingAnObstacleDamagesSlowsAndShakesButPassingOrJumpingIsSafe()
        {
            Flying();
            float speed = Speed, damage = States.damage;
            PlaceObstacle(0, 180f, 179.3f);
            game.Frames(1);
            // A hit adds 3 to 9 damage, cuts speed by more than half and starts the quake.
            Assert.InRange(States.damage - damage, 3f, 9f);
            Assert.True(Speed < speed / 2f);
            Assert.True(States.doQuake);

            Flying();
            // At 0 around, the barrier is on the far side of the tube, so the craft passes it.
            PlaceObstacle(0, 0f, 179.3f);
            game.Frames(2);
            Assert.Equal(0f, States.damage);

            // With the craft jumped above 8, the same obstacle on its side misses.
            game.Tap(730, 80);
            Assert.True(game.FramesUntil(() => game.Field<float>("pOffset") > 8f, 20));
            PlaceObstacle(0, 180f, 179.3f);
            game.Frames(2);
            Assert.Equal(0f, States.damage);

            // When level 1's first series ends, the next obstacle waits the second series' spacing.
            Flying();
            object obstacles = game.Obstacles;
            LevelsManager level = GameFixture.Get<LevelsManager>(obstacles, "currentLevel");
            // Puts the manager in a model series at type 0, with its counter at 1000 and dist at
            // 5. It should move on to type 1 within five frames.
            game.Do(() =>
            {
                level.modelSeries = true;
                GameFixture.Set(obstacles, "TypeNum", 0);
                GameFixture.Set(obstacles, "TypeCounter", 1000);
                GameFixture.Set(obstacles, "dist", 5f);
            });
            Assert.True(game.FramesUntil(() => GameFixture.Get<int>(obstacles, "TypeNum") == 1, 5));
            // The next obstacle's model and spacing come from entry 1 of the level's obstType and
            // tPeriod.
            Assert.Equal(level.obstType[1], GameFixture.Get<int>(obstacles, "modelNum"));
            Assert.Equal(level.tPeriod[1], GameFixture.Get<float>(obstacles, "tPeriod"));
        }

        [Fact]
        public void AShotCostsEnergyAndDestroysOnlyTheObstaclesInItsWindow()
        {
            Flying();
            Shoot shoot = game.Field<Shoot>("shoot");
            // 20 is too little for a shot: nothing fires and no energy is spent.
            Energy = 20f;
            game.Tap(70, 80);
            Assert.False(shoot.doShoot);
            Assert.Equal(20f, Energy);

            Energy = 100f;
            game.Tap(70, 80);
            Assert.True(shoot.doShoot);
            // A shot costs 25, so 100 becomes 75.
            Assert.Equal(75f, Energy);
            // The near obstacle sits inside the shot's angleOut and the far one at 140; only the
            // near one is destroyed.
            Obstace near = PlaceObstacle(0, 0f, shoot.angleOut - 1f);
            Obstace far = PlaceObstacle(1, 0f, 140f);
            game.Frames(1);
            Assert.False(near.isActive);
            Assert.True(far.isActive);
            Assert.True(game.FramesUntil(() => !near.isInUse(), 20));
        }

        [Fact]
        public void AJumpCostsEnergyAndLiftsTheCraftTowardTheAxisAndBack()
        {
            Flying();
            // 10 is too little for a jump.
            Energy = 10f;
            game.Tap(730, 80);
            Assert.False(States.doJump);

            Energy = 100f;
            game.Tap(730, 80);
            Assert.True(States.doJump);
            // A jump costs 15. The craft rises to at least 10 and is back at 4.5 or below once the
            // jump ends.
            Assert.Equal(85f, Energy);
            Assert.True(game.FramesUntil(() => game.Field<float>("pOffset") >= 10f, 20));
            Assert.True(game.FramesUntil(() => !States.doJump, 40));
            Assert.True(game.Field<float>("pOffset") <= 4.5f);
        }

        /// <summary>Puts a pickup just before the player's window, on the player's side.</summary>
        private void Take(string ball)
        {
            object pickup = GameFixture.Get<object>(game.Obstacles, ball);
            game.Do(() =>
            {
                GameFixture.Set(pickup, "inUse", true);
                // In use at the player's angle with angleOuter 179, the pickup is collected on the
                // next frame.
                GameFixture.Set(pickup, "angleInner", PlayerAngle);
                GameFixture.Set(pickup, "angleOuter", 179f);
            });
            game.Frames(1);
            Assert.False(GameFixture.Get<bool>(pickup, "inUse"));
        }

        /// <summary>Ends the running special mode's time; the mode then winds down to normal.</summary>
        private void EndOfMode()
        {
            // Moving the mode's start 5000 back from totalTime ends its time.
            game.Do(() => game.Field("tunneSpecialModeTimeStart", game.Field<long>("totalTime") - 5000));
            Assert.True(game.FramesUntil(() => States.gameMode == States.GAME_MODE_NORMAL, 150));
            Assert.Equal(1f, GameFixture.Get<float>(game.Obstacles, "obstAlpha"));
        }

        [Fact]
        public void EachPickupDoesWhatItsModeSays()
        {
            Flying();
            game.Do(() => GameFixture.Get<EnergyBall>(game.Obstacles, "energyBall").tStart = game.Field<long>("totalTime"));
            game.Do(() => GameFixture.Set(game.Obstacles, "dist", 0.5f));
            // The test waits up to 60 frames for the energy ball to come into use.
            Assert.True(game.FramesUntil(() => GameFixture.Get<EnergyBall>(game.Obstacles, "energyBall").inUse, 60));

            Energy = 100f;
            Take("energyBall");
            // An energy ball adds 4 to 7 energy; from 118 the gain is capped at energyLimit.
            Assert.InRange(Energy, 104f, 107f);
            Energy = 118f;
            Take("energyBall");
            Assert.Equal(States.energyLimit, Energy);

            float points = States.points;
            Take("starBall");
            Assert.Equal(points + 1, States.points);

            Take("rocketBall");
            Assert.True(game.Field<Shoot>("rocket").doShoot);

            Take("speedUpBall");
            Assert.Equal(States.GAME_MODE_HYPER_SPEED, States.gameMode);
            game.Frames(5);
            // Hyper speed widens fov above 1; once it ends, speed is back at the level's.
            Assert.True(game.Field<float>("fov") > 1f);
            EndOfMode();
            Assert.Equal(LevelSpeed, Speed);

            float speed = Speed;
            Take("boostBall");
            Assert.Equal(States.GAME_MODE_SPEED_UP, States.gameMode);
            // A boost puts speed above the earlier speed plus the level's speed.
            Assert.True(Speed > speed + LevelSpeed);
            EndOfMode();

            Take("noCollisionBall");
            Assert.Equal(States.GAME_MODE_NO_COLLISION, States.gameMode);
            EndOfMode();

            float bonus = States.distTelePlus;
            Take("teleBall");
            Assert.Equal(States.GAME_MODE_TELEPORTATION, States.gameMode);
            EndOfMode();
            // A teleport adds 10 to distTelePlus.
            Assert.Equal(bonus + 10f, States.distTelePlus);
        }

        /// <summary>Puts the run just past level 2's distance; its popup's countdown follows.</summary>
        private void PastTheNextLevelsDistance()
        {
            // dist is divided by speedPlus, so dist times speedPlus lands 2.5 past level 2's
            // threshold. With a threshold of 1000 and a speedPlus of 2, dist is 501.25.
            game.Do(() => GameFixture.Set(game.Obstacles, "dist", (LevelsManager.speedLevels[1, 0] + 2.5f) / States.speedPlus));
        }

        [Fact]
        public void AtTheLevelsDistanceThePopupCountsDownThenTheNextLevelStarts()
        {
            Flying();
            object menu = game.Menu;
            PastTheNextLevelsDistance();
            game.Frames(2);
            Assert.True(States.speedLevelChanging);
            Assert.True(GameFixture.Get<bool>(menu, "smallInfo"));
            Assert.Equal(0, States.speedLevel);

            // When the countdown ends, the level becomes 1 with a flash and a quake, and the popup
            // closes. The level's speed and obstacle set then come from index 1.
            Assert.True(game.FramesUntil(() => States.speedLevel == 1, 300));
            Assert.True(States.doFlash);
            Assert.True(States.doQuake);
            Assert.False(GameFixture.Get<bool>(menu, "smallInfo"));
            Assert.Equal(LevelsManager.speedLevels[1, 1], LevelSpeed);
            Assert.Same(LevelsManager.levels[1], GameFixture.Get<LevelsManager>(game.Obstacles, "currentLevel"));
        }

        [Fact]
        public void TheInRunMenuStopsTheRunAndResumesRestartsOpensOptionsOrExits()
        {
            Flying();
            float speed = Speed;
            // The in-run menu holds the run: distance stays put while it shows.
            game.Back();
            Assert.Equal(States.MENU_IN_GAME, States.menuState);
            float distance = Distance;
            game.Frames(3);
            Assert.Equal(distance, Distance);

            // Resume returns to the run without losing speed.
            game.Tap(400, 140);
            Assert.Equal(States.MENU_BUTTON_WHILE_GAME, States.menuState);
            Assert.True(Speed >= speed);

            game.Back();
            game.Tap(400, 280);
            Assert.Equal(States.MENU_OPTIONS_WINDOW, States.menuState);
            distance = Distance;
            game.Frames(3);
            Assert.Equal(distance, Distance);
            game.Back();
            Assert.Equal(States.MENU_IN_GAME, States.menuState);

            // Restart begins a new run, so the distance drops below the held one.
            game.Tap(400, 210);
            Assert.Equal(States.MENU_BUTTON_WHILE_GAME, States.menuState);
            Assert.True(Distance < distance);

            game.Back();
            game.Tap(400, 350);
            Assert.Equal(States.APP_STATE_IN_MENU, States.appState);
            Assert.Equal(States.MENU_MAIN, States.menuState);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
        }

        /// <summary>Full damage, and the craft coasts from a crawl to its stop.</summary>
        private void Crash(float distance)
        {
            game.Do(() =>
            {
                GameFixture.Set(game.Obstacles, "dist", distance);
                States.damage = 100f;
                // With a tiny positive speed and full damage, the craft stops and the end screen
                // shows within 30 frames.
                game.Field("tunnelSpeed", 0.00001f);
            });
            Assert.True(game.FramesUntil(() => States.menuState == States.MENU_IN_GAME_END_GAME, 30));
            Assert.True(Speed <= 0f);
        }

        [Fact]
        public void ACrashStopsTheCraftAndTheScoreTableKeepsTheBestRun()
        {
            Flying();
            // hiDist is zeroed so this run's score becomes the best.
            States.hiDist = 0;
            PastTheNextLevelsDistance();
            Assert.True(game.FramesUntil(() => States.speedLevel == 1, 300));
            Take("teleBall");
            EndOfMode();
            Crash(30f);
            // This is the score as the table keeps it: dist times speedPlus plus the teleport
            // bonus, cut to an int.
            int best = (int)(States.dist * States.speedPlus + States.distTelePlus);

            // Retry starts a new run with damage and the teleport bonus cleared, and the best
            // score kept.
            game.Tap(675, 370);
            Assert.Equal(States.MENU_BUTTON_WHILE_GAME, States.menuState);
            Assert.Equal(0f, States.damage);
            Assert.Equal(best, States.hiDist);
            Assert.Equal(0f, States.distTelePlus);
            Assert.Equal(0.0011f, LevelSpeed); // a start's first run: tunnelSpeedLevel's first value

            Assert.True(game.FramesUntil(() => Speed >= LevelSpeed, 150));
            // A shorter run, crashing at 1, leaves hiDist at the earlier best after going to the
            // menu.
            Crash(1f);
            game.Tap(675, 440);
            Assert.Equal(States.APP_STATE_IN_MENU, States.appState);
            Assert.Equal(best, States.hiDist);
        }

        [Fact]
        public void ObstaclesHitOnlyInTheirWindowWhileActiveAndInNormalMode()
        {
            Flying();
            // At angleOuter 175 the obstacle is outside its collision window.
            PlaceObstacle(0, 180f, 175f);
            game.Frames(2);
            Obstace shot = PlaceObstacle(1, 180f, 179.3f);
            // Once a bullet has hit it, the obstacle is no longer active.
            game.Do(() => shot.performCollisonWithBullet());
            game.Frames(2);
            // No-collision mode lets this one pass; normal mode is restored before the assert.
            States.gameMode = States.GAME_MODE_NO_COLLISION;
            PlaceObstacle(2, 180f, 179.3f);
            game.Frames(1);
            States.gameMode = States.GAME_MODE_NORMAL;
            Assert.Equal(0f, States.damage);
        }
    }
}
