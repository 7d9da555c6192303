/*
 * Controls screen: shows a controls background with the Accept button icon and waits for the
 * controlling player to press A. On that press it stops all music and hands off to GameplayScreen
 * through LoadingScreen. Unloading clears its own loaded flag and SplashScreen.loaded and unloads
 * the music. Because of that, the next BackgroundScreen load starts the menu music again.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna;

using System.IO; //include IO namespace




namespace GladiatorsEscapade
{
    class ControlScreen : GameScreen
    {
        #region Fields

        ContentManager content;
        Texture2D backGround;
        SpriteFont font;

        public static bool loaded = false;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public ControlScreen() 
        {
            // Both transitions are instant, so TransitionAlpha stays at full brightness once the
            // screen is active.
            TransitionOnTime = TimeSpan.FromSeconds(0);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
        }
        #endregion
        #region Load and Unload


        public override void LoadContent()
        {
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            
            backGround = content.Load<Texture2D>("BackGrounds/ControlsBG");
            font = content.Load<SpriteFont>("Fonts/MenuFontSmall");
            
            
        }

        public override void UnloadContent()
        {
            // Resetting SplashScreen.loaded together with unloading the music lets
            // BackgroundScreen reload and restart the menu music later.
            loaded = false;
            SplashScreen.loaded = false;
            MyGame.audioMusic.UnloadContent();
            content.Unload();
        }


        #endregion

        #region Update and Draw


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            
        }

        /// <summary>
        /// Input is read only when a controlling player is set; with no controlling player, presses
        /// are ignored.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            if (ControllingPlayer != null)
                HandlePlayerInput(input, (PlayerIndex)ControllingPlayer);
        }

        /// <summary>
        /// Looks for a new A press from the given player. On a hit it stops all music, queues the
        /// gameplay screen through LoadingScreen and leaves the loop. The return value is always
        /// true, whether or not A was pressed.
        /// </summary>
        bool HandlePlayerInput(InputState input, PlayerIndex playerIndex)
        {

            for (int i = 0; i < InputState.MaxInputs; i++)
            {
                if (input.IsNewButtonPress(Buttons.A, playerIndex, out playerIndex))
                {
                    MyGame.audioMusic.StopAllSounds();
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameplayScreen());
                    break;
                }
            }
            return true;
        }



        /// <summary>
        /// The background is stretched to a fixed 800x600 rectangle rather than to the viewport
        /// size, after the back buffer is cleared to black.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // Write any program text. using the spritebatch variable.
            spriteBatch.Begin();

            //draw the back ground
            
            spriteBatch.Draw(backGround, new Rectangle(0,0,800,600), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

            // Accept icon at the bottom-left of the text safe area, faded with the same transition
            // alpha as the background.
            spriteBatch.Draw(ScreenManager.Accept, new Vector2(MyGame.SafetyBoundsText.X, MyGame.SafetyBoundsText.Y + MyGame.SafetyBoundsText.Height - ScreenManager.Accept.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }


        #endregion
    }
}
