/*
 * Drives the menus of the one shared game by taps at screen points, the back key and direct writes
 * to the static States fields. It then reads States, private fields through reflection, and
 * MediaPlayer to see which screen or setting each step reached. Each test begins with ToMainMenu,
 * so none depends on where the previous test left the game. Work that touches the game's objects
 * or graphics device goes through game.Do, which runs it on the fixture's game thread and returns
 * once it has finished.
 */
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Speed_Tunnel.Tests
{
    /// <summary>The menu jobs, each from the main menu, by taps and the back key.</summary>
    [Collection("game")]
    public class MenuTests
    {
        /// <summary>
        /// Every class in the "game" collection gets this same fixture, and xUnit runs that
        /// collection's tests one at a time, which the static States needs.
        /// </summary>
        private readonly GameFixture game;

        public MenuTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void GameLoadsItsContentAndShowsTheMainMenuWithMusic()
        {
            // quit_game returns to the main menu from wherever the previous test left off.
            game.ToMainMenu();

            // Start showed this dialog; by now it should be closed and content loading reported
            // done.
            Assert.False(game.Dialog.IsShowing);
            Assert.Equal(States.APP_STATE_IN_MENU, States.appState);
            Assert.Equal(States.MENU_MAIN, States.menuState);
            Assert.True(States.contentThreadLoaded);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);

            // A screen fades in over the bolts in their special colour, then they take their own.
            game.Tap(400, 245);
            // This is one frame after the tap's three: the new screen has only begun to fade in,
            // so the bolts still show red and no yellow.
            game.Frames(1);
            Assert.Contains(Color.Red, BackgroundBolts());
            Assert.DoesNotContain(Color.Yellow, BackgroundBolts());
            // Thirty frames later the fade has gone far enough for the bolts' yellow to show.
            game.Frames(30);
            Assert.Contains(Color.Yellow, BackgroundBolts());
            game.Back();
        }

        /// <summary>The menu's background, drawn with opaque bolt frames in place of the blank art.</summary>
        private Color[] BackgroundBolts()
        {
            // There is one colour per pixel of the 800 by 480 target, filled by GetData once the
            // background has drawn.
            Color[] pixels = new Color[800 * 480];
            // The drawing runs on the game thread, where the graphics device lives.
            game.Do(() =>
            {
                GraphicsDevice device = game.Game.GraphicsDevice;
                Texture2D[] art = Bolt.boltTex;
                using Texture2D frame = new Texture2D(device, 1, 1);
                using RenderTarget2D target = new RenderTarget2D(device, 800, 480);
                // The frame is opaque and white, so the colours the bolts are drawn in show up in
                // the captured pixels.
                frame.SetData(new[] { Color.White });
                Bolt.boltTex = new[] { frame, frame, frame, frame };
                device.SetRenderTarget(target);
                // The clear is black, so any other pixel came from the background's draw.
                device.Clear(Color.Black);
                GameFixture.Invoke(GameFixture.Get<object>(game.Menu, "backgroud"), "draw");
                // The screen goes back as the target, so the game's next frame draws where it
                // normally does.
                device.SetRenderTarget(null);
                // The real bolt art is restored before any later frame draws.
                Bolt.boltTex = art;
                target.GetData(pixels);
            });
            return pixels;
        }

        [Fact]
        public void StartShowsTheHowToOnTheFirstRunThenCountsDownToTheRun()
        {
            game.ToMainMenu();
            // Zero marks a first run, so Start shows the how-to first.
            States.firtRun = 0;

            game.Tap(400, 105);
            Assert.Equal(States.MENU_HOW_TO_BEFORE_START_WINDOW, States.menuState);
            // The how-to's ok button records the first run as done and moves on to the countdown.
            game.Tap(400, 430);
            Assert.Equal(1, States.firtRun);
            Assert.Equal(States.MENU_START_IN_WINDOW, States.menuState);
            // The countdown hands over to the run within 150 frames.
            Assert.True(game.FramesUntil(() => States.appState == States.APP_STATE_IN_GAME, 150));
            Assert.Equal(States.MENU_BUTTON_WHILE_GAME, States.menuState);

            game.ToMainMenu();
            // With firtRun now 1, Start skips the how-to and goes straight to the countdown.
            game.Tap(400, 105);
            Assert.Equal(States.MENU_START_IN_WINDOW, States.menuState);
        }

        [Fact]
        public void InfoShowsItemsHowToAndAboutAndBackLeadsHome()
        {
            game.ToMainMenu();
            game.Tap(400, 245);
            Assert.Equal(States.MENU_INFO, States.menuState);

            game.Tap(400, 170);
            Assert.Equal(States.MENU_ITEMS_WINDOW, States.menuState);
            int item = Items.numMenu;
            game.Tap(720, 240);
            Assert.Equal((item + 1) % Items.NUM_ITEMS, Items.numMenu);
            // Two steps back from item + 1 end on item - 1. Adding NUM_ITEMS before the modulo
            // keeps this non-negative, so from item 0 it ends on NUM_ITEMS - 1.
            game.Tap(80, 240);
            game.Tap(80, 240);
            Assert.Equal((item + Items.NUM_ITEMS - 1) % Items.NUM_ITEMS, Items.numMenu);
            // The shown item turns between frames, as does the how-to's tilt below.
            float angle = Items.ang;
            game.Frames(2);
            Assert.NotEqual(angle, Items.ang);
            game.Back();
            Assert.Equal(States.MENU_INFO, States.menuState);

            game.Tap(400, 240);
            Assert.Equal(States.MENU_HOW_TO_WINDOW, States.menuState);
            float tilt = GameFixture.Get<float>(game.Menu, "tiltRot");
            game.Frames(2);
            Assert.NotEqual(tilt, GameFixture.Get<float>(game.Menu, "tiltRot"));
            game.Back();
            Assert.Equal(States.MENU_INFO, States.menuState);

            game.Tap(400, 310);
            Assert.Equal(States.MENU_ABOUT_WINDOW, States.menuState);
            game.Back();
            Assert.Equal(States.MENU_INFO, States.menuState);

            game.Tap(400, 380);
            Assert.Equal(States.MENU_MAIN, States.menuState);
        }

        [Fact]
        public void OptionsSwitchTheirSettingsAndLabels()
        {
            game.ToMainMenu();
            // These are known starting values, so each toggle below lands on a known setting.
            States.isSound = true;
            States.isMusic = true;
            States.invertControls = 1;
            game.Tap(400, 315);
            Assert.Equal(States.MENU_OPTIONS_WINDOW, States.menuState);
            object options = GameFixture.Get<object>(game.Menu, "options_Window");
            // Reads a button's current text from the options window by field name.
            string Label(string button) => GameFixture.Get<Button>(options, button).Text;
            int vibration = States.vibrationFeedback;

            // Each label shows the opposite word of its setting: with sound off it reads "on".
            game.Tap(150, 140);
            Assert.False(States.isSound);
            Assert.Equal("on", Label("allSoundsONOFF"));
            game.Tap(540, 140);
            Assert.False(States.isMusic);
            Assert.Equal("on", Label("musicONOFF"));
            // Turning music off stops the player, and turning it back on plays it again.
            Assert.Equal(MediaState.Stopped, MediaPlayer.State);
            game.Tap(540, 140);
            Assert.True(States.isMusic);
            Assert.Equal("off", Label("musicONOFF"));
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            game.Tap(150, 190);
            Assert.Equal(1 - vibration, States.vibrationFeedback);
            // Vibration starts from whatever an earlier test left. If it was 0, it is now 1 and
            // its label reads "off".
            Assert.Equal(vibration == 0 ? "off" : "on", Label("vibrationONOFF"));
            game.Tap(150, 240);
            Assert.Equal(-1, States.invertControls);
            Assert.Equal("on", Label("invertONOFF"));
            // In this row, the right button chooses the Y axis and the left one the X axis.
            game.Tap(265, 290);
            Assert.Equal(States.AXIS_Y, States.currAxis);
            game.Tap(150, 290);
            Assert.Equal(States.AXIS_X, States.currAxis);

            // The slider's knob follows the finger, and moveSens follows the knob.
            game.Touch(TouchLocationState.Pressed, 425, 349);
            game.Touch(TouchLocationState.Moved, 500, 349);
            game.Touch(TouchLocationState.Released, 500, 349);
            game.Frames(5);
            // The knob's position sits 25 left of the finger, at 475.
            Assert.Equal(500 - 25, GameFixture.Get<Button>(options, "mspeed").position.X);
            // At 475 this expects (475 - 270) / 250 * 2 - 1 = 0.64, to three decimals.
            Assert.Equal((475 - 270) / 250f * 2 - 1, States.moveSens, 3);

            // Sound and inversion go back to on and 1 for later tests.
            game.Tap(150, 140);
            game.Tap(150, 240);
            Assert.True(States.isSound);
            Assert.Equal(1, States.invertControls);
            game.Back();
            Assert.Equal(States.MENU_MAIN, States.menuState);
        }

        [Fact]
        public void LeaderboardShowsTheLocalTableAndBackLeadsHome()
        {
            game.ToMainMenu();
            // 175 opens the choice of score table; 170 there picks the local table.
            game.Tap(400, 175);
            Assert.Equal(States.MENU_SELECT_HISCORE_TYPE_WINDOW, States.menuState);
            game.Tap(400, 170);
            Assert.Equal(States.MENU_LOCAL_HI_SCORE_WINDOW, States.menuState);
            game.Back();
            Assert.Equal(States.MENU_SELECT_HISCORE_TYPE_WINDOW, States.menuState);
            game.Back();
            Assert.Equal(States.MENU_MAIN, States.menuState);
        }

        [Fact]
        public void QuitSavesTheBestRunAndSettingsAndTheNextStartReadsThem()
        {
            game.ToMainMenu();
            // These values would not be there after Start unless they came back from the save.
            States.hiDist = 321;
            States.hiPoints = 7;
            States.hiSpeedLevel = 3;
            States.vibrationFeedback = 1;
            States.firtRun = 1;

            game.Tap(400, 385);
            Assert.True(game.Exited());
            // The values are zeroed so the asserts below see only what the new game loads.
            States.hiDist = 0;
            States.hiPoints = 0;
            States.hiSpeedLevel = 0;
            States.vibrationFeedback = 0;
            States.firtRun = 0;
            // Start makes a new Game1 as at launch; its first three frames read the save back.
            game.Start();

            Assert.Equal(321, States.hiDist);
            Assert.Equal(7f, States.hiPoints);
            Assert.Equal(3, States.hiSpeedLevel);
            Assert.Equal(1, States.vibrationFeedback);
            game.Tap(400, 105);
            Assert.Equal(States.MENU_START_IN_WINDOW, States.menuState);

            // Back on the main menu quits as well.
            game.ToMainMenu();
            States.hiDist = 654;
            // Escape is set by hand with one frame each way rather than through Back. Back would
            // run two more frames after the release, and an exited game runs no more frames.
            game.Keys(Microsoft.Xna.Framework.Input.Keys.Escape);
            game.Frames(1);
            game.Keys();
            game.Frames(1);
            Assert.True(game.Exited());
            States.hiDist = 0;
            game.Start();
            Assert.Equal(654, States.hiDist);
        }

        [Theory]
        [InlineData(States.MENU_LOCAL_HI_SCORE_WINDOW, States.APP_STATE_IN_MENU, States.MENU_SELECT_HISCORE_TYPE_WINDOW)]
        [InlineData(States.MENU_SELECT_HISCORE_TYPE_WINDOW, States.APP_STATE_IN_MENU, States.MENU_MAIN)]
        [InlineData(States.MENU_ITEMS_WINDOW, States.APP_STATE_IN_MENU, States.MENU_INFO)]
        [InlineData(States.MENU_OPTIONS_WINDOW, States.APP_STATE_IN_MENU, States.MENU_MAIN)]
        [InlineData(States.MENU_OPTIONS_WINDOW, States.APP_STATE_IN_GAME, States.MENU_IN_GAME)]
        [InlineData(States.MENU_BUTTON_WHILE_GAME, States.APP_STATE_IN_GAME, States.MENU_IN_GAME)]
        [InlineData(States.MENU_IN_GAME, States.APP_STATE_IN_GAME, States.MENU_BUTTON_WHILE_GAME)]
        [InlineData(States.MENU_IN_GAME_END_GAME, States.APP_STATE_IN_GAME, States.MENU_MAIN)]
        public void BackLeadsEachScreenWhereItBelongs(short screen, short app, short expected)
        {
            // A run comes first, so the in-run screens have one behind them. The row's screen and
            // app state are then forced.
            game.StartRun();
            States.appState = app;
            States.menuState = screen;
            game.Back();
            // For each row, one press of back from screen in that app state lands on expected; the
            // end-of-run screen, for instance, leads to the main menu.
            Assert.Equal(expected, States.menuState);
        }

        [Fact]
        public void TheSliderKeepsItsKnobWithinItsBordersAndMapsItOntoMoveSensitivity()
        {
            game.ToMainMenu();
            game.Tap(400, 315);
            object options = GameFixture.Get<object>(game.Menu, "options_Window");
            Button knob = GameFixture.Get<Button>(options, "mspeed");
            // Moves the knob on the game thread and runs one frame, so the options window clamps
            // the knob and updates moveSens.
            float Sensitivity(float x)
            {
                game.Do(() => knob.position.X = x);
                game.Frames(1);
                return States.moveSens;
            }

            // 395 maps to 0.
            Assert.Equal(0f, Sensitivity(395f), 3);
            // Past the left border the knob is held at 250 and moveSens reads -1; past the right
            // border it is held at 550 and reads 1.
            Assert.Equal(-1f, Sensitivity(100f));
            Assert.Equal(250f, knob.position.X);
            Assert.Equal(1f, Sensitivity(700f));
            Assert.Equal(550f, knob.position.X);
            // The knob goes back to 400, the middle of 250 to 550, before leaving options.
            game.Do(() => knob.position.X = 400f);
            game.Back();
        }
    }
}
