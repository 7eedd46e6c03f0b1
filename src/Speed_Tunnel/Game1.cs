using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

using System.IO;
using System.IO.IsolatedStorage;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Speed_Tunnel
{
    
    public class Game1 : Microsoft.Xna.Framework.Game
    {

        	private float outerRadius = 280f;	//el radio exterior del tunel
            private float innerRadius = 10f;//el radio interior del tunel

            private float sy = 1f;// por defecto 1
            private float sz = 1.2f; //Ens escalam el tunel en Z
            private float sz_Level = 1.1f;// escalamos el tunel 
            private float sz_inc = 0.012f;//escalamos el tunel 

            private string SAVE_FILE = "speed_tunnel_game.save";//fichero de guardado
            private string SAVE_FILE_PLAYER_NAME = "speed_tunnel_p_name.save";//fichero de guardado del nombre del jugador

            private float fov = 1f;	// el campo de vision del shader
            private int NUM_TUNNEL_TEXTURES = 1;	//numero de texturas del shader

            private float pOffset = 4.5f; // La distancia inicial del jugador
            private float pOffsetMin = 4.5f; // distancia minima a la que puede estar el jugador del tunel
            private float pOffsetMax = 10f; //distancia maxima a la que puede estar el jugador del tunel

            private float tunnelSpeedLevel = 0.0011f; // nivel de velocidad del tunel
            private float tunnelIncVarriable = 0.000030f;// variable, para el despegue del tunel
            private float tunnelDec = 3e-06f; // parametro de disminucion de la velocidad
            private float tunnelHyperSpeed = 0.002f; // velocidad al llegar a la estrella en el tunel
            private float tunnelSpeedUp = 0.0099f; // velocidad al coger incremento de velocidad en la textura del tunel
            private float playerAngle = 80f; //el angulo al que esta el jugador en el tunel
            /// <summary>
            /// This starts negative so that no special-mode period counts as active before a pickup
            /// sets it to totalTime.
            /// </summary>
            private long tunneSpecialModeTimeStart = -9500; // El inicio del tiempo, de los modos especiales del juego
            private long tunnelHyperSpeedTimePeriod = 750; // periodo de tiempo, cuando el jugador recibe la hiper-velocidad
            private long tunnelSpeedUpTimePeriod = 850; // periodo de tiempo, cuando el jugador recibe el incremento en la velocidad
            private long tunnelNoCollisionTimePeriod = 850; // periodo de tiempo, cuando el jugador recibe el modo de no hay colision
           

            private float fogStart = 50f; // podria ser una constante...
            private float fogEnd = 100f; // podria ser una constante...
            private Vector3 fogColor = new Vector3(0.09f, 0.09f, 0.09f);// podria ser una constante...

            private Vector2 touchPos = new Vector2(-1f, -1f);//la posicion del toque fuera, el toque dentro de la pantalla es de -1 a 1
            
            private float moveSpeed = 4.8f; // por defecto 4.8
            private Vector3 playerPos = new Vector3(100f, -100f, 100f);//la posicion del jugador
            private Vector3 CamPosGame = new Vector3(0f, 0f, 0f);//la posicion de la camara

            private Vector3 CamViewGame = new Vector3(0f, 0f, -1f);//la vision que tiene la camara

            private Vector3 cameraPosition = new Vector3(0f, 0f, 0f);// la posicion de la camara
            private Vector3 camView = new Vector3(0f, 0f, -1f);// la IMAGEN de la camara

            private float energy = 100f;//el nivel de energia del jugador
            private float moveFactor = 21f;//movimiento de el factor vertical
            private float jumpInSp = 0.6f;//incrementa en la pos vertical de la bola
            private float jumpOutSp = 0.25f;//esto decrementa la pos vertical de la bola 
            private float jump = 0.6f;//esto incrementa la pos vertical de la bola

            private float tFogEnd = 5f;//tempral start fog
            private float quakeCurrTime = 1f;//convulsion del temp de la camara
            private float quakePeriod = 0.02f;//convul. periodos de la camara  
            private float quakeIntensity = 0.1f;//convul de la intensidad de la camara
           
            private System.Diagnostics.Stopwatch launchTime = new System.Diagnostics.Stopwatch();//controla los tiempos del lanzador del tunel

            private float starting_fov = 0.75f; // FOV del empezar el juego

            private System.Diagnostics.Stopwatch levleChangeInfoTime = new System.Diagnostics.Stopwatch();//controla el tiempo de cambio de nveles
            private const int distTialLimit = 68; // cantidad de metros recorridos del modo TRIAL
            private const float tunnelSpeetAtStart = 0.0001f; //velocidad del tunel al empezar
            private const float fov_at_start = 0.75f;//FOV al empezar el juego

            // from example code
            GraphicsDeviceManager graphics;	// Microsoft.Xna.Framework.Graphics.GraphicsDeviceManager   
            SpriteBatch spriteBatch;		// Microsoft.Xna.Framework.Graphics.SpriteBatch	(para dibujar O se crean mas ventanas? ej: en el menu se crea una rectificacion)
            SpriteFont spriteFont;	   		// Microsoft.Xna.Framework.Graphics.SpriteFont

            // input handling from example code
            KeyboardState currentKeyboardState; // Para procesar el clic del boton del celular
            KeyboardState lastKeyboardState; // Para procesar el clic del boton del celular

            GamePadState currentGamePadState; // Para procesar el clic del boton del celular
            GamePadState lastGamePadState; // Para procesar el clic del boton del celular

            // my code:
            private float innerRadius_outTunnel; //radio del segundo tunel
            private float innerRadius_outTunnel_2; // el tercer radio del tunel
            private Texture2D texture2D;//textura para el 3D
            private Menu menu; // menu

            private ObstManager obstManager;	// gestor de los obstaculos
            private TunnelGeometry tunnel; // la geometria del tunel 1
            private TunnelGeometry transTunnel; // la geometria del tunel 2
            private TunnelGeometry transTunnel_2; // la geometria del tunel 3
            private Texture2D transTexture;// la textura del tunel 2
            private Texture2D transTexture_2;// la textura del tunel 3

            Random rand; // Random

            private BasicEffect obstaclesEffect; // para los obstaculo 3D del efecto 

            private Shoot shoot;// para la bala (el jugador puede disparar las balas, para destruir los obst)

            private Shoot rocket; // el jugador recibe cohetes

            private ToTextureRendering textureTunnel; // se procesa el background de texturas a COLORES
            
            // la lista de los tunel, cuando se completa un nivel se cambia el tunel
            private List<Texture2D> tunnelTexList; // tunels 3D
            private List<Texture2D> tunnelDualTexList; // mas texturas del tunel

            private Thread loadingThread; // thread, para cargar el contenido 

            private float teleportationAlpha; // transparencia del tunel de teleportacion

            private float incAng; // incremento de los angulos
            private float curveAngle; // curva el angulo
            private float tunnelSpeed; // velocida del tunel
            private float tempTunnelSpeed; // velocidad temporal del tunel
            private bool craftLaunched; // la nave ha sido lanzada?
            private float obstaclesSpeed; // velocidad de los obstaculos
                
            private long totalTime; // tiempo total del juego

            private bool keyReleased; // tecla liberada, cuando se dispara la bala

            private Matrix view;		// Microsoft.Xna.Framework.Matrix (3D)
            private Matrix projection;	// Microsoft.Xna.Framework.Matrix (3D)

            private TouchCollection touch;//controlador de touchs

            private ProgressDialog pg; // ProgressDialog de la clase Android.App.*;

            private float tFogStart = 0f;//temp Fog start

            private float backFogStart;//Back Fog Start
            private float backFogEnd;//Back Fog End
            private float fogPeriod;// Fog tiempo transcurrido
            private Vector3 backFogColor;//Back Fog Color

            public Game1()
            {
                graphics = new GraphicsDeviceManager(this);


                Content.RootDirectory = "Content";

                States.appState = States.STATE_MENU;
                States.menuState = States.MENU_STATE_MAIN;
                States.targetW = 800f;
                States.targetH = 480f;


                States.W = graphics.PreferredBackBufferWidth;
                States.H = graphics.PreferredBackBufferHeight;

                // The menu scale factors map the 800x480 layout onto the real back buffer size.
                States.msX = States.W / States.targetW;
                States.msY = States.H / States.targetH;

                States.ms = new Vector2(States.msX, States.msY);
                graphics.SupportedOrientations = DisplayOrientation.LandscapeLeft;

                graphics.ApplyChanges();
                // 333333 ticks is about 33.3 ms, so Update is targeted at 30 frames per second.
                // All the per-frame increments are tuned for this rate.
                TargetElapsedTime = System.TimeSpan.FromTicks(333333L);//podria probar si se ve mejor otro formato
				
                graphics.IsFullScreen = true;

                TryDisableApplicationIdleDetection();

				LevelsManager.init(); // se inicializan los niveles
				
			}

            void service_Deactivated(object sender, EventArgs e)
            {
                menu.quit_game();
            }

            private void checkTrial()
            {

                // The trial flag is recalculated here, and the trial tables below overwrite the
                // level 0 and level 1 definitions. Calling this again applies the same values.
                States.SetisTrial_CheckTrial(false);  
				
				// si entra en TRIAL
				if (States.GetisTrial())
				{
					// se cambian los obstaculos, para ponerlos bastante faciles
				    LevelsManager.levels[0].modelSeries = true;
					LevelsManager.levels[0].obstType = new int[10]{ 6, 6, 6, 5, 5, 5, 7, 7, 6, 6};
					LevelsManager.levels[0].obstNumInType = new[] { 5, 10, 10, 3, 7, 10, 7, 10, 10, 10, 7, 7, 7, 7 };
					LevelsManager.levels[0].angleSeries = new[] { -1, 20, 90, 0, -1, 20, -1, 45, 20, -20, 0, 0, 0, 0 };
					LevelsManager.levels[0].variation = 5;

					LevelsManager.levels[0].tPeriod = new[] { 0.045f, 0.025f, 0.035f, 0.05f, 0.06f, 0.045f, 0.06f, 0.05f, 0.025f, 0.025f, 0.08f, 0.08f, 0.08f, 0.08f };

					LevelsManager.levels[1].modelSeries = true;
					LevelsManager.levels[1].obstType = new[] { 3, 3, 3, 4, 4, 4, 4, 3, 3, 3 };
					LevelsManager.levels[1].obstNumInType = new[] { 3, 7, 7, 3, 10, 10, 7, 7, 10, 10, 7, 7, 7, 7 };
					LevelsManager.levels[1].angleSeries = new[] { 0, 90, 30, 0, 15, -15, -1, 90, 20, -20, 0, 0, 0, 0 };
					LevelsManager.levels[1].variation = 4;
					LevelsManager.levels[1].tPeriod = new[] { 0.06f, 0.05f, 0.04f, 0.05f, 0.04f, 0.04f, 0.055f, 0.06f, 0.05f, 0.05f, 0.08f, 0.08f, 0.08f, 0.08f };

					// In trial the second speed level starts at distance 10.
					LevelsManager.speedLevels[1, 0] = 10f;
    			}
            }

            private void serviceApplicationActivated(object sender, EventArgs e)
            {
               
                // for trial
                loadingThread.Join();
                // Waits for the loading thread before the trial tables are changed, so the reload
                // does not race the content load.
                checkTrial();
                States.appState = States.STATE_MENU;
                States.menuState = States.MENU_STATE_MAIN;
            
            }
          
            protected override void Initialize()
            {
                checkTrial();

                AccelerometerXL.Initialize();

                using (IsolatedStorageFile home = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    if (home.FileExists(SAVE_FILE))
                    {
                        using (IsolatedStorageFileStream fs = home.OpenFile(SAVE_FILE, FileMode.Open))
                        {
                            if (fs != null)
                            {
                                // The save file is five 32-bit ints in this order: best distance,
                                // best points, best speed level, vibration flag, first-run flag.
                                // OnExiting writes them in the same order, so both sides must
                                // change together.
                                byte[] obuffer = new byte[5 * 4];
                                int cnt = fs.Read(obuffer, 0, 5 * 4);

                                // Only cnt > 0 is checked, so a file shorter than 20 bytes still
                                // reaches the reads and the trailing fields decode from the zeroed
                                // tail of the buffer.
                                if (cnt > 0)
                                {
                                    States.hiDist = BitConverter.ToInt32(obuffer, 0);
                                    States.hiPoints = BitConverter.ToInt32(obuffer, 4);
                                    States.hiSpeedLevel = BitConverter.ToInt32(obuffer, 8);
                                    States.vibrationFeedback = BitConverter.ToInt32(obuffer, 12);
                                    States.firtRun = BitConverter.ToInt32(obuffer, 16);

                                    States.buttonPressed = States.NONE_ID;
                                   
                                }

                            }
                        }
                    }
			

                    if (home.FileExists(SAVE_FILE_PLAYER_NAME))
                    {
                        using (IsolatedStorageFileStream fs = home.OpenFile(SAVE_FILE_PLAYER_NAME, FileMode.Open, FileAccess.Read))
                        {
                            if (fs != null)
                            {
                                using (StreamReader reader = new StreamReader(fs))
                                {
                                    States.playerName = reader.ReadToEnd();
                                }
                            }
                        }
                    }

                } // end isolated storage

                base.Initialize();

            }

            private void loadingScreen()
            { 
                States.logoTex = Content.Load<Texture2D>("logo");

                GraphicsDevice.Clear(ClearOptions.DepthBuffer | ClearOptions.Target, Color.DarkGray, 1.0f, 0);

                spriteBatch.Begin();

                float texScale = 1.99f;
                spriteBatch.Draw(States.logoTex, new Microsoft.Xna.Framework.Rectangle(GraphicsDevice.Viewport.Width / 2 - ((int)(States.logoTex.Width * texScale)) / 2, 
                                  GraphicsDevice.Viewport.Height / 2 - ((int)(States.logoTex.Height*texScale)) / 2, 
                                  (int)(States.logoTex.Width * texScale), 
                                  (int)(States.logoTex.Height*texScale)), Color.White);

                spriteBatch.End();
            }

            private void contentLoadingThread()
            {
                States.contentThreadLoaded = false;

                // The tunnel texture count follows the level count. It has to be set before the
                // texture lists are created in LoadContent.
                NUM_TUNNEL_TEXTURES = States.numLevels;
                
                obstManager.init(Content, base.GraphicsDevice);	// ObstereObstManager		
                transTexture = Content.Load<Texture2D>("textures/trans"); // the transTunnel Textures
                transTexture_2 = Content.Load<Texture2D>("textures/trans2");// the transTunnel Textures_2

                Sounds.loadInGameSounds(Content);//Se cargan todos los sonidos en el juego
                Music.loadGameMusic(Content);// Se carga todas las musicas en el juego...

                // startNewGame refuses to start until this flag is true and shows the loading
                // state instead.
                States.contentThreadLoaded = true;
            }

            protected override void LoadContent()
            {


                spriteBatch = new SpriteBatch(GraphicsDevice); //Creamos la ventana del juego en vez de 480 x 320x, 800 x 480x

				spriteFont = Content.Load<SpriteFont>("textures/menu/texFont1");
			
				// The loading screen needs spriteBatch and the font, so it must come after they
				// are created.
				loadingScreen();	// Push loading screen -> what is behind?
 
                rand = new Random();	// Create a new Random system
                obstaclesEffect = new BasicEffect(GraphicsDevice); //Creamos la imagen de los obstaculos.
                obstManager = new ObstManager();	// Create obstacles manager

                // These must be set before the tunnels are built. The transition tunnels use
                // smaller inner radii of 9 and 8.
                innerRadius_outTunnel = innerRadius + 2.5f;// the next tunnel
                innerRadius_outTunnel_2 = innerRadius + 4.5f;// the next tunnel

                tunnel = new TunnelGeometry(GraphicsDevice, outerRadius, innerRadius, true);	// Create torus
                transTunnel = new TunnelGeometry(GraphicsDevice, outerRadius, innerRadius - 1f, false); // Create the tunnel ...
                transTunnel_2 = new TunnelGeometry(GraphicsDevice, outerRadius, innerRadius - 2f, false); // Create the tunnel ...

                tunnelTexList = new List<Texture2D>(NUM_TUNNEL_TEXTURES);// mas texturas
                tunnelDualTexList = new List<Texture2D>(NUM_TUNNEL_TEXTURES);

                tunnelTexList.Add(Content.Load<Texture2D>("textures/tunnel/tex1")); // loading Textures
             
                menu = new Menu(Content, base.GraphicsDevice, spriteBatch, spriteFont); // Init Menu (add MenuObj)

                texture2D = tunnelTexList[0];

                menu.hud_jump.OnClick += new Button.ClickEventHandler(hud_jump_OnClick);// OnClick
                menu.hud_shoot.OnClick += new Button.ClickEventHandler(hud_shoot_OnClick);// OnClick

                cameraPosition = CamPosGame; // del juego
                camView = CamViewGame; // del juego

                view = Matrix.CreateLookAt(cameraPosition, camView, Vector3.Up);
                projection = Matrix.CreatePerspectiveFieldOfView(fov_at_start, graphics.GraphicsDevice.Viewport.AspectRatio, 0.01f, 250.0f);
                
                // If the device is already playing music, game sounds are turned off.
                if (MediaPlayer.State == MediaState.Playing)
                {
                    States.soundsOn = 0;
                }

                tunnelDualTexList.Add(Content.Load<Texture2D>("textures/tunnel/detail_1"));

                shoot = new Shoot(GraphicsDevice, Content.Load<Texture2D>("textures/light1"), false); // Create Shoot instance
                rocket = new Shoot(GraphicsDevice, Content.Load<Texture2D>("textures/light1"), true); //Create rocket instance
                textureTunnel = new ToTextureRendering(GraphicsDevice, Content, spriteBatch); // Create ToTextureRendering instance
                
                Items.init_Items(Content);//init items
                Sounds.loadMenuSounds(Content);//Load menu sounds
                Sounds.loadPickUpsSounds(Content);
                Music.loadMenuMusic(Content);
                // This runs on the calling thread. The flag it sets is what allows a new game to
                // start.
                contentLoadingThread();// LOAD THE SECONDS CONTENT - lo que se demora mucho...
				Sounds.playIntroSound();
                Music.startMenuMusic();
                // Assumes setProgressDialog was called before LoadContent. Otherwise pg is null
                // here.
                pg.Cancel();

            }

            public void setProgressDialog(ref ProgressDialog pg)
            {
                this.pg = pg;
            }

            void hud_shoot_OnClick(object sender)
            {
                // Shooting costs the minimum energy and is refused while a shot is still in flight
                // or while teleporting.
                if (energy >= States.shoot_energy_min_level && !shoot.doShoot && States.gameMode != States.TUNNEL_TELEPORTATION_MODE)
                {
                    Sounds.playSnd(Sounds.IN_GAME_SHOOT);
                    shoot.fire(playerAngle, incAng);
                    energy -= States.shoot_energy_min_level;
                }
            }

            void hud_jump_OnClick(object sender)
            {
                // Jumping costs the minimum energy and is refused while a jump is running or while
                // teleporting.
                if (energy >= States.jump_energy_min_level && !States.doJump && States.gameMode != States.TUNNEL_TELEPORTATION_MODE)
                {

                    Sounds.playSnd(Sounds.IN_GAME_JUMP);
                    States.doJump = true;
                    energy -= States.jump_energy_min_level;
                }
            }

            protected override void UnloadContent()
            {
                tunnel.Dispose(); //Se libera la memoria del tunel geometria
                if (transTunnel != null)
                {
                    transTunnel.Dispose(); //Se libera la memoria del tunel geometria, tunel transparente
                }
                if (transTunnel_2 != null)
                {
                    transTunnel_2.Dispose();
                }
            }



            /// <summary>
            /// If content has not finished loading, this shows the loading state and leaves the
            /// game state untouched. Either way the pressed button is consumed.
            /// </summary>
            public void startNewGame()
            {
                if (States.contentThreadLoaded)
                {
                   
                    States.appState = States.STATE_GAME;
                    States.menuState = States.MENU_STATE_GAME;

                    fov = 1f;

                    States.gameMode = States.TUNNEL_NORMAL_MODE;

                    tunnelSpeed = 0f;
                    energy = 100;

                    texture2D = tunnelTexList[0];
                    States.infoWindowTime = 0;

                    States.dist = 0f;
                    States.points = 0f;

                    Music.setStartGame();//set music at the beggining of the game
                    Sounds.playSnd(Sounds.IN_GAME_START);

                    craftLaunched = false;

                    starting_fov = fov_at_start;
                    projection = Matrix.CreatePerspectiveFieldOfView(fov_at_start, graphics.GraphicsDevice.Viewport.AspectRatio, 0.01f, 250.0f);
                    launchTime.Reset();
                    launchTime.Start();
                    States.speedLevel = 0;
                    tunnelSpeedLevel = 0.0011f;
                    States.distTelePlus = 0;

                    // Obstacles are reset relative to the current totalTime, which only ever
                    // increases.
                    obstManager.reset(totalTime);
                    // The start angle is random in 0..359 degrees.
                    playerAngle = rand.Next(360);//el angulo del jugador en el tunel

                    States.damage = 0f;

                }
                else
                {
                    States.menuState = States.MENU_STATE_LOADING;
                }

                States.buttonPressed = States.NONE_ID;
            }

            protected override void Update(GameTime gameTime)
            {
                // totalTime grows by TotalGameTime.Milliseconds / 100 each frame. That is the
                // millisecond part of the current second (0..999) divided down to 0..9, so it is
                // not real elapsed time. The special-mode periods (750, 850) are measured in these
                // accumulated units.
                totalTime += (gameTime.TotalGameTime.Milliseconds / 100);

                Music.updateCheckToEnablePrompt();

                HandleInput();//Procesa los eventos


                TouchPanel.EnabledGestures = GestureType.None;

                menu.update(touchPos, keyReleased, States.GetisTrial(), touch);

                if (States.appState == States.STATE_GAME) //la magia del juego
                {
                    Music.update_1();

                    // This actually updates the "level" (the tunnel geometry)

                   
					if(playerAngle > 360f)
					{
						// Keeps the angle in (0, 360]. Exactly 360 is left unchanged because the
						// test is > 360.
						playerAngle %= 360f;
					}
                    
					if (playerAngle < 0f)
					{
						// C# % keeps the sign of the dividend. For example, -30 % 360 = -30, so
						// this gives 330, and -390 gives 330 as well.
						playerAngle = 360 + (playerAngle % 360);
					}

                    curveAngle = 0f; 
                    
                    // The tunnel's per-frame speed is turned into degrees of texture/obstacle
                    // rotation. For example, 0.0011 * 360 = 0.396 degrees per frame.
                    obstaclesSpeed = tunnelSpeed * 360f;
					
                    playerPos = tunnel.getPosOnTorus(MathHelper.ToRadians(180), MathHelper.ToRadians(curveAngle + playerAngle), pOffset);
                    // player right here right now has Z = 0.  So yeah, tunnel is being drawn from Z = 0 forwards...
                    playerPos.Z = 0;

                    tunnel.updateTorus(outerRadius, innerRadius, curveAngle, Matrix.CreateScale(1f, sy, sz), playerPos, playerAngle, incAng);

                    if (States.gameMode == States.TUNNEL_TELEPORTATION_MODE)
                    {
                        // The two transition tunnels are only updated while teleporting, which is
                        // also the only time they are drawn.
                        transTunnel.updateTorus(outerRadius, innerRadius, curveAngle, Matrix.CreateScale(1f, sy, sz), playerPos, playerAngle, incAng);
                        transTunnel_2.updateTorus(outerRadius, innerRadius, curveAngle, Matrix.CreateScale(1f, sy, sz), playerPos, playerAngle, incAng);
                    }

                   
                    // fin

                    // para el trial
                    if (States.GetisTrial() && (int)(obstManager.dist * States.speedPlus) > distTialLimit)
                    {

                        States.menuState = States.END_TRIAL_STATE;

                        if (tunnelSpeed > 0)
                        {
                            tunnelSpeed -= tunnelDec;
                        }
                        else
                        {
                            tunnelSpeed = 0;
                        }
                    }
                    // end 

                    if (States.menuState != States.MENU_STATE_GAME_PAUSE &&
                        States.menuState != States.MENU_STATE_GP_INSTRUCTIONS &&
                        States.menuState != States.END_TRIAL_STATE &&
                        States.menuState != States.END_GAME_STATE &&
                        States.menuState != States.MENU_STATE_GP_LEVEL_COMPLETED &&
                        States.menuState != States.MENU_STATE_LEVEL_INFO)
                    {
                        incAng += obstaclesSpeed;

                        // This resets to 0 rather than subtracting 360, so the leftover fraction
                        // of a degree is dropped when it wraps.
                        if (incAng >= 360f)
                        {

                            incAng = 0f;
                        }

                        // Speed ramps up only after launch and while the craft is still alive.
                        // With 0.00003 per frame it takes about 37 frames to reach 0.0011.
                        if (tunnelSpeed < tunnelSpeedLevel && States.damage < 100 && craftLaunched)//lo de abajo, el tunel aumenta la velocidad poco a poco
                        {
                            tunnelSpeed += tunnelIncVarriable;
                        }

                        if (sz < sz_Level)
                        {
                            sz += sz_inc;// el tunel aumenta la velocidad progresivamente y esca el tunel
                        }

                        // At 100 damage the craft coasts down by 3e-06 per frame before the crash
                        // state is shown. The level-info state is left alone so it is not
                        // overwritten.
                        if (States.damage >= 100)
                        {
                            if (tunnelSpeed > 0)
                            {
                                tunnelSpeed -= tunnelDec;//el tunel disminuye de velocidad
                            }
                            else
                            {
                                tunnelSpeed = 0;
                            }

                            if (tunnelSpeed <= 0 && States.menuState != States.MENU_STATE_TUNNEL_NIVEL_INFO)
                            {
                                States.menuState = States.MENU_STATE_SPACE_CRAFT_CRASHED; // cuando la space esta destruido
                            }
                        }

                       

                        obstManager.update(playerPos, playerAngle, totalTime, tunnelSpeed, tunnelSpeedLevel);
                        // Damage and slowdown apply only in normal mode. Protection, boost and
                        // hyper speed pass through obstacles without harm.
                        if (obstManager.checkObstCollision(tunnel, obstaclesSpeed, curveAngle, playerAngle, playerPos, innerRadius, pOffset) && States.gameMode == States.TUNNEL_NORMAL_MODE && States.damage < 100)
                        {
                            // detecta la colision de los objetos al tunel.
                            tunnelSpeed /= 3f; //divide el tunel en la velocidad

                            // Each hit adds between 3 and just under 9 damage: 3, plus 0..5, plus
                            // 0..1.
                            States.damage += 3f + rand.Next(6) + (float)rand.NextDouble(); // tiene el nivel de "VIDA" de la nave
                            States.doQuake = true; // la camara teinte
                            quakeCurrTime = 1f;
                            quakeIntensity = States.QUAKE_INTENSITY_OBSTACLE_HIT; // se ajusta el nivel de intensidad del la camara
                            quakePeriod = States.QUAKE_PERIOD_OBSTACLE_HIT; // se ajusta el periodo de la intensidad de la camara
                        }

                        obstManager.checkObstCollisionWithShoot(tunnel, ref shoot, playerAngle, curveAngle, pOffset); // chequea la colision del obstaculo con la bala 
                        obstManager.checkObstCollisionWithShoot(tunnel, ref rocket, playerAngle, curveAngle, pOffset);// chequea la colision del obstaculo con el cohete

                        // Energy gain is 4 to 7 per pickup, capped at States.energyLimit.
                        if (obstManager.checkArtCollision(tunnel, obstaclesSpeed, curveAngle, playerAngle, playerPos) && States.damage < 100) // El checkea si el jugador ha colisionado con el arefacto
                        {
                            // se anade bateria a la nave
                            energy += 4 + ((float)rand.NextDouble() * 3.0f);// Hasta 4-7 (% de bataria)
                            if (energy > States.energyLimit)
                            {
                                energy = States.energyLimit;
                            }
                        }
                        
                        //comprueba la colision del hyperspeed (colSphere en Z = 0 para dist/2)
                        if (obstManager.checkHyperSpeedCollision(tunnel, obstaclesSpeed, curveAngle, playerAngle, playerPos) && States.gameMode != States.TUNNEL_TELEPORTATION_MODE)
                        {

                            // Hyper speed can start from normal or protection mode, but not from
                            // boost. A boost already running keeps going.
                            if (States.gameMode == States.TUNNEL_NORMAL_MODE || States.gameMode == States.TUNNEL_PROTECTION_MODE)
                            {
                                tunneSpecialModeTimeStart = totalTime;
                                States.gameMode = States.TUNNEL_HYPER_SPEED;
                            }
                        }

                        //comprueba la posicion de teleportacion
                        if (obstManager.checkTeleportationCollision(tunnel, obstaclesSpeed, curveAngle, playerAngle, playerPos))
                        {
                            // Teleportation can only start from normal or protection mode. While
                            // it lasts, the other pickups are ignored by their own mode checks.
                            if (States.gameMode == States.TUNNEL_NORMAL_MODE || States.gameMode == States.TUNNEL_PROTECTION_MODE)
                            {
                                tunneSpecialModeTimeStart = totalTime;
                                States.gameMode = States.TUNNEL_TELEPORTATION_MODE;
                            }
                        }

                        if (obstManager.checkBoostCollision(tunnel, obstaclesSpeed, curveAngle, playerAngle, playerPos) && States.gameMode != States.TUNNEL_TELEPORTATION_MODE) // Si se ha colisionado con el boost
                        {
                            if (States.gameMode == States.TUNNEL_NORMAL_MODE || States.gameMode == States.TUNNEL_PROTECTION_MODE)
                            {
                                tunneSpecialModeTimeStart = totalTime;
                                // The boost adds twice the level speed at once, then ramps further
                                // toward tunnelSpeedLevel + tunnelSpeedUp.
                                tunnelSpeed += tunnelSpeedLevel * 2; //Incremento de la velocidad
                                States.gameMode = States.TUNNEL_BOOST_MODE;

                            }
                        }

                        if (obstManager.checkStarCollision(tunnel, obstaclesSpeed, curveAngle, playerAngle, playerPos) && States.gameMode != States.TUNNEL_TELEPORTATION_MODE)
                        {
                            States.points += 1;
                        }

                        if (obstManager.checkNoCollsionCollision(tunnel, obstaclesSpeed, curveAngle, playerAngle, playerPos) && States.gameMode != States.TUNNEL_TELEPORTATION_MODE)
                        {
                            // Protection is only granted from normal mode, so it never cuts short
                            // another special mode.
                            if (States.gameMode == States.TUNNEL_NORMAL_MODE)
                            {
                                tunneSpecialModeTimeStart = totalTime;
                                States.gameMode = States.TUNNEL_PROTECTION_MODE; // el modo de proteccion
                            }
                        }
                        if (!rocket.doShoot && obstManager.checkRocketCollision(tunnel, obstaclesSpeed, curveAngle, playerAngle, playerPos))
                        {
                            if (!rocket.doShoot)
                            {
                                Sounds.playSnd(Sounds.IN_GAME_SHOOT); // play sound
                                rocket.fire(playerAngle, incAng);
                            }
                        }
                    
                        // The mode ramps fov up to about 2.44 and fades obstacles down to 0.3 for
                        // the timed period. It then ramps back, and only when fov is back at 1
                        // does it snap speed to the level and return to normal mode.
                        if (States.gameMode == States.TUNNEL_HYPER_SPEED)
                        {

                            if (tunneSpecialModeTimeStart + tunnelHyperSpeedTimePeriod > totalTime) // tiempo que dura el hyperspeed
                            {
                                if (tunnelSpeed < tunnelSpeedLevel + tunnelHyperSpeed)
                                {
                           
                                    tunnelSpeed += 9e-05f;
                                }
    							
                                if (fov < 2.4415927f)
                                {
                                    fov += 0.04f;
                                }
							
                                if (obstManager.obstAlpha > 0.3f)
                                {
                                    obstManager.obstAlpha -= 0.04f;
                                }
                            }
                            else
                            {   
                                if (fov > 1f)
                                {
                                    if (tunnelSpeed > tunnelSpeedLevel)
                                    {
                                        tunnelSpeed -= 7e-05f;
                                    }
                                    fov -= 0.03f;
                                    if (obstManager.obstAlpha < 1f) // obstaculo transparente
                                    {
                                        obstManager.obstAlpha += 0.05f;
                                    }

             
                                }
                                else
                                {
                                    tunnelSpeed = tunnelSpeedLevel;
                                    States.gameMode = States.TUNNEL_NORMAL_MODE;
                                    obstManager.obstAlpha = 1f;
                                }
                            }

                            // The projection is rebuilt every frame of this mode because fov
                            // changes every frame.
                            projection = Matrix.CreatePerspectiveFieldOfView(fov, graphics.GraphicsDevice.Viewport.AspectRatio, 0.01f, 250.0f);
                        }

                        if (States.gameMode == States.TUNNEL_BOOST_MODE)
                        {

                            if (tunneSpecialModeTimeStart + tunnelSpeedUpTimePeriod > totalTime)
                            {
                                
                                if (tunnelSpeed < tunnelSpeedLevel + tunnelSpeedUp)
                                {
                                    tunnelSpeed += 4e-05f;
                                }
                               
                                if (obstManager.obstAlpha > 0.3f)
                                {
                                    obstManager.obstAlpha -= 0.04f;
                                }

                            }
                            else
                            {
                                // The return to normal waits until speed has dropped back to the
                                // level speed, at 0.00017 per frame.
                                if (tunnelSpeed > tunnelSpeedLevel)
                                {
                                    tunnelSpeed -= 0.00017f;
                                    if (obstManager.obstAlpha < 1f)// transparencia del obstaculo
                                    {
                                        obstManager.obstAlpha += 0.05f;
                                    }

                                  
                                }
                                else
                                {
                                    tunnelSpeed = tunnelSpeedLevel;
                                    States.gameMode = States.TUNNEL_NORMAL_MODE;
                                    obstManager.obstAlpha = 1f;
                                }
                            }
                            
                        }

                        if (States.gameMode == States.TUNNEL_PROTECTION_MODE)
                        {

                            if (tunneSpecialModeTimeStart + tunnelNoCollisionTimePeriod > totalTime)
                            {
                                if (obstManager.obstAlpha > 0.45f)
                                {
                                    obstManager.obstAlpha -= 0.04f;
                                }

                            }
                            else
                            {
                                // After protection ends, obstacles fade back to full alpha before
                                // the mode switches to normal.
                                if (obstManager.obstAlpha < 1f)
                                {
                                    obstManager.obstAlpha += 0.05f;
                                }
                                else
                                {
                                    States.gameMode = States.TUNNEL_NORMAL_MODE;
                                    obstManager.obstAlpha = 1f;
                                }
                            }
                        }

                        // This is the same fov and speed ramp as hyper speed, plus a fade of the
                        // obstacles and the transition tunnels. The exit in this mode also adds
                        // the teleport distance bonus.
                        if (States.gameMode == States.TUNNEL_TELEPORTATION_MODE)
                        {

                            if (tunneSpecialModeTimeStart + tunnelHyperSpeedTimePeriod > totalTime) // tiempo que dura el hyperspeed
                            {
                                if (tunnelSpeed < tunnelSpeedLevel + tunnelHyperSpeed)
                                {
                                    tunnelSpeed += 9e-05f;
                                }

                                if (fov < 2.4415927f)
                                {
                                    fov += 0.04f;
                                }

                                if (obstManager.obstAlpha > 0f)
                                {
                                    obstManager.obstAlpha -= 0.04f;
                                }

                                if (teleportationAlpha < 1f)
                                {
                                    teleportationAlpha += 0.015f;
                                }
                            }
                            else
                            {
                                if (fov > 1)
                                {
                                    if (tunnelSpeed > tunnelSpeedLevel)
                                    {
                                        tunnelSpeed -= 7e-05f;
                                    }

                                    fov -= 0.03f;

                                    if (obstManager.obstAlpha < 1f) // obstaculo transparente
                                    {
                                        obstManager.obstAlpha += 0.03f;
                                    }

                                    if (teleportationAlpha > 0f)
                                    {
                                        teleportationAlpha -= 0.03f;
                                    }
                                }
                                else
                                {
                                    tunnelSpeed = tunnelSpeedLevel;
                                    States.gameMode = States.TUNNEL_NORMAL_MODE;
                                    obstManager.obstAlpha = 1f;
                                    // Each completed teleport adds 10 to States.distTelePlus.
                                    States.distTelePlus += 10;

                                }
                            }

                            projection = Matrix.CreatePerspectiveFieldOfView(fov, graphics.GraphicsDevice.Viewport.AspectRatio, 0.01f, 250.0f);
                        }

                        shoot.update(tunnel, curveAngle, playerPos, playerAngle, tunnelSpeedLevel); // Shoot or bullet per DT
						rocket.update(tunnel, curveAngle, playerPos, playerAngle, tunnelSpeedLevel); // Rocket per DT

                        // These run only while the game is not paused or in an overlay, so jumps,
                        // flashes, shakes and launch zoom freeze with it.
                        doJump(); // do the player jump en 3D
						doFlash(); // El flash fog en el space
						doQuake(); // la camara convulsiona
                        doCraftStart(); // el despegue de la nave
                        doSpeedLevel(); // el nuevo nivel de el juego
                    }

                }//fin States.appState = States.STATE_GAME: (update)


                HandleInputMenuAndHUD();

                // This runs in every state, including the menu, so the tunnel texture keeps
                // animating behind the menu.
                textureTunnel.update(texture2D, incAng, ref shoot, ref rocket, sz);

                Music.update_2();

                base.Update(gameTime); 

            }//fin update de el juego:


            protected override void Draw(GameTime gameTime)
            {

                if (States.appState == States.STATE_GAME)
                {
                    // The tunnel texture is rendered to an offscreen target first. The Clear below
                    // must come after it, because switching render targets would discard the back
                    // buffer.
                    textureTunnel.renderToTexture(tunnelTexList[0], obstManager);
                    GraphicsDevice.Clear(ClearOptions.DepthBuffer | ClearOptions.Target, Color.Black, 1.0f, 0);

					// el background de las texturas
					GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

						// simple update	
						view = Matrix.CreateLookAt(cameraPosition, camView, Vector3.Up);

						// While teleporting, the main tunnel fades out as teleportationAlpha
						// rises, and obstacles are skipped once they are almost invisible.
						if (States.gameMode != States.TUNNEL_TELEPORTATION_MODE)
						{
                            tunnel.DrawDual(view, projection, 1f, textureTunnel.getTexture(), tunnelDualTexList[0], fogStart, fogEnd, fogColor, incAng);
							obstManager.drawObstaclesAndPickUp(view, projection, fogStart, fogEnd, fogColor, playerPos, playerAngle);
						}
						else
						{
                            
                            tunnel.DrawDual(view, projection, 1f - teleportationAlpha, textureTunnel.getTexture(), tunnelDualTexList[0], fogStart, fogEnd, fogColor, incAng);
							
							if (obstManager.obstAlpha > 0.1f)
							{
								obstManager.drawObstaclesAndPickUp(view, projection, fogStart, fogEnd, fogColor, playerPos, playerAngle);
							}
						}
					
						shoot.draw(view, projection);
						rocket.draw(view, projection);

						if (States.gameMode == States.TUNNEL_TELEPORTATION_MODE) 
						{
							transTunnel.Draw(view, projection, teleportationAlpha, Color.White.ToVector3(), transTexture, fogStart, fogEnd, fogColor, incAng);
							// The inner transition tunnel uses alpha minus 0.55, so it only shows
							// after the outer one is more than half visible.
							transTunnel_2.Draw(view, projection, teleportationAlpha - 0.55f, Color.MediumBlue.ToVector3(), transTexture_2, fogStart, fogEnd, fogColor, incAng);
						}
					// simple update
                    menu.drawMenuInGame(tunnelSpeed, sz, obstManager.artifactCollected, obstManager.dist, energy, ref shoot);
                }
                menu.drawMenuInMenu();
                Items.drawInMenu(Matrix.CreateLookAt(new Vector3(0f, 0f, 0f), new Vector3(0, 0, -1), Vector3.Up), projection);
                menu.drawItemsWindow();

                base.Draw(gameTime);
            }

            
            /// <summary>
            /// A jump rises by jumpInSp per frame until pOffset reaches pOffsetMax, then falls by
            /// jumpOutSp until pOffsetMin. The direction flips only once per jump because the test
            /// compares against jumpInSp.
            /// </summary>
            private void doJump()
            {
                if (States.doJump)
                {
                    if (pOffset >= pOffsetMax)
                    {
                        // Exact float equality works here because jump is only ever assigned
                        // jumpInSp or -jumpOutSp.
                        if (jump == jumpInSp)
                        {
                            jump = -jumpOutSp;
                        }
                    }
                    pOffset += jump;
                    // pOffset can overshoot below pOffsetMin by up to one step. It is not clamped
                    // back.
                    if (pOffset <= pOffsetMin)
                    {
                        jump = jumpInSp; // cuando el jugador choca contra el tunel
                        States.doJump = false;
                    }
                }
            }

            public void doFlash()
            {
                if (States.doFlash)
                {
                    // The first flash frame saves the current fog so it can be restored when the
                    // flash ends. A flash raised again while one is running just continues the
                    // same one.
                    if (fogPeriod == 0)
                    {
                        backFogStart = fogStart;
                        backFogEnd = fogEnd;
                        backFogColor = fogColor;

                        fogColor = Color.White.ToVector3();
                    }
                    // At 0.08 per frame a flash lasts 13 frames.
                    fogPeriod += 0.08f;
                    if (fogPeriod < 1f)
                    {
                        fogStart = tFogStart;
                        fogEnd = tFogEnd;

                        if (fogStart < 0f)
                        {
                            fogStart = 0f;
                        }

                        if (fogEnd <= tFogStart)
                        {
                            fogEnd = tFogStart; // se reseteado el FOG
                        }
                    }
                    else
                    {
                        tFogStart = 0f;
                        tFogEnd = 5f;
                        fogStart = backFogStart;
                        fogEnd = backFogEnd;

                        States.doFlash = false;
                        fogPeriod = 0f;
                        fogColor = backFogColor;
                    }
                }
            }

            public void doQuake()
            {
                if (States.doQuake)
                {
                    // Shake amplitude shrinks linearly as quakeCurrTime goes from 1 to 0. For
                    // example, with a period of 0.02 it runs for 50 frames.
                    camView = CamViewGame + new Vector3((float)(rand.NextDouble() - 0.5) * quakeCurrTime * quakeIntensity, (float)(rand.NextDouble() - 0.5) * quakeCurrTime * quakeIntensity, 0);
                    
                    quakeCurrTime -= quakePeriod;

                    if (quakeCurrTime <= 0 || quakePeriod > 1)
                    {
                        States.doQuake = false;
                        camView = CamViewGame;
                    }

                }
            }

            public void doCraftStart()
            {
             
                // Launch begins 200 ms after a new game. The fov then widens by 0.0015 per frame
                // until it passes 0.75 + 0.25, about 167 frames later, and the stopwatch stops.
                if (launchTime.ElapsedMilliseconds > 200 && launchTime.IsRunning)
                {
                    if (!craftLaunched)
                    {
                        craftLaunched = true;
                        tunnelSpeed = tunnelSpeetAtStart; //de cero
                        States.doQuake = true;
                        quakeCurrTime = 1f;
                        quakeIntensity = 0.035f;
                        quakePeriod = 0.0039f;
                    
                    }
                    starting_fov += 0.0015f;
                    projection = Matrix.CreatePerspectiveFieldOfView(starting_fov, graphics.GraphicsDevice.Viewport.AspectRatio, 0.01f, 250.0f);

                    if (starting_fov > fov_at_start + 0.25f)
                    {
                        launchTime.Stop();
                    }
                }
            }


            /// <summary>
            /// A level change is flagged once the scaled distance passes the next threshold. The
            /// info window opens 2 units later, and after 7 s the next level's speed applies with a
            /// flash and a shake.
            /// </summary>
            public void doSpeedLevel()
            {

                // The bound check keeps speedLevel + 1 inside the speedLevels table, so no change
                // is flagged on the last level.
                if (States.speedLevel + 1 < LevelsManager.speedLevelsNum &&
                    !States.speedLevelChanging &&
                    obstManager.dist * States.speedPlus > LevelsManager.speedLevels[States.speedLevel + 1, 0])
                {
                    States.speedLevelChanging = true;
                }

              
                if (!menu.smallInfo &&
                    States.speedLevelChanging &&
                    LevelsManager.speedLevels[States.speedLevel + 1, 0] + 2 < obstManager.dist * States.speedPlus)
                {

                    if (!levleChangeInfoTime.IsRunning)
                    {
                        levleChangeInfoTime.Start();
                    }
                    menu.startSmallInfoWindow();
                   

                }

                if (levleChangeInfoTime.ElapsedMilliseconds > 7000)
                {
                    menu.smallInfo = false;
                    levleChangeInfoTime.Reset();
                    levleChangeInfoTime.Stop();

                    States.doFlash = true;
                    States.doQuake = true;
                    quakeCurrTime = 1f;
                    quakeIntensity = 0.08f;
                    quakePeriod = 0.06f;
                    // Speed is cut to a fifth and the tunnel scale is reset to 0.7. It then grows
                    // back toward sz_Level by sz_inc each frame.
                    tunnelSpeed /= 5;
                    sz = 0.7f;
                    tunnelSpeedLevel = LevelsManager.speedLevels[States.speedLevel + 1, 1];
                    States.speedLevel++;
                    obstManager.setLevel();

                    obstManager.resetPickUps(totalTime);

                    States.speedLevelChanging = false;

                    Sounds.playSnd(Sounds.IN_GAME_NEXT_LEVEL_START);

                }

                // This is called every frame, even when no change is pending. The remaining time
                // is then 7000 minus 0.
                menu.smallInfoWindow_Update("next level in", ((7000d - levleChangeInfoTime.Elapsed.TotalMilliseconds).ToString()));

            }


            private void HandleInputMenuAndHUD()
            {

                Items.UpdateItemsInMenu();

                switch (States.appState)
                {
                    default:
                        break;

                    case States.STATE_GAME:	
                        if (States.buttonPressed == States.BUTTON_TRY_AGAIN)
                        {
                            startNewGame();

                        }
                        if (States.buttonPressed == States.BUTTON_OPEN_LEVEL_NEXT)
                        {
                            startNewGame();

                        }

                        // Pause stores the current speed and sets it to 0. Cancelling the pause
                        // restores it, so pressing pause twice without a cancel in between would
                        // store 0.
                        if (States.buttonPressed == States.BUTTON_MENU_WHILE_GAME) //set_pause
                        {
                            tempTunnelSpeed = tunnelSpeed;
                            tunnelSpeed = 0;
                            States.menuState = States.MENU_STATE_GAME_PAUSE;
                            States.buttonPressed = States.NONE_ID;

                        }

                        if (States.buttonPressed == States.BUTTON_RESUME) //cancel_pause
                        {
                            tunnelSpeed = tempTunnelSpeed;
                            States.menuState = States.MENU_STATE_GAME;
                            States.buttonPressed = States.NONE_ID;
                        }

                        break;
                    case States.STATE_MENU:	
                        // In the menu the projection goes back to the start fov, so the menu items
                        // are drawn with it.
                        projection = Matrix.CreatePerspectiveFieldOfView(fov_at_start, graphics.GraphicsDevice.Viewport.AspectRatio, 0.01f, 250.0f);
                        fov = 1f;
                        switch (States.buttonPressed)
                        {
                            default:
                                break;
                            case States.MENU_BUTTON_START_NEW_GAME://on_new_game
                                startNewGame();
                                break;
                            case States.MENU_BUTTON_HIGHSCORE:
                                States.menuState = States.MENU_STATE_HIGHSCORE;
						        States.buttonPressed = States.NONE_ID;
                                break;
                            case States.MENU_BUTTON_ABOUT:
                                States.menuState = States.MENU_STATE_ABOUT;
						        States.buttonPressed = States.NONE_ID;
                                break;
                            case States.MENU_BUTTON_INFO:
                                States.menuState = States.MENU_STATE_MAIN;
						        States.buttonPressed = States.NONE_ID;
                                break;
                            case States.MENU_BUTTON_QUIT:
                                States.buttonPressed = States.NONE_ID;
                                base.Exit();
                                break;
                        }
                        break;
                }
			
            }

            private void HandleInput() // De precargado manejo de input, posteriormente por regla input ya fue usado en otro lado
            {
				
				// Input code FOR DEVICE:
				#region Input
				if (States.appState == States.STATE_GAME && States.menuState == States.MENU_STATE_GAME) // El juego normal con el
				{
					// estabilizacion con factor de 16
					float stabilization = 16f;
                    // Tilt on the accelerometer's Y axis steers the player angle. The gain is
                    // moveFactor + 16 * moveSens, and invertControls flips the direction.
                    if (AccelerometerXL.GetState().Acceleration.Y > 0)
                    {
                        playerAngle += AccelerometerXL.GetState().Acceleration.Y * (moveFactor + (stabilization * States.moveSens)) * States.invertControls;
                    }
                    if (AccelerometerXL.GetState().Acceleration.Y < 0)
                    {
                        playerAngle += AccelerometerXL.GetState().Acceleration.Y * (moveFactor + (stabilization * States.moveSens)) * States.invertControls;
                    }
				}
				
				// La obtencion del evento TOUCH:
				touch = TouchPanel.GetState();
				// touchPos is set only on the Pressed frame, and in menus or pause it resets to
				// (-1, -1) when there is no press. In play it keeps the last position.
				if (touch.Count > 0 && touch[0].State == TouchLocationState.Pressed)
				{
					touchPos = touch[0].Position;
					keyReleased = false;
				}
				else if (States.appState == States.STATE_MENU || States.menuState == States.MENU_STATE_GAME_PAUSE)
				{
					touchPos.X = -1;
					touchPos.Y = -1;
				}
				
				
				if (touch.Count > 0)
				{
					if (touch[0].State == TouchLocationState.Released)
					{
						touchPos = touch[0].Position;
						keyReleased = true;
					}
				}
				#endregion
				
				lastKeyboardState = currentKeyboardState;
				lastGamePadState = currentGamePadState;
	
				currentKeyboardState = Keyboard.GetState();
				currentGamePadState = GamePad.GetState(PlayerIndex.One);

                // Back or Escape counts on key release, or on the frame the gamepad Back button
                // goes down.
                if (IsReleased(Keys.Escape, Buttons.Back))
                {
                    menu.backClick();
                }

            }

            // Helper for checking if a key been pressed this frame, depend on all key
            private bool IsPressed(Keys key, Buttons button)
            {
                return (currentKeyboardState.IsKeyDown(key) ||
                        (currentGamePadState.IsButtonDown(button) && lastGamePadState.IsButtonUp(button)));
            }

            private bool IsReleased(Keys key, Buttons button)
            {
                return (currentKeyboardState.IsKeyUp(key) && lastKeyboardState.IsKeyDown(key)) ||
                    (currentGamePadState.IsButtonDown(button) && lastGamePadState.IsButtonUp(button));
            }

            public void TryDisableApplicationIdleDetection()
            {

            }

            protected override void OnExiting(object sender, ExitingEventArgs args)
            {
                AccelerometerXL.DeInit();
                graphics.Dispose();

                // Save high score and settings.
                IsolatedStorageFile home = IsolatedStorageFile.GetUserStoreForApplication();
                // CreateFile overwrites the previous save.
                using (IsolatedStorageFileStream fs = home.CreateFile(SAVE_FILE))
                {
                    if (fs != null)
                    {
                        byte[] buffer = BitConverter.GetBytes(States.hiDist);
                        fs.Write(buffer, 0, buffer.Length);
                        // hiPoints is cast to int so it takes exactly 4 bytes, which matches the
                        // ToInt32 read at offset 4 in Initialize.
                        buffer = BitConverter.GetBytes((int)States.hiPoints);
                        fs.Write(buffer, 0, buffer.Length);
                        buffer = BitConverter.GetBytes(States.hiSpeedLevel);
                        fs.Write(buffer, 0, buffer.Length);
                        buffer = BitConverter.GetBytes(States.vibrationFeedback);
                        fs.Write(buffer, 0, buffer.Length);
                        buffer = BitConverter.GetBytes(States.firtRun);
                        fs.Write(buffer, 0, buffer.Length);
                    }
                }

                
                using (IsolatedStorageFileStream ofileStream = home.OpenFile(SAVE_FILE_PLAYER_NAME, FileMode.Create, FileAccess.Write))
                {
                    if (ofileStream != null)
                    {
                        // Closing the writer flushes it and also closes ofileStream before the
                        // using block disposes it.
                        StreamWriter writer = new StreamWriter(ofileStream);
                        writer.Write(States.playerName);
                        writer.Close();
                    }
                }

                base.OnExiting(sender, args);
            }
        }

}
