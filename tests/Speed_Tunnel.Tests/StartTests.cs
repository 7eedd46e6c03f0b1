using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Speed_Tunnel.Tests
{
    [Collection("game")]
    public class StartTests
    {
        private readonly GameFixture game;

        public StartTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void GameLoadsItsContentAndShowsTheMainMenuWithMusic()
        {
            game.ToMainMenu();

            Assert.False(game.Dialog.IsShowing);
            Assert.Equal(States.APP_STATE_IN_MENU, States.appState);
            Assert.Equal(States.MENU_MAIN, States.menuState);
            Assert.True(States.contentThreadLoaded);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
        }
    }
}
