// Stand-in for the Android host: starts the launcher activity as Android would, by making
// Activity1 and running its OnCreate. On the desktop, game.Run() in OnCreate runs the game to its
// end.
namespace Speed_Tunnel_Android
{
    public static class Host
    {
        public static void Main()
        {
            new Activity1().PerformCreate(null);
        }
    }
}
