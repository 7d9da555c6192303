/*
 * Shows a victory background after a win and moves on to the high scores screen. It does so either
 * when any pad presses A or once Util.Wait returns true for a 30f span tracked in timeNow.
 * LoadContent zeroes the timer, Update checks it each frame, and HandleInput scans every pad for a
 * new A press. Draw tints the background and accept icon by TransitionAlpha, so both fade in with
 * the half-second transition.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GladiatorsEscapade
{
    class VictoryScreen: GameScreen
    {
        /// <summary>
        /// This screen's own manager, created in LoadContent and emptied in UnloadContent.
        /// </summary>
        ContentManager content;

        Texture2D backGround;

        float timeNow = 0f;

        #region Initialise Screen
        /// <Summary>
        /// Constructor.
        /// </Summary>
        public VictoryScreen()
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

            backGround = content.Load<Texture2D>("BackGrounds/VictoryBG");

            // Reset here so the 30f wait counts from the moment content loads.
            timeNow = 0f;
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
        /// Moves on to the high scores once the victory screen has been shown for a while.
        /// </Summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // After the wait, music stops and this screen is replaced by HighScoresScreen
            // directly, without LoadingScreen. base.Update then runs twice that frame, the first
            // time reporting the screen as covered.
            if (Util.Wait(gameTime, ref timeNow, 30f) == true)
            {
                MyGame.audioMusic.StopAllSounds();
                ExitScreen();
                
                ScreenManager.AddScreen(new HighScoresScreen(), ControllingPlayer);

                base.Update(gameTime, otherScreenHasFocus, true);
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        /// <Summary>
        /// Responds to user input, moving on to the high scores.
        /// </Summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            if (ControllingPlayer.HasValue)
            {
                HandlePlayerInput(input, ControllingPlayer.Value);
            }
        }
        /// <Summary>
        /// Handler input specific to single player
        /// </Summary>
        bool HandlePlayerInput(InputState input, PlayerIndex playerIndex)
        {
            // Every pad is checked, not only the controlling one, and the out argument overwrites
            // playerIndex with the pad that pressed. A press stops the music and loads the high
            // scores screen through LoadingScreen. The method returns true in all cases.
            for(int entry = 0; entry < InputState.MaxInputs; entry++)
            {
                if (input.IsNewButtonPress(Buttons.A, (PlayerIndex)entry, out playerIndex))
                {
                    MyGame.audioMusic.StopAllSounds();
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                        new HighScoresScreen());
                }
            }
            return true;
        }
        #endregion
        #region draw
        /// <Summary>
        /// Draws the victory screen.
        /// </Summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            // The grey tint built from TransitionAlpha fades both sprites in as the screen
            // transitions on.
            spriteBatch.Draw(backGround,new Rectangle(0,0,800,600), 
                new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            
            // The accept icon sits at the left of the safe text area. Its y is the area's bottom
            // minus the height of ScreenManager.Back.
            spriteBatch.Draw(ScreenManager.Accept, 
                new Vector2(MyGame.SafetyBoundsText.X,
                    MyGame.SafetyBoundsText.Y + MyGame.SafetyBoundsText.Height - ScreenManager.Back.Height),

                        new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.End();

            // Darkens the back buffer by 255 - TransitionAlpha while the screen is still
            // transitioning.
            if (TransitionPosition > 0)
            {
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
            }
        }
        #endregion
    }
}
