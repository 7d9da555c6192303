/*
 * Plays a logo video once, then hands over to Logo2Screen after Util.Wait with a two-second
 * argument reports true and the player has stopped. LoadContent must run before Update or Draw,
 * because it creates the video player they both use. The screen owns its own content manager,
 * which UnloadContent empties.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GladiatorsEscapade
{
    class LogoScreen: GameScreen
    {
        bool videoPlayed = false;
        Video video;
        VideoPlayer videoPlayer;
        ContentManager m_ContentManager;

        float timeNow;

        #region Initialisation
        public LogoScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
        }

        /// <Summary>
        /// Load the video content for the Logo Screen.
        /// </Summary>
        public override void LoadContent()
        {
            // The content manager is created only once, so a repeated LoadContent reuses it.
            if (this.m_ContentManager == null)
                m_ContentManager = new ContentManager(
                    ScreenManager.Game.Services, "Content");
            
            // Loading through this screen's own manager lets UnloadContent release the video
            // without touching the game's shared content.
            video = m_ContentManager.Load<Video>("DORDEVEXAnimation");
            videoPlayer = new VideoPlayer();
        }
        #endregion

        #region Unload
        /// <Summary>
        /// Unloads content for the Logo Screen.
        /// </Summary>
        public override void UnloadContent()
        {
            m_ContentManager.Unload();
        }
        #endregion

        #region Update
        /// <Summary>
        /// Plays the logo video and moves on once it has stopped.
        /// </Summary>
        public override void Update(GameTime theGameTime,
            bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The flag makes Play run on the first Update only, not on every frame.
            if (videoPlayed == false)
            {
                videoPlayer.Play(video);
                videoPlayed = true;
            }

            // timeNow is passed by reference, so its value carries from one frame to the next.
            if (Util.Wait(theGameTime, ref timeNow, 2f) == true)
            {
                if (videoPlayer.State == MediaState.Stopped)
                {
                    ExitScreen();
                    ScreenManager.AddScreen(new Logo2Screen(), null);
                    // On the frame the screen exits, base.Update runs twice: first here with
                    // coveredByOtherScreen true, then again below with false.
                    base.Update(theGameTime, otherScreenHasFocus, true);
                }
            }

            base.Update(theGameTime, otherScreenHasFocus, false);   
        }
        #endregion

        #region draw
        /// <Summary>
        /// Draws the logo screen.
        /// </Summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            // The current video frame is stretched to a fixed 800 by 600 rectangle at the origin,
            // whatever the video's own size.
            spriteBatch.Draw(videoPlayer.GetTexture(), new Rectangle(0,0,800,600), Color.White);
            spriteBatch.End();
        }
        #endregion
    }
}
