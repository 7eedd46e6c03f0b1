/*
 * Keeps the game's shared state in static members that any code can read or change: screen and
 * timing values, current app, menu and game-mode ids, the last pressed button, settings, energy
 * thresholds, scores and the trial flag. Screen, mode and button ids are plain short or int
 * constants compared by value. Several constants are extra names for existing ids, so code using
 * either name sees the same value. Nothing here guards access, so the values hold whatever was
 * written to them most recently.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Speed_Tunnel
{
    static class States
    {
        /// <summary>
        /// Returns the private flag, which is true until SetisTrial_CheckTrial writes a different
        /// value.
        /// </summary>
        public static bool GetisTrial()
        {
            return isTrial;
        }
        public static void SetisTrial_CheckTrial(bool trial)
        {
            isTrial = trial;
        }
        public static string GetUnigueDevId()
        {
            return "";
        }
        public static string GetWindowsLiveAnonymousID()
        {
            return "";
        }
 

        public static Vector2 ms = new Vector2();
        public static float W, H;
        public static float targetW, targetH;
        public static float msX, msY;
        public static string version = "   (V  1.1)";
        public static string title_single = "Speed Tunnel";
        /// <summary>
        /// Static initializers run in textual order, so version and title_single are already set
        /// when they are joined here; moving this line above them would leave their parts null in
        /// the joined title.
        /// </summary>
        public static string title_version = title_single + version;
        public static float distTelePlus = 0;
        public static float speedPlus = 10;

        /// <summary>
        /// Both volumes start at 0.99 and, being static fields, can be changed at run time.
        /// </summary>
        public static float gameVolume = .99f, menuVolume = .99f;

        private static bool isTrial = true;

        public const int AXIS_X = 0;
        public const int AXIS_Y = 1;

        public static int currAxis = AXIS_X;
        public static bool doQuake = false;
        /// <summary>
        /// These quake values are static fields rather than constants, so code can change them at
        /// run time.
        /// </summary>
        public static float QUAKE_INTENSITY_OBSTACLE_HIT = .08f;
        public static float QUAKE_PERIOD_OBSTACLE_HIT = .04f;

        /// <summary>
        /// appState is compared against these two values.
        /// </summary>
        public const short APP_STATE_IN_GAME = 1;
        public const short APP_STATE_IN_MENU = 2;

        /// <summary>
        /// Menu ids run from 1 to 23 with no gaps; menuState holds one of them.
        /// </summary>
        public const short MENU_MAIN = 1;
        public const short MENU_INFO = 2;
        public const short MENU_IN_GAME = 3;
        public const short MENU_BUTTON_WHILE_GAME = 4;
        public const short MENU_IN_GAME_END_GAME = 5;
        public const short MENU_MUSIC_PROMPT = 6;
        public const short MENU_BACK_BUTTON_PRESSED = 7;
        public const short MENU_LOADING_WINDOW = 8;
        public const short MENU_LEVEL_CHOSE_WINDOW = 9;
        public const short MENU_GO_TO_MARKETPLACE_WINDOW = 10;

        public const short MENU_OPTION_NOT_IN_TRIAL = 11;
        public const short MENU_OPTIONS_WINDOW = 12;
        public const short MENU_INFO_WINDOW = 13;
        public const short MENU_ABOUT_WINDOW = 14;
        public const short MENU_HOW_TO_WINDOW = 15;
        public const short MENU_ITEMS_WINDOW = 16;
        public const short MENU_LOCAL_HI_SCORE_WINDOW = 17;
        public const short MENU_CHECK_OTHER_GAMES_WINDOW = 18;

        public const short MENU_START_IN_WINDOW = 19;
        public const short MENU_HOW_TO_BEFORE_START_WINDOW = 20;

        public const short MENU_SELECT_HISCORE_TYPE_WINDOW = 21;
        public const short MENU_GLOBAL_HI_SCORE_WINDOW = 22;
        public const short MENU_INSERT_SCORE_WINDOW = 23;

        // The names Game1 uses for the same screens; each screen keeps one id.
        public const short STATE_GAME = APP_STATE_IN_GAME;
        public const short STATE_MENU = APP_STATE_IN_MENU;
        public const short MENU_STATE_MAIN = MENU_MAIN;
        public const short MENU_STATE_ABOUT = MENU_INFO;
        public const short MENU_STATE_GAME_PAUSE = MENU_IN_GAME;
        public const short MENU_STATE_GAME = MENU_BUTTON_WHILE_GAME;
        public const short END_GAME_STATE = MENU_IN_GAME_END_GAME;
        /// <summary>
        /// END_GAME_STATE, MENU_STATE_SPACE_CRAFT_CRASHED and Menu.gameOver all equal 5, so a check
        /// against any of them matches the same screen.
        /// </summary>
        public const short MENU_STATE_SPACE_CRAFT_CRASHED = MENU_IN_GAME_END_GAME;
        public const short MENU_STATE_LOADING = MENU_LOADING_WINDOW;
        public const short END_TRIAL_STATE = MENU_GO_TO_MARKETPLACE_WINDOW;
        public const short MENU_STATE_GP_INSTRUCTIONS = MENU_OPTIONS_WINDOW;
        public const short MENU_STATE_HIGHSCORE = MENU_SELECT_HISCORE_TYPE_WINDOW;
        // Screens this version has not got.
        public const short MENU_STATE_GP_LEVEL_COMPLETED = 24;
        public const short MENU_STATE_LEVEL_INFO = 25;
        public const short MENU_STATE_TUNNEL_NIVEL_INFO = 26;

        public static class Menu
        {
            /// <summary>
            /// Nested alias for the end-of-game id, so it can be written as States.Menu.gameOver.
            /// </summary>
            public const short gameOver = MENU_IN_GAME_END_GAME;
        }

        public static Texture2D logoTex,newtTex;
        

        /// <summary>
        /// Starts at 0, which is neither APP_STATE_IN_GAME nor APP_STATE_IN_MENU, until code
        /// assigns a state.
        /// </summary>
        public static int appState = 0;
        public const int GAME_MODE_NORMAL = 0;
        public const int GAME_MODE_HYPER_SPEED = 1;
        public const int GAME_MODE_SPEED_UP = 2;
        public const int GAME_MODE_NO_COLLISION = 3;
        public const int GAME_MODE_TELEPORTATION = 4;
        public const int GAME_MODE_OUTSIDE = 5;

        /// <summary>
        /// The tunnel names cover modes 0 to 4; GAME_MODE_OUTSIDE has no tunnel alias.
        /// </summary>
        public const int TUNNEL_NORMAL_MODE = GAME_MODE_NORMAL;
        public const int TUNNEL_HYPER_SPEED = GAME_MODE_HYPER_SPEED;
        public const int TUNNEL_BOOST_MODE = GAME_MODE_SPEED_UP;
        public const int TUNNEL_PROTECTION_MODE = GAME_MODE_NO_COLLISION;
        public const int TUNNEL_TELEPORTATION_MODE = GAME_MODE_TELEPORTATION;

        public static int gameMode = GAME_MODE_NORMAL;
        /// <summary>
        /// Both start at 0, which matches no menu id.
        /// </summary>
        public static short menuState = 0, menuStateTmp = 0;

        public static int appStateTmp = 0;
        /// <summary>
        /// Button ids are plain shorts compared against buttonPressed; 9 is not assigned.
        /// </summary>
        public const short BUTTON_NO_PRESSED = 0;
        public const short BUTTON_GO_SLIDE = 1;
        public const short BUTTON_BACK_INFO = 2;
        public const short BUTTON_INFO = 3;
        public const short BUTTON_QUIT_MAIN_MENU = 4;
        public const short BUTTON_QUIT_IN_GAME = 5;
        public const short BUTTON_MENU_WHILE_GAME = 6;
        public const short BUTTON_RESUME = 7;
        public const short BUTTON_TRY_AGAIN = 8;
        public const short BUTTON_BUY_NOW = 10;
        public const short BUTTON_MUSIC_YES = 11;
        public const short BUTTON_MUSIC_NO = 12;
        public const short BUTTON_BACK_YES = 13;
        public const short BUTTON_BACK_NO = 14;
        public const short BUTTON_BOOST = 15;
        public const short BUTTON_LAUNCH_GAME = 16;
        public const short BUTTON_GO_TO_MARKETPLACE_YES = 17;
        public const short BUTTON_GO_TO_MARKETPLACE_NO = 18;
        public const short BUTTON_OPEN_LEVEL_BACK = 19;
        public const short BUTTON_OPEN_LEVEL_NEXT = 20;
        public const short BUTTON_OPTIONS = 21;
        public const short BUTTON_ITEMS = 22;

        /// <summary>
        /// Extra names for button ids, so code using either name reads the same value.
        /// </summary>
        public const short NONE_ID = BUTTON_NO_PRESSED;
        public const short MENU_BUTTON_INFO = BUTTON_BACK_INFO;
        public const short MENU_BUTTON_ABOUT = BUTTON_INFO;
        public const short MENU_BUTTON_QUIT = BUTTON_QUIT_MAIN_MENU;
        public const short MENU_BUTTON_START_NEW_GAME = BUTTON_LAUNCH_GAME;
        /// <summary>
        /// Written as a literal 21, which is the same value as BUTTON_OPTIONS, so a buttonPressed
        /// of 21 matches both names.
        /// </summary>
        public const short MENU_BUTTON_HIGHSCORE = 21;

        /// <summary>
        /// Holds a single id at a time, starting from BUTTON_NO_PRESSED.
        /// </summary>
        public static short buttonPressed = BUTTON_NO_PRESSED;

        public static float soundsOn = 1;

        public static bool boostArt = false, hyperBoostArt = false;

        /// <summary>
        /// Both values are ints; vibrationFeedback starts at 0 and vibrtionTime at 90.
        /// </summary>
        public static int vibrationFeedback = 0;
        public static int vibrtionTime = 90;

        public static bool doFlash = false;

        public static bool doJump = false;

        public static bool contentThreadLoaded = false;
        public static float dist = 0;
        public static int infoWindowTime = 0;

        /// <summary>
        /// Holds 30 by default and, as a static field, can be changed at run time.
        /// </summary>
        public static int numLevels = 30;
        public static float moveSens = 0;
        public static int speedLevel = 0;
        public static bool speedLevelChanging = false;

        public static float damage = 0;
        public static float points = 0;
        public static float energyLimit = 120;

        /// <summary>
        /// Threshold values compared against the same units as energyLimit, which starts at 120.
        /// </summary>
        public static float shoot_energy_min_level = 25;
        public static float jump_energy_min_level = 15;
        public static string playerName;
        public static bool isMusic = true;
        public static bool isSound = true;

        public static int invertControls = 1;

        /// <summary>
        /// The best distance and speed level are kept as ints, while the best points are kept as a
        /// float like points.
        /// </summary>
        public static int hiDist = 0;
        public static float hiPoints = 0;
        public static int hiSpeedLevel = 0;

        public static int firtRun = 0;
        static readonly int ANIDLength = 32;
        static readonly int ANIDOffset = 2;

        /// <summary>
        /// Fixed at the origin with radius 0.25, much smaller than the 0.8 sphere each shot
        /// declares.
        /// </summary>
        public static BoundingSphere playerBoundingSphere = new BoundingSphere(Vector3.Zero, 0.25f);
    }

}
