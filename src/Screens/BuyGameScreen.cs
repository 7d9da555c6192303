using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <Summary>
    /// Offers the full game through the marketplace (at the end of the trial, or from the main menu);
    /// back goes to the main menu.
    /// </Summary>
    class BuyGameScreen : GameOverScreen
    {
        #region Initialise Screen
        /// <Summary>
        /// Constructor.
        /// </Summary>
        public BuyGameScreen()
        {
            // Only fills in what GameOverScreen draws: background, title, colour and text.
            m_backGroundName = "BackGrounds/BuyGameBG";
            m_title = Resources.BuyGame;
            m_titleColor = Color.Gold;
            m_text = Resources.ConfirmMarketplace;
        }
        #endregion

        #region Update
        /// <Summary>
        /// Select opens the marketplace offer; back goes to the main menu.
        /// </Summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                // Opens the offer for the player who pressed. This screen stays underneath.
                Guide.ShowMarketplace(playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // Replaces the screens with a fresh background and main menu.
                LoadingScreen.Load(ScreenManager, false, ControllingPlayer,
                    new BackgroundScreen(), new MainMenuScreen());
            }
        }
        #endregion

        #region Draw
        /// <Summary>
        /// Draws the offer of the full game, with the back button: Accept/A == marketplace, Back/B = main menu.
        /// </Summary>
        public override void Draw(GameTime gameTime)
        {
            // The base draws first, so the back button sits on top of it.
            base.Draw(gameTime);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            spriteBatch.Draw(ScreenManager.Back,
                new Vector2(MyGame.SafetyBoundsText.X + MyGame.SafetyBoundsText.Width - ScreenManager.Back.Width,
                    MyGame.SafetyBoundsText.Y + MyGame.SafetyBoundsText.Height - ScreenManager.Back.Height),
                new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.End();
        }
        #endregion
    }
}
