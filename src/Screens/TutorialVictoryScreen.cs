using System;
using Microsoft.Xna.Framework;

namespace GladiatorsEscapade
{
    /// <Summary>
    /// Shown once the tutorial has been finished; goes back to the main menu.
    /// </Summary>
    class TutorialVictoryScreen : GameOverScreen
    {
        #region Initialise Screen
        /// <Summary>
        /// Constructor.
        /// </Summary>
        public TutorialVictoryScreen()
        {
            m_backGroundName = "BackGrounds/TutorialVictoryBG";
            m_title = "WELL DONE";
            m_titleColor = Color.Gold;
            m_text = "You have finished the tutorial.\nNow escape the arena for real.";
        }
        #endregion
    }
}
