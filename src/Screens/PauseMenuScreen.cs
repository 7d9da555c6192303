using System;
using Microsoft.Xna.Framework;

namespace GladiatorsEscapade
{
    /// <Summary>
    /// The pause menu comes up over the game, letting the player resume or quit to the main menu.
    /// </Summary>
    class PauseMenuScreen : MenuScreen
    {
        #region Fields
        /// <Summary>
        /// The manager of the paused game's screens.
        /// </Summary>
        ScreenManager m_screenManager;
        #endregion

        #region Initialisation
        /// <Summary>
        /// Constructor.
        /// </Summary>
        public PauseMenuScreen(ScreenManager screenManager)
            : base(Resources.Paused)
        {
            m_screenManager = screenManager;

            // Flag that there is no need for the game to transition
            // off when the pause menu is on top of it.
            IsPopup = true;

            MenuEntry resumeGameMenuEntry = new MenuEntry(Resources.ResumeGame);
            MenuEntry quitGameMenuEntry = new MenuEntry(Resources.QuitGame);

            resumeGameMenuEntry.Selected += OnCancel;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }
        #endregion

        #region Handle Input
        /// <Summary>
        /// Asks whether to quit the game.
        /// </Summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(Resources.ConfirmQuitGame);

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            m_screenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        /// <Summary>
        /// Goes back to the main menu once quitting has been confirmed.
        /// </Summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(m_screenManager, false, ControllingPlayer, new BackgroundScreen(),
                new MainMenuScreen());
        }
        #endregion

        #region Draw
        /// <Summary>
        /// Darkens the game beneath the menu.
        /// </Summary>
        public override void Draw(GameTime gameTime)
        {
            m_screenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            base.Draw(gameTime);
        }
        #endregion
    }
}
