using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <Summary>
    /// Shown after a death: the game is over, with the score of the game; goes back to the main menu.
    /// The screens that show another message the same way derive from it.
    /// </Summary>
    class GameOverScreen : GameScreen
    {
        #region Fields
        ContentManager content;
        Texture2D backGround;

        /// <Summary>
        /// The background, the title and its colour, and the text under it.
        /// </Summary>
        protected string m_backGroundName = "BackGrounds/GameOverBG";
        protected string m_title = "GAME OVER";
        protected Color m_titleColor = Color.Red;
        protected string m_text;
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
            // The content manager is made only once, so loading again reuses it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            backGround = content.Load<Texture2D>(m_backGroundName);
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
                // Leaving replaces the screens with a new background and main menu through the
                // loading screen.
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
            // TransitionAlpha runs from 0 to 255. Dividing gives a 0 to 1 factor for the text
            // colours, so 128 gives about 0.5.
            float alpha = TransitionAlpha / 255f;

            string message = m_title;
            // A derived screen sets m_text to replace the score line. Left null, the line reads
            // "Score: " followed by NewHighScore and is drawn gold instead of white.
            string score = m_text ?? "Score: " + HighScoreTable.NewHighScore.ToString();

            Vector2 messageCenter = ScreenManager.Font.MeasureString(message) / 2f;
            Vector2 scoreCenter = ScreenManager.HUDSmall.MeasureString(score) / 2f;
            // This is the centre of the safe text area, 150 pixels below its top. The score line
            // sits another 100 below.
            Vector2 position = new Vector2(MyGame.SafetyBoundsText.Center.X, MyGame.SafetyBoundsText.Y + 150);

            spriteBatch.Begin();
            spriteBatch.Draw(backGround, new Rectangle(0, 0, 800, 600), fade);

            // The black copy, one pixel down and right, is drawn first so the coloured title sits
            // over it as a shadow.
            spriteBatch.DrawString(ScreenManager.Font, message, position - messageCenter + Vector2.One,
                Color.Black * alpha);
            spriteBatch.DrawString(ScreenManager.Font, message, position - messageCenter,
                m_titleColor * alpha);

            spriteBatch.DrawString(ScreenManager.HUDSmall, score, position - scoreCenter + new Vector2(0, 100),
                (m_text == null ? Color.Gold : Color.White) * alpha);

            // The accept icon sits in the bottom-left corner of the safe area, with its own height
            // taken off the bottom.
            spriteBatch.Draw(ScreenManager.Accept,
                new Vector2(MyGame.SafetyBoundsText.X,
                    MyGame.SafetyBoundsText.Y + MyGame.SafetyBoundsText.Height - ScreenManager.Accept.Height),
                fade);
            spriteBatch.End();
        }
        #endregion
    }
}
