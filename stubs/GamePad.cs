// Stand-in for the Xbox 360 pad (these machines have none): the pad of PlayerIndex.One is read from the
// keyboard, Enter being its A button; the other pads are disconnected. SetVibration's values are kept.

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// The pads, read from the keyboard.
    /// </summary>
    public static class GamePad
    {
        static readonly Vector2[] vibration = new Vector2[4];

        /// <summary>
        /// The pad's state: for PlayerIndex.One, A while Enter is down.
        /// </summary>
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            if (playerIndex != PlayerIndex.One)
                return GamePadState.Default;

            Buttons buttons = Keyboard.GetState().IsKeyDown(Keys.Enter) ? Buttons.A : 0;
            return new GamePadState(new GamePadThumbSticks(), new GamePadTriggers(),
                new GamePadButtons(buttons), new GamePadDPad());
        }

        /// <summary>
        /// Sets the pad's motors (left low frequency, right high frequency).
        /// </summary>
        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            vibration[(int)playerIndex] = new Vector2(leftMotor, rightMotor);
            return true;
        }
    }
}
