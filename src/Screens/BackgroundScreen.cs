/*
 * Menu backdrop screen: loads the menu background and scroll sound, and starts the menu music only
 * while the static SplashScreen.loaded flag is false. It then sets that flag so later loads do not
 * restart the music. ControlScreen.UnloadContent clears the flag again, so the next load of this
 * screen restarts the music. LoadContent also reads the controlling gamer's tag and picture into
 * the shared static Name and into fields that Draw uses. Draw fades the background and the
 * Accept/Back button icons by TransitionAlpha, and shows the picture and name only while that
 * gamer is signed in.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Microsoft.Xna;

using System.Threading;

namespace GladiatorsEscapade
{
    /// <summary>
    /// Draws the menu background together with the signed-in gamer's picture and name.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        #region Fields

        ContentManager content;
        Texture2D backgroundTexture;

        //This is defualt string to put in gamer string
        public static String Name = "";

        /// <summary>
        /// Picture, name and font are loaded only when a gamer is signed in at load time. The guest
        /// branch sets just the name.
        /// </summary>
        Texture2D gamerPic;
        String gamerName;
        Vector2 gamerPicPosition;
        Vector2 gamerNamePosition;
        SpriteFont font;
        

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public BackgroundScreen()
        {             
            // Fades in over half a second and disappears at once when removed.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
        }

        public override void LoadContent()
        {
            // The content manager is created once and then kept, so reloading this screen reuses
            // it.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            //if this is the splash screen then start the menu music.
            if (!(SplashScreen.loaded))
            {  
                // Starts the looping menu music and sets the flag so repeated loads of this screen
                // do not restart it.
                MyGame.audioMusic.LoadSound("MenuMusic", "Audio/Music/MenuMusic");
                MyGame.audioMusic.PlaySound("MenuMusic", true);
                SplashScreen.loaded = true;
            }
            
            
            backgroundTexture = content.Load<Texture2D>("BackGrounds/MenuBG");

            // load the drop down scroll sound
            MyGame.audioSoundFX.LoadSound("Scroll", "Audio/ScrollEffect");

            // Any exception from the gamer lookup is swallowed, leaving gamerName and Name as they
            // were. This includes the exception thrown when casting a null ControllingPlayer to
            // PlayerIndex.
            try
            {
                if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
                {
                    gamerName = Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Gamertag;
                    gamerName = gamerName.ToUpper();
                    Name = gamerName;
                    gamerPic = Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].GetProfile().GamerPicture;
                    font = content.Load<SpriteFont>("Fonts/menufont");
                    // Safe-area corner plus half the picture size scaled by 0.6, which matches the
                    // origin used in Draw. A 64 px picture gives 64 / 2 = 32 by integer division,
                    // then 32 × 0.6 = 19.2 px on each axis.
                    gamerPicPosition = new Vector2(MyGame.SafetyBoundsBG.X, MyGame.SafetyBoundsBG.Y) + new Vector2(gamerPic.Width / 2 * 0.6f, gamerPic.Height / 2 * 0.6f);
                    // Sits 10 px below the full unscaled picture height. Draw then lifts the text
                    // 20 px.
                    gamerNamePosition = new Vector2(MyGame.SafetyBoundsBG.X, MyGame.SafetyBoundsBG.Y + gamerPic.Height + 10);
                }
                else
                {
                    // The guest path assigns no picture or font, and Draw skips the profile block
                    // when no gamer is signed in.
                    gamerName = "GUEST";
                    gamerName = gamerName.ToUpper();
                    Name = gamerName;
                }
            }
            catch//noone is logged in
            {
            }

            // Blocks the game thread for two seconds. ResetElapsedTime then stops the next update
            // from treating that pause as one long frame.
            Thread.Sleep(2000);
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            // Unloads the shared sound-effect manager, which also holds the scroll sound loaded
            // here.
            MyGame.audioSoundFX.UnloadContent();

            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passes false for coveredByOtherScreen, so the base update never treats this backdrop
            // as covered and keeps it visible beneath other screens.
            base.Update(gameTime, otherScreenHasFocus, false);
            

            MyGame.audioSoundFX.Update(gameTime);
        }


        #endregion

        #region Draw


        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // The transition alpha is used as a grey level, so fading in darkens everything drawn
            // from black up to full colour.
            byte fade = TransitionAlpha;

            // SpriteBlendMode.None draws the background opaque over the whole viewport. The later
            // batches use the default blending so the icons and text show over it.
            spriteBatch.Begin(SpriteBlendMode.None);

            spriteBatch.Draw(backgroundTexture, fullscreen,
                             new Color(fade, fade, fade));

            spriteBatch.End();

            // Logos on the bottom - Accept/A == Enter, Back/B = Back
            spriteBatch.Begin();
            // Accept icon goes at the bottom-left corner of the text safe area, and the Back icon
            // at the bottom-right.
            spriteBatch.Draw(ScreenManager.Accept, new Vector2(MyGame.SafetyBoundsText.X, MyGame.SafetyBoundsText.Y + MyGame.SafetyBoundsText.Height - ScreenManager.Accept.Height), new Color(fade, fade, fade));
            spriteBatch.Draw(ScreenManager.Back, new Vector2(MyGame.SafetyBoundsText.X + MyGame.SafetyBoundsText.Width - ScreenManager.Back.Width, 
                                                                                           MyGame.SafetyBoundsText.Y + MyGame.SafetyBoundsText.Height - ScreenManager.Back.Height), new Color(fade, fade, fade));
            spriteBatch.End();

            spriteBatch.Begin();
            //if someone is logged in
            try
            {
                // Sign-in is checked again every frame. The catch swallows any failure while
                // drawing the profile, and the End below still closes the batch.
                if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
                {
                    // Scaled to 0.6 around a 0.6-scaled half-size origin, which undoes the offset
                    // added to gamerPicPosition in LoadContent.
                    spriteBatch.Draw(gamerPic, gamerPicPosition + new Vector2(0.6f, 0.6f),
                        new Rectangle(0, 0, gamerPic.Width, gamerPic.Height),
                        new Color(fade, fade, fade),
                        0,
                        new Vector2(gamerPic.Width / 2 * 0.6f, gamerPic.Height / 2 * 0.6f), 0.6f,
                        SpriteEffects.None, 0);
                    
                    //shadow
                    spriteBatch.DrawString(font, gamerName,
                     gamerNamePosition - new Vector2(0, 20) + Vector2.One,
                     new Color(new Vector4(Color.Black.ToVector3(), fade / 255f)),
                                             0, Vector2.Zero, 0.3f, SpriteEffects.None, 0);
                    //font
                    spriteBatch.DrawString(font, gamerName,
                    gamerNamePosition - new Vector2(0, 20),
                    new Color(new Vector4(Color.Red.ToVector3(), fade / 255f)),
                                             0, Vector2.Zero, 0.3f, SpriteEffects.None, 0);
                }
            }
            catch
            {
            }
            spriteBatch.End();
        }
    }
    #endregion
}
