// Stand-in for the parts of the Android API that the launcher activity and Game1 name. Android
// and its phone cannot be had here: the game runs on MonoGame's desktop build, and these types
// only keep what the activity sets (orientation, window feature and flags, content view, the
// loading dialog) so that its code runs unchanged.
using System;
using Microsoft.Xna.Framework;

namespace Android.Content { }

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
}

namespace Android.Runtime { }

namespace Android.Widget { }

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Views
{
    public enum WindowFeatures { NoTitle = 1 }

    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 0x80, Fullscreen = 0x400 }

    public class Window
    {
        public WindowManagerFlags Flags { get; private set; }

        /// <summary>
        /// The game's window is this window: the finger's touches reach the game through it from
        /// here on.
        /// </summary>
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask)
        {
            Flags = (Flags & ~mask) | (flags & mask);
            Speed_Tunnel_Android.TouchScreen.Attach();
        }
    }
}

namespace Android.App
{
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
    }

    public class Activity
    {
        public ScreenOrientation RequestedOrientation { get; set; }
        public Window Window { get; } = new Window();
        public GameWindow ContentView { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        /// <summary>What Android does to start an activity: it calls OnCreate.</summary>
        public void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        public bool RequestWindowFeature(WindowFeatures feature)
        {
            return true;
        }

        public void SetContentView(GameWindow view)
        {
            ContentView = view;
        }
    }

    public class ProgressDialog
    {
        public ProgressDialog(Activity context) { }

        public string Message { get; private set; }
        public bool IsShowing { get; private set; }

        public void SetMessage(string message)
        {
            Message = message;
        }

        public void Show()
        {
            IsShowing = true;
        }

        public void Cancel()
        {
            IsShowing = false;
        }
    }
}
