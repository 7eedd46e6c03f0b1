using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.App;
using Android.Views;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Speed_Tunnel_Android;
using Xunit;

namespace Speed_Tunnel.Tests
{
    /// <summary>
    /// One Game1 for all the tests (States is static), made the way Activity1 makes it and run
    /// frame by frame on one thread of its own, which owns the window's GL context. Taps go
    /// through the touch-screen stand-in; keys are set as the desktop platform sets them.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        public Game1 Game;
        public ProgressDialog Dialog;
        // Games that have exited stay referenced: finalized, they would shut SDL down under the next.
        private readonly List<Game1> exited = new List<Game1>();

        public GameFixture()
        {
            new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();
            Do(() =>
            {
                using (IsolatedStorageFile home = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    foreach (string file in home.GetFileNames("*.save")) home.DeleteFile(file);
                }
            });
            Start();
        }

        /// <summary>Makes and starts Game1 as Activity1.OnCreate does, up to game.Run().</summary>
        public void Start()
        {
            Do(() =>
            {
                if (Game != null) exited.Add(Game);
                Activity1 activity = new Activity1();
                ProgressDialog progressDialog = new ProgressDialog(activity);
                progressDialog.SetMessage("Loading... please wait");
                progressDialog.Show();
                Microsoft.Xna.Framework.Game.Activity = activity;
                Game = new Game1();
                Game.setProgressDialog(ref progressDialog);
                activity.Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
                activity.Window.SetFlags(WindowManagerFlags.KeepScreenOn, WindowManagerFlags.KeepScreenOn);
                Dialog = progressDialog;
            });
            Frames(3);
        }

        /// <summary>
        /// True once the game has asked to exit. In the frame it does, the platform runs its
        /// OnExiting, and the game can run no further frames: Start makes the next one.
        /// </summary>
        public bool Exited()
        {
            return Get<int>(Get<object>(Game, "Platform"), "_isExiting") > 0;
        }

        public void Do(Action action)
        {
            ExceptionDispatchInfo error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try { action(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    done.Set();
                });
                done.Wait();
            }
            error?.Throw();
        }

        public void Frames(int count)
        {
            Do(() => { for (int i = 0; i < count; i++) Game.RunOneFrame(); });
        }

        /// <summary>Runs frames until the condition holds, at most limit of them.</summary>
        public bool FramesUntil(Func<bool> condition, int limit)
        {
            for (int i = 0; i < limit; i++)
            {
                if (condition()) return true;
                Frames(1);
            }
            return condition();
        }

        public void Touch(TouchLocationState state, float x, float y)
        {
            TouchScreen.Post(state, new Vector2(x, y));
        }

        /// <summary>A finger down and up at one place; the game sees both within three frames.</summary>
        public void Tap(float x, float y)
        {
            Touch(TouchLocationState.Pressed, x, y);
            Touch(TouchLocationState.Released, x, y);
            Frames(3);
        }

        public void Keys(params Keys[] keys)
        {
            Invoke(null, typeof(Keyboard), "SetKeys", new List<Keys>(keys));
        }

        /// <summary>The phone's back key: Escape down for a frame, then up.</summary>
        public void Back()
        {
            Keys(Microsoft.Xna.Framework.Input.Keys.Escape);
            Frames(1);
            Keys();
            Frames(2);
        }

        /// <summary>Back to the main menu, as the in-run exit does, for a test to start from.</summary>
        public void ToMainMenu()
        {
            Do(() => Invoke(Menu, "quit_game"));
            Frames(2);
        }

        /// <summary>From the main menu through start (and the how-to's ok) and the countdown.</summary>
        public void StartRun()
        {
            ToMainMenu();
            States.firtRun = 1;
            Tap(400, 105);
            Assert.True(FramesUntil(() => States.appState == States.APP_STATE_IN_GAME, 150));
        }

        public object Menu => Get<object>(Game, "menu");
        public object Obstacles => Get<object>(Game, "obstManager");

        /// <summary>A private field of Game1.</summary>
        public T Field<T>(string name) => Get<T>(Game, name);

        public void Field(string name, object value) => Set(Game, name, value);

        public static T Get<T>(object target, string name)
        {
            for (Type type = target.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Any | BindingFlags.DeclaredOnly);
                if (field != null) return (T)field.GetValue(target);
                PropertyInfo property = type.GetProperty(name, Any | BindingFlags.DeclaredOnly);
                if (property != null) return (T)property.GetValue(target);
            }
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, Any).SetValue(target, value);
        }

        public static object Invoke(object target, string name, params object[] args)
        {
            return Invoke(target, target.GetType(), name, args);
        }

        public static object Invoke(object target, Type type, string name, params object[] args)
        {
            for (; type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, Any | BindingFlags.DeclaredOnly);
                if (method != null) return method.Invoke(target, args);
            }
            throw new MissingMethodException(name);
        }

        public void Dispose()
        {
            work.CompleteAdding();
        }
    }

    [CollectionDefinition("game")]
    public class GameCollection : ICollectionFixture<GameFixture> { }
}
