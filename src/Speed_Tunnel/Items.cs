/*
 * Keeps a static catalog of seven pickup items, where each item id is an index into three
 * description-text lists, two texture lists and two color lists, plus one model that every item is
 * drawn with. init_Items must run first: it rebuilds every list from content and resets the menu
 * cursor and spin state. After that, the getters and drawInMenu read the entries at numMenu.
 * doPrev and doNext move that cursor with wraparound and raise the spin speed, UpdateItemsInMenu
 * lets the speed decay while advancing the angle drawInMenu uses, and Dispose_Model releases the
 * textures and effects.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace Speed_Tunnel {

    class Items {

        /// <summary>
        /// Item ids, each used as the index into every per-item list below; NUM_ITEMS is both the
        /// list capacity and the wrap bound for the menu cursor.
        /// </summary>
        public static int ENERGY = 0;
        public static int HYPER_SPEED = 1;
        public static int SPEED_BOOST = 2;
        public static int NO_COLLISION = 3;
        public static int ROCKET = 4;
        public static int STAR = 5;
        public static int TELEPORTATION = 6;
        public static int NUM_ITEMS = 7;

        /// <summary>
        /// Three description lines per item, indexed by item id and read for the selected item
        /// through getLine_0, getLine_1 and getLine_2.
        /// </summary>
        public static List<string> line_0,
      line_1,
      line_2;

        /// <summary>
        /// images holds the texture loaded from each item's plain path and images_2 the one with
        /// the "a" suffix; only images_2 is drawn here.
        /// </summary>
        public static List<Texture2D> images;
        public static List<Texture2D> images_2;
        /// <summary>
        /// inTunnel_colors matches colors except for ENERGY and STAR, which get LightYellow instead
        /// of LightGoldenrodYellow.
        /// </summary>
        public static List<Color> colors,
                inTunnel_colors;
        public static Model itemModel;


        /// <summary>
        /// load item model, textures, texts and colors
        /// </summary>
        public static void init_Items(ContentManager Content) {
            ENERGY = 0;
            HYPER_SPEED = 1;
            SPEED_BOOST = 2;
            NO_COLLISION = 3;
            ROCKET = 4;
            STAR = 5;
            TELEPORTATION = 6;
            NUM_ITEMS = 7;

            // Fresh lists are created on every call, so calling init_Items again rebuilds the
            // catalog instead of appending to it.
            line_0 = new List<string>(Items.NUM_ITEMS);
            line_1 = new List<string>(Items.NUM_ITEMS);
            line_2 = new List<string>(Items.NUM_ITEMS);

            images = new List<Texture2D>(Items.NUM_ITEMS);
            images_2 = new List<Texture2D>(Items.NUM_ITEMS);

            colors = new List<Color>(Items.NUM_ITEMS);
            inTunnel_colors = new List<Color>(Items.NUM_ITEMS);

            numMenu = 0;
            ang = 0f;
            rotSpeed = 0.05f;
            rotSpeedPat_1 = 0.05f;

            // Select the model to be used
            itemModel = Content.Load<Model>("models/item");

            // Content paths follow the item id, e.g. for i = 3 the textures "textures/items/3" and
            // "textures/items/3a".
            string s0 = "textures/items/";
            for (int i = 0; i < Items.NUM_ITEMS; ++i) {
                images.Add(Content.Load<Texture2D>(s0 + i.ToString()));
                images_2.Add(Content.Load<Texture2D>(s0 + i.ToString() + "a"));
            }

            // Ids are inserted in ascending order from 0, so each Insert index equals the list's
            // current count and acts as Add; an id above the current count would throw
            // ArgumentOutOfRangeException.
            line_0.Insert(ENERGY, "energy");
            line_1.Insert(ENERGY, "energy unit");
            line_2.Insert(ENERGY, "can be released to destroy obstacles or jump");
            colors.Insert(ENERGY, Color.LightGoldenrodYellow);
            inTunnel_colors.Insert(ENERGY, Color.LightYellow);

            line_0.Insert(Items.HYPER_SPEED, "hyper-speed");
            line_1.Insert(Items.HYPER_SPEED, "bend hyper-space so you can");
            line_2.Insert(Items.HYPER_SPEED, "ride between dimensions without crash");
            colors.Insert(Items.HYPER_SPEED, Color.Cyan);
            inTunnel_colors.Insert(Items.HYPER_SPEED, Color.Cyan);

            line_0.Insert(Items.SPEED_BOOST, "speed-up");
            line_1.Insert(Items.SPEED_BOOST, "push engines to harder work ");
            line_2.Insert(Items.SPEED_BOOST, "guarantee faster ride without crash");
            colors.Insert(Items.SPEED_BOOST, Color.YellowGreen);
            inTunnel_colors.Insert(Items.SPEED_BOOST, Color.YellowGreen);

            line_0.Insert(Items.NO_COLLISION, "no-collision");
            line_1.Insert(Items.NO_COLLISION, "all obstacles and barriers resistance");
            line_2.Insert(Items.NO_COLLISION, "for limited time");
            colors.Insert(Items.NO_COLLISION, Color.Violet);
            inTunnel_colors.Insert(Items.NO_COLLISION, Color.Violet);

            line_0.Insert(Items.ROCKET, "rocket");
            line_1.Insert(Items.ROCKET, "immediate release of energy");
            line_2.Insert(Items.ROCKET, "destroys everything on it's way");
            colors.Insert(Items.ROCKET, Color.Gold);
            inTunnel_colors.Insert(Items.ROCKET, Color.Gold);

            line_0.Insert(Items.STAR, "points");
            line_1.Insert(Items.STAR, "gives you more credits");
            line_2.Insert(Items.STAR, "");
            colors.Insert(Items.STAR, Color.LightGoldenrodYellow);
            inTunnel_colors.Insert(Items.STAR, Color.LightYellow);

            line_0.Insert(Items.TELEPORTATION, "tele-portation");
            line_1.Insert(Items.TELEPORTATION, "teleports you by 10 distance units");
            line_2.Insert(Items.TELEPORTATION, "");
            colors.Insert(Items.TELEPORTATION, Color.Orange);
            inTunnel_colors.Insert(Items.TELEPORTATION, Color.Orange);
  
        }


        /// <summary>
        /// Index of the item shown in the menu, kept in 0..NUM_ITEMS-1 by doPrev and doNext.
        /// </summary>
        public static int numMenu = 0;
        public static float ang = 0f;
        /// <summary>
        /// rotSpeed is added to ang on each UpdateItemsInMenu call and ang feeds
        /// Matrix.CreateRotationY, so both are radians; rotSpeedPat_1 is the resting speed.
        /// </summary>
        public static float rotSpeed = 0.05f,//speed of rotation
                     rotSpeedPat_1 = 0.05f;

        public static string getLine_0() { return line_0[numMenu]; }
        public static string getLine_1() { return line_1[numMenu]; }
        public static string getLine_2() { return line_2[numMenu]; }
        /// <summary>
        /// Wraps 0 to 6, sets a 0.3 spin burst for UpdateItemsInMenu to decay, and plays the sound
        /// for the new index before the navigation sound.
        /// </summary>
        public static void doPrev() {
            numMenu--;
            if (numMenu < 0) numMenu = Items.NUM_ITEMS - 1;
            rotSpeed = 0.3f;
            Sounds.playItemSnd(numMenu);
            Sounds.playSnd(Sounds.SN_ITEM_NEXT_PREV);
        }


        /// <summary>
        /// Mirror of doPrev: 6 wraps to 0.
        /// </summary>
        public static void doNext() {
            numMenu++;
            if (numMenu >= Items.NUM_ITEMS) numMenu = 0;
            rotSpeed = 0.3f;
            Sounds.playItemSnd(numMenu);
            Sounds.playSnd(Sounds.SN_ITEM_NEXT_PREV);
        }

        /// <summary>
        /// Draws the model.
        /// </summary>
        /// <param name="v">The view matrix.</param>
        /// <param name="p">The projection matrix.</param>
        /// <param name="trans">The transform matrix.</param>
        public static void drawModel(Matrix v, Matrix p, Model myModel, Matrix trans, Texture2D texture, Vector3 color) {
            // Copy any parent transforms.
            Matrix[] transforms = new Matrix[myModel.Bones.Count];
            // Absolute transforms place each mesh relative to the model root, so trans only
            // positions the model as a whole.
            myModel.CopyAbsoluteBoneTransformsTo(transforms);
            // Draw the model. A model can have multiple meshes, so loop.
            foreach (ModelMesh mesh in myModel.Meshes) {
                // This is where the mesh orientation is set, as well as 
                // our camera and projection.
                foreach (BasicEffect effect in mesh.Effects) {
                    // Effect settings persist on the model's effects between draws, so each draw
                    // sets all of them again; one color vector drives both diffuse and specular.
                    effect.EnableDefaultLighting();
                    effect.DiffuseColor = color;
                    effect.SpecularColor = color;
                    effect.AmbientLightColor = Color.LightGray.ToVector3();
                    // Each mesh's bone transform places it in the model, then the model's world
                    // transform places the model.
                    effect.World = transforms[mesh.ParentBone.Index] * trans;

                    effect.View = v;
                    effect.Projection = p;
                    // this is only necessary when using textures
                    effect.TextureEnabled = true;
                    effect.Texture = texture;
                }

                mesh.Draw();
            }
        }



        /// <summary>
        /// Matrices apply left to right: rotate about Y by ang at the origin, then move to z = -2,
        /// so the model spins in place instead of orbiting.
        /// </summary>
        public static void drawInMenu(Matrix v, Matrix p) {
            // Draws only while the items screen, which shows this item model, is open.
            if (States.menuState == States.MENU_ITEMS_WINDOW) {
                drawModel(v, p, Items.itemModel,
                    Matrix.CreateScale(1f) *
                    Matrix.CreateRotationY(ang) *
                    Matrix.CreateTranslation(0, 0, -2),
                    Items.images_2[Items.numMenu],
                    Items.colors[Items.numMenu].ToVector3());
            }
        }

        /// <summary>
        /// gradual slowdown of rotation
        /// </summary>    
        public static void UpdateItemsInMenu() {
            // From a 0.3 burst the speed drops 0.005 per call and reaches the 0.05 rest after
            // about 50 calls; the strict > check stops once it is no longer above it.
            if (Items.rotSpeed > Items.rotSpeedPat_1) {
                Items.rotSpeed -= 0.005f;
            }
            Items.ang += Items.rotSpeed;
        }


        /// <summary>
        /// dispose all resourses
        /// </summary>
        public static void Dispose_Model() {
            foreach (ModelMesh myModelMesh in Items.itemModel.Meshes) {
                foreach (BasicEffect currentEffect in myModelMesh.Effects) {
                    currentEffect.Dispose();
                }
            }

            // Relies on both lists holding NUM_ITEMS textures as init_Items leaves them; once they
            // are set to null, drawInMenu cannot run until init_Items loads them again.
            for (int i = 0; i < Items.NUM_ITEMS; ++i) {
                images[i].Dispose();
                images_2[i].Dispose();
            }
            images.Clear();
            images_2.Clear();
            images_2 = null;
            images = null;
        }

    }
}
