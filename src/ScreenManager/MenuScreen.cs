using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <summary>
    /// Base class of the menus: a title over a list of entries; up and down move the selection
    /// (wrapping round, with the scroll sound), select raises the entry's event, cancel leaves.
    /// </summary>
    abstract class MenuScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// List order is both the display order and the selection order.
        /// </summary>
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        /// <summary>
        /// Wraps within the list. Assumes at least one entry: with an empty list, select indexes
        /// nothing and throws.
        /// </summary>
        int selectedEntry = 0;
        string menuTitle;

        #endregion

        #region Properties

        /// <summary>
        /// The entries of the menu, which derived menus fill.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Loads the scroll sound that a move plays.
        /// </summary>
        public override void LoadContent()
        {
            MyGame.audioSoundFX.LoadSound("Scroll", "Audio/ScrollEffect");
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// Moves the selection, or selects or cancels, for the controlling player.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Up and down are both checked. Pressing both in one frame leaves the selection in
            // place but plays the sound twice.
            if (input.IsMenuUp(ControllingPlayer))
            {
                selectedEntry--;

                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;

                MyGame.audioSoundFX.PlaySound("Scroll", false);
            }

            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;

                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;

                MyGame.audioSoundFX.PlaySound("Scroll", false);
            }

            PlayerIndex playerIndex;

            // Select wins over cancel in the same frame. playerIndex is the player who actually
            // pressed.
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                OnSelectEntry(selectedEntry, playerIndex);
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }

        /// <summary>
        /// Raises the selected entry's event.
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[entryIndex].OnSelectEntry(playerIndex);
        }

        /// <summary>
        /// Leaves the menu.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Leaves the menu: an entry's event handler.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the entries' selection fades.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            for (int i = 0; i < menuEntries.Count; i++)
            {
                // Only the active screen shows a selection, so entries fade while another screen
                // has focus.
                bool isSelected = IsActive && (i == selectedEntry);

                menuEntries[i].Update(this, isSelected, gameTime);
            }
        }

        /// <summary>
        /// Draws the title and the entries, sliding in and out with the transition.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // The entries slide in from the right as the screen comes on.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            Vector2 position = new Vector2(MyGame.SafetyBoundsText.Center.X,
                                           MyGame.SafetyBoundsText.Y + 150);

            spriteBatch.Begin();

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                // Offsets go on a copy, so they never build up down the list.
                Vector2 entryPosition = position;

                // Entries come in from up to 256 px right and leave up to 512 px left. Example:
                // offset 0.25 gives 64 px or 128 px.
                if (ScreenState == ScreenState.TransitionOn)
                    entryPosition.X += transitionOffset * 256;
                else
                    entryPosition.X -= transitionOffset * 512;

                menuEntry.Draw(this, entryPosition, IsActive && (i == selectedEntry), gameTime);

                // Each entry's own height advances the next one.
                position.Y += menuEntry.GetHeight(this);
            }

            // The title, centred above the entries, slides up as the screen goes.
            Vector2 titlePosition = new Vector2(MyGame.SafetyBoundsText.Center.X,
                                                MyGame.SafetyBoundsText.Y + 60);
            Vector2 titleOrigin = font.MeasureString(menuTitle) / 2;
            Color titleColor = new Color(255, 215, 0, (int)TransitionAlpha);

            // Example: a fully transitioned title sits 100 px above its resting place.
            titlePosition.Y -= transitionOffset * 100;

            // The shadow is drawn first so the gold title lies over it.
            spriteBatch.DrawString(font, menuTitle, titlePosition + Vector2.One,
                                   new Color(0, 0, 0, (int)TransitionAlpha), 0, titleOrigin, 1f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, menuTitle, titlePosition, titleColor, 0,
                                   titleOrigin, 1f, SpriteEffects.None, 0);

            spriteBatch.End();
        }

        #endregion
    }
}
