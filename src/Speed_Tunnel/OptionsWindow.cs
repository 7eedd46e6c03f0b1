/*
 * Builds the options screen, which has toggle buttons for sound, music, vibration, inverted
 * controls and steering axis, plus a horizontal slider whose knob position sets movement
 * sensitivity. The constructor lays out every button from the screen size and the States scale
 * factors, then setButtonsInState copies the stored sound, music and vibration settings onto the
 * toggle labels. Each click handler flips a shared States field, updates the label and plays a
 * beep. updateTouch routes a touch to the buttons and drags the knob, update clamps the knob and
 * recomputes States.moveSens, draw fades labels and buttons in, and reset restarts that fade.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;

namespace Speed_Tunnel
{
    class OptionsWindow
    {
        /// <summary>
        /// Positioned near the bottom-right by the constructor: x = W - 230 * msX, y = H - 65 *
        /// msY.
        /// </summary>
        public Button back;
        /// <summary>
        /// Knob of the move-sensitivity slider; its X position, not its text, carries the setting,
        /// which update reads every call.
        /// </summary>
        Button mspeed;
        /// <summary>
        /// Toggle labels here show the opposite of the setting: allSoundsONOFF reads "off" while
        /// States.isSound is true, so the label names what a click will switch to.
        /// </summary>
        public Button allSoundsONOFF;
        public Button vibrationONOFF;
        public Button musicONOFF;
        public Button invertONOFF;
        /// <summary>
        /// Hidden right after construction and not passed touches by updateTouch, so its handler
        /// cannot fire through this class; draw still uses its Y to place the steering-axis label.
        /// </summary>
        public Button autoONOFF;
        /// <summary>
        /// Shares autoONOFF's exact position, which puts it on the steering-axis row.
        /// </summary>
        public Button x_axisButton;
        public Button y_axisButton;


        /// <summary>
        /// Fade-in level: reset sets it to 0, update raises it by 0.045 per call while below 0.9,
        /// and draw subtracts 0.15 from it for button alpha.
        /// </summary>
        public float a1 = 1f;

        SpriteFont spriteFont;
        int W, H;
        /// <summary>
        /// Overwritten to 4 in the constructor before it feeds the knob's Y.
        /// </summary>
        int my = 20;
        int LB;//left boarder for move all slider
        int RB;//right boarder for move all slider
        /// <summary>
        /// Layout constants in unscaled units, multiplied by States.msX, msY or ms wherever they
        /// are used.
        /// </summary>
        int xoff = 30+200;
        int yoff = -15;
        int sx = 180, sy = 50;
        int bOffset = 230;
        int ssx = 50, ssy = 50;
        /// <summary>
        /// Never assigned, so it stays 0 in the knob's Y.
        /// </summary>
        int htc_o;

        /// <summary>
        /// Reads W, H and the scale factors from States, so those must be set before construction.
        /// Example slider bounds: with W = 800 and msX = 1, LB = 400 - 150 = 250 and RB = 400 + 150
        /// = 550.
        /// </summary>
        public OptionsWindow(GraphicsDevice device, SpriteFont spriteFont)
        {
            this.spriteFont = spriteFont;
            W = (int)States.W;
            H = (int)States.H;
            LB = W / 2 + (int)((-bOffset + 80.0f) * States.msX);
            RB = W / 2 + (int)((bOffset - 80.0f) * States.msX);

            back = new Button(device, spriteFont, "back");
            back.Position = new Vector2(W - (xoff) * States.msX, H + (-yoff - 80) * States.msY);
            back.IsVisible = true;
            back.Size = new Vector2(sx, sy) * States.ms;

            my = 4;
            int hor_offset = -40;
            allSoundsONOFF = new Button(device, spriteFont, "off");
            allSoundsONOFF.Position = new Vector2(W / 2 + (-250.0f + hor_offset) * States.msX, H / 2 - 125 * States.msY);
            allSoundsONOFF.IsVisible = true;
            allSoundsONOFF.Size = new Vector2(ssx + 30, ssy) * States.ms;
            allSoundsONOFF.OnClick += allSoundsONOFF_OnClick;

            musicONOFF = new Button(device, spriteFont, "off");
            musicONOFF.Position = new Vector2(W / 2 + (100) * States.msX, H / 2 - 125 * States.msY);
            musicONOFF.IsVisible = true;
            musicONOFF.Size = new Vector2(ssx + 30, ssy) * States.ms;
            musicONOFF.OnClick += musicONOFF_OnClick;

            vibrationONOFF = new Button(device, spriteFont, "off");
            vibrationONOFF.Position = new Vector2(W / 2 + (-250.0f + hor_offset) * States.msX, H / 2 - 75 * States.msY);
            vibrationONOFF.IsVisible = true;
            vibrationONOFF.Size = new Vector2(ssx + 30, ssy) * States.ms;
            vibrationONOFF.OnClick += vibrationONOFF_OnClick;

            invertONOFF = new Button(device, spriteFont, "off");
            invertONOFF.Position = new Vector2(W / 2 + (-250.0f + hor_offset) * States.msX, H / 2 - 25 * States.msY);
            invertONOFF.IsVisible = true;
            invertONOFF.Size = new Vector2(ssx + 30, ssy) * States.ms;
            invertONOFF.OnClick += invertONOFF_OnClick;

            mspeed = new Button(device, spriteFont, "O");
            // With my = 4 and htc_o = 0 the knob sits at y = 324 * msY; X starts at the screen
            // centre, which update then clamps into [LB, RB].
            mspeed.Position = new Vector2(W / 2, (295 + my + htc_o + 25) * States.msY);
            mspeed.IsVisible = true;
            mspeed.Size = new Vector2(ssx, ssy) * States.ms;
            mspeed.OnClick += mspeed_OnClick;

            autoONOFF = new Button(device, spriteFont, "on");
            autoONOFF.Position = new Vector2(W / 2 + (-250 + hor_offset) * States.msX, H / 2 + 25 * States.msY);
            autoONOFF.IsVisible = true;
            autoONOFF.Size = new Vector2(ssx + 30, ssy) * States.ms;
            autoONOFF.OnClick += autoONOFF_OnClick;

            x_axisButton = new Button(device, spriteFont, "X");
            x_axisButton.Position = new Vector2(W / 2 + (-250 + hor_offset) * States.msX, H / 2 + 25 * States.msY);
            x_axisButton.IsVisible = true;
            x_axisButton.Size = new Vector2(ssx + 30, ssy) * States.ms;
            x_axisButton.OnClick += x_axisButton_OnClick;

            y_axisButton = new Button(device, spriteFont, "Y");
            // Placed right of the X button by ssx (an unscaled 50) plus 65 * msX.
            y_axisButton.Position = new Vector2(W / 2 + (-250 + hor_offset) * States.msX + ssx + 65 * States.msX, H / 2 + 25 * States.msY);
            y_axisButton.IsVisible = true;
            y_axisButton.Size = new Vector2(ssx + 30, ssy) * States.ms;
            y_axisButton.OnClick += y_axisButton_OnClick;

            autoONOFF.IsVisible = false;

            // Only sound, music and vibration labels are synced; invertONOFF starts as "off"
            // whatever States.invertControls holds.
            setButtonsInState();
        }

        void y_axisButton_OnClick(object sender)
        {
            States.currAxis = States.AXIS_Y;
        }

        void x_axisButton_OnClick(object sender)
        {
            States.currAxis = States.AXIS_X;
        }

        /// <summary>
        /// With label "on" in a trial game the label stays and menuState becomes 11; otherwise the
        /// label just flips. The beep plays in every case.
        /// </summary>
        void autoONOFF_OnClick(object sender)
        {
            if (autoONOFF.Text.Equals("on"))
            {
                if (States.GetisTrial())
                {
                    States.menuState = 11;
                }
                else
                {
                autoONOFF.Text = "off";
                }
            }
            else
            {
                autoONOFF.Text = "on";
            }
            Sounds.playSnd(Sounds.SN_BEEP);
        }

        /// <summary>
        /// Label "on" sets invertControls to 1, any other label sets -1, so this method leaves it
        /// at +1 or -1, never 0.
        /// </summary>
        void invertONOFF_OnClick(object sender)
        {
            if (invertONOFF.Text.Equals("on"))
            {
                invertONOFF.Text = "off";
                States.invertControls = 1;
            }
            else
            {
                invertONOFF.Text = "on";
                States.invertControls = -1;
            }
            Sounds.playSnd(Sounds.SN_BEEP);
        }

        /// <summary>
        /// Vibration's label is only ever set to "on" here (feedback below 1); otherwise it keeps
        /// whatever text it had.
        /// </summary>
        public void setButtonsInState()
        {
            if (States.vibrationFeedback < 1)
            {
                vibrationONOFF.Text = "on";
            }

            if (States.isSound)
            {
                allSoundsONOFF.Text = "off";
            }
            else
            {
                allSoundsONOFF.Text = "on";
            }
            if (States.isMusic)
            {
                musicONOFF.Text = "off";
            }
            else
            {
                musicONOFF.Text = "on";
            }
        }

        void mspeed_OnClick(object sender)
        {
            Sounds.playSnd(Sounds.SN_BEEP);
        }

        /// <summary>
        /// Flips the setting first, then derives the label from the new value: feedback 0 gives
        /// "on", 1 gives "off".
        /// </summary>
        void vibrationONOFF_OnClick(object sender)
        {
            vibratinsSwitch();
            vibrationONOFF.Text = "off";
            if (States.vibrationFeedback < 1)
            {
                vibrationONOFF.Text = "on";
            }
            Sounds.playSnd(Sounds.SN_BEEP);
        }

        void allSoundsONOFF_OnClick(object sender)
        {
            if (allSoundsONOFF.Text.Equals("on"))
            {
                allSoundsONOFF.Text = "off";
                States.isSound = true;
            }
            else
            {
                allSoundsONOFF.Text = "on";
                States.isSound = false;
            }
            Sounds.playSnd(Sounds.SN_BEEP);
        }

        void musicONOFF_OnClick(object sender)
        {
            // Unlike the other toggles, the beep plays before the state change.
            Sounds.playSnd(Sounds.SN_BEEP);
            if (musicONOFF.Text.Equals("on"))
            {
                musicONOFF.Text = "off";
                States.isMusic = true;
                // isMusic was set true just above, so this effectively checks only whether
                // MediaPlayer is already playing. If it is, the current menu state is kept in
                // menuStateTmp so the music prompt can return to it.
                if (States.isMusic && MediaPlayer.State == MediaState.Playing)
                {
                    States.menuStateTmp = States.menuState;
                    States.menuState = States.MENU_MUSIC_PROMPT;
                }
                else if (States.appState == States.APP_STATE_IN_GAME)
                {
                    Music.setStartGameSudden();
                }
                else if (States.appState == States.APP_STATE_IN_MENU)
                {
                    Music.startMenuMusic();
                }
            }
            else
            {
                // Turning music off stops both menu and game music, so the call order works in
                // either app state.
                musicONOFF.Text = "on";
                States.isMusic = false;
                Music.setStopInMenu();
                Music.setStopGame();
            }
        }

        /// <summary>
        /// back and autoONOFF are not passed the touch here; every other button is.
        /// </summary>
        public void updateTouch(TouchLocation tc)
        {
            
            mspeed.HandleTouch(tc);
            allSoundsONOFF.HandleTouch(tc);
            vibrationONOFF.HandleTouch(tc);
            musicONOFF.HandleTouch(tc);
            invertONOFF.HandleTouch(tc);
            x_axisButton.HandleTouch(tc);
            y_axisButton.HandleTouch(tc);
            
            // While the knob is held (pressId > 0) its left edge follows the finger minus half its
            // width, keeping the finger at the knob's centre; clamping waits until release.
            if (mspeed.pressId > 0)
            {
                mspeed.position.X = tc.Position.X - mspeed.Size.X / 2;
                checkEdges();
            }
        }

        public void update()
        {
            // From 0, steps of 0.045 reach 0.9 after about 20 calls.
            if (a1 < .9f) a1 += .045f;
            // Clamping only when unpressed lets the knob be dragged past LB or RB and snap back on
            // release.
            if (mspeed.position.X < LB && mspeed.pressId == 0)
            {
                mspeed.position.X = LB;
            }
            if (mspeed.position.X > RB && mspeed.pressId == 0)
            {
                mspeed.position.X = RB;
            }
            // Maps knob X to sensitivity in [-1, 1]: clamp (x - 270) / 250 to [0, 1], then
            // stretch. Example: x = 395 gives 0.5, then 0; x <= 270 gives -1; x >= 520 gives 1.
            States.moveSens = (mspeed.position.X - 270f) / 250f;
            if (States.moveSens < 0) States.moveSens = 0;
            if (States.moveSens > 1) States.moveSens = 1;
            States.moveSens = States.moveSens * 2 - 1;
        }

        void checkEdges()
        {
        }

        public void reset()
        {
            // Makes draw's button alpha restart at -0.15 and climb as update runs.
            a1 = 0;
        }

        public void draw(SpriteBatch spriteBatch)
        {
            float a0 = .15f;
            float a2 = .99f;
            string t8 = "move sensitivity";
            string t10 = "sounds";
            string t12 = "music";
            string t13 = "vibration feedback";
            string t14 = "invert controls";
            string t15 = "auto  download  new  levels";
            string axis = "X";
            if (States.currAxis == States.AXIS_Y) axis = "Y";
            // t15's first value is replaced, so the steering-axis text is what appears, on
            // autoONOFF's row with the X and Y buttons.
            t15 = "              steering axis:   " + axis;
            float labelDown = 16f * States.msY;

            spriteBatch.Begin();
            spriteBatch.DrawString(spriteFont, t10, new Vector2(W / 2 - 190.0f * States.msX, allSoundsONOFF.Position.Y + labelDown), Menu.txtColor, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1.0f);
            spriteBatch.DrawString(spriteFont, t12, new Vector2(W / 2 + (200) * States.msX, musicONOFF.Position.Y + labelDown), Menu.txtColor, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1.0f);
            spriteBatch.DrawString(spriteFont, t13, new Vector2(W / 2 - 190.0f * States.msX, vibrationONOFF.Position.Y + labelDown), Menu.txtColor, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1.0f);
            spriteBatch.DrawString(spriteFont, t14, new Vector2(W / 2 - 190.0f * States.msX, invertONOFF.Position.Y + labelDown), Menu.txtColor, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1.0f);
            spriteBatch.DrawString(spriteFont, t15, new Vector2(W / 2 - 190.0f * States.msX, autoONOFF.Position.Y + labelDown), Menu.txtColor, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1.0f);
            // Centred by measuring the label's width, then shifted right by 25 * msX.
            spriteBatch.DrawString(spriteFont, t8, new Vector2(W / 2 - spriteFont.MeasureString(t8).X * States.msX / 2 + (25) * States.msX, mspeed.Position.Y + labelDown), Menu.txtColor, 0, Vector2.Zero, States.ms, SpriteEffects.None, 1.0f);
            spriteBatch.End();



            // Button.mainColor is static, so it is saved, set to white for these buttons and
            // restored afterwards for other buttons.
            Color col = Button.mainColor;
            Button.mainColor = Color.White;
            // Scale (1.6, 1.45) / 2 = (0.8, 0.725) is used while drawing; afterwards every button
            // gets a fixed (1.9, 1.25), not the scale it had before.
            mspeed.scale = new Vector2(1.6f, 1.45f) / 2;
            allSoundsONOFF.scale = new Vector2(1.6f, 1.45f) / 2;
            musicONOFF.scale = new Vector2(1.6f, 1.45f) / 2;
            vibrationONOFF.scale = new Vector2(1.6f, 1.45f) / 2;
            invertONOFF.scale = new Vector2(1.6f, 1.45f) / 2;
            autoONOFF.scale = new Vector2(1.6f, 1.45f) / 2;
            x_axisButton.scale = new Vector2(1.6f, 1.45f) / 2;
            y_axisButton.scale = new Vector2(1.6f, 1.45f) / 2;
            // The knob takes a single alpha; the toggles take a1 - 0.15 plus the second value
            // 0.99.
            mspeed.DrawAlpha2(spriteBatch, a1 - a0);
            allSoundsONOFF.DrawAlpha3(spriteBatch, a1 - a0, a2);
            musicONOFF.DrawAlpha3(spriteBatch, a1 - a0, a2);
            vibrationONOFF.DrawAlpha3(spriteBatch, a1 - a0, a2);
            invertONOFF.DrawAlpha3(spriteBatch, a1 - a0, a2);
            x_axisButton.DrawAlpha3(spriteBatch, a1 - a0, a2);
            y_axisButton.DrawAlpha3(spriteBatch, a1 - a0, a2);
            Button.mainColor = col;
            mspeed.scale = new Vector2(1.6f + .3f, 1.25f);
            allSoundsONOFF.scale = new Vector2(1.6f + .3f, 1.25f);
            musicONOFF.scale = new Vector2(1.6f + .3f, 1.25f);
            vibrationONOFF.scale = new Vector2(1.6f + .3f, 1.25f);
            invertONOFF.scale = new Vector2(1.6f + .3f, 1.25f);
            autoONOFF.scale = new Vector2(1.6f + .3f, 1.25f);
            x_axisButton.scale = new Vector2(1.6f + .3f, 1.25f);
            y_axisButton.scale = new Vector2(1.6f + .3f, 1.25f);
        }

        /// <summary>
        /// Any value other than 1, including negatives, becomes 1, and 1 becomes 0;
        /// States.buttonPressed is also reset to BUTTON_NO_PRESSED.
        /// </summary>
        void vibratinsSwitch()
        {
            if (States.vibrationFeedback == 1)
            {
                States.vibrationFeedback = 0;
            }
            else
            {
                States.vibrationFeedback = 1;
            }
            States.buttonPressed = States.BUTTON_NO_PRESSED;
        }

        
    }
}
