/*
 * Shows the stored high-score table over a background and marks the row whose score equals the
 * last game's score. LoadContent fills m_scores through HighScoreTable and finds the marked place.
 * Draw lays out each row with its rank and name on the left and its score right-aligned. Cancel
 * either exits to a main menu already on the stack or rebuilds the menus through the loading
 * screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <Summary>
    /// Shows the ten best names and scores, marking the last game's score where it entered;
    /// back returns to where it came from.
    /// </Summary>
    class HighScoresScreen : GameScreen
    {
        #region Fields
        ContentManager content;
        Texture2D backGround;

        /// <summary>
        /// Filled only by LoadContent, which Draw relies on having run first.
        /// </summary>
        ScoreRecord[] m_scores;

        /// <Summary>
        /// The place of the last game's score in the table, or -1.
        /// </Summary>
        int m_newScorePlace = -1;
        #endregion

        #region Initialise Screen
        /// <Summary>
        /// Constructor.
        /// </Summary>
        public HighScoresScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
        }

        /// <Summary>
        /// Loads content and the table.
        /// </Summary>
        public override void LoadContent()
        {
            // The manager is created only once, so a second LoadContent, such as the one
            // ScreenManager runs for every screen in its own LoadContent, reuses it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            backGround = content.Load<Texture2D>("BackGrounds/HighScoresBG");

            HighScoreTable.f_LoadHighScoreTable();
            m_scores = HighScoreTable.Scores;

            // A NewHighScore of zero or less keeps the place at -1, so no row is marked. FindIndex
            // returns the first equal score, so if two records share it, the higher row is marked.
            // If no record matches, the place is also -1.
            if (HighScoreTable.NewHighScore > 0)
                m_newScorePlace = Array.FindIndex(m_scores,
                    record => record.m_Score == HighScoreTable.NewHighScore);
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
        /// Back returns to the main menu beneath, or builds the menus again after a won game.
        /// </Summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            PlayerIndex playerIndex;

            if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                // GetScreens returns a copy, bottom first. If a MainMenuScreen is anywhere in it,
                // exiting uncovers that menu; otherwise the loading screen builds a new background
                // and main menu.
                if (Array.Exists(ScreenManager.GetScreens(), screen => screen is MainMenuScreen))
                    ExitScreen();
                else
                    LoadingScreen.Load(ScreenManager, false, ControllingPlayer,
                        new BackgroundScreen(), new MainMenuScreen());
            }
        }
        #endregion

        #region Draw
        /// <Summary>
        /// Draws the table.
        /// </Summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // fade tints textures by TransitionAlpha, while alpha scales the text colours from 0
            // to 1; a TransitionAlpha of 128 gives about 0.5.
            Color fade = new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha);
            float alpha = TransitionAlpha / 255f;

            string title = Resources.HighScores;
            Vector2 titleCenter = ScreenManager.Font.MeasureString(title) / 2f;
            Vector2 titlePosition = new Vector2(MyGame.SafetyBoundsText.Center.X, MyGame.SafetyBoundsText.Y + 30);

            spriteBatch.Begin();
            spriteBatch.Draw(backGround, new Rectangle(0, 0, 800, 600), fade);

            spriteBatch.DrawString(ScreenManager.Font, title, titlePosition - titleCenter + Vector2.One,
                Color.Black * alpha);
            spriteBatch.DrawString(ScreenManager.Font, title, titlePosition - titleCenter,
                Color.Gold * alpha);

            // Row p sits 90 + 30p below the top of the safe area, so place 3 is drawn at Y + 180.
            for (int place = 0; place < m_scores.Length; place++)
            {
                bool isNew = place == m_newScorePlace;
                Color color = (isNew ? Color.Gold : Color.White) * alpha;

                string name = (place + 1).ToString() + ". " + m_scores[place].m_Name;
                string score = m_scores[place].m_Score.ToString() + (isNew ? " <" : "");

                Vector2 namePosition = new Vector2(MyGame.SafetyBoundsText.X + 120,
                    MyGame.SafetyBoundsText.Y + 90 + place * 30);
                // The width is measured on the bare score without the " <" marker, so the digits
                // of all rows end at the same edge and the marker sticks out past it.
                Vector2 scorePosition = new Vector2(MyGame.SafetyBoundsText.Right - 120
                    - ScreenManager.HUDSmall.MeasureString(m_scores[place].m_Score.ToString()).X, namePosition.Y);

                // The black copy offset by one pixel is drawn first so that it shows as a shadow
                // under the coloured text.
                spriteBatch.DrawString(ScreenManager.HUDSmall, name, namePosition + Vector2.One, Color.Black * alpha);
                spriteBatch.DrawString(ScreenManager.HUDSmall, name, namePosition, color);
                spriteBatch.DrawString(ScreenManager.HUDSmall, score, scorePosition + Vector2.One, Color.Black * alpha);
                spriteBatch.DrawString(ScreenManager.HUDSmall, score, scorePosition, color);
            }

            // Logo on the bottom - Back/B = back
            spriteBatch.Draw(ScreenManager.Back,
                new Vector2(MyGame.SafetyBoundsText.X + MyGame.SafetyBoundsText.Width - ScreenManager.Back.Width,
                    MyGame.SafetyBoundsText.Y + MyGame.SafetyBoundsText.Height - ScreenManager.Back.Height),
                fade);
            spriteBatch.End();
        }
        #endregion
    }
}
