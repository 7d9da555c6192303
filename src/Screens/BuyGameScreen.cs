using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <Summary>
    /// Offers the full game through the marketplace (at the end of the trial, or from the main menu);
    /// back goes to the main menu.
    /// </Summary>
    class BuyGameScreen : GameScreen
    {
        #region Fields
        ContentManager content;
        Texture2D backGround;
        #endregion

        #region Initialise Screen
        /// <Summary>
        /// Constructor.
        /// </Summary>
        public BuyGameScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
        }

        /// <Summary>
        /// Loads content
        /// </Summary>
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            backGround = content.Load<Texture2D>("BackGrounds/BuyGameBG");
        }
        #endregion

        #region Unload Screen
        /// <Summary>
        /// unloads content
        /// </Summary>
        public override void UnloadContent()
        {
            content.Unload();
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
                Guide.ShowMarketplace(playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                LoadingScreen.Load(ScreenManager, false, ControllingPlayer,
                    new BackgroundScreen(), new MainMenuScreen());
            }
        }
        #endregion

        #region Draw
        /// <Summary>
        /// Draws the offer of the full game.
        /// </Summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Color fade = new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha);
            float alpha = TransitionAlpha / 255f;

            string title = Resources.BuyGame;
            string text = Resources.ConfirmMarketplace;

            Vector2 titleCenter = ScreenManager.Font.MeasureString(title) / 2f;
            Vector2 textCenter = ScreenManager.HUDSmall.MeasureString(text) / 2f;
            Vector2 position = new Vector2(MyGame.SafteyBoundsText.Center.X, MyGame.SafteyBoundsText.Y + 150);

            spriteBatch.Begin();
            spriteBatch.Draw(backGround, new Rectangle(0, 0, 800, 600), fade);

            spriteBatch.DrawString(ScreenManager.Font, title, position - titleCenter + Vector2.One,
                Color.Black * alpha);
            spriteBatch.DrawString(ScreenManager.Font, title, position - titleCenter,
                Color.Gold * alpha);

            spriteBatch.DrawString(ScreenManager.HUDSmall, text, position - textCenter + new Vector2(0, 100),
                Color.White * alpha);

            // Logos on the bottom - Accept/A == marketplace, Back/B = main menu
            spriteBatch.Draw(ScreenManager.Accept,
                new Vector2(MyGame.SafteyBoundsText.X,
                    MyGame.SafteyBoundsText.Y + MyGame.SafteyBoundsText.Height - ScreenManager.Accept.Height),
                fade);
            spriteBatch.Draw(ScreenManager.Back,
                new Vector2(MyGame.SafteyBoundsText.X + MyGame.SafteyBoundsText.Width - ScreenManager.Back.Width,
                    MyGame.SafteyBoundsText.Y + MyGame.SafteyBoundsText.Height - ScreenManager.Back.Height),
                fade);
            spriteBatch.End();
        }
        #endregion
    }
}
