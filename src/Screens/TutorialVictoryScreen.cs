using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <Summary>
    /// Shown once the tutorial has been finished; goes back to the main menu.
    /// </Summary>
    class TutorialVictoryScreen : GameScreen
    {
        #region Fields
        ContentManager content;
        Texture2D backGround;
        #endregion

        #region Initialise Screen
        /// <Summary>
        /// Constructor.
        /// </Summary>
        public TutorialVictoryScreen()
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

            backGround = content.Load<Texture2D>("BackGrounds/TutorialVictoryBG");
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
        /// Draws the end of tutorial message.
        /// </Summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Color fade = new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha);
            float alpha = TransitionAlpha / 255f;

            string message = "WELL DONE";
            string text = "You have finished the tutorial.\nNow escape the arena for real.";

            Vector2 messageCenter = ScreenManager.Font.MeasureString(message) / 2f;
            Vector2 textCenter = ScreenManager.HUDSmall.MeasureString(text) / 2f;
            Vector2 position = new Vector2(MyGame.SafteyBoundsText.Center.X, MyGame.SafteyBoundsText.Y + 150);

            spriteBatch.Begin();
            spriteBatch.Draw(backGround, new Rectangle(0, 0, 800, 600), fade);

            spriteBatch.DrawString(ScreenManager.Font, message, position - messageCenter + Vector2.One,
                Color.Black * alpha);
            spriteBatch.DrawString(ScreenManager.Font, message, position - messageCenter,
                Color.Gold * alpha);

            spriteBatch.DrawString(ScreenManager.HUDSmall, text, position - textCenter + new Vector2(0, 100),
                Color.White * alpha);

            spriteBatch.Draw(ScreenManager.Accept,
                new Vector2(MyGame.SafteyBoundsText.X,
                    MyGame.SafteyBoundsText.Y + MyGame.SafteyBoundsText.Height - ScreenManager.Accept.Height),
                fade);
            spriteBatch.End();
        }
        #endregion
    }
}
