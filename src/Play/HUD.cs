//Projcet     : Gladiators Escapade
//File        : HUD.cs
//Description : Draws the Graphical User Interface for the gameplay screen
//Date        : 17 March 2012

#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace GladiatorsEscapade
{
    /// <summary>
    /// Mirrors a few player values into its own fields and draws the gameplay HUD from those
    /// copies: title, health bar, life icons, two inventory slots, rock count and a marker beside
    /// the selected slot. LoadContent must run first, because every draw method uses the fonts and
    /// textures it loads. UpDateHUD copies lives, health, rock count and the slot strings from the
    /// Player each frame. DrawHUD and ToolImage read only those copies, so UpDateHUD must run
    /// before them for the HUD to match the player. ToolImage swaps each slot's texture to match
    /// the item named in that slot, and DrawHUDSand draws a sand panel on its own.
    /// </summary>
    class HUD
    {
        #region Constants
        /// <summary>
        /// Time limit in milliseconds for isDelay: it returns true once the accumulated timer goes
        /// past 4000, which is four seconds of game time.
        /// </summary>
        const float interval = 4000f;
        #endregion

        #region Graphical Assets
        SpriteFont m_fontHUD;
        SpriteFont m_fontTitle;

        //HUD Assest
        Texture2D m_imgSpade;
        Texture2D m_imgSword;
        Texture2D m_imgShield;
        Texture2D m_imgKey;
        Texture2D m_imageLives;
        /// <summary>
        /// Both slot textures start as the empty-slot art in LoadContent and are replaced only by
        /// ToolImage.
        /// </summary>
        Texture2D m_imgSlot1;
        Texture2D m_imgSlot2;
        Texture2D m_imgHealthBar;
        /// <summary>
        /// Marker texture that DrawHUD places beside whichever slot m_thePlayersSlot names.
        /// </summary>
        Texture2D m_currentChoice;

        Texture2D m_sandBG;
        #endregion

        #region Strings
        //String for Player Values
        int m_thePlayersLives;
        /// <summary>
        /// DrawHUD treats this as a percentage and divides it by 100 to size the green bar, so 50
        /// draws the green part at half the texture's width.
        /// </summary>
        float m_thePlayersHealth;
        int m_thePlayersRockCount;
        string m_thePlayersSlot1;
        string m_thePlayersSlot2;
        /// <summary>
        /// Selected slot; DrawHUD compares it against "SLOT_ONE" and "SLOT_TWO".
        /// </summary>
        string m_thePlayersSlot;


        //String For Help Menu One, Three
        const string m_toolTitle = "GLADIATORS ESCAPADE";
        const string m_keyOne = "Spade: cost 0 rocks ";
        const string m_keyTwo = "Sword: cost 3 rocks ";
        const string m_keyThree = "Shield: cost 2 rocks ";
        const string m_keyFive = "Key: cost 2 rocks ";


        Vector2 m_toolsTitlePos = new Vector2(105f, 130f);
        Vector2 m_createSpadePos = new Vector2(100f, 188f);
        Vector2 m_createSwordPos = new Vector2(100f, 248f);
        Vector2 m_createShieldPos = new Vector2(100f, 308f);
        Vector2 m_createSlingShotPos = new Vector2(100.0f, 368.0f);
        Vector2 m_createKeyPos = new Vector2(100.0f, 368.0f);

        Vector2 m_imageSpadePos = new Vector2(50f, 180f);
        Vector2 m_imageSwordPos = new Vector2(50f, 240f);
        Vector2 m_imageShieldPos = new Vector2(50f, 300f);
        Vector2 m_imageSlingShotPos = new Vector2(50f, 360f);
        Vector2 m_imageKeyPos = new Vector2(50f, 360f);

        //Strings for Combined HUD
        string m_stringHealth = "Health";
        string m_stringLives = "Lives";
        string m_stringInventory = "Inventory";
        string m_stringRockCount = "Rock Count:";

        //Combined HUD Vectors
        Vector2 m_vectHealth = new Vector2(170, 160);
        /// <summary>
        /// Text and icons placed from these fields use fixed screen coordinates, while the title,
        /// rock count and sand are offset from MyGame.SafetyBoundsBG.
        /// </summary>
        Vector2 m_vectLives = new Vector2(180, 90);
        Vector2 m_vectInventory = new Vector2(440, 90);
        Vector2 m_vectSlot = new Vector2(350, 90);
        Vector2 m_vectRockCount = new Vector2(700, 40);
        Vector2 m_vectLivesImage = new Vector2(140, 90);
        Vector2 m_vectRock_Count = new Vector2(840, 42);
        /// <summary>
        /// Anchor for slot one. Slot two is drawn 110 px to its right, and the selection marker
        /// goes 50 px left of it or 60 px right of it.
        /// </summary>
        Vector2 m_vectSlotImage = new Vector2(430, 130);
        #endregion

        #region Call Backs
        Utilities m_healthBonusDelay = new Utilities();
        #endregion

        #region Get variables from player
        /// <summary>
        /// These readers take the Player by ref but only read from it, copying each value into a
        /// field so the draw methods never touch the Player.
        /// </summary>
        private void GetPlayerLives(ref Player thePlayer)
        {
            m_thePlayersLives = thePlayer.LivesCount;
        }

        private void GetPlayersRockCount(ref Player theplayer)
        {
            m_thePlayersRockCount = theplayer.RockCount;
        }

        private void GetPlayersHealth(ref Player thePlayer)
        {
            m_thePlayersHealth = thePlayer.PlayerHealth;
        }

        private void GetPlayerSlot1(ref Player thePlayer)
        {
            m_thePlayersSlot1 = thePlayer.SlotOne;
        }

        private void GetPlayerSlot2(ref Player thePlayer)
        {
            m_thePlayersSlot2 = thePlayer.SlotTwo;
        }
        private void GetSlot(ref Player thePlayer)
        {
            m_thePlayersSlot = thePlayer.SelectSlot;
        }
        #endregion

        #region Constructor
        public HUD()
        {
        }
        #endregion

        #region Simple Content Load
        /// <summary>
        /// Both slot textures load the same empty-slot asset, so the inventory shows empty until
        /// ToolImage sees item names.
        /// </summary>
        public void LoadContent(ref ContentManager content)
        {
            #region Loads fonts
            m_fontHUD = content.Load<SpriteFont>("HUD/HUD");
            m_fontTitle = content.Load<SpriteFont>("HUD/HUDTitle");
            #endregion

            #region Load HUD Assest
            m_imgSpade = content.Load<Texture2D>("HUD/Spade");
            m_imgSword = content.Load<Texture2D>("HUD/Sword");
            m_imgShield = content.Load<Texture2D>("HUD/Shield");
            m_imgKey = content.Load<Texture2D>("HUD/Key");
            m_imageLives = content.Load<Texture2D>("HUD/Lives");

            m_imgSlot1 = content.Load<Texture2D>("HUD/EmptySlot");
            m_imgSlot2 = content.Load<Texture2D>("HUD/EmptySlot");
            m_imgHealthBar = content.Load<Texture2D>("HUD/HealthBar");
            m_currentChoice = content.Load<Texture2D>("HUD/Choice");

            m_sandBG = content.Load<Texture2D>("HUD/Sand");
            #endregion
        }
        #endregion

        #region Update Called by Game Play Screen
        /// <summary>
        /// Captures a snapshot of six player values in one place. Any value changed on the player
        /// after this call will not show until the next call.
        /// </summary>
        public void UpDateHUD(ref GameTime theGameTime, ref Player thePlayer)
        {
            #region Gets variables from player
            GetPlayerLives(ref thePlayer);
            GetPlayersHealth(ref thePlayer);
            GetPlayersRockCount(ref thePlayer);
            GetPlayerSlot1(ref thePlayer);
            GetPlayerSlot2(ref thePlayer);
            GetSlot(ref thePlayer);
            #endregion
        }
        #endregion

        #region Draw Called by Game Play Screen
        public void DrawHUDSand(ref GameTime theGameTime, ref SpriteBatch spriteBatch)
        {
            // Draws the 640x320 top-left region of the sand texture unscaled, 14 px right of and
            // 190 px below the background safe area's corner.
            spriteBatch.Draw(m_sandBG,
                new Vector2(MyGame.SafetyBoundsBG.X + 14, MyGame.SafetyBoundsBG.Y + 190), new Rectangle(0, 0, 640, 320),
                Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Never calls Begin or End, so the caller must already have begun spriteBatch. Everything
        /// drawn here uses layer depth 0 in submission order, so later draws cover earlier ones.
        /// </summary>
        public void DrawHUD(ref GameTime theGameTime, ref SpriteBatch spriteBatch)
        {

            #region draws the tools HUD
            // The title is drawn twice, a black copy shifted by (1,1) and then a gold copy on top,
            // which makes a drop shadow. Its X is the safe area's centre minus 117 px.
            spriteBatch.DrawString(m_fontHUD, m_toolTitle,
                   new Vector2(MyGame.SafetyBoundsBG.Center.X - 117, MyGame.SafetyBoundsBG.Y) + Vector2.One, Color.Black);
            spriteBatch.DrawString(m_fontHUD, m_toolTitle,
                   new Vector2(MyGame.SafetyBoundsBG.Center.X - 117, MyGame.SafetyBoundsBG.Y), Color.Gold);
            #endregion

            #region Draws the HUD
            // Draw "Health" static. Health bar is drawn in the next sectio
            spriteBatch.DrawString(m_fontHUD, m_stringHealth, m_vectHealth, Color.Black);
            // For the labels the order of offsets is reversed: black sits at the base position and
            // gold at (+1,+1), so the gold lies over the black and down to the right.
            spriteBatch.DrawString(m_fontHUD, m_stringHealth,
                   new Vector2(m_vectHealth.X + 1, m_vectHealth.Y + 1), Color.Gold);


            // Draw "Lives"
            spriteBatch.DrawString(m_fontHUD, m_stringLives, m_vectLives, Color.Black);
            spriteBatch.DrawString(m_fontHUD, m_stringLives,
                   new Vector2(m_vectLives.X + 1, m_vectLives.Y + 1), Color.Gold);

            // Write the number of lives
            for (int i = 0; i < m_thePlayersLives; i++)
            {
                // Each life icon is 40 px apart, starting 10 px right of and 32 px below
                // m_vectLivesImage. For example, 3 lives gives icons at X 150, 190 and 230, all at
                // Y 122. Zero or negative lives draw none.
                spriteBatch.Draw(m_imageLives,
                       new Vector2(m_vectLivesImage.X + (i * 40) + 10, m_vectLivesImage.Y + 32),
                       Color.White);
            }

            // Draw "Inventory"
            spriteBatch.DrawString(m_fontHUD, m_stringInventory, m_vectInventory, Color.Black);
            spriteBatch.DrawString(m_fontHUD, m_stringInventory,
                   new Vector2(m_vectInventory.X + 1, m_vectInventory.Y + 1), Color.Gold);

            //Draw the slots for the items
            spriteBatch.Draw(m_imgSlot1, m_vectSlotImage, Color.White);
            // Slot two shares slot one's Y and sits 110 px further right.
            spriteBatch.Draw(m_imgSlot2, new Vector2(m_vectSlotImage.X + 110, m_vectSlotImage.Y), Color.White);

            // Draw the Rock Inventory
            spriteBatch.DrawString(m_fontHUD, m_stringRockCount,
                       new Vector2(MyGame.SafetyBoundsBG.X + 370, MyGame.SafetyBoundsBG.Y + 140) + Vector2.One, Color.Black);
            spriteBatch.DrawString(m_fontHUD, m_stringRockCount,
            new Vector2(MyGame.SafetyBoundsBG.X + 370, MyGame.SafetyBoundsBG.Y + 140), Color.Gold);

            // The count is drawn 140 px right of its label (510 minus 370), with the same
            // black-under-gold shadow as the label.
            spriteBatch.DrawString(m_fontHUD,
                      m_thePlayersRockCount.ToString(), new Vector2(MyGame.SafetyBoundsBG.X + 510, MyGame.SafetyBoundsBG.Y + 140) + Vector2.One, Color.Black);
            spriteBatch.DrawString(m_fontHUD,
                       m_thePlayersRockCount.ToString(), new Vector2(MyGame.SafetyBoundsBG.X + 510, MyGame.SafetyBoundsBG.Y + 140), Color.Gold);

            // Draw the red player health bar
            spriteBatch.Draw(m_imgHealthBar, new Rectangle(148, 190, m_imgHealthBar.Width, 11),
                                        new Rectangle(0, 0, m_imgHealthBar.Width, 11), Color.Red);

            // Draw the green player health when healthy
            spriteBatch.Draw(m_imgHealthBar,
                    new Rectangle(148, 190, (int)(m_imgHealthBar.Width * (m_thePlayersHealth / 100f)), 11),
                    new Rectangle(0, 11, m_imgHealthBar.Width, 11), Color.LimeGreen);
            #endregion

            #region Draws the circlet to tell which weapon is active
            // Indicates which slot is currently selected
            if (m_thePlayersSlot == "SLOT_ONE")
            {
                // Marker for slot one, placed 50 px left of the first slot. Any other value,
                // including null, matches neither branch and draws no marker.
                spriteBatch.Draw(m_currentChoice, new Vector2(m_vectSlotImage.X - 50, m_vectSlotImage.Y), Color.White);
            }
            else if (m_thePlayersSlot == "SLOT_TWO")
            {
                // Marker for slot two, placed 60 px right of the first slot's anchor, which is 50
                // px left of slot two's own position.
                spriteBatch.Draw(m_currentChoice, new Vector2(m_vectSlotImage.X + 60, m_vectSlotImage.Y), Color.White);
            }
            #endregion
        }
        #endregion

        #region Browses which tool is in the player's inventory slot
        /// <summary>
        /// Must follow UpDateHUD, because it switches on the slot names copied there. A name
        /// outside the five cases hits default and leaves the slot's previous texture in place.
        /// ContentManager caches assets by name, so reloading an already loaded texture each call
        /// returns the cached instance and does not read the file again.
        /// </summary>
        public void ToolImage(ref ContentManager content)
        {
            switch (m_thePlayersSlot1)
            {
                case "Empty":
                    m_imgSlot1 = content.Load<Texture2D>("HUD/EmptySlot");
                    break;
                case "Sword":
                    m_imgSlot1 = content.Load<Texture2D>("HUD/Sword");
                    break;
                case "Shield":
                    m_imgSlot1 = content.Load<Texture2D>("HUD/Shield");
                    break;
                case "Spade":
                    m_imgSlot1 = content.Load<Texture2D>("HUD/Spade");
                    break;
                case "Key":
                    m_imgSlot1 = content.Load<Texture2D>("HUD/Key");
                    break;
                default:
                    break;
            }

            // Same name-to-texture mapping as slot one, applied to the second slot.
            switch (m_thePlayersSlot2)
            {
                case "Empty":
                    m_imgSlot2 = content.Load<Texture2D>("HUD/EmptySlot");
                    break;
                case "Sword":
                    m_imgSlot2 = content.Load<Texture2D>("HUD/Sword");
                    break;
                case "Shield":
                    m_imgSlot2 = content.Load<Texture2D>("HUD/Shield");
                    break;
                case "Spade":
                    m_imgSlot2 = content.Load<Texture2D>("HUD/Spade");
                    break;
                case "Key":
                    m_imgSlot2 = content.Load<Texture2D>("HUD/Key");
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Calls back functions for time delay
        /// <summary>
        /// Adds this frame's elapsed milliseconds to the static Player.m_timer shared with the
        /// Player class and reports whether it has passed interval. The timer is only increased
        /// here, so once past 4000 it keeps returning true until other code lowers Player.m_timer.
        /// </summary>
        private bool isDelay(GameTime gameTime)
        {
            Player.m_timer = Player.m_timer + (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            if (Player.m_timer > interval)
                return true;
            else
                return false;
        }
        #endregion
    }
}
