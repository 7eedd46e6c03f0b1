// Stand-in for MonoGame's Android launcher pieces, which the desktop build has not got: the
// activity base class, and the static Game.Activity that the Android build reads when a Game is
// made (here a C# 14 static extension property that keeps the activity it is given).
using Android.App;

namespace Microsoft.Xna.Framework
{
    public class AndroidGameActivity : Activity { }

    public static class GameActivityExtension
    {
        private static Activity activity;

        extension(Game)
        {
            public static Activity Activity
            {
                get => activity;
                set => activity = value;
            }
        }
    }
}
