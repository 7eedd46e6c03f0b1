/*
 * Plays the game's audio through XNA. Music streams a menu Song through MediaPlayer, and during a
 * run it plays preloaded SoundEffectInstance chunks in an order set by a timed table. Sounds holds
 * menu, pickup, collision and in-game effects keyed by integer ids. All state is static, so the
 * load calls must come first: loadGameMusic before setStartGame, setStartGameSudden or
 * setStopGame, and loadMenuSounds before loadInGameSounds, because both insert into the same list
 * by position. Game music advances only when update_1 or update_2 is called each frame, and the
 * flags in States gate every play.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Speed_Tunnel
{
    class Music
    {
        /// <summary>
        /// One list per music set, indexed by setNr. With NUM_OF_SETS at 1 only index 0 exists, and
        /// it stays null until loadGameMusic fills it.
        /// </summary>
        static  List<SoundEffectInstance>[]  musicSet = new List<SoundEffectInstance>[NUM_OF_SETS];
        /// <summary>
        /// Each row is {index into the set's list, number of slots the chunk fills, next row}. Row
        /// 6 points back to row 1, so after rows 0 to 6 play runs 1 to 6 again and never repeats
        /// the opening chunk. Row 3 uses instance 4 and row 4 uses instance 3, so mix3 plays before
        /// mix2.
        /// </summary>
        static int[,] cycleSet1 = {{ 0, 1, 1 }, { 1, 1, 2 }, { 2, 3, 3 }, { 4, 3, 4 }, { 3, 3, 5 }, {5, 2, 6}, { 6, 2, 1 }  };
        static int setNr = 0;
        /// <summary>
        /// Table in use, assigned when a run starts.
        /// </summary>
        static int[,] cycle;
        /// <summary>
        /// Current row of cycle.
        /// </summary>
        static int currChunk;
        /// <summary>
        /// Slots already played by the current row.
        /// </summary>
        static int currLoop;
        /// <summary>
        /// Row that follows the current one, read from column 2.
        /// </summary>
        static int nextChunk;

        static SoundEffectInstance currInst;
        static Song menuMusic2;
        const int NUM_OF_SETS = 1;
        static Stopwatch time = new Stopwatch();
        /// <summary>
        /// Length in milliseconds of one slot. update_1 steps the sequence once the stopwatch
        /// reaches it.
        /// </summary>
        static long musicSampTime = 8000;

        public Music()
        {
   
        }

        public static void loadMenuMusic(ContentManager Content)
        {
            menuMusic2 = Content.Load<Song>("audio/music/menumusic2");
        }

        public static void startMenuMusic()
        {
            if (States.isMusic)
            {
                MediaPlayer.Play(menuMusic2);
           }

        }

        public static void setStopInMenu()
        {
            MediaPlayer.Stop();
        }

        public static void loadGameMusic(ContentManager Content)
        {
            // Assets sit in a folder named by the set number, for example audio/music/0/ for set
            // 0.
            String path = "audio/music/" + setNr + "/";
            musicSet[setNr] = new List<SoundEffectInstance>();

            // Add order fixes the indexes used by cycle column 0: pre0=0, pre1=1, mix1 to mix4=2
            // to 5, full=6.
            musicSet[setNr].Add(Content.Load<SoundEffect>(path + "pre0").CreateInstance());
            musicSet[setNr].Add(Content.Load<SoundEffect>(path + "pre1").CreateInstance());

            musicSet[setNr].Add(Content.Load<SoundEffect>(path + "mix1").CreateInstance());
            musicSet[setNr].Add(Content.Load<SoundEffect>(path + "mix2").CreateInstance());
            musicSet[setNr].Add(Content.Load<SoundEffect>(path + "mix3").CreateInstance());
            musicSet[setNr].Add(Content.Load<SoundEffect>(path + "mix4").CreateInstance());

            musicSet[setNr].Add(Content.Load<SoundEffect>(path + "full").CreateInstance());

        }

        public static void setStartGame()
        {
            if (States.isMusic)
            {
                setStopInMenu();

                // Stops the chunk of an earlier run so that two chunks do not layer when a run
                // restarts.
                if (currInst != null)
                    currInst.Stop();

                cycle = cycleSet1;

                currLoop = 0;
                currChunk = 0;

                // Next row is read from the starting row; row 0 gives row 1.
                nextChunk = cycle[currChunk, 2];
                currInst = musicSet[setNr][cycle[currChunk, 0]];
                currInst.Play();
                time.Restart();
            }
        }

        public static void setStartGameSudden()
        {
            if (States.isMusic)
            {
                setStopInMenu();

                if (currInst != null)
                    currInst.Stop();

                cycle = cycleSet1;


                currLoop = 0;
                // Starts at row 1 and skips the pre0 opening that setStartGame plays first.
                currChunk = 1;

                nextChunk = cycle[currChunk, 2];
                currInst = musicSet[setNr][cycle[currChunk, 0]];
                currInst.Play();
                time.Restart();
            }
        }
        public static void setStopGame()
        {
            if (currInst != null)
                currInst.Stop();

            if (States.isMusic)
            {
                MediaPlayer.Play(menuMusic2);
            }
            // Stops every instance of the set, not just currInst, because chunks from earlier rows
            // may still be sounding. The foreach throws if loadGameMusic never ran, since the list
            // is then null.
            foreach (SoundEffectInstance se in musicSet[setNr])
            {
                if (se != null)
                    se.Stop();


            }
        }


        public static void update_1()
        {

            // Steps only during a run with music enabled, so the stopwatch can run past
            // musicSampTime. The next call then steps once and restarts it.
            if ((States.appState == States.APP_STATE_IN_GAME) && States.isMusic)
            {
                if (currInst != null)
                    if (time.ElapsedMilliseconds >= musicSampTime)
                    {

                        time.Restart();

                        // increment and check loop
                       
                        currLoop++;
                        // For row 2, whose count is 3: at 8 s currLoop becomes 1 and mix1 replays,
                        // at 16 s it becomes 2 and mix1 replays, and at 24 s it reaches 3, so play
                        // moves to row 3 and mix3 starts. Row 0, whose count is 1, switches at its
                        // first step.
                        if (currLoop >= cycle[currChunk, 1])
                        {
                            currLoop = 0;

                            currChunk = nextChunk;
                            nextChunk = cycle[currChunk, 2];
                            currInst = musicSet[setNr][cycle[currChunk, 0]];

                            currInst.Play();
                            return;
                        }
                       

                        // Same chunk again for its next slot; currInst is unchanged.
                        currInst.Play();
                    }
            }
        }

        public static void update_2()
        {
            // Runs exactly the same step as update_1.
            update_1();
        }


        /// <summary>
        /// Turns the music flag off when MediaPlayer already reports Playing, and that flag gates
        /// every later music play. Calling it after startMenuMusic would switch music off because
        /// of the menu song itself.
        /// </summary>
        public static void checkToEnableBeforStart()
        {
            if (States.isMusic)
            {
                if (MediaPlayer.State == MediaState.Playing)
                    States.isMusic = false;
            }
        }

        public static void updateCheckToEnablePrompt()
        {
        }
    }


    class Sounds
    {
        /// <summary>
        /// Ids index the sounds list, except SN_BEEP, which playSnd maps to a random beep. Ids 0 to
        /// 4 come from loadMenuSounds and ids 5 to 9 from loadInGameSounds.
        /// </summary>
        public static int SN_BACK = 0;
        public static int SN_INTRO = 1;
        public static int SN_ITEM_LOOP = 2;
        public static int SN_ITEM_NEXT_PREV = 3;
        
        public static int IN_GAME_JUMP = 9;
        public static int IN_GAME_SHOOT = 5;
        public static int IN_GAME_START = 6;
        public static int IN_GAME_SHOUT = 7;
        public static int IN_GAME_NEXT_LEVEL_START = 8;



        public static int SN_BEEP = 10;

        public static int SN_MENU_START_PICH = 4;
        static bool menuLoaded = false;


        /// <summary>
        /// Indexed by the Items constants; the capacity only presizes the list.
        /// </summary>
        static List<SoundEffect> items = new List<SoundEffect>(Items.NUM_ITEMS);
        /// <summary>
        /// Capacity 15 does not let Insert go past Count; only the load order does.
        /// </summary>
        static List<SoundEffectInstance> sounds = new List<SoundEffectInstance>(15);

        static int NUM_OF_COLLS = 7;
        static List<SoundEffect> colls = new List<SoundEffect>(NUM_OF_COLLS);

        static int NUM_OF_BEEPS = 2;
        static List<SoundEffect> beeps = new List<SoundEffect>(NUM_OF_BEEPS);
        static Random rand = new Random();

        static SoundEffectInstance itemLoopInstance;

        public Sounds()
        {
 
        }

        public static void loadMenuSounds(ContentManager Content)
        {
            String path = "audio/menu/";
            

            // Insert needs an index no greater than Count, so these run in id order 0 to 4 on an
            // empty list. A second call would shift the earlier entries up instead of replacing
            // them.
            sounds.Insert(SN_BACK, Content.Load<SoundEffect>(path + "back").CreateInstance());
            sounds.Insert(SN_INTRO, Content.Load<SoundEffect>(path + "soundintro").CreateInstance());
            sounds.Insert(SN_ITEM_LOOP, Content.Load<SoundEffect>(path + "items_loop").CreateInstance());
            sounds.Insert(SN_ITEM_NEXT_PREV, Content.Load<SoundEffect>(path + "items_next").CreateInstance());
            sounds.Insert(SN_MENU_START_PICH, Content.Load<SoundEffect>(path + "startpich").CreateInstance());

            // Same instance as sounds[SN_ITEM_LOOP], so the IsLooped setting applies to both.
            itemLoopInstance = sounds[SN_ITEM_LOOP];

            itemLoopInstance.IsLooped = true;
            beeps.Add(Content.Load<SoundEffect>(path + "beep1"));
            beeps.Add(Content.Load<SoundEffect>(path + "beep2"));

            // Lets playIntroSound avoid indexing sounds before it is filled.
            menuLoaded = true;
        }

        public static void loadPickUpsSounds(ContentManager Content)
        {
            String path = "audio/pickups/";

            // Each Items constant must be no greater than the number of entries inserted before
            // it, or Insert throws ArgumentOutOfRangeException.
            items.Insert(Items.ENERGY, Content.Load<SoundEffect>(path + "energy"));
            items.Insert(Items.HYPER_SPEED, Content.Load<SoundEffect>(path + "hyperspace"));
            items.Insert(Items.SPEED_BOOST, Content.Load<SoundEffect>(path + "speedup"));
            items.Insert(Items.NO_COLLISION, Content.Load<SoundEffect>(path + "nocollision"));
            items.Insert(Items.ROCKET, Content.Load<SoundEffect>(path + "rocket"));
            items.Insert(Items.STAR, Content.Load<SoundEffect>(path + "points"));
            items.Insert(Items.TELEPORTATION, Content.Load<SoundEffect>(path + "teleportation"));

        }

        public static void loadInGameSounds(ContentManager Content)
        {
            String pathColls = "audio/ingame/kolizje/";
            String pathWhole = "audio/ingame/";


            // Loads assets named 1 to 7. playObastacleCollisionSnd picks rand.Next(7), which is 0
            // to 6.
            for (int i = 0; i < NUM_OF_COLLS; i++)
            {
                colls.Add(Content.Load<SoundEffect>(pathColls + (i+1)));
            }

            // Inserting at 5 works only after loadMenuSounds has left 5 entries; on an empty list
            // it throws ArgumentOutOfRangeException. Jump (9) comes last so that each index equals
            // Count when it is inserted.
            sounds.Insert(IN_GAME_SHOOT, Content.Load<SoundEffect>(pathWhole +"shoot1").CreateInstance());
            sounds.Insert(IN_GAME_START, Content.Load<SoundEffect>(pathWhole + "gamestart").CreateInstance());
            sounds.Insert(IN_GAME_SHOUT, Content.Load<SoundEffect>(pathWhole + "shout").CreateInstance());
            sounds.Insert(IN_GAME_NEXT_LEVEL_START, Content.Load<SoundEffect>(pathWhole + "next_level_start").CreateInstance());
            sounds.Insert(IN_GAME_JUMP, Content.Load<SoundEffect>(pathWhole + "jump1").CreateInstance());
        }

        public static void playSnd(int id)
        {
            if (States.isSound)
            {
                if (id == SN_BEEP)
                    beeps[rand.Next(NUM_OF_BEEPS)].Play();
                else
                    sounds[id].Play();
            }
        }

        public static void playItemSnd(int id)
        {
            // Plays straight from the SoundEffect, so repeated pickups can overlap.
            // stopAllInGameAndMenuSounds does not stop these.
            if (States.isSound)
            items[id].Play();

        }

        public static void playObastacleCollisionSnd()
        {
            if (States.isSound)
            colls[rand.Next(NUM_OF_COLLS)].Play();
        }

        public static void playBulletCollisionSnd()
        { 
        }

        public static void playIntroSound()
        {
            if (menuLoaded)
            if(States.isSound)
            playSnd(SN_INTRO);
        }
        public static void playItemLoop()
        {            
            if (States.isSound)
                itemLoopInstance.Play();
        }

        public static void stopItemLoop()
        {
            if (States.isSound)
                itemLoopInstance.Stop();
        }
      
        public static void stopAllInGameAndMenuSounds()
        {
            // Covers only the instances in sounds. Beeps, pickups and collisions played through
            // SoundEffect.Play are not in this list.
            foreach (SoundEffectInstance inst in sounds)
            {
                if (inst != null)
                    if (inst.State == SoundState.Playing)
                        inst.Stop();
            }
        }
    }



    class Adverts
    {
        public Adverts()
        { }
    }
}
