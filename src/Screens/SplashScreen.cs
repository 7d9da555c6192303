using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <Summary>
    /// The title screen: waits for a press, which names the controlling player, then opens the main menu.
    /// </Summary>
    class SplashScreen : GameScreen
    {
        #region Fields
        ContentManager content;
        Texture2D backGround;

        /// <Summary>
        /// True once the menu music has been started.
        /// </Summary>
        public static bool loaded = false;
        #endregion

        #region Initialisation
        /// <Summary>
        /// Constructor.
        /// </Summary>
        public SplashScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
        }

        /// <Summary>
        /// Loads the title background.
        /// </Summary>
        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            backGround = content.Load<Texture2D>("BackGrounds/SplashBG");
        }
        #endregion

        #region Unload
        /// <Summary>
        /// Unloads the title background.
        /// </Summary>
        public override void UnloadContent()
        {
            content.Unload();
        }
        #endregion

        #region Update
        /// <Summary>
        /// The press (Enter, Space, A or Start) of any player makes that player the controlling
        /// one and opens the main menu.
        /// </Summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            PlayerIndex playerIndex;

            // Null accepts a press from any player. playerIndex comes back as the one who pressed,
            // and that player becomes the controlling player for the menus.
            if (input.IsMenuSelect(null, out playerIndex))
            {
                // This screen leaves first. Then the background goes on before the menu so it
                // draws beneath it.
                ExitScreen();
                ScreenManager.AddScreen(new BackgroundScreen(), playerIndex);
                ScreenManager.AddScreen(new MainMenuScreen(), playerIndex);
            }
        }
        #endregion

        #region Draw
        /// <Summary>
        /// Draws the title with a pulsing "PRESS START".
        /// </Summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            double time = gameTime.TotalGameTime.TotalSeconds;
            // Sine plus one runs from 0 to 2, so the scale swings between 1.0 and 1.1, about every
            // 1.57 seconds.
            float pulsate = (float)Math.Sin(time * 4) + 1;
            float scale = 1 + pulsate * 0.05f;

            Vector2 center = font.MeasureString("PRESS START") / 2f;
            // The prompt sits one line height above the safe area's bottom.
            Vector2 position = new Vector2(MyGame.SafetyBoundsText.Center.X,
                MyGame.SafetyBoundsText.Bottom - font.LineSpacing);
            Color color = new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha);

            spriteBatch.Begin();
            spriteBatch.Draw(backGround, new Rectangle(0, 0, 800, 600), color);
            // With the origin at the text's centre, the text grows about that point and is centred
            // on position.
            spriteBatch.DrawString(font, "PRESS START", position + Vector2.One, Color.Black * (TransitionAlpha / 255f),
                0, center, scale, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, "PRESS START", position, Color.Gold * (TransitionAlpha / 255f),
                0, center, scale, SpriteEffects.None, 0);
            spriteBatch.End();
        }
        #endregion
    }
}
