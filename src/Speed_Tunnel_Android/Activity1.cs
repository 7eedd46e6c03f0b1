/*
 * Starts the game on Android: it locks landscape, shows a loading dialog, creates Game1 and hands
 * it the dialog. It then makes the window fullscreen, keeps the screen on, runs the game and uses
 * the game's window as the content view.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using Microsoft.Xna.Framework;
using Speed_Tunnel;

namespace Speed_Tunnel_Android
{
    /// <summary>
    /// NoHistory keeps this activity out of the back stack once the user leaves it.
    /// </summary>
    [Activity(Label = "Speed Tunnel"
        , MainLauncher = true
        , Icon = "@drawable/icon", Theme = "@style/Theme.Splash", NoHistory = true
    )]
    public class Activity1 : AndroidGameActivity
    {
       

        protected override void OnCreate(Bundle bundle)
        {
            this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            
            base.OnCreate(bundle);
            this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;

            Android.App.ProgressDialog progressDialog = new Android.App.ProgressDialog(this);

            progressDialog.SetMessage("Loading... please wait");
            progressDialog.Show();

            RequestWindowFeature(WindowFeatures.NoTitle); //hide titlebar of application, should be before setcontentview
            // Set before Game1 is created so the framework's Android game has its host activity.
            Microsoft.Xna.Framework.Game.Activity = this;
            var game = new Game1();
            game.setProgressDialog(ref progressDialog);
            Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
            Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);
            game.Run();
            SetContentView(game.Window);

        }
    }
}
