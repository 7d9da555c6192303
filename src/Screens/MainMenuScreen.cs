using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace GladiatorsEscapade
{
    /// <Summary>
    /// The main menu: tutorial, game, high scores, the full game while in trial, and exit.
    /// </Summary>
    class MainMenuScreen : MenuScreen
    {
        #region Initialisation
        /// <Summary>
        /// Constructor fills in the menu contents.
        /// </Summary>
        public MainMenuScreen()
            : base(Resources.MainMenu)
        {
            MenuEntry tutorialMenuEntry = new MenuEntry("Tutorial");
            MenuEntry playGameMenuEntry = new MenuEntry(Resources.SinglePlayer);
            MenuEntry highScoresMenuEntry = new MenuEntry(Resources.HighScores);
            MenuEntry exitMenuEntry = new MenuEntry(Resources.Exit);

            tutorialMenuEntry.Selected += TutorialMenuEntrySelected;
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            highScoresMenuEntry.Selected += HighScoresMenuEntrySelected;
            exitMenuEntry.Selected += OnCancel;

            MenuEntries.Add(tutorialMenuEntry);
            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(highScoresMenuEntry);

            // The full game is offered only while it has not been bought.
            if (Guide.IsTrialMode)
            {
                MenuEntry buyGameMenuEntry = new MenuEntry(Resources.BuyGame);
                buyGameMenuEntry.Selected += BuyGameMenuEntrySelected;
                MenuEntries.Add(buyGameMenuEntry);
            }

            MenuEntries.Add(exitMenuEntry);
        }
        #endregion

        #region Handle Input
        /// <Summary>
        /// Starts the tutorial. The menu music stops here, as ControlScreen stops it before a game.
        /// </Summary>
        void TutorialMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MyGame.audioMusic.StopAllSounds();
            SplashScreen.loaded = false;

            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, new TutorialScreen());
        }

        /// <Summary>
        /// Opens the difficulty menu.
        /// </Summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new DifficultyMenuBG(), e.PlayerIndex);
        }

        /// <Summary>
        /// Shows the high scores.
        /// </Summary>
        void HighScoresMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new HighScoresScreen(), e.PlayerIndex);
        }

        /// <Summary>
        /// Offers the full game.
        /// </Summary>
        void BuyGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new BuyGameScreen(), e.PlayerIndex);
        }

        /// <Summary>
        /// Asks whether to leave the game when Exit is chosen or the menu is cancelled.
        /// </Summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen(Resources.ConfirmExitSample);

            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }

        /// <Summary>
        /// Ends the game once the exit has been confirmed.
        /// </Summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }
        #endregion
    }
}
