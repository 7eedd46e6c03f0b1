/*
 * Holds per-level obstacle-series settings and a shared speed table for the tunnel. The static
 * levels array has one LevelsManager per level: init creates all of them, then fills levels 0
 * through 24 from five distinct patterns, so that level n carries the same values as level n mod
 * 5. Within a level, obstType has 10 or 11 entries, while obstNumInType, angleSeries and tPeriod
 * have 14 each. speedLevels is a static table that does not depend on the per-level data.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Speed_Tunnel {
    /// <summary>
    /// Each instance holds one level's obstacle-series arrays; all fields are filled by init.
    /// </summary>
    class LevelsManager {
        /// <summary>
        /// Sized from States.numLevels when the type is first used; init writes levels 0 to 24
        /// directly, so numLevels must be at least 25 or init throws IndexOutOfRangeException.
        /// </summary>
        public static LevelsManager[] levels = new LevelsManager[States.numLevels];
        /// <summary>
        /// Table of 21 rows of two floats: the first column rises strictly from 0 to 3500 and the
        /// second never decreases, from 0.0013 to 0.0025, e.g. row 5 is {630, 0.0016}.
        /// </summary>
        public static float[,] speedLevels = {
        {0,      0.0013f},   { 100,    0.0014f},
        { 250,    0.0014f},  { 380,    0.0014f},
        { 510,    0.0015f},  { 630,    0.0016f},
        { 750,    0.0017f},  { 930,    0.0018f},
        { 1100,   0.0018f},  { 1290,   0.0018f},
        { 1440,   0.0019f},  { 1590,   0.002f},
        { 1800,    0.002f}, { 1990,   0.0021f},
        { 2280,   0.0021f},  { 2460,   0.0022f},
        { 2660,   0.0023f},  { 2910,   0.0024f},
        { 3160,   0.0024f},  { 3390,  0.0024f},
        { 3500,   0.0025f} };

        /// <summary>
        /// Length of a 2D array counts every element, so 42 / 2 gives 21 rows; this initializer
        /// must stay after speedLevels because static field initializers run in textual order.
        /// </summary>
        public static int speedLevelsNum = speedLevels.Length / 2;





        // limits for series
        // 0...1   - #model     2   -  wire field
        // 3...5 - circles          6  -  curve wire        7  -  3 big circles
        // 8...9 - rhomb
        // 10   - just circle rotating
        // 11   - circle and sector of circle        12   - double circle
        // 13   - water circle
        public bool modelSeries;
        /// <summary>
        /// init never assigns this, so every level keeps true; modelSeries, declared just above, is
        /// set to true for each of levels 0 to 24.
        /// </summary>
        public bool onlyFirstSeries = true;
        /// <summary>
        /// The values init stores are type numbers from 0 to 13, and the array holds 10 or 11 of
        /// them depending on the pattern.
        /// </summary>
        public int[] obstType;       // between 2 types is 2 seria
        /// <summary>
        /// Always 14 entries as set by init, so it is longer than obstType in every level.
        /// </summary>
        public int[] obstNumInType;  // between 1 type is 1 seria of  NN tunnel cylinder parts
        /// <summary>
        /// 14 entries per level, and every pattern includes at least one -1 next to real angles.
        /// </summary>
        public int[] angleSeries;    // between 1 angle is 1 seria, angle in degrees
        /// <summary>
        /// init sets 10 for the pattern of level 0 and its copies and 8 for all other levels.
        /// </summary>
        public int variation;        // before add new part - skip variation/10  % parts
        /// <summary>
        /// 14 entries per level, ranging from 0.025 to 0.08 across all patterns; the last three
        /// entries of every pattern are 0.08.
        /// </summary>
        public float[] tPeriod;      // time for rotate of one part in one serie

        /// <summary>
        /// Must run before any level is read: it allocates an object for every slot, then
        /// overwrites levels 0 to 24 with five base patterns followed by four copies of the same
        /// five.
        /// </summary>
        public static void init() {
            // Every slot gets an object, so any slot past 24 that numLevels allows keeps default
            // fields: null arrays, variation 0 and modelSeries false.
            for (int i = 0; i < States.numLevels; ++i) {
                levels[i] = new LevelsManager();
            }
            #region FIRST
            // Pattern A, copied to levels 5, 10, 15 and 20: obstacle types 5, 6 and 7 only, and
            // the only pattern with variation 10.
            int level = 0;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 6, 6, 6, 5, 5, 5, 7, 7, 6, 6 };
            // Written in groups of 1, 2 and 11 values; the counts sum to
            // 5+15+15+3+10+15+10+15+15+15+10+10+10+10 = 158.
            levels[level].obstNumInType = new int[] {
        5,
        15, 15,
        3, 10, 15,10,15,15,15,10,10,10,10
        };
            // Three of the 14 angles are -1, at positions 0, 4 and 6.
            levels[level].angleSeries = new int[] { -1, 20, 90, 0, -1, 20, -1, 45, 20, -20, 0, 0, 0, 0 };
            levels[level].variation = 10;
            // Periods lie between 0.025 and 0.08; positions 1, 8 and 9 share the shortest, 0.025.
            levels[level].tPeriod = new float[] { 0.045f, 0.025f, 0.035f, 0.05f, 0.06f, 0.045f, 0.06f, 0.05f, 0.025f, 0.025f, 0.08f, 0.08f, 0.08f, 0.08f };

            // Pattern B, copied to levels 6, 11, 16 and 21: obstacle types 3 and 4 only.
            level = 1;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 3, 3, 3, 4, 4, 4, 4, 3, 3, 3 };
            // Counts sum to 5+10+10+5+15+15+10+10+15+15+10+10+10+10 = 150.
            levels[level].obstNumInType = new int[] {
        5,
        10, 10,
        5, 15, 15,10,10,15,15,10,10,10,10
        };
            // Only position 6 is -1; positions 4 and 5 are mirrored at 15 and -15, as 8 and 9 are
            // at 20 and -20.
            levels[level].angleSeries = new int[] { 0, 90, 30, 0, 15, -15, -1, 90, 20, -20, 0, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.06f, 0.05f, 0.04f, 0.05f, 0.04f, 0.04f, 0.055f, 0.06f, 0.05f, 0.05f, 0.08f, 0.08f, 0.08f, 0.08f };


            // Pattern C, copied to levels 7, 12, 17 and 22: types 10 to 13 in eleven entries, one
            // more than patterns A and B.
            level = 2;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 12, 12, 12, 13, 10, 10, 10, 11, 12, 13, 11 };
            // Counts sum to 5+10+15+15+7+10+15+15+8+8+10+10+10+10 = 148.
            levels[level].obstNumInType = new int[] {
        5,
        10, 15, 15,
        7, 10, 15,15,8,8,10,10,10,10
        };
            // -1 sits at positions 1 and 5; position 10 holds 20 and the last three are 0.
            levels[level].angleSeries = new int[] { 0, -1, 20, -20, 0, -1, 30, -30, 90, 90, 20, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.04f, 0.04f, 0.03f, 0.035f, 0.055f, 0.055f, 0.05f, 0.05f, 0.055f, 0.055f, 0.045f, 0.08f, 0.08f, 0.08f };

            // Pattern D, copied to levels 8, 13, 18 and 23: mostly types 8 and 9, ending with one
            // 5 and one 3, eleven entries.
            level = 3;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 8, 8, 8, 8, 9, 9, 9, 9, 9, 5, 3 };
            // Counts sum to 5+15+15+15+5+10+15+15+10+12+12+10+10+10 = 159, the largest of the five
            // patterns.
            levels[level].obstNumInType = new int[] {
        5,
        15, 15, 15,
        5, 10, 15,15,10,12,12,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, 90, 30, -30, 0, -1, 90, 30, -30, -1, 30, 0, 0, 0 };
            levels[level].variation = 8;
            // The shortest period here is 0.035, longer than the 0.025 minimum of patterns A and
            // E.
            levels[level].tPeriod = new float[] { 0.05f, 0.045f, 0.035f, 0.035f, 0.05f, 0.05f, 0.05f, 0.035f, 0.04f, 0.04f, 0.035f, 0.08f, 0.08f, 0.08f };

            // Pattern E, copied to levels 9, 14, 19 and 24: types 0, 1 and 2 in ten entries.
            level = 4;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 0, 0, 0, 0, 1, 1, 1, 1, 2, 2 };
            // Counts sum to 3+10+15+15+3+10+15+15+5+15+10+10+10+10 = 146, the smallest of the five
            // patterns.
            levels[level].obstNumInType = new int[] {
        3,
        10, 15, 15,
        3, 10, 15,15,5,15,10,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, 90, 30, -30, 0, -1, 90, 30, 0, 30, 0, 0, 0, 0 };
            levels[level].variation = 8;
            // Shares the 0.025 minimum with pattern A, here at positions 2 and 3.
            levels[level].tPeriod = new float[] { 0.04f, 0.04f, 0.025f, 0.025f, 0.04f, 0.04f, 0.04f, 0.03f, 0.035f, 0.035f, 0.08f, 0.08f, 0.08f, 0.08f };

            // Same values as level 0; from here on each level copies the level five below it, so
            // changing a pattern means changing all five of its copies.
            level = 5;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 6, 6, 6, 5, 5, 5, 7, 7, 6, 6 }; levels[level].obstNumInType = new int[] {
        5,
        15, 15,
        3, 10, 15, 10,15,15,15,10,10,10,10
        };

            levels[level].angleSeries = new int[] { -1, 20, 90, 0, -1, 20, -1, 45, 20, -20, 0, 0, 0, 0 };
            levels[level].variation = 10;
            levels[level].tPeriod = new float[] { 0.045f, 0.025f, 0.035f, 0.05f, 0.06f, 0.045f, 0.06f, 0.05f, 0.025f, 0.025f, 0.08f, 0.08f, 0.08f, 0.08f };

            // Same values as level 1, pattern B.
            level = 6;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 3, 3, 3, 4, 4, 4, 4, 3, 3, 3 };
            levels[level].obstNumInType = new int[] {
        5,
        10, 10,
        5, 15, 15,10,10,15,15,10,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, 90, 30, 0, 15, -15, -1, 90, 20, -20, 0, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.06f, 0.05f, 0.04f, 0.05f, 0.04f, 0.04f, 0.055f, 0.06f, 0.05f, 0.05f, 0.08f, 0.08f, 0.08f, 0.08f };



            // Same values as level 2, pattern C.
            level = 7;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 12, 12, 12, 13, 10, 10, 10, 11, 12, 13, 11 };
            levels[level].obstNumInType = new int[] {
        5,
        10, 15, 15,
        7, 10, 15,15,8,8,10,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, -1, 20, -20, 0, -1, 30, -30, 90, 90, 20, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.04f, 0.04f, 0.03f, 0.035f, 0.055f, 0.055f, 0.05f, 0.05f, 0.055f, 0.055f, 0.045f, 0.08f, 0.08f, 0.08f };

            // Same values as level 3, pattern D.
            level = 8;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 8, 8, 8, 8, 9, 9, 9, 9, 9, 5, 3 };
            levels[level].obstNumInType = new int[] {
        5,
        15, 15, 15,
        5, 10, 15,15,10,12,12,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, 90, 30, -30, 0, -1, 90, 30, -30, -1, 30, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.05f, 0.045f, 0.035f, 0.035f, 0.05f, 0.05f, 0.05f, 0.035f, 0.04f, 0.04f, 0.035f, 0.08f, 0.08f, 0.08f };

            // Same values as level 4, pattern E; this ends the first copy of the five patterns.
            level = 9;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 0, 0, 0, 0, 1, 1, 1, 1, 2, 2 };
            levels[level].obstNumInType = new int[] {
        3,
        10, 15, 15,
        3, 10, 15,15,5,15,10,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, 90, 30, -30, 0, -1, 90, 30, 0, 30, 0, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.04f, 0.04f, 0.025f, 0.025f, 0.04f, 0.04f, 0.04f, 0.03f, 0.035f, 0.035f, 0.08f, 0.08f, 0.08f, 0.08f };

            // Pattern A again, as at levels 0 and 5.
            level = 10;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 6, 6, 6, 5, 5, 5, 7, 7, 6, 6 }; levels[level].obstNumInType = new int[] {
        5,
        15, 15,
        3, 10, 15, 10,15,15,15,10,10,10,10
        };

            levels[level].angleSeries = new int[] { -1, 20, 90, 0, -1, 20, -1, 45, 20, -20, 0, 0, 0, 0 };
            levels[level].variation = 10;
            levels[level].tPeriod = new float[] { 0.045f, 0.025f, 0.035f, 0.05f, 0.06f, 0.045f, 0.06f, 0.05f, 0.025f, 0.025f, 0.08f, 0.08f, 0.08f, 0.08f };

            // Pattern B again, as at levels 1 and 6.
            level = 11;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 3, 3, 3, 4, 4, 4, 4, 3, 3, 3 };
            levels[level].obstNumInType = new int[] {
        5,
        10, 10,
        5, 15, 15,10,10,15,15,10,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, 90, 30, 0, 15, -15, -1, 90, 20, -20, 0, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.06f, 0.05f, 0.04f, 0.05f, 0.04f, 0.04f, 0.055f, 0.06f, 0.05f, 0.05f, 0.08f, 0.08f, 0.08f, 0.08f };



            // Pattern C again, as at levels 2 and 7.
            level = 12;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 12, 12, 12, 13, 10, 10, 10, 11, 12, 13, 11 };
            levels[level].obstNumInType = new int[] {
        5,
        10, 15, 15,
        7, 10, 15,15,8,8,10,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, -1, 20, -20, 0, -1, 30, -30, 90, 90, 20, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.04f, 0.04f, 0.03f, 0.035f, 0.055f, 0.055f, 0.05f, 0.05f, 0.055f, 0.055f, 0.045f, 0.08f, 0.08f, 0.08f };

            // Pattern D again, as at levels 3 and 8.
            level = 13;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 8, 8, 8, 8, 9, 9, 9, 9, 9, 5, 3 };
            levels[level].obstNumInType = new int[] {
        5,
        15, 15, 15,
        5, 10, 15,15,10,12,12,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, 90, 30, -30, 0, -1, 90, 30, -30, -1, 30, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.05f, 0.045f, 0.035f, 0.035f, 0.05f, 0.05f, 0.05f, 0.035f, 0.04f, 0.04f, 0.035f, 0.08f, 0.08f, 0.08f };

            // Pattern E again, as at levels 4 and 9.
            level = 14;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 0, 0, 0, 0, 1, 1, 1, 1, 2, 2 };
            levels[level].obstNumInType = new int[] {
        3,
        10, 15, 15,
        3, 10, 15,15,5,15,10,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, 90, 30, -30, 0, -1, 90, 30, 0, 30, 0, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.04f, 0.04f, 0.025f, 0.025f, 0.04f, 0.04f, 0.04f, 0.03f, 0.035f, 0.035f, 0.08f, 0.08f, 0.08f, 0.08f };

            // Pattern A, third copy.
            level = 15;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 6, 6, 6, 5, 5, 5, 7, 7, 6, 6 }; levels[level].obstNumInType = new int[] {
        5,
        15, 15,
        3, 10, 15, 10,15,15,15,10,10,10,10
        };

            levels[level].angleSeries = new int[] { -1, 20, 90, 0, -1, 20, -1, 45, 20, -20, 0, 0, 0, 0 };
            levels[level].variation = 10;
            levels[level].tPeriod = new float[] { 0.045f, 0.025f, 0.035f, 0.05f, 0.06f, 0.045f, 0.06f, 0.05f, 0.025f, 0.025f, 0.08f, 0.08f, 0.08f, 0.08f };

            // Pattern B, third copy.
            level = 16;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 3, 3, 3, 4, 4, 4, 4, 3, 3, 3 };
            levels[level].obstNumInType = new int[] {
        5,
        10, 10,
        5, 15, 15,10,10,15,15,10,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, 90, 30, 0, 15, -15, -1, 90, 20, -20, 0, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.06f, 0.05f, 0.04f, 0.05f, 0.04f, 0.04f, 0.055f, 0.06f, 0.05f, 0.05f, 0.08f, 0.08f, 0.08f, 0.08f };

            // Pattern C, third copy.
            level = 17;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 12, 12, 12, 13, 10, 10, 10, 11, 12, 13, 11 };
            levels[level].obstNumInType = new int[] {
        5,
        10, 15, 15,
        7, 10, 15,15,8,8,10,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, -1, 20, -20, 0, -1, 30, -30, 90, 90, 20, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.04f, 0.04f, 0.03f, 0.035f, 0.055f, 0.055f, 0.05f, 0.05f, 0.055f, 0.055f, 0.045f, 0.08f, 0.08f, 0.08f };

            // Pattern D, third copy.
            level = 18;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 8, 8, 8, 8, 9, 9, 9, 9, 9, 5, 3 };
            levels[level].obstNumInType = new int[] {
        5,
        15, 15, 15,
        5, 10, 15,15,10,12,12,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, 90, 30, -30, 0, -1, 90, 30, -30, -1, 30, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.05f, 0.045f, 0.035f, 0.035f, 0.05f, 0.05f, 0.05f, 0.035f, 0.04f, 0.04f, 0.035f, 0.08f, 0.08f, 0.08f };

            // Pattern E, third copy.
            level = 19;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 0, 0, 0, 0, 1, 1, 1, 1, 2, 2 };
            levels[level].obstNumInType = new int[] {
        3,
        10, 15, 15,
        3, 10, 15,15,5,15,10,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, 90, 30, -30, 0, -1, 90, 30, 0, 30, 0, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.04f, 0.04f, 0.025f, 0.025f, 0.04f, 0.04f, 0.04f, 0.03f, 0.035f, 0.035f, 0.08f, 0.08f, 0.08f, 0.08f };

            // Pattern A, fourth and last copy.
            level = 20;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 6, 6, 6, 5, 5, 5, 7, 7, 6, 6 }; levels[level].obstNumInType = new int[] {
        5,
        15, 15,
        3, 10, 15, 10,15,15,15,10,10,10,10
        };

            levels[level].angleSeries = new int[] { -1, 20, 90, 0, -1, 20, -1, 45, 20, -20, 0, 0, 0, 0 };
            levels[level].variation = 10;
            levels[level].tPeriod = new float[] { 0.045f, 0.025f, 0.035f, 0.05f, 0.06f, 0.045f, 0.06f, 0.05f, 0.025f, 0.025f, 0.08f, 0.08f, 0.08f, 0.08f };

            // Pattern B, fourth copy.
            level = 21;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 3, 3, 3, 4, 4, 4, 4, 3, 3, 3 };
            levels[level].obstNumInType = new int[] {
        5,
        10, 10,
        5, 15, 15,10,10,15,15,10,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, 90, 30, 0, 15, -15, -1, 90, 20, -20, 0, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.06f, 0.05f, 0.04f, 0.05f, 0.04f, 0.04f, 0.055f, 0.06f, 0.05f, 0.05f, 0.08f, 0.08f, 0.08f, 0.08f };



            // Pattern C, fourth copy.
            level = 22;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 12, 12, 12, 13, 10, 10, 10, 11, 12, 13, 11 };
            levels[level].obstNumInType = new int[] {
        5,
        10, 15, 15,
        7, 10, 15,15,8,8,10,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, -1, 20, -20, 0, -1, 30, -30, 90, 90, 20, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.04f, 0.04f, 0.03f, 0.035f, 0.055f, 0.055f, 0.05f, 0.05f, 0.055f, 0.055f, 0.045f, 0.08f, 0.08f, 0.08f };

            // Pattern D, fourth copy.
            level = 23;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 8, 8, 8, 8, 9, 9, 9, 9, 9, 5, 3 };
            levels[level].obstNumInType = new int[] {
        5,
        15, 15, 15,
        5, 10, 15,15,10,12,12,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, 90, 30, -30, 0, -1, 90, 30, -30, -1, 30, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.05f, 0.045f, 0.035f, 0.035f, 0.05f, 0.05f, 0.05f, 0.035f, 0.04f, 0.04f, 0.035f, 0.08f, 0.08f, 0.08f };

            // Level 24 is the highest index init writes; it closes the last copy with pattern E.
            level = 24;
            levels[level].modelSeries = true;
            levels[level].obstType = new int[] { 0, 0, 0, 0, 1, 1, 1, 1, 2, 2 };
            levels[level].obstNumInType = new int[] {
        3,
        10, 15, 15,
        3, 10, 15,15,5,15,10,10,10,10
        };
            levels[level].angleSeries = new int[] { 0, 90, 30, -30, 0, -1, 90, 30, 0, 30, 0, 0, 0, 0 };
            levels[level].variation = 8;
            levels[level].tPeriod = new float[] { 0.04f, 0.04f, 0.025f, 0.025f, 0.04f, 0.04f, 0.04f, 0.03f, 0.035f, 0.035f, 0.08f, 0.08f, 0.08f, 0.08f };
        #endregion
        }

    }
}
