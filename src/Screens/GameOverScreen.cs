using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <Summary>
    /// Shown after a death: the game is over, with the score of the game; goes back to the main menu.
    /// </Summary>
    class GameOverScreen : GameScreen
    {
        #region Fields
        ContentManager content;
        Texture2D backGround;
        #endregion

        #region Initialise Screen
        /// <Summary>
        /// Constructor.
        /// </Summary>
        public GameOverScreen()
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

            backGround = content.Load<Texture2D>("BackGrounds/GameOverBG");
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
        /// Goes back to the main menu on the controlling player's select.
        /// </Summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                LoadingScreen.Load(ScreenManager, false, ControllingPlayer,
                    new BackgroundScreen(), new MainMenuScreen());
            }
        }
        #endregion

        #region Draw
        /// <Summary>
        /// Draws the game over message and the score.
        /// </Summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Color fade = new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha);
            float alpha = TransitionAlpha / 255f;

            string message = "GAME OVER";
            string score = "Score: " + HighScoreTable.NewHighScore1.ToString();

            Vector2 messageCenter = ScreenManager.Font.MeasureString(message) / 2f;
            Vector2 scoreCenter = ScreenManager.HUDSmall.MeasureString(score) / 2f;
            Vector2 position = new Vector2(MyGame.SafteyBoundsText.Center.X, MyGame.SafteyBoundsText.Y + 150);

            spriteBatch.Begin();
            spriteBatch.Draw(backGround, new Rectangle(0, 0, 800, 600), fade);

            spriteBatch.DrawString(ScreenManager.Font, message, position - messageCenter + Vector2.One,
                Color.Black * alpha);
            spriteBatch.DrawString(ScreenManager.Font, message, position - messageCenter,
                Color.Red * alpha);

            spriteBatch.DrawString(ScreenManager.HUDSmall, score, position - scoreCenter + new Vector2(0, 100),
                Color.Gold * alpha);

            spriteBatch.Draw(ScreenManager.Accept,
                new Vector2(MyGame.SafteyBoundsText.X,
                    MyGame.SafteyBoundsText.Y + MyGame.SafteyBoundsText.Height - ScreenManager.Accept.Height),
                fade);
            spriteBatch.End();
        }
        #endregion
    }
}
