/*
 * Checks Button's touch rules on a 100×50 button at (10, 20), covering x from 10 to 110 and y from
 * 20 to 70; clicks counts OnClick calls.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit;

namespace Speed_Tunnel.Tests
{
    public class ButtonTests
    {
        private int clicks;

        private Button MakeButton()
        {
            // A null device and font are enough, as the constructor only stores them and touch
            // handling draws nothing.
            Button button = new Button(null, null, "ok", new Vector2(100, 50), new Vector2(10, 20));
            button.OnClick += sender => clicks++;
            return button;
        }

        private static TouchLocation At(int id, TouchLocationState state, float x, float y)
        {
            return new TouchLocation(id, state, new Vector2(x, y));
        }

        [Fact]
        public void AButtonClicksOnlyWhenTheTouchThatHoldsItIsReleasedInsideIt()
        {
            Button button = MakeButton();
            button.HandleTouch(At(2, TouchLocationState.Pressed, 50, 40));
            Assert.Equal(2, button.pressId);
            // A move, even far outside, keeps the hold; only a release ends it.
            button.HandleTouch(At(2, TouchLocationState.Moved, 300, 300));
            Assert.Equal(2, button.pressId);
            button.HandleTouch(At(2, TouchLocationState.Released, 60, 45));
            Assert.Equal(1, clicks);
            Assert.Equal(0, button.pressId);

            // Released outside: let go, no click.
            button.HandleTouch(At(3, TouchLocationState.Pressed, 50, 40));
            // x 200 is past the right edge, so the hold ends with no click.
            button.HandleTouch(At(3, TouchLocationState.Released, 200, 40));
            Assert.Equal(0, button.pressId);
            // Pressed outside, released inside; another touch's release: no click.
            button.HandleTouch(At(4, TouchLocationState.Pressed, 5, 5));
            // Touch 4 was pressed outside, so nothing holds the button and its release does not
            // match pressId.
            button.HandleTouch(At(4, TouchLocationState.Released, 50, 40));
            button.HandleTouch(At(5, TouchLocationState.Pressed, 50, 40));
            // Id 6 is not the holding id 5, so the release is ignored and 5 stays held.
            button.HandleTouch(At(6, TouchLocationState.Released, 50, 40));
            Assert.Equal(1, clicks);
            Assert.Equal(5, button.pressId);
        }

        [Fact]
        public void AHiddenButtonTakesNoTouch()
        {
            Button button = MakeButton();
            button.IsVisible = false;
            // A hidden button returns before reading the touch, so neither the press nor the
            // release registers.
            button.HandleTouch(At(2, TouchLocationState.Pressed, 50, 40));
            button.HandleTouch(At(2, TouchLocationState.Released, 50, 40));
            Assert.Equal(0, button.pressId);
            Assert.Equal(0, clicks);
        }
    }
}
