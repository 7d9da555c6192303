using System;
using Microsoft.Xna.Framework;

namespace GladiatorsEscapade
{
    /// <Summary>
    /// The difficulty menu: sets the difficulty and opens the controls screen before a game.
    /// </Summary>
    class DifficultyMenuBG : MenuScreen
    {
        #region Fields
        /// <Summary>
        /// The difficulty of the game and the tutorial: 1 easy, 2 normal, 3 hard.
        /// </Summary>
        public static int Difficulty = 1;
        #endregion

        #region Initialisation
        /// <Summary>
        /// Constructor fills in the menu contents.
        /// </Summary>
        public DifficultyMenuBG()
            : base("Difficulty")
        {
            MenuEntry easyMenuEntry = new MenuEntry("Easy");
            MenuEntry normalMenuEntry = new MenuEntry("Normal");
            MenuEntry hardMenuEntry = new MenuEntry("Hard");
            MenuEntry backMenuEntry = new MenuEntry(Resources.Back);

            easyMenuEntry.Selected += EasyMenuEntrySelected;
            normalMenuEntry.Selected += NormalMenuEntrySelected;
            hardMenuEntry.Selected += HardMenuEntrySelected;
            backMenuEntry.Selected += OnCancel;

            MenuEntries.Add(easyMenuEntry);
            MenuEntries.Add(normalMenuEntry);
            MenuEntries.Add(hardMenuEntry);
            MenuEntries.Add(backMenuEntry);
        }
        #endregion

        #region Handle Input
        /// <Summary>
        /// Easy game.
        /// </Summary>
        void EasyMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            StartGame(1, e.PlayerIndex);
        }

        /// <Summary>
        /// Normal game.
        /// </Summary>
        void NormalMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            StartGame(2, e.PlayerIndex);
        }

        /// <Summary>
        /// Hard game.
        /// </Summary>
        void HardMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            StartGame(3, e.PlayerIndex);
        }

        /// <Summary>
        /// Sets the difficulty and shows the controls, whose A starts the game.
        /// </Summary>
        void StartGame(int difficulty, PlayerIndex playerIndex)
        {
            Difficulty = difficulty;

            LoadingScreen.Load(ScreenManager, false, playerIndex, new ControlScreen());
        }
        #endregion
    }
}
