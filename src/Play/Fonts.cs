using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <summary>
    /// The HUD fonts, loaded once by the game screens.
    /// </summary>
    static class Fonts
    {
        #region Fields

        /// <summary>
        /// The small HUD font (Fonts/HUDSmall).
        /// </summary>
        public static SpriteFont HUDSmall;

        /// <summary>
        /// The large HUD font (Fonts/HUDLarge).
        /// </summary>
        public static SpriteFont HUDLarge;

        #endregion

        #region Methods

        /// <summary>
        /// Loads the HUD fonts.
        /// </summary>
        public static void LoadContent(GraphicsDevice graphicsDevice, ContentManager content)
        {
            HUDSmall = content.Load<SpriteFont>("Fonts/HUDSmall");
            HUDLarge = content.Load<SpriteFont>("Fonts/HUDLarge");
        }

        #endregion
    }
}
