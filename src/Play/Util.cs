using Microsoft.Xna.Framework;

namespace GladiatorsEscapade
{
    /// <summary>
    /// Waiting in game time for screens that keep their own clock.
    /// </summary>
    static class Util
    {
        /// <summary>
        /// Adds this frame's seconds to timeNow; true once timeNow has reached the given seconds,
        /// and then, when reset is set, timeNow goes back to zero.
        /// </summary>
        public static bool Wait(GameTime gameTime, ref float timeNow, float seconds, bool reset = false)
        {
            timeNow += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (timeNow >= seconds)
            {
                if (reset)
                {
                    timeNow = 0f;
                }
                return true;
            }
            return false;
        }
    }
}
