/*
 * Builds and runs every menu screen and in-run overlay of the game. The constructor reads the
 * screen size and scale factors from States, lays out all Buttons from them and groups them into
 * one list per screen. Each frame, update() moves the fade and the background and passes touches
 * only to the list of the screen named by States.menuState. Click handlers change the shared
 * States fields (menuState, buttonPressed, music flags) and start or stop music and sounds.
 * Drawing is split three ways: drawMenuInMenu draws the menu screens, drawMenuInGame draws the
 * overlays during a run, and drawItemsWindow draws the items screen.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using System.Diagnostics;


namespace Speed_Tunnel
{
    /// <summary>
    /// Button positions are computed once in the constructor, so a later change to States.W, H or
    /// the scale factors does not move any button.
    /// </summary>
    class Menu
    {
        
        Color bkColor = Color.LightSlateGray;
        Rectangle backButtonRect = new Rectangle(midX - 100, midY + 100, 200, 30);
        Color buynowColor = new Color(255, 0, 0);
        Color buttonColor = new Color(0.9f, 0.9f, 0.9f, 0.5f);
        /// <summary>
        /// Shared dark grey text colour with alpha 0.93. Most windows here read it as
        /// Menu.txtColor.
        /// </summary>
        public static Color txtColor = new Color(0.2f,0.2f,0.2f,0.93f);


        /// <summary>
        /// Overwritten from the argument on every update() call.
        /// </summary>
        bool isTrial = true;

        /// <summary>
        /// One generator drives three effects: the panel jitter in backgroundWindow, the flicker of
        /// the rate graphic and the shake of the item text.
        /// </summary>
        Random rand = new Random();
        /// <summary>
        /// Upper bound for States.infoWindowTime. The in-run update (MENU_BUTTON_WHILE_GAME) adds one
        /// per call until it reaches this value.
        /// </summary>
        const int infoWindowTimeMax = 190;

        /// <summary>
        /// Fade level. Most click handlers and backClick reset it to 0, and update() adds
        /// alphaSpeed per call until it reaches 1. From 0 that takes 29 calls (29 × 0.035 = 1.015,
        /// then clamped to 1). While it is below 1 the background runs at its extra speed.
        /// </summary>
        float alpha = 0;
        float alphaSpeed = 0.035f;

        
        


        /// <summary>
        /// Each list holds the buttons of one screen. update() passes touches only to the list for
        /// the current menuState, and drawList draws a list in insertion order.
        /// </summary>
        private List<UIElement> main_ButtonsList = new List<UIElement>();
        private List<UIElement> menuInGame_ButtonsList = new List<UIElement>();
        private List<UIElement> prompt_ButtonsList = new List<UIElement>();
        private List<UIElement> trial_ButtonsList = new List<UIElement>();
        private List<UIElement> loose_ButtonsList = new List<UIElement>();
        private List<UIElement> info_ButtonsList = new List<UIElement>();
        private List<UIElement> items_ButtonsList = new List<UIElement>();
        private List<UIElement> hud_ButtonsList = new List<UIElement>();
        private List<UIElement> hiscore_Local_global_ButtonsList = new List<UIElement>();
        

        /// <summary>
        /// Base button size in unscaled pixels. The constructor multiplies it by States.ms before
        /// any layout uses it.
        /// </summary>
        Vector2 sXY = new Vector2(300f, 60f);
        /// <summary>
        /// midX is not the screen centre. It is the left edge that centres one sXY-wide button:
        /// with W = 800, ms = 1 and sXY.X = 300 it is 400 − 150 = 250. midY is H/2.
        /// </summary>
        static int midX;
        static int midY;

        /// <summary>
        /// Layout offsets added to button positions. gx stays 0. The constructor sets gy to minus
        /// half a button height, which lifts most buttons by that amount.
        /// </summary>
        float gx = 0f, gy = 0f;

        /// <summary>
        /// Shake amplitude of the item text, in pixels before scaling. rand.Next((int)itemsRand)
        /// gives 0..4 at 5, and 0 once the value drops below 1.
        /// </summary>
        float itemsRand = 0;

        /// <summary>
        /// Static copies of W and H, used by drawing code and the items arrows.
        /// </summary>
        static int width, height;





        /// <summary>
        /// Gates both smallInfoWindow and smallInfoWindow_Update. startSmallInfoWindow sets it to
        /// true.
        /// </summary>
        public bool smallInfo = false;
        string smallInfo_line_1= "", smallInfo_line_2="";
        /// <summary>
        /// Restarted by startGame. update() compares it to startInTime_limit while the countdown
        /// screen is showing.
        /// </summary>
        Stopwatch startInTime = new Stopwatch();
        /// <summary>
        /// Length of the pre-start countdown in milliseconds. update() leaves MENU_START_IN_WINDOW
        /// once startInTime passes it.
        /// </summary>
        int startInTime_limit = 2000;



        SpriteBatch spriteBatch;
        SpriteFont spriteFont;
        Texture2D backMenuTex;




        /// <summary>
        /// Animated menu background. update() advances it only in the menus, and alpha picks extra
        /// or normal speed.
        /// </summary>
        BackgroundMenu backgroud;


        /// <summary>
        /// Screen size in whole pixels, truncated from States.W and States.H.
        /// </summary>
        int W, H;

        GraphicsDevice device;
        OptionsWindow options_Window;


        Button start_main, info_main, options_main, quit_main, leaderboard_main;
        Button resume_inGame, options_inGame, quit_inGame, restart_inGame;
        Button yes_prompt, no_prompt, yes_trail_prompt;
        Button tryAgain_loose, tryAgain_toMenu,tryAgain_saveScore;
        Button about_info, howTo_info, items_info;
        Button item_prev, item_next;
        /// <summary>
        /// Public, so code outside this class can reach the run's action buttons.
        /// </summary>
        public Button hud_shoot, hud_jump, hud_rocket;
        Button button_getFull;
        Button menu_back, menu_short_back;
        Button checkItButton;
        Button okButton;
        Button rateUsButton;
        Button localHiScoreButton,globalHiScoreButton, hiScoreNextButton, hiScorePrevButton;


        /// <summary>
        /// Order matters here. sXY must be scaled before midX is derived from it, and the Button
        /// statics (frames, blur font) are assigned before the first Button is built. The
        /// spriteBatch and spriteFont passed in are kept and used by every draw method.
        /// </summary>
        public Menu(ContentManager Content, GraphicsDevice device, SpriteBatch spriteBatch, SpriteFont spriteFont)
        {

            this.device = device;

            backButtonRect = new Rectangle(midX - 100, midY + 120, 200, 30);

            W = (int)States.W; H = (int)States.H;

            // gx and gy are still 0 at this point, so this scaling leaves them at 0. gy gets its
            // real value a few steps below.
            gx *= States.msX; gy *= States.msY;
            sXY *= States.ms;
            // Example: W = 800 and scaled sXY.X = 300 give midX = (int)(400 − 150) = 250. With H =
            // 480, midY is 240.
            midX = (int)(((float)W / 2) - (sXY.X / 2f));
            midY = (int)(((float)H / 2));
            width = W; height = H;
            this.spriteBatch = spriteBatch;
            this.spriteFont = spriteFont;

            String g = "textures/menu/";

            Button.frame1 = Content.Load<Texture2D>(g + "buttonframe11");
            Button.frame1L = Content.Load<Texture2D>(g + "buttonframe1left");
            Button.frame1R = Content.Load<Texture2D>(g + "buttonframe1right");
            Button.buttonFontBlurr = Content.Load<SpriteFont>(g + "texFont1blurr");

            Button.frameBack = Content.Load<Texture2D>(g + "buttonframeBack1");
            Button.frameBackBlurr = Content.Load<Texture2D>(g + "buttonframeBack1Blurr");
            States.newtTex = Content.Load<Texture2D>("newt_logo255");
            memoryCubeTexLogo = Content.Load<Texture2D>("memory_cube_logo");


            // Negative half of the scaled button height. Every button that adds gy moves up by it,
            // for example 30 px when ms is 1.
            gy = -sXY.Y * 0.5f;

            checkItButton = new Button(device, spriteFont, "check it >>>", new Vector2(350f, 60f) * States.ms, new Vector2(midX + 80f * States.ms.X, midY + gy + 100f * States.ms.Y));
            checkItButton.OnClick += new Button.ClickEventHandler(checkItButton_OnClick);



            // Main-menu buttons are 1.6× wider and 1.15× taller than the others. At ms 1 that is
            // 480 × 69, and with W = 800, Xmain = 400 − 240 = 160.
            Vector2 xy_sXY = sXY * new Vector2(1.6f, 1.15f);

            int Xmain = (int)(W / 2f - (xy_sXY.X / 2f));



            // The five main buttons are stacked 70 scaled px apart, from midY − 140 to midY + 140,
            // and all are lifted by gy.
            start_main = new Button(device, spriteFont, "start", xy_sXY, new Vector2(Xmain + gx, midY - 140f * States.msY + gy));
            leaderboard_main = new Button(device, spriteFont, "leaderboard", xy_sXY, new Vector2(Xmain + gx, midY - 70f * States.msY + gy));
            info_main = new Button(device, spriteFont, "info", xy_sXY, new Vector2(Xmain + gx, midY + gy));
            options_main = new Button(device, spriteFont, "options", xy_sXY, new Vector2(Xmain + gx, midY + 70f * States.msY + gy));
            quit_main = new Button(device, spriteFont, "quit", xy_sXY, new Vector2(Xmain + gx, midY + 140f * States.msY + gy));

            start_main.OnClick += new Button.ClickEventHandler(start_main_OnClick);
            info_main.OnClick += new Button.ClickEventHandler(info_main_OnClick);
            options_main.OnClick += new Button.ClickEventHandler(options_main_OnClick);
            // The quit button runs backClick, so on the main menu it does the same as the hardware
            // back.
            quit_main.OnClick += new Button.ClickEventHandler(back_main_OnClick);
            leaderboard_main.OnClick += new Button.ClickEventHandler(hiScore_info_OnClick);

            main_ButtonsList.Add(start_main);
            main_ButtonsList.Add(leaderboard_main);
            main_ButtonsList.Add(info_main);
            main_ButtonsList.Add(options_main);
            main_ButtonsList.Add(quit_main);

            // About 120 scaled px in from the right edge and 20 from the top. mainWindow draws the
            // rate graphic here, and rateUsButton uses the same point.
            rankUsPos = new Vector2(W-120f*States.msX, 20f*States.msY);

            // A label-less 100 × 100 button placed over the rate graphic at rankUsPos. update()
            // handles its touches only on the main menu.
            rateUsButton = new Button(device, spriteFont, "", new Vector2(100f, 100f)*States.ms, rankUsPos);
            rateUsButton.OnClick += new Button.ClickEventHandler(rateUsButton_OnClick);
            // Centred horizontally, with its bottom edge 20 scaled px above the bottom of the
            // screen.
            okButton = new Button(device, spriteFont, "ok", sXY, new Vector2(midX + gx, H - sXY.Y - 20 * States.msY));
            okButton.OnClick += new Button.ClickEventHandler(okButton_OnClick);

            // This single Button instance is used on several screens: the info list, the options
            // window, the not-in-trial screen and the score-insert screen. Its click always runs
            // backClick, so what it does depends on menuState.
            menu_back = new Button(device, spriteFont, "back", sXY, new Vector2(midX + gx, midY + 140f * States.msY + gy));
            menu_back.OnClick += new Button.ClickEventHandler(back_main_OnClick);
            Vector2 menu_short_back_sXY = new Vector2(60f, 40f) * States.ms;
            // A small 60 × 40 button in the bottom-right corner, also wired to backClick.
            menu_short_back = new Button(device, spriteFont, ">>", menu_short_back_sXY, new Vector2(W - menu_short_back_sXY.X * 1.3f, H - menu_short_back_sXY.Y * 1.2f));
            menu_short_back.OnClick += new Button.ClickEventHandler(back_main_OnClick);

            // 50 scaled px wider than the standard button.
            button_getFull = new Button(device, spriteFont, "get full", sXY + new Vector2(50f, 0f) * States.ms, new Vector2(midX + gx, midY + 140f * States.msY + gy));
            button_getFull.OnClick += new Button.ClickEventHandler(button_getFull_OnClick);
            trial_ButtonsList.Add(button_getFull);

            localHiScoreButton = new Button(device, spriteFont, "local", sXY, new Vector2(midX + gx, midY - 70f * States.msY + gy));
            globalHiScoreButton = new Button(device, spriteFont, "global", sXY, new Vector2(midX + gx, midY + gy));
            // These two buttons make up the MENU_SELECT_HISCORE_TYPE_WINDOW screen, drawn and
            // touched as a list.
            hiscore_Local_global_ButtonsList.Add(localHiScoreButton);
            hiscore_Local_global_ButtonsList.Add(globalHiScoreButton);
            localHiScoreButton.OnClick += new Button.ClickEventHandler(localHiScoreButton_OnClick);
            globalHiScoreButton.OnClick += new Button.ClickEventHandler(globalHiScoreButton_OnClick);
            globalHiScoreButton.IsVisible = false;
            

            options_Window = new OptionsWindow(device, spriteFont);
            // The options window receives the shared menu_back, so its back button runs backClick
            // like the others.
            options_Window.back = menu_back;

            items_info = new Button(device, spriteFont, "items", sXY, new Vector2(midX + gx, midY - 70f * States.msY + gy));
            howTo_info = new Button(device, spriteFont, "how to", sXY, new Vector2(midX + gx, midY + gy));
            about_info = new Button(device, spriteFont, "about", sXY, new Vector2(midX + gx, midY + 70f * States.msY + gy));

            items_info.OnClick += new Button.ClickEventHandler(items_main_OnClick);
            howTo_info.OnClick += new Button.ClickEventHandler(howTo_info_OnClick);
            about_info.OnClick += new Button.ClickEventHandler(about_info_OnClick);

            info_ButtonsList.Add(items_info);
            info_ButtonsList.Add(howTo_info);
            info_ButtonsList.Add(about_info);
            // menu_back is added last, so on the info screen it sits below items, how-to and
            // about.
            info_ButtonsList.Add(menu_back);



            // The value is negative, so the in-run menu buttons sit 30 scaled px higher than the
            // same slots on the other screens.
            float move_down_for_menu_in_game_menu = -30f*States.msY;


            resume_inGame = new Button(device, spriteFont, "resume", sXY, new Vector2(midX + gx, midY - 70f * States.msY + gy + move_down_for_menu_in_game_menu));

            restart_inGame = new Button(device, spriteFont, "re-start", sXY, new Vector2(midX + gx, midY + gy+ move_down_for_menu_in_game_menu));
            options_inGame = new Button(device, spriteFont, "options", sXY, new Vector2(midX + gx, midY + 70f * States.msY + gy + move_down_for_menu_in_game_menu));
            quit_inGame = new Button(device, spriteFont, "exit", sXY, new Vector2(midX + gx, midY + 140f * States.msY + gy + move_down_for_menu_in_game_menu));


            restart_inGame.OnClick += new Button.ClickEventHandler(restart_inGame_OnClick);
            resume_inGame.OnClick += new Button.ClickEventHandler(resume_inGame_OnClick);
            options_inGame.OnClick += new Button.ClickEventHandler(options_main_OnClick);
            quit_inGame.OnClick += new Button.ClickEventHandler(quit_inGame_OnClick);

            menuInGame_ButtonsList.Add(restart_inGame);
            menuInGame_ButtonsList.Add(resume_inGame);
            menuInGame_ButtonsList.Add(options_inGame);
            menuInGame_ButtonsList.Add(quit_inGame);


            // Tall, narrow arrows (30 × 150 scaled). Their centres are 80 unscaled px in from the
            // left and right edges, vertically centred on midY.
            Vector2 item_sXY = new Vector2(30f, 150f) * States.ms;
            item_prev = new Button(device, spriteFont, "<<<", item_sXY, new Vector2(80 - item_sXY.X / 2f, midY - item_sXY.Y / 2f));
            item_next = new Button(device, spriteFont, ">>>", item_sXY, new Vector2(width - 80 - item_sXY.X / 2f, midY - item_sXY.Y / 2f));
            item_prev.OnClick += new Button.ClickEventHandler(item_prev_OnClick);
            item_next.OnClick += new Button.ClickEventHandler(item_next_OnClick);

            items_ButtonsList.Add(item_next);
            items_ButtonsList.Add(item_prev);


            // 80 × 80 scaled action buttons. Shoot is top-left and jump is top-right. Rocket is
            // placed under jump.
            Vector2 hud_sXY = new Vector2(80f, 80f) * States.ms;
            hud_shoot = new Button(device, spriteFont, "shoot", hud_sXY, new Vector2(70 * States.msX - hud_sXY.X / 2f, 40f * States.msY));
            hud_jump = new Button(device, spriteFont, "jump", hud_sXY, new Vector2(width - 70 * States.msX - hud_sXY.X / 2f, 40f * States.msY));
            hud_rocket = new Button(device, spriteFont, "rocket", hud_sXY, new Vector2(width - 70 * States.msX - hud_sXY.X / 2f, hud_sXY.Y + 50f * States.msY));
            hud_ButtonsList.Add(hud_shoot);
            hud_ButtonsList.Add(hud_jump);

            // Yes sits 175 scaled px left of midX and no sits 175 right, both 100 below midY.
            no_prompt = new Button(device, spriteFont, "no", sXY, new Vector2(midX + 175 * States.msX, midY + 100 * States.msY));
            yes_prompt = new Button(device, spriteFont, "yes", sXY, new Vector2(midX - 175 * States.msX, midY + 100 * States.msY));


            yes_prompt.OnClick += new Button.ClickEventHandler(yes_prompt_OnClick);
            no_prompt.OnClick += new Button.ClickEventHandler(no_prompt_OnClick);

            prompt_ButtonsList.Add(yes_prompt);
            prompt_ButtonsList.Add(no_prompt);


            // The two small replay buttons are stacked on the right, and "save score" is to the
            // left. Their scale fields are reduced right after construction.
            Vector2 tryAgain_sXY = new Vector2(160f, 60f) * States.ms;
            Vector2 tryAgain_saveScore_sXY = new Vector2(365f, 60f) * States.ms;
            tryAgain_toMenu = new Button(device, spriteFont, "to menu >", tryAgain_sXY, new Vector2(midX + 345f * States.msX, midY + (110f + sXY.Y) * States.msY));
            tryAgain_loose = new Button(device, spriteFont, "< re-play", tryAgain_sXY, new Vector2(midX + 345f * States.msX, midY + 100 * States.msY));
            tryAgain_saveScore = new Button(device, spriteFont, "save score", tryAgain_saveScore_sXY, new Vector2(midX - 175f * States.msX, midY + 100 * States.msY));
            tryAgain_saveScore.scale *= 0.8f;
            tryAgain_toMenu.scale *= 0.55f;
            tryAgain_loose.scale *= 0.55f;



            loose_ButtonsList.Add(tryAgain_loose);
            loose_ButtonsList.Add(tryAgain_toMenu);
            loose_ButtonsList.Add(tryAgain_saveScore);

            tryAgain_loose.OnClick += new Button.ClickEventHandler(tryAgain_loose_OnClick);
            tryAgain_toMenu.OnClick += new Button.ClickEventHandler(tryAgain_toMenu_OnClick);
            tryAgain_saveScore.OnClick += new Button.ClickEventHandler(tryAgain_saveScore_OnClick);



            // Same asset as Button.frameBack. backgroundWindow stretches it into the panel behind
            // a screen.
            backMenuTex = Content.Load<Texture2D>(g + "buttonframeBack1");
            
            // The background loads its own content through the same ContentManager and draws with
            // the shared spriteBatch.
            backgroud = new BackgroundMenu();
            backgroud.initAndLoad(device, Content, spriteBatch);

            tiltTex = Content.Load<Texture2D>("tilt");
            rateTex_1 = Content.Load<Texture2D>("rate");
            rateTex_2 = Content.Load<Texture2D>("rate2");


            // Paging buttons for the global table, placed near the bottom 190 scaled px in from
            // each side. drawGlobalHi_Score_Window turns them visible only while table rows are
            // shown.
            hiScorePrevButton = new Button(device, spriteFont, "prev <<<", sXY, new Vector2(190f*States.msX-sXY.X/2f, H - 60f*States.msY));
            hiScoreNextButton = new Button(device, spriteFont, ">>> next", sXY, new Vector2(W - 190f * States.msX - sXY.X / 2f, H - 60f * States.msY));
            hiScorePrevButton.scale *= 0.8f;
            hiScoreNextButton.scale *= 0.8f;
            hiScorePrevButton.OnClick += new Button.ClickEventHandler(hiScorePrevButton_OnClick);
            hiScoreNextButton.OnClick += new Button.ClickEventHandler(hiScoreNextButton_OnClick);
            hiScorePrevButton.IsVisible = false;
            hiScoreNextButton.IsVisible = false;

        }

        Texture2D memoryCubeTexLogo;
        Texture2D tiltTex, rateTex_1, rateTex_2;
        /// <summary>
        /// tiltRotSpeed works as a phase. update() adds 0.04 per call on the how-to screens and
        /// sets tiltRot = 0.3 × sin(phase), so the graphic swings between −0.3 and +0.3 radians.
        /// </summary>
        float tiltRot = 0, tiltRotSpeed = 0;
        Vector2 rankUsPos;






        /// <summary>
        /// Full-screen panel.
        /// </summary>
        void backgroundWindow()
        {
            backgroundWindow(0, 0, width, height);

        }

        /// <summary>
        /// Draws a sandy-brown rectangle, then a light-yellow one inset 5 px on each side. The
        /// inset is moved by rand.Next(6) − 3, that is −3..+2 px, on each axis every frame, so the
        /// inner panel trembles. Each call runs its own Begin/End, so it must not be called while
        /// spriteBatch is already begun.
        /// </summary>
        void backgroundWindow(int x, int y, int w, int h)
        {
            spriteBatch.Begin();
            spriteBatch.Draw(backMenuTex, new Rectangle(x, y, w, h), Color.SandyBrown);

            int e = 5, t = 3;
            spriteBatch.Draw(backMenuTex, new Rectangle(x + e + rand.Next(t * 2) - t, y + e + rand.Next(t * 2) - t, w - 2 * e, h - 2 * e), Color.LightYellow);

            spriteBatch.End();
        }





        /// <summary>
        /// Draws the rate graphic only in trial mode. The second layer's colour is multiplied by a
        /// fresh random value each frame, so its opacity flickers between 0 and 0.7 of orange.
        /// </summary>
        public void mainWindow(SpriteBatch spriteBatch)
        {

            if (States.GetisTrial()) {
                spriteBatch.Begin();
                spriteBatch.Draw(rateTex_1, rankUsPos, new Rectangle(0, 0, rateTex_1.Bounds.Width, rateTex_1.Bounds.Height), Color.White, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
                spriteBatch.Draw(rateTex_2, rankUsPos, new Rectangle(0, 0, rateTex_2.Bounds.Width, rateTex_2.Bounds.Height), Color.Orange * 0.7f * (float)rand.NextDouble(), 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
                spriteBatch.End();
            }
        }


        //--------------------------------------------
        public void startInWindow()
        {
            // Shows the time left as startInTime_limit minus the elapsed milliseconds, as a
            // double. For example, 500.25 ms in gives "1499.75". The value can dip just below zero
            // for the frame before update() leaves MENU_START_IN_WINDOW.
            string t_0 = "start in", t_1 = Convert.ToString(startInTime_limit - startInTime.Elapsed.TotalMilliseconds);
            // At 1 this factor leaves both text scales at (2, 1.5).
            float txtSpeedScale = 1f;
            Vector2 txtScale = new Vector2(2, 1.5f), txtScale_1 = new Vector2(2, 1.5f);
            txtScale *= txtSpeedScale;
            txtScale_1 *= txtSpeedScale;


            // Each line is centred as (width − measured width × scale × ms) / 2. "start in" sits
            // 25 scaled px above the screen centre and the time 25 below.
            Vector2 txtCenter = spriteFont.MeasureString(t_0);
            Vector2 txtCenter_1 = spriteFont.MeasureString(t_1);


            spriteBatch.Begin();
            spriteBatch.DrawString(spriteFont, t_0, new Vector2((width - txtCenter.X * txtScale.X * States.ms.X) / 2, height / 2 - 25 * States.ms.Y),
                           Color.Wheat, 0, Vector2.Zero, txtScale * States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_1, new Vector2((width - txtCenter_1.X * txtScale_1.X * States.ms.X) / 2, height / 2 + 25 * States.ms.Y),
                           Color.Wheat, 0, Vector2.Zero, txtScale_1 * States.ms, SpriteEffects.None, 1);
            spriteBatch.End();
        }

        /// <summary>
        /// Draws its own full-screen panel, then the version title and two text lines centred on
        /// W/2, then two logos on the lower half.
        /// </summary>
        public void aboutWindow()
        {
            backgroundWindow();

            Color b = Menu.txtColor;
            float moveDown = 70 * States.msY;
            string t_0 = States.title_version, t_1 = "bright pixel works", t_2 = "info@pixelworks.example";

            Vector2 c_0 = spriteFont.MeasureString(t_0) * States.ms;
            Vector2 c_1 = spriteFont.MeasureString(t_1) * States.ms;
            Vector2 c_2 = spriteFont.MeasureString(t_2) * States.ms;

            spriteBatch.Begin();
            spriteBatch.DrawString(spriteFont, t_0, new Vector2(W / 2 - c_0.X / 2, moveDown + 75 * States.msY), b, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_1, new Vector2(W / 2 - c_1.X / 2, moveDown + 125 * States.msY), b, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_2, new Vector2(W / 2 - c_2.X / 2, 160*States.msY + moveDown), b, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);


            float scale_0 = 0.30f;
            float scale_1 = 0.65f;

            // The logo is drawn at 0.65 of its size near the left. The second image is drawn at
            // 0.30 with its right edge 150 scaled px from the screen's right side.
            spriteBatch.Draw(States.logoTex, new Rectangle((int)(100f * States.msX), (int)(midY + 50f * States.msY), (int)(States.logoTex.Width*scale_1*States.msX), (int)(States.logoTex.Height * scale_1 * States.msY)), Color.White);
            spriteBatch.Draw(States.newtTex, new Rectangle(W-(int)(States.newtTex.Width * scale_0 * States.msX)-(int)(150f * States.msX), (int)(midY + 50f * States.msY), (int)(States.newtTex.Width * scale_0 * States.msX), (int)(States.newtTex.Height * scale_0 * States.msY)), Color.White);

            spriteBatch.End();


        }

        /// <summary>
        /// The OK button drawn here starts the countdown through okButton_OnClick.
        /// </summary>
        public void howToBeforeStartWindow(SpriteBatch spriteBatch)
        {
            howToWindow();
            okButton.Draw(spriteBatch);
        }

        /// <summary>
        /// Draws the tilt graphic, rotated by tiltRot, and the instruction lines. tiltRot is only
        /// advanced by update() on the two how-to screens.
        /// </summary>
        public void howToWindow()
        {
            backgroundWindow();

            Color b = Menu.txtColor;
            float moveDown = 55 * States.msY;
            string t_0 = "tilt your device to move left-right.";
            string t_1 = "navigate  through  tunnel";
            string t_2 = "without  crashing";
            string t_3 = "into  the  obstacles  and  barriers.";
            string t_4 = "try  to  reach  the  highest  distance.";

            Vector2 c_0 = spriteFont.MeasureString(t_0) * States.ms;
            Vector2 c_1 = spriteFont.MeasureString(t_1) * States.ms;
            Vector2 c_2 = spriteFont.MeasureString(t_2) * States.ms;
            Vector2 c_3 = spriteFont.MeasureString(t_3) * States.ms;
            Vector2 c_4 = spriteFont.MeasureString(t_4) * States.ms;

            Vector2 scl = new Vector2(0.8f, 0.8f) * States.ms;

            spriteBatch.Begin();
            // Rotation is around the texture centre. Adding origin × ms to the position puts the
            // unrotated top-left corner at (W/2, 60 × msY).
            Vector2 tiltOrigin = new Vector2(tiltTex.Bounds.Center.X, tiltTex.Bounds.Center.Y);
            spriteBatch.Draw(tiltTex, new Vector2(W / 2f, 60*States.msY) + tiltOrigin*States.ms, null, Color.White, tiltRot, tiltOrigin, 1*States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_0, new Vector2(W / 2 - c_0.X / 2, 115 * States.msY), b, 0, Vector2.Zero, scl, SpriteEffects.None, 1);

            // Changed to 100 × msY for the remaining four lines, which land at 250, 290, 330 and
            // 370 scaled px.
            moveDown = 100 * States.msY;
            spriteBatch.DrawString(spriteFont, t_1, new Vector2(W / 2 - c_1.X / 2, 150 * States.msY + moveDown), b, 0, Vector2.Zero, scl, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_2, new Vector2(W / 2 - c_2.X / 2, 190 * States.msY + moveDown), b, 0, Vector2.Zero, scl, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_3, new Vector2(W / 2 - c_3.X / 2, 230 * States.msY + moveDown), b, 0, Vector2.Zero, scl, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_4, new Vector2(W / 2 - c_4.X / 2, 270 * States.msY + moveDown), b, 0, Vector2.Zero, scl, SpriteEffects.None, 1);

            spriteBatch.End();


        }

        /// <summary>
        /// Draws only the item text. drawMenuInMenu draws the panel behind it, and drawItemsWindow
        /// draws the arrows. The text comes from Items, whose current entry changes with doNext and
        /// doPrev.
        /// </summary>
        public void itemsWindow()
        {
            Color b = Menu.txtColor;
            // Added before the ms.Y scaling, so it is 15 unscaled px.
            float moveDown = 15f;
            Vector2 scl_title = new Vector2(0.6f, 0.6f), scl = new Vector2(0.9f, 0.9f);

            string t_0 = Items.getLine_0();
            string t_1 = Items.getLine_1();
            string t_2 = Items.getLine_2();

            Vector2 c_0 = spriteFont.MeasureString(t_0);
            Vector2 c_1 = spriteFont.MeasureString(t_1);
            Vector2 c_2 = spriteFont.MeasureString(t_2);

            spriteBatch.Begin();
            // Each coordinate calls rand.Next separately, so x and y shake independently. When
            // itemsRand is below 1, rand.Next(0) returns 0 and the text stays still.
            spriteBatch.DrawString(spriteFont, t_0, new Vector2((width - c_0.X * scl.X * States.ms.X) / 2 + rand.Next((int)itemsRand) * States.ms.X, (95f + moveDown + rand.Next((int)itemsRand)) * States.ms.Y), b, 0, Vector2.Zero, scl * States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_1, new Vector2((width - c_1.X * scl_title.X * States.ms.X) / 2 + rand.Next((int)itemsRand) * States.ms.X, (320f + moveDown + rand.Next((int)itemsRand)) * States.ms.Y), b, 0, Vector2.Zero, scl_title * States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_2, new Vector2((width - c_2.X * scl_title.X * States.ms.X) / 2 + rand.Next((int)itemsRand) * States.ms.X, (350f + moveDown + rand.Next((int)itemsRand)) * States.ms.Y), b, 0, Vector2.Zero, scl_title * States.ms, SpriteEffects.None, 1);
            spriteBatch.End();

        }
        /// <summary>
        /// Shown in MENU_OPTION_NOT_IN_TRIAL with menu_back. Back from here returns to options.
        /// </summary>
        public void optionNotInTrialWindow()
        {

            string t_0 = "this  option  is  not  available";
            string t_1 = "in  trial  mode";

            Vector2 c_0 = spriteFont.MeasureString(t_0) * States.ms;
            Vector2 c_1 = spriteFont.MeasureString(t_1) * States.ms;


            spriteBatch.Begin();
            spriteBatch.DrawString(spriteFont, t_0, new Vector2(W / 2 - c_0.X / 2, midY - 15 * States.ms.Y), Menu.txtColor, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_1, new Vector2(W / 2 - c_1.X / 2, (midY + 15f * States.ms.Y)), Menu.txtColor, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
            spriteBatch.End();


        }


        /// <summary>
        /// Trial-only exit screen (MENU_CHECK_OTHER_GAMES_WINDOW), reached by pressing back on the main menu while in
        /// trial mode.
        /// </summary>
        public void checkOtherGamesWindow()
        {
            // Shared offset of 55 px added to the top two lines before scaling.
            Color b = Menu.txtColor;
            int wi = 55;
            string t_0 = "thank  you  for  playing " + States.title_single;
            string t_1 = "check  out  our  other  3d  games!";
            string t_2 = "memory  cube";
            string t_3 = "this window is shown only when trial";


            Vector2 c_0 = spriteFont.MeasureString(t_0) * States.ms;
            Vector2 c_1 = spriteFont.MeasureString(t_1) * States.ms;
            Vector2 c_2 = spriteFont.MeasureString(t_2) * States.ms;
            Vector2 c_3 = spriteFont.MeasureString(t_3) * States.ms;

            spriteBatch.Begin();
            spriteBatch.DrawString(spriteFont, t_0, new Vector2(W / 2 - c_0.X / 2, (60f + wi) * States.ms.Y), b, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_1, new Vector2(W / 2 - c_1.X / 2, (110f + wi) * States.ms.Y), b, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_2, new Vector2(W / 2 - 20*States.ms.X, H/2+ 20 * States.ms.Y), b, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
            spriteBatch.Draw(memoryCubeTexLogo, new Rectangle(W / 2 - (int)(250f * States.ms.X), H / 2 - (int)(20f * States.ms.Y), (int)(150f * States.ms.X), (int)(150f * States.ms.Y)), Color.White);
            // Drawn at half scale, so the full-scale measured width is halved when centring.
            spriteBatch.DrawString(spriteFont, t_3, new Vector2(W / 2 - c_3.X * 0.5f / 2, H - (int)(100f * States.ms.X)), Menu.txtColor, 0, Vector2.Zero, 0.5f * States.ms, SpriteEffects.None, 1);
            spriteBatch.End();

        }

        /// <summary>
        /// Current score = (int)(dist × speedPlus + distTelePlus), the same formula as the HUD and
        /// noticeHiScore. Example: dist 1000, speedPlus 1.5, distTelePlus 200 gives 1700. If hiDist
        /// is 1600 the number turns red, showing a record that noticeHiScore has not stored yet.
        /// </summary>
        public void inGameEndGameWindow(float dist)
        {
            Color b = Menu.txtColor;

            Color sColor = txtColor;
            if(States.hiDist< (int)(dist * States.speedPlus + States.distTelePlus))
            {
                sColor = Color.Red;
            }


            // This local sXY is a text scale that hides the field of the same name inside this
            // method.
            Vector2 sXY = new Vector2(0.65f, 0.8f) * States.ms;


            string t_0 = "score table";
            string t_1 = "current";

            Vector2 c_0 = spriteFont.MeasureString(t_0);
            Vector2 c_1 = spriteFont.MeasureString(t_1);

            spriteBatch.Begin();
            spriteBatch.DrawString(spriteFont, t_0, new Vector2((W - c_0.X * sXY.X) / 2, midY - 100f * States.ms.Y), b, 0, Vector2.Zero, sXY, SpriteEffects.None, 1);
            // The current-run column is centred at a quarter of the width.
            // drawLocalHi_Score_Window, called at the end, adds the stored best at three quarters
            // and the row labels in the middle.
            spriteBatch.DrawString(spriteFont, t_1, new Vector2(W * 0.25f - c_1.X * sXY.X / 2, midY - 60f * States.ms.Y), b, 0, Vector2.Zero, sXY, SpriteEffects.None, 1);

            spriteBatch.DrawString(spriteFont, Convert.ToString((int)((dist * States.speedPlus) + States.distTelePlus)), new Vector2(W * 0.25f - 10 * States.ms.X, midY - 30f * States.ms.Y), sColor, 0, Vector2.Zero, sXY, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, Convert.ToString((int)States.points), new Vector2(W * 0.25f - 10 * States.ms.X, midY), b, 0, Vector2.Zero, sXY, SpriteEffects.None, 1);
            // Speed level is shown as speedLevel + 1, so a stored 0 appears as 1.
            spriteBatch.DrawString(spriteFont, Convert.ToString(States.speedLevel + 1), new Vector2(W * 0.25f - 10 * States.ms.X, midY + 30f * States.ms.Y), b, 0, Vector2.Zero, sXY, SpriteEffects.None, 1);
            spriteBatch.End();

            drawLocalHi_Score_Window();

        }


        /// <summary>
        /// Shows up to 10 rows of HiScore.stringResultGlobal only when it has more than one entry.
        /// A one-element array is treated as a message and centred, and an empty one shows the
        /// fixed error line. Rank = page × 10 + row + 1, so row 0 on page 2 shows "21.".
        /// </summary>
        public void drawGlobalHi_Score_Window()
        {
            Vector2 sXY = new Vector2(0.65f, 0.8f);
            Color b = Menu.txtColor;
            Color r = Color.Black * 0.9f;



            int Y = 130;

            // Hidden first, so the paging buttons are visible only in frames where the table
            // branch runs.
            hiScorePrevButton.IsVisible = false;
            hiScoreNextButton.IsVisible = false;   

            spriteBatch.Begin();
            if (HiScore.stringResultGlobal.Length > 1)
            {

                hiScorePrevButton.IsVisible = true;
                hiScoreNextButton.IsVisible = true;   

                for (int i = 0; i < 10; i++)
                {
                    if(i>= HiScore.stringResultGlobal.Length)
                    {
                        break;
                    }
                    // RemoveEmptyEntries drops empty fields, so "a::b" splits into ["a","b"] and
                    // later values move one column left.
                    string[] space = new string[] { ":" };
                    String[] words = HiScore.stringResultGlobal[i].Split(space, StringSplitOptions.RemoveEmptyEntries);

                    // Rows start at y 140 and are 20 px apart before scaling, so row 9 is at 320.
                    Y = 140;
                    if (words.Length > 0 && words[0] != null)
                    {
                        String tableLine_0 = Convert.ToString(HiScore.getPage()*10+(i+1)) + ".";
                        Vector2 c_0 = spriteFont.MeasureString(tableLine_0) * sXY;
                        spriteBatch.DrawString(spriteFont, tableLine_0, new Vector2(midX - (115+c_0.X) * States.msX, (Y + (20*i)) * States.msY), b, 0, Vector2.Zero, sXY*States.ms, SpriteEffects.None, 1);
                        spriteBatch.DrawString(spriteFont, words[0], new Vector2(midX- 100*States.msX, (Y + (20 * i)) * States.msY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
                    }

                    if (words.Length > 1 && words[1] != null)
                    {
                        spriteBatch.DrawString(spriteFont, words[1], new Vector2(midX + 180 * States.msX, (Y + (20 * i)) * States.msY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
                    }

                    if (words.Length > 2 && words[2] != null)
                    {
                        spriteBatch.DrawString(spriteFont, words[2], new Vector2(midX + 280 * States.msX, (Y + (20 * i)) * States.msY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
                    }

                    if (words.Length > 3 && words[3] != null)
                    {
                        spriteBatch.DrawString(spriteFont, words[3], new Vector2(midX + 350 * States.msX, (Y + (20 * i)) * States.msY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
                    }

                    if (words.Length > 4 && words[4] != null)
                    {
                        spriteBatch.DrawString(spriteFont, words[4], new Vector2(midX + 420 * States.msX, (Y + (20 * i)) * States.msY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
                    }
                }

                // The player's global rank and stored local best share row y 370 and are drawn in
                // near-black (Color.Black × 0.9).
                Y = 370;
                string your_hiScore_pos = Convert.ToString(HiScore.resultGlobal_position) + ".";
                Vector2 your_hiScore_line_pos_vec = spriteFont.MeasureString(your_hiScore_pos) * sXY;
                spriteBatch.DrawString(spriteFont, your_hiScore_pos, new Vector2(midX - (115 + your_hiScore_line_pos_vec.X) * States.msX, (Y) * States.msY), r, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
                

                // Column headers sit at y 100, above the first row at 140.
                Y = 100;
                spriteBatch.DrawString(spriteFont, "name", new Vector2(midX - 80 * States.msX, Y  * States.msY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
                spriteBatch.DrawString(spriteFont, "dist", new Vector2(midX + 160 * States.msX, Y * States.msY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
                spriteBatch.DrawString(spriteFont, "level", new Vector2(midX + 250 * States.msX, Y * States.msY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
                spriteBatch.DrawString(spriteFont, "points", new Vector2(midX + 340 * States.msX, Y * States.msY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
                spriteBatch.DrawString(spriteFont, "os", new Vector2(midX + 440 * States.msX, Y * States.msY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);


                Y = 370;
                spriteBatch.DrawString(spriteFont, "your high score", new Vector2(midX - 100 * States.msX, Y * States.msY), r, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
                spriteBatch.DrawString(spriteFont,Convert.ToString(States.hiDist), new Vector2(midX + 180 * States.msX, Y * States.msY), r, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
                spriteBatch.DrawString(spriteFont, Convert.ToString(States.hiSpeedLevel), new Vector2(midX + 280 * States.msX, Y * States.msY), r, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
                spriteBatch.DrawString(spriteFont, Convert.ToString((int)States.hiPoints), new Vector2(midX + 350 * States.msX, Y * States.msY), r, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);

            }
            else
            {


                string ret;
                if (HiScore.stringResultGlobal != null && HiScore.stringResultGlobal.Length>0)
                {
                    ret = HiScore.stringResultGlobal[0];
                }
                else
                {
                    ret = "Error. Try again later.";
                }

                Vector2 er_vec = spriteFont.MeasureString(ret) *sXY*States.ms;
                spriteBatch.DrawString(spriteFont, ret, new Vector2((float)W/2,midY) - er_vec/2, b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
            }

            spriteBatch.End();
        }

        /// <summary>
        /// Labels are centred. The stored best values sit at three quarters of the width with
        /// "hi-score" above them, matching the current-run column of inGameEndGameWindow.
        /// </summary>
        public void drawLocalHi_Score_Window()
        {
            string t_0 = "distance";
            string t_1 = "points";
            string t_2 = "speed level";
            string t_hiscore = "hi-score";

            Vector2 hiScore_vec = spriteFont.MeasureString(t_hiscore) * States.ms;
            Vector2 c_0 = spriteFont.MeasureString(t_0)*States.ms;
            Vector2 c_1 = spriteFont.MeasureString(t_1) * States.ms;
            Vector2 c_2 = spriteFont.MeasureString(t_2) * States.ms;

            Vector2 sXY = new Vector2(0.65f, 0.8f);
            Color b = Menu.txtColor;
            spriteBatch.Begin();
            spriteBatch.DrawString(spriteFont, t_hiscore, new Vector2(W * 0.75f - hiScore_vec.X * sXY.X/2, midY  - 60 * States.msY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_0, new Vector2((W - c_0.X * sXY.X) / 2, midY - 30 * States.msY), b, 0, Vector2.Zero, sXY*States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_1, new Vector2((W - c_1.X * sXY.X) / 2, midY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_2, new Vector2((W - c_2.X * sXY.X) / 2, midY + 30f * States.msY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, Convert.ToString(States.hiDist), new Vector2(W * 0.75f - 10 * States.msX, midY - 30 * States.msY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, Convert.ToString((int)States.hiPoints), new Vector2(W * 0.75f - 10 * States.msX, midY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, Convert.ToString(States.hiSpeedLevel), new Vector2(W * 0.75f - 10 * States.msX, midY + 30 * States.msY), b, 0, Vector2.Zero, sXY * States.ms, SpriteEffects.None, 1);
            
            spriteBatch.End();
        }
        /// <summary>
        /// Shows the text in HiScore.stringResultGlobal_insert centred on screen, or the fixed
        /// error line when it is null or empty.
        /// </summary>
        public void drawSaveGlobalHi_Score_Window()
        {
            Vector2 sXY = new Vector2(0.65f, 0.8f);
            Color b = Menu.txtColor;
            Color r = Color.Black * 0.9f;


            spriteBatch.Begin();

            string ss;
            if (HiScore.stringResultGlobal_insert != null && HiScore.stringResultGlobal_insert.Length > 0) {
                ss = HiScore.stringResultGlobal_insert;
            } else {
                ss = "Error. Try again later.";
            }

            Vector2 loadingTxt_vec = spriteFont.MeasureString(ss) * sXY *States.ms;
            spriteBatch.DrawString(spriteFont, ss, new Vector2((float)W / 2, midY) - loadingTxt_vec/2, b, 0, Vector2.Zero, sXY*States.ms, SpriteEffects.None, 1);


            spriteBatch.End();
        }

        /// <summary>
        /// Five label/value pairs stacked 40 scaled px apart near the bottom left, all lifted 40 px
        /// by hud_delta_down. Each value is drawn 15 scaled px above its label at a larger scale.
        /// </summary>
        public void HUD(float tunnelSpeed, float sz, int artifactCollected, float dist, float energy)
        {

            float hud_delta_down = -40*States.ms.Y;
            Vector2 speedPos = new Vector2(10 * States.ms.X, H - 150f * States.ms.Y + hud_delta_down);
            Vector2 energyPos = new Vector2(10 * States.ms.X, H - 110f * States.ms.Y + hud_delta_down);
            Vector2 distPos = new Vector2(10 * States.ms.X, H - 70f * States.ms.Y + hud_delta_down);
            Vector2 levelPos = new Vector2(10 * States.ms.X, H - 30f * States.ms.Y + hud_delta_down);
            Vector2 damagePos = new Vector2(10 * States.ms.X, H + 10f * States.ms.Y + hud_delta_down);


            // Example: sz = 4, tunnelSpeed = 0.003 gives (int)(2 × 0.003 × 100000) = 600. The cast
            // drops the fraction before it is stored as a float.
            float speedIndicator = (int)(Math.Sqrt(sz) * tunnelSpeed * 100000d);

            // A local txtColor (opaque near-black) hides the static Menu.txtColor for the HUD
            // text.
            Color txtColor = new Color(0.1f, 0.1f, 0.1f, 1f);

            Color speedColor = Color.White;
            Color distColor = new Color(1, 1, 1, 1);
            if (energy < 50f)
            {
                speedColor = Color.Yellow;
            }
            if (energy < 20f)
            {
                speedColor = Color.Red;
            }
            if (speedIndicator > 550f)
            {
                distColor = Color.Yellow;
            }
            if (speedIndicator > 630f)
            {
                distColor = Color.Red;
            }


            speedColor.A = 255;

            Vector2 scaleLeftTextLine_0 = new Vector2(0.65f, 0.55f)*States.ms;

            Vector2 hudRightTextScale = new Vector2(0.85f, 0.75f)*States.ms;

            int w = 64;


            // Energy is read on a 0..100 scale and speed on a 0..750 scale, both mapped to a width
            // of 62. The speed bar is capped at 61.
            float energyBarLength = (w - 2) * energy / 100f;
            float speedBarLength = (w - 2) * speedIndicator / 750f;
            if (speedBarLength > (w - 2))
            {
                speedBarLength = w-3;
            }





            //-----------------------------------
            spriteBatch.Begin();
            spriteBatch.DrawString(spriteFont, Convert.ToString(speedIndicator), speedPos + new Vector2(0, -15) * States.ms, txtColor, 0, Vector2.Zero, hudRightTextScale, SpriteEffects.None, 1);

            spriteBatch.DrawString(spriteFont, "speed", speedPos, txtColor, 0, Vector2.Zero, scaleLeftTextLine_0, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, Convert.ToString(States.speedLevel + 1), levelPos + new Vector2(0, -15) * States.ms, txtColor, 0, Vector2.Zero, hudRightTextScale, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, "level", levelPos, txtColor, 0, Vector2.Zero, scaleLeftTextLine_0, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, Convert.ToString(energy), energyPos + new Vector2(0, -15) * States.ms, txtColor, 0, Vector2.Zero, hudRightTextScale, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, "energy", energyPos, txtColor, 0, Vector2.Zero, scaleLeftTextLine_0, SpriteEffects.None, 1);

            // Same distance formula as inGameEndGameWindow and noticeHiScore, so all three show
            // the same number.
            spriteBatch.DrawString(spriteFont, Convert.ToString((int)((dist * States.speedPlus) + States.distTelePlus)), distPos + new Vector2(0, -15) * States.ms, txtColor, 0, Vector2.Zero, hudRightTextScale, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, "distance", distPos, txtColor, 0, Vector2.Zero, scaleLeftTextLine_0, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, Convert.ToString(States.damage) + "%", damagePos + new Vector2(0, -15) * States.ms, txtColor, 0, Vector2.Zero, hudRightTextScale, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, "damage", damagePos, txtColor, 0, Vector2.Zero, scaleLeftTextLine_0, SpriteEffects.None, 1);
            spriteBatch.End();
        }




        /// <summary>
        /// Only the question text. The yes and no buttons come from prompt_ButtonsList, and their
        /// handlers turn game music on or off.
        /// </summary>
        public void musicBackgroundPrompt()
        {

            spriteBatch.Begin();
            spriteBatch.DrawString(spriteFont, "stop playing", new Vector2(100f, 150f) * States.ms, Menu.txtColor, 0, Vector2.Zero, Vector2.One * States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, "your current song and", new Vector2(100f, 180f) * States.ms, Menu.txtColor, 0, Vector2.Zero, Vector2.One * States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, "enable in-game music?", new Vector2(100f, 210f) * States.ms, Menu.txtColor, 0, Vector2.Zero, Vector2.One * States.ms, SpriteEffects.None, 1);

            spriteBatch.DrawString(spriteFont, "yes - in-game music is playing", new Vector2(100f, 270f) * States.ms, Menu.txtColor, 0, Vector2.Zero, Vector2.One * States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, "no - your device music is playing", new Vector2(100f, 300f) * States.ms, Menu.txtColor, 0, Vector2.Zero, Vector2.One * States.ms, SpriteEffects.None, 1);


            spriteBatch.End();

        }

        /// <summary>
        /// Shown after the countdown while content is still loading. update() leaves this state
        /// once States.contentThreadLoaded is true.
        /// </summary>
        public void loadingWindow()
        {
            string s = "L O A D I N G";
            Vector2 loadingTxt_vec = spriteFont.MeasureString(s)*States.ms;
            spriteBatch.Begin();
            spriteBatch.DrawString(spriteFont, s, new Vector2((W - loadingTxt_vec.X) / 2,midY), Menu.txtColor, 0, Vector2.Zero, Vector2.One*States.ms, SpriteEffects.None, 1);
            spriteBatch.End();
        }


        public void goToMarketplaceWindow()
        {
            Color b = Menu.txtColor;
            float down_delta = 55 * States.ms.Y;
            string t_0 = "thank  you  for  playing!";
            string t_1 = "this  is  only  a  trial  version.";
            string t_2 = "";
            string t_3 = "you  can  get  full  version";
            string t_4 = "with  no  limitations!";
            string t_5 = "";

            Vector2 c_0 = spriteFont.MeasureString(t_0)*States.ms;
            Vector2 c_1 = spriteFont.MeasureString(t_1) * States.ms;
            Vector2 c_2 = spriteFont.MeasureString(t_2) * States.ms;
            Vector2 c_3 = spriteFont.MeasureString(t_3) * States.ms;
            Vector2 c_4 = spriteFont.MeasureString(t_4) * States.ms;
            Vector2 c_5 = spriteFont.MeasureString(t_5) * States.ms;

            spriteBatch.Begin();
            spriteBatch.DrawString(spriteFont, t_0, new Vector2((W / 2 - c_0.X / 2), 60 * States.ms.Y+down_delta), b, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_1, new Vector2((W / 2 - c_1.X / 2), 110 * States.ms.Y + down_delta), b, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_2, new Vector2((W / 2 - c_2.X / 2), 160 * States.ms.Y + down_delta), b, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_3, new Vector2((W / 2 - c_3.X / 2), 210 * States.ms.Y + down_delta), b, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_4, new Vector2((W / 2 - c_4.X / 2), 260 * States.ms.Y + down_delta), b, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, t_5, new Vector2((W / 2 - c_5.X / 2), 310 * States.ms.Y + down_delta), b, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1);
            spriteBatch.End();


        }


        /// <summary>
        /// Opens as infoScale grows from 0 to 1. The panel top moves from height/2 − 130 to
        /// height/2 − 80 scaled px, and its height shrinks from 280 to 180. Text scale grows with
        /// infoScale, so the two lines zoom in.
        /// </summary>
        public void smallInfoWindow()
        {
            if (smallInfo)
            {

                float mov1 = 50 * States.ms.Y * (1 - infoScale);

                float posX = 100 * States.ms.X;
                float posY = height / 2 - 80 * States.ms.Y - mov1;
                float sizeX = width - 200 * States.ms.X;
                float sizeY = (160 + 2 * (50 * (1 - infoScale)) + 20)*States.ms.Y;
                backgroundWindow((int)posX, (int)posY, (int)sizeX, (int)(sizeY));


                Color textColor = new Color(0.2f, 0.2f, 0.2f, infoScale);
            Vector2 scl = new Vector2(1f, 1f)*States.ms;
            Vector2 scl2 = new Vector2(1f, 1f)*States.ms;
            



            scl *= infoScale;
            scl2 *= infoScale;
            Vector2 txt1_vec = spriteFont.MeasureString(smallInfo_line_1);
            Vector2 txt2_vec = spriteFont.MeasureString(smallInfo_line_2);


            spriteBatch.Begin();
            spriteBatch.DrawString(spriteFont, smallInfo_line_1, new Vector2((width - txt1_vec.X*scl.X) / 2, (float)height / 2 - 20*States.ms.Y), txtColor, 0, Vector2.Zero, scl, SpriteEffects.None, 1);
            spriteBatch.DrawString(spriteFont, smallInfo_line_2, new Vector2((width - txt2_vec.X * scl2.X) / 2, (float)height / 2 + 20*States.ms.Y), txtColor, 0, Vector2.Zero, scl2, SpriteEffects.None, 1);
            spriteBatch.End();

            }

        }


        float infoScale = 0;
        /// <summary>
        /// Stores the lines and adds 0.055 per call while infoScale &lt; 1. It reaches about 1.045
        /// after 19 calls and then stops. Nothing happens while smallInfo is false, so
        /// startSmallInfoWindow must run first.
        /// </summary>
        public void smallInfoWindow_Update( string line1, string line2)
        {
            if (smallInfo)
            {
                smallInfo_line_1 = line1;
                smallInfo_line_2 = line2;
                if (infoScale < 1)
                {
                    infoScale += 0.055f;
                }
            }
        }
        /// <summary>
        /// Restarting sets the scale back to 0, so a new message replays the open animation.
        /// </summary>
        public void startSmallInfoWindow()
        {
            this.infoScale = 0;
            smallInfo = true;
        }





        /// <summary>
        /// Draws in list order, so later entries are painted over earlier ones.
        /// </summary>
        private void drawList(ref List<UIElement> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Draw(spriteBatch);
            }
        }

        /// <summary>
        /// Every element in the list gets every touch, and each Button decides for itself whether
        /// the touch hits it.
        /// </summary>
        private void updateTouch(TouchLocation tc, ref List<UIElement> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].HandleTouch(tc);
            }
        }





        /// <summary>
        /// In-run screens, keyed by States.menuState. Any state without its own case, including the run
        /// itself (MENU_BUTTON_WHILE_GAME), draws the HUD. The shoot and jump buttons follow except
        /// in tele-portation.
        /// </summary>
        public void drawMenuInGame(float tunnelSpeed, float sz, int artifactCollected, float dist, float energy, ref Shoot shoot)
        {
            switch (States.menuState)
            {

                // This screen shows the result of saving a score online.
                case States.MENU_INSERT_SCORE_WINDOW:
                    backgroundWindow();
                    drawSaveGlobalHi_Score_Window();
                    break;

                case States.MENU_IN_GAME:
                    backgroundWindow();
                    drawList(ref menuInGame_ButtonsList);
                    break;

                case States.MENU_IN_GAME_END_GAME:
                    backgroundWindow();
                    inGameEndGameWindow(dist);
                    drawList(ref loose_ButtonsList);
                    break;
                
                case States.MENU_MUSIC_PROMPT:
                    backgroundWindow();
                    musicBackgroundPrompt();
                    drawList(ref prompt_ButtonsList);
                    break;
              
                case States.MENU_GO_TO_MARKETPLACE_WINDOW:
                    backgroundWindow();
                    goToMarketplaceWindow();
                    drawList(ref trial_ButtonsList);
                    break;
                
                case States.MENU_OPTIONS_WINDOW:
                    backgroundWindow();
                    options_Window.draw(spriteBatch);
                    break;
                
                case States.MENU_OPTION_NOT_IN_TRIAL:
                    backgroundWindow();
                    optionNotInTrialWindow();
                    menu_back.Draw(spriteBatch);
                    break;

                case States.MENU_BACK_BUTTON_PRESSED:
                case States.MENU_LOADING_WINDOW:
                case States.MENU_LEVEL_CHOSE_WINDOW:
                case States.MENU_BUTTON_WHILE_GAME: // in-game
                default:
                    HUD(tunnelSpeed, sz, artifactCollected, dist, energy);
                    // In tele-portation mode only the HUD and the small info panel are drawn.
                    if(States.gameMode!=States.GAME_MODE_TELEPORTATION)
                    {

                        // "No energy" takes priority. Only with enough energy does the second line
                        // show ready or "_ _ _" while shoot.doShoot is set.
                        if (energy < States.shoot_energy_min_level)
                        {
                            hud_shoot.DrawCustomSizeTwoLines(spriteBatch, "shoot", "no energy",
                                        new Vector2(0.75f, 0.75f), new Vector2(0.5f, 0.5f));
                        }
                        else
                        {
                            if (!shoot.doShoot)
                            {
                                hud_shoot.DrawCustomSizeTwoLines(spriteBatch, "shoot", "ready",
                                         new Vector2(0.75f, 0.75f), new Vector2(0.5f, 0.5f));
                            }
                            else
                            {
                                hud_shoot.DrawCustomSizeTwoLines(spriteBatch, "shoot", "_ _ _",
                                          new Vector2(0.75f, 0.75f), new Vector2(0.5f, 0.5f));
                            }
                        }

                        // Same rule for jump, using States.jump_energy_min_level and
                        // States.doJump.
                        if (energy < States.jump_energy_min_level)
                        {
                            hud_jump.DrawCustomSizeTwoLines(spriteBatch, "jump", "no energy",
                                        new Vector2(0.75f, 0.75f), new Vector2(0.5f, 0.5f));
                        }
                        else
                        {
                            if (!States.doJump)
                            {
                                hud_jump.DrawCustomSizeTwoLines(spriteBatch, "jump", "ready",
                                             new Vector2(0.75f, 0.75f), new Vector2(0.5f, 0.5f));
                            }
                            else
                            {
                                hud_jump.DrawCustomSizeTwoLines(spriteBatch, "jump", "_ _ _",
                                             new Vector2(0.75f, 0.75f), new Vector2(0.5f, 0.5f));
                            }
                        }
                    }

                    // Drawn last, so the info panel covers the HUD and the action buttons.
                    smallInfoWindow();
                    break;
            }
        }


        /// <summary>
        /// Menu screens, drawn only in the menus (APP_STATE_IN_MENU). The frame is cleared first, so
        /// nothing from the run shows through.
        /// </summary>
        public void drawMenuInMenu()
        {
            if (States.appState == States.APP_STATE_IN_MENU)
            {
                device.Clear(ClearOptions.DepthBuffer | ClearOptions.Target, Color.Black, 1.0f, 0);
                device.BlendState = BlendState.AlphaBlend;

                // Main-menu buttons and the rate graphic are drawn before backgroud.draw(). Every
                // other screen's content is drawn after it.
                if (States.menuState == States.MENU_MAIN) {
                    drawList(ref main_ButtonsList);
                    mainWindow(spriteBatch);
                }


                backgroud.draw();
                

                switch (States.menuState)
                {

                    case States.MENU_INSERT_SCORE_WINDOW:
                        backgroundWindow();
                        drawSaveGlobalHi_Score_Window();
                        break;

                    case States.MENU_HOW_TO_BEFORE_START_WINDOW:
                        howToBeforeStartWindow(spriteBatch);
                        break;
                    case States.MENU_START_IN_WINDOW:
                        startInWindow();
                        break;

                    case States.MENU_CHECK_OTHER_GAMES_WINDOW:
                        backgroundWindow();
                        checkOtherGamesWindow();
                        checkItButton.Draw(spriteBatch);                       
                        break;
                    // Only the panel here. drawItemsWindow draws the text and arrows, and because
                    // this method clears the frame, the caller has to run drawItemsWindow after
                    // it.
                    case States.MENU_ITEMS_WINDOW:
                        backgroundWindow();
                        
                        break;
                    case States.MENU_MAIN:
                        
                        break;

            // The info screen draws buttons only, with no panel.
            case States.MENU_INFO:
                drawList(ref info_ButtonsList);
                break;
            case States.MENU_MUSIC_PROMPT:
                backgroundWindow();
                musicBackgroundPrompt();
                drawList(ref prompt_ButtonsList);
                break;

            case States.MENU_LOADING_WINDOW:
                backgroundWindow();
                loadingWindow();
                break;
            case States.MENU_OPTIONS_WINDOW:
                backgroundWindow();
                options_Window.draw(spriteBatch);
                break;
            // aboutWindow and howToWindow draw their own panel.
            case States.MENU_ABOUT_WINDOW:
                aboutWindow();
                break;
            case States.MENU_HOW_TO_WINDOW:
                howToWindow();
                break;
            case States.MENU_LOCAL_HI_SCORE_WINDOW:
                backgroundWindow();
                drawLocalHi_Score_Window();
                break;
            // The paging buttons are drawn after the table call, which sets their visibility for
            // this frame.
            case States.MENU_GLOBAL_HI_SCORE_WINDOW:
                backgroundWindow();
                drawGlobalHi_Score_Window();
                hiScoreNextButton.Draw(spriteBatch);
                hiScorePrevButton.Draw(spriteBatch);
                        break;

            case States.MENU_SELECT_HISCORE_TYPE_WINDOW:
                drawList(ref hiscore_Local_global_ButtonsList);
                break;


             case States.MENU_OPTION_NOT_IN_TRIAL:
                backgroundWindow();
                optionNotInTrialWindow();
                menu_back.Draw(spriteBatch);
                break;

            default:


                break;
        }
            }
        }

        /// <summary>
        /// Separate from drawMenuInMenu, and does nothing outside the items screen. The arrows use
        /// DrawCustomSize rather than Draw.
        /// </summary>
        public void drawItemsWindow()
        {
            if (States.menuState == States.MENU_ITEMS_WINDOW)
            {
                itemsWindow();

                foreach (Button btt in items_ButtonsList)
                {
                    btt.DrawCustomSize(spriteBatch);
                }

            }
        }



        /// <summary>
        /// Single handler for the hardware back and every back button. It maps the current
        /// menuState either to a new menuState or to a States.buttonPressed request, then stops the
        /// item sound loop and plays the back sound unless the request is BUTTON_QUIT_MAIN_MENU.
        /// </summary>
        public void backClick() // BACK
        {
            alpha = 0;

            switch (States.menuState)
            {

                // Leaving the score-insert screen stores a new best and then quits to the main
                // menu.
                case States.MENU_INSERT_SCORE_WINDOW:
                    noticeHiScore();
                    quit_inGame_OnClick(null);
                    break;
                case States.MENU_LOCAL_HI_SCORE_WINDOW:
                    States.buttonPressed = States.MENU_BUTTON_HIGHSCORE;
                    States.menuState = States.MENU_SELECT_HISCORE_TYPE_WINDOW;
                    break;

                case States.MENU_GLOBAL_HI_SCORE_WINDOW:
                    // HiScore.back() runs before leaving the global table, so the paging state is
                    // handled there.
                    HiScore.back();
                    States.menuState = States.MENU_SELECT_HISCORE_TYPE_WINDOW;
                    break;

                case States.MENU_SELECT_HISCORE_TYPE_WINDOW:
                    States.menuState = States.MENU_MAIN;
                    break;
                case States.MENU_HOW_TO_BEFORE_START_WINDOW:
                    States.menuState = States.MENU_MAIN;
                    break;

                case States.MENU_START_IN_WINDOW:
                    States.menuState = States.MENU_MAIN;
                    break;

                case States.MENU_OPTION_NOT_IN_TRIAL:
                    States.menuState = States.MENU_OPTIONS_WINDOW;

                    break;

                // During a run, back does not change menuState itself. It posts a request for the
                // in-game menu.
                case States.MENU_BUTTON_WHILE_GAME: // ingame
                    States.buttonPressed = States.BUTTON_MENU_WHILE_GAME;
                    break;

                case States.MENU_INFO:
                    States.buttonPressed = States.BUTTON_BACK_INFO;
                    break;

                case States.MENU_HOW_TO_WINDOW:
                    States.buttonPressed = States.BUTTON_INFO;
                    break;

                case States.MENU_ABOUT_WINDOW:
                    States.buttonPressed = States.BUTTON_INFO;
                    break;

                case States.MENU_MAIN:
                    if (States.GetisTrial())
                    {
                        States.menuState = 18;
                    }
                    else
                    {
                        States.buttonPressed = 4;
                    }
                    break;

                // From this trial screen back requests a quit. That value also suppresses the back
                // sound at the end of this method.
                case States.MENU_CHECK_OTHER_GAMES_WINDOW: // trial
                    States.buttonPressed = States.BUTTON_QUIT_MAIN_MENU;
                    break;

                case States.MENU_ITEMS_WINDOW:
                    States.buttonPressed = States.BUTTON_INFO;
                    break;

                case States.MENU_IN_GAME:
                    States.buttonPressed = States.BUTTON_RESUME;
                    break;

                case States.MENU_LEVEL_CHOSE_WINDOW:
                    States.menuState = States.MENU_MAIN;
                    break;

                // Returns to the screen the options came from, chosen by appState. In any other
                // appState, menuState stays unchanged.
                case States.MENU_OPTIONS_WINDOW:
                    if (States.appState == States.APP_STATE_IN_MENU)
                    {
                        States.menuState = States.MENU_MAIN;
                    }
                    if (States.appState == States.APP_STATE_IN_GAME)
                    {
                        States.menuState = States.MENU_IN_GAME;
                    }
                    break;

                case States.MENU_GO_TO_MARKETPLACE_WINDOW: // trial buy
                    alpha = 0;
                    quit_inGame_OnClick(null);
                    break;

                // Back here counts as "no": after menuState is set, no_prompt_OnClick turns music
                // off and sets the same menuState again.
                case States.MENU_MUSIC_PROMPT:
                    if (States.appState == States.APP_STATE_IN_MENU)
                    {
                        States.menuState = States.MENU_MAIN;
                    }
                    if (States.appState == States.APP_STATE_IN_GAME)
                    {
                        States.menuState = States.MENU_IN_GAME;
                    }
                    no_prompt_OnClick(null);
                    break;

                // Leaving the end-of-run screen quits to the main menu, stores a new best and then
                // calls HiScore.back().
                case States.MENU_IN_GAME_END_GAME:
                    alpha = 0;
                    quit_inGame_OnClick(null);
                    noticeHiScore();
                    HiScore.back();
                    break;

            }
            //stop items sound
            Sounds.stopItemLoop();

            if (States.buttonPressed != States.BUTTON_QUIT_MAIN_MENU) {
                Sounds.playSnd(Sounds.SN_BACK);
            }
        }

        /// <summary>
        /// All three stored values are replaced together, and only when the distance is strictly
        /// greater, so a tie keeps the old record. Example: stored 1700, run gives (int)(1000 × 1.5
        /// + 250) = 1750, so hiDist, hiPoints and hiSpeedLevel (speedLevel + 1) all come from this
        /// run.
        /// </summary>
        void noticeHiScore() {

            if ((int)(States.dist * States.speedPlus + States.distTelePlus) > States.hiDist) {
                States.hiDist = (int)(States.dist * States.speedPlus + States.distTelePlus);
                States.hiPoints = States.points;
                States.hiSpeedLevel = States.speedLevel + 1;
            }
        }

        private void tryAgain_saveScore_OnClick(object sender)
        {
        }
        /// <summary>
        /// The paging buttons move the HiScore limit and fetch again with false.
        /// globalHiScoreButton_OnClick resets the limit and fetches with true.
        /// </summary>
        private void hiScoreNextButton_OnClick(object sender)
        {
            HiScore.incLimit();
            HiScore.getHiscore(false);
        }
        private void hiScorePrevButton_OnClick(object sender)
        {
            HiScore.decLimit();
            HiScore.getHiscore(false);
        }

        private void rateUsButton_OnClick(object sender)
        {
        }




        /// <summary>
        /// Setting firtRun means later presses of start skip the how-to screen and go straight to
        /// the countdown.
        /// </summary>
        private void okButton_OnClick(object sender)
        {
            States.firtRun = 1;
            startGame();
        }
        private void checkItButton_OnClick(object sender)
        {
        }

        private void button_getFull_OnClick(object sender)
        {
        }
        /// <summary>
        /// Switching items restarts the shake at 5, which update() lets fade.
        /// </summary>
        private void item_next_OnClick(object sender)
        {
            itemsRand = 5;
            Items.doNext();
        }

        private void item_prev_OnClick(object sender)
        {
            itemsRand = 5;
            Items.doPrev();
        }

        /// <summary>
        /// Only posts the restart request and plays a beep. menuState is left for the code that
        /// acts on BUTTON_TRY_AGAIN.
        /// </summary>
        private void restart_inGame_OnClick(object sender)
        {
            alpha = 0;

            States.buttonPressed = States.BUTTON_TRY_AGAIN;
            Sounds.playSnd(Sounds.SN_BEEP);
        }

        private void about_info_OnClick(object sender)
        {
            States.menuState = States.MENU_ABOUT_WINDOW;
            Sounds.playSnd(Sounds.SN_BEEP);
        }
        private void howTo_info_OnClick(object sender)
        {
            States.menuState = States.MENU_HOW_TO_WINDOW;
            Sounds.playSnd(Sounds.SN_BEEP);
        }

        /// <summary>
        /// Paging is reset before the fetch, so the table always opens on its first page.
        /// </summary>
        private void globalHiScoreButton_OnClick(object sender)
        {
            States.menuState = States.MENU_GLOBAL_HI_SCORE_WINDOW;
            Sounds.playSnd(Sounds.SN_BEEP);
            HiScore.resetLimit();
            HiScore.getHiscore(true);

        }

        private void localHiScoreButton_OnClick(object sender)
        {
            States.menuState = States.MENU_LOCAL_HI_SCORE_WINDOW;
            Sounds.playSnd(Sounds.SN_BEEP);
        }

        private void hiScore_info_OnClick(object sender)
        {
            States.menuState = States.MENU_SELECT_HISCORE_TYPE_WINDOW;
            Sounds.playSnd(Sounds.SN_BEEP);
        }


        /// <summary>
        /// Records the score as well as requesting a restart (BUTTON_TRY_AGAIN), so replaying does
        /// not lose the run's best.
        /// </summary>
        private void tryAgain_loose_OnClick(object sender)
        {
            alpha = 0;

            States.buttonPressed = States.BUTTON_TRY_AGAIN;
            Sounds.playSnd(Sounds.SN_BEEP);
            noticeHiScore();
        }
        /// <summary>
        /// The best is stored before quit_game resets the app state.
        /// </summary>
        private void tryAgain_toMenu_OnClick(object sender)
        {
            noticeHiScore();
            quit_inGame_OnClick(sender);
        }

        private void yes_trail_prompt_OnClick(object sender)
        {
            alpha = 0;
            States.buttonPressed = 17;
            Sounds.playSnd(Sounds.SN_BEEP);
        }

        /// <summary>
        /// buttonPressed ends as BUTTON_NO_PRESSED. The earlier BUTTON_QUIT_IN_GAME is overwritten
        /// before this method returns. After the call the app is back in the menus on the main
        /// screen, with run and menu sounds stopped and game music stopped.
        /// </summary>
        public void quit_game()
        {
            States.buttonPressed = States.BUTTON_QUIT_IN_GAME;
            States.menuState = States.MENU_MAIN;
            States.appState = States.APP_STATE_IN_MENU;
            States.buttonPressed = States.BUTTON_NO_PRESSED;


            Sounds.stopAllInGameAndMenuSounds();

            Music.setStopGame();


        }
        /// <summary>
        /// The shout is played after quit_game has stopped the in-game and menu sounds.
        /// </summary>
        private void quit_inGame_OnClick(object sender)
        {
            alpha = 0;
            quit_game();
            Sounds.playSnd(Sounds.IN_GAME_SHOUT);
        }

        /// <summary>
        /// "No" turns game music off, stops both game and menu music, and refreshes the options
        /// buttons so they match the new isMusic value.
        /// </summary>
        private void no_prompt_OnClick(object sender)
        {
            alpha = 0;

            if (States.appState == States.APP_STATE_IN_MENU)
            {
                States.menuState = States.MENU_MAIN;
            }
            if (States.appState == States.APP_STATE_IN_GAME)
            {
                States.menuState = States.MENU_IN_GAME;
            }

            States.isMusic = false;
            Music.setStopGame();
            Music.setStopInMenu();
            Sounds.playSnd(Sounds.SN_BEEP);
            options_Window.setButtonsInState();


        }
        /// <summary>
        /// "Yes" starts the music that fits appState (game music at once in a run, menu music in
        /// the menus) and returns to the matching screen. isMusic is not changed here.
        /// </summary>
        private void yes_prompt_OnClick(object sender)
        {
            alpha = 0;

            if (States.appState == States.APP_STATE_IN_GAME)
            {
                Music.setStartGameSudden();
            }

            if (States.appState == States.APP_STATE_IN_MENU)
            {
                Music.startMenuMusic();
            }

            if (States.appState == States.APP_STATE_IN_MENU)
            {
                States.menuState = States.MENU_MAIN;
            }
            if (States.appState == States.APP_STATE_IN_GAME)
            {
                States.menuState = States.MENU_IN_GAME;
            }

            Sounds.playSnd(Sounds.SN_BEEP);
            options_Window.setButtonsInState();
        }

        private void resume_inGame_OnClick(object sender)
        {
            alpha = 0;
            States.buttonPressed = States.BUTTON_RESUME;
            Sounds.playSnd(Sounds.SN_BEEP);
        }

        private void back_main_OnClick(object sender)
        {
            backClick();
        }

        private void options_main_OnClick(object sender)
        {
            alpha = 0;
            States.menuState = States.MENU_OPTIONS_WINDOW;
            Sounds.playSnd(Sounds.SN_BEEP);
        }

        /// <summary>
        /// Posts a request only. menuState is not changed by this handler.
        /// </summary>
        private void info_main_OnClick(object sender)
        {
            alpha = 0;
            States.buttonPressed = States.BUTTON_INFO;
            Sounds.playSnd(Sounds.SN_BEEP);
        }

        /// <summary>
        /// Changes the screen directly and starts the item sound loop, which backClick stops.
        /// </summary>
        private void items_main_OnClick(object sender)
        {
            alpha = 0;
            States.buttonPressed = States.BUTTON_ITEMS;
            States.menuState = States.MENU_ITEMS_WINDOW;
            itemsRand = 5;
            Sounds.playItemLoop();
        }

        /// <summary>
        /// The first start goes to the how-to screen. Its OK button sets firtRun and
        /// calls startGame.
        /// </summary>
        private void start_main_OnClick(object sender)
        {
            alpha = 0;
            if (States.firtRun > 0)
            {
                startGame();
            }
            else
            {
                States.menuState = States.MENU_HOW_TO_BEFORE_START_WINDOW;
            }
        }
        /// <summary>
        /// Reset followed by Start makes the countdown measure from zero even if the stopwatch ran
        /// before.
        /// </summary>
        private void startGame()
        {
            States.menuState = States.MENU_START_IN_WINDOW;
            startInTime.Reset(); startInTime.Start();//set time for before in window(3,2,1
            Sounds.playSnd(Sounds.SN_MENU_START_PICH);
        }
        /// <summary>
        /// Call once per frame before drawing. It reads touches only for the current menuState, so
        /// a touch reaches at most the buttons of one screen.
        /// </summary>
        public void update(Vector2 touchPos, bool keyReleased, bool isTrial, TouchCollection tc)
        {
            this.isTrial = isTrial;
            // Raises the fade. The background runs at extra speed until alpha reaches 1 and then
            // drops back to normal speed.
            if (alpha < 1)
            {
                alpha += alphaSpeed;
                backgroud.doExtraSpeed();
            }
            else
            {
                alpha = 1;
                backgroud.doNormalSpeed();
            }

            if (States.appState == States.APP_STATE_IN_MENU)
            {
                backgroud.update();
            }


            switch (States.menuState)
            {

                // Only menu_back reacts on the score-insert screen, which leads through backClick
                // to the main menu.
                case States.MENU_INSERT_SCORE_WINDOW:
                    for (int i = 0; i < tc.Count; i++)
                    {
                        menu_back.HandleTouch(tc[i]);
                    }
                    break;

                case States.MENU_GLOBAL_HI_SCORE_WINDOW:
                    for (int i = 0; i < tc.Count; i++)
                    {
                        hiScoreNextButton.HandleTouch(tc[i]);
                        hiScorePrevButton.HandleTouch(tc[i]);
                    }
                    break;

                // After the countdown, the run starts (BUTTON_LAUNCH_GAME) if content has
                // finished loading. Otherwise the screen moves to MENU_LOADING_WINDOW, which waits for loading and then
                // makes the same request.
                case States.MENU_START_IN_WINDOW:
                    // Example: at 2016 ms elapsed with content loaded, the launch request is
                    // posted. If loading is not done, the loading screen takes over and polls.
                    if (startInTime.ElapsedMilliseconds > startInTime_limit)
                    {
                    if (States.contentThreadLoaded) {
                        States.buttonPressed = States.BUTTON_LAUNCH_GAME;
                    } else {
                        States.menuState = States.MENU_LOADING_WINDOW;
                    }
                    }
                    break;


                case States.MENU_CHECK_OTHER_GAMES_WINDOW: //check out other games
                    for (int i = 0; i < tc.Count; i++)
                    {
                        checkItButton.HandleTouch(tc[i]);
                    }
                    break;



                // rateUsButton is not in main_ButtonsList, so it is given each touch separately
                // here.
                case States.MENU_MAIN:
                    for (int i = 0; i < tc.Count; i++)
                    {

                        updateTouch(tc[i], ref main_ButtonsList);
                        rateUsButton.HandleTouch(tc[i]);


                    }
                    break;
                // The options window updates once per frame before it gets the touches.
                case States.MENU_OPTIONS_WINDOW:
                    options_Window.update();
                    for (int i = 0; i < tc.Count; i++)
                    {
                        options_Window.updateTouch(tc[i]);
                    }
                    break;
                case States.MENU_INFO:



                    for (int i = 0; i < tc.Count; i++)
                    {
                        updateTouch(tc[i], ref info_ButtonsList);
                    }
                    break;

                case States.MENU_ITEMS_WINDOW:

                    for (int i = 0; i < tc.Count; i++)
                    {                       
                        updateTouch(tc[i], ref items_ButtonsList);
                    }
                    // Decays by 0.075 per update, so a shake of 5 fades out in about 67 updates (5
                    // / 0.075 ≈ 66.7) and is clamped at 0.
                    itemsRand -= 0.075f;
                    if (itemsRand < 0)
                    {
                        itemsRand = 0;
                    }
                    break;

                // At 0.04 per update, one full swing (2π / 0.04) takes about 157 updates.
                case States.MENU_HOW_TO_WINDOW:
                    tiltRotSpeed += 0.04f; tiltRot = (float)Math.Sin(tiltRotSpeed)*0.3f;
                    break;

                case States.MENU_HOW_TO_BEFORE_START_WINDOW:
                    for (int i = 0; i < tc.Count; i++)
                    {
                        okButton.HandleTouch(tc[i]);
                    }
                    tiltRotSpeed += 0.04f; tiltRot = (float)Math.Sin(tiltRotSpeed) * 0.3f;
                    break;

                case States.MENU_OPTION_NOT_IN_TRIAL:
                    for (int i = 0; i < tc.Count; i++)
                    {
                        menu_back.HandleTouch(tc[i]);
                    }
                    break;

                // Polls every update, and keeps posting BUTTON_LAUNCH_GAME while content is loaded
                // and the state has not changed.
                case States.MENU_LOADING_WINDOW:

                    if (States.contentThreadLoaded)
                    {
                        States.buttonPressed = States.BUTTON_LAUNCH_GAME;
                    }
                    break;
                // HUD buttons get touches only during the run itself. The info timer counts up
                // once per update and stops at infoWindowTimeMax.
                case States.MENU_BUTTON_WHILE_GAME: //INGAME

                    for (int i = 0; i < tc.Count; i++)
                    {               
                        updateTouch(tc[i], ref hud_ButtonsList);
                    }

                    if (States.infoWindowTime < infoWindowTimeMax)
                    {
                        States.infoWindowTime++;
                    }
                    break;


                case States.MENU_IN_GAME:

                    for (int i = 0; i < tc.Count; i++)
                    {
                        updateTouch(tc[i], ref menuInGame_ButtonsList);
                    }
                    break;

                case States.MENU_SELECT_HISCORE_TYPE_WINDOW:

                    for (int i = 0; i < tc.Count; i++)
                    {
                        updateTouch(tc[i], ref hiscore_Local_global_ButtonsList);
                    }
                    break;

                case States.MENU_IN_GAME_END_GAME:

                    for (int i = 0; i < tc.Count; i++)
                    {
                        updateTouch(tc[i], ref loose_ButtonsList);
                    }
                    break;

                case States.MENU_MUSIC_PROMPT:

                    for (int i = 0; i < tc.Count; i++)
                    {
                        updateTouch(tc[i], ref prompt_ButtonsList);
                    }
                    break;

                case States.MENU_GO_TO_MARKETPLACE_WINDOW:
                    for (int i = 0; i < tc.Count; i++)
                    {
                        updateTouch(tc[i], ref trial_ButtonsList);
                    }
                    break;

                // These screens take no touches here. The about screen, for example, is left only
                // through backClick.
                case States.MENU_BACK_BUTTON_PRESSED:
                case States.MENU_LEVEL_CHOSE_WINDOW:
                case States.MENU_INFO_WINDOW:
                case States.MENU_ABOUT_WINDOW:
                case States.MENU_LOCAL_HI_SCORE_WINDOW:
                    break;
            }


        }












    }

}
