using Microsoft.Xna.Framework;

namespace GladiatorsEscapade
{
    /// <summary>
    /// A delay counter in game time (one per thing that waits), and pixel snapping.
    /// </summary>
    class Utilities
    {
        #region Fields

        float m_elapsed;

        #endregion

        #region Methods

        /// <summary>
        /// Adds this frame's game time to the count; true once the count has reached the interval,
        /// and then, when reset is set, the count starts again from zero.
        /// </summary>
        public bool isDelay(GameTime gameTime, float milliseconds, bool reset)
        {
            m_elapsed += (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            if (m_elapsed >= milliseconds)
            {
                if (reset)
                {
                    m_elapsed = 0f;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Snaps a position to whole pixels (dropping the fraction) and returns it.
        /// </summary>
        public static Vector2 intConvert(ref float x, ref float y)
        {
            x = (int)x;
            y = (int)y;
            return new Vector2(x, y);
        }

        #endregion
    }
}
