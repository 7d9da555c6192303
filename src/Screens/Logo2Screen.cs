using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <Summary>
    /// Shows the second logo for a while, then the splash screen.
    /// </Summary>
    class Logo2Screen : GameScreen
    {
        #region Fields
        ContentManager m_ContentManager;
        Texture2D m_backGround;

        float timeNow = 0f;
        #endregion

        #region Initialisation
        /// <Summary>
        /// Constructor.
        /// </Summary>
        public Logo2Screen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
        }

        /// <Summary>
        /// Loads the logo.
        /// </Summary>
        public override void LoadContent()
        {
            if (m_ContentManager == null)
                m_ContentManager = new ContentManager(ScreenManager.Game.Services, "Content");

            m_backGround = m_ContentManager.Load<Texture2D>("BackGrounds/Logo2BG");
        }
        #endregion

        #region Unload
        /// <Summary>
        /// Unloads the logo.
        /// </Summary>
        public override void UnloadContent()
        {
            m_ContentManager.Unload();
        }
        #endregion

        #region Update
        /// <Summary>
        /// Moves on to the splash screen once the logo has been shown for a while.
        /// </Summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (Util.Wait(gameTime, ref timeNow, 2.5f) == true)
            {
                ExitScreen();
                ScreenManager.AddScreen(new SplashScreen(), null);
            }
        }
        #endregion

        #region Draw
        /// <Summary>
        /// Draws the logo.
        /// </Summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            spriteBatch.Draw(m_backGround, new Rectangle(0, 0, 800, 600),
                new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.End();
        }
        #endregion
    }
}
