using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <summary>
    /// The game: an 800x600 window whose screens the ScreenManager runs, starting with the logo.
    /// </summary>
    public class MyGame : Game
    {
        #region Fields

        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        /// <summary>
        /// The action-safe area (90%) of the back buffer: backgrounds, HUD and the play field.
        /// </summary>
        public static Rectangle SafetyBoundsBG;

        /// <summary>
        /// The title-safe area (80%) of the back buffer: text and button pictures.
        /// </summary>
        public static Rectangle SafetyBoundsText;

        /// <summary>
        /// The music and the sound effects.
        /// </summary>
        public static AudioManager audioMusic;
        public static AudioManager audioSoundFX;

        #endregion

        #region Initialization

        /// <summary>
        /// Sets up the back buffer, the safe areas, the audio and the first screen.
        /// </summary>
        public MyGame()
        {
            Content.RootDirectory = "Content";

            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;

            // These are 5% margins of the 800x600 buffer: 40 = 800 × 0.05 and 30 = 600 × 0.05,
            // leaving 720x540. Both rectangles are fixed numbers and do not follow the buffer
            // size.
            SafetyBoundsBG = new Rectangle(40, 30, 720, 540);
            // These are 10% margins: 80 and 60, leaving 640x480.
            SafetyBoundsText = new Rectangle(80, 60, 640, 480);

            // There are two managers so that stopping or unloading one leaves the other's sounds
            // playing.
            audioMusic = new AudioManager(Services);
            audioSoundFX = new AudioManager(Services);

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            screenManager.AddScreen(new LogoScreen(), null);
        }

        #endregion

        #region Draw

        /// <summary>
        /// Clears to black; the screens draw themselves.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // Cleared before base.Draw, in which the screen manager component draws the screens.
            graphics.GraphicsDevice.Clear(Color.Black);

            base.Draw(gameTime);
        }

        #endregion
    }
}
