/*
 * Drives the player on a 32-pixel tile grid. Each frame UpDatePlayer reads the keyboard and
 * gamepad, turns or walks the sprite one pixel at a time until it lands on a grid line, crafts
 * tools from mined rocks into one of two slots named by strings, and applies a tool to the tile
 * directly ahead. After input it clamps the position, works out the tile ahead and tests the
 * level's wall and hole rectangles. It then checks for the exit and converts lost health into lost
 * lives. Difficulty, chosen in the constructor, sets lives, damage per hit, gold stolen per hit
 * and the starting clock that PlaceStart writes into Points. LoadContent must run before the first
 * update because it creates the sprite animation that all movement acts on.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;

namespace GladiatorsEscapade
{
    /// <summary>
    /// Lives, alive and active flags, the collision flag, the texture and the object rectangle are
    /// inherited from Objects. Contact damage comes in through TakeHealth and TakeHealthRogue,
    /// which callers invoke with the enemy to test.
    /// </summary>
    class Player : Objects
    {
        /// <summary>
        /// Direction the player faces. It decides which tile PlayersNextTile reports and which way
        /// the snap-to-grid branches in PlayerMovement keep walking.
        /// </summary>
        private enum PlayerFacing
        {
            Up,
            Down,
            Left,
            Right
        }

        /// <summary>
        /// Tool kinds. Only their ToString names are stored in SlotOne and SlotTwo, and every check
        /// compares against those names, with "Empty" for a free slot.
        /// </summary>
        private enum Inventory
        {
            Empty,
            Spade,
            Sword,
            Shield,
            Key
        }

        /// <summary>
        /// Which of the two slots newly crafted tools go into. SlotSelect toggles it and SelectSlot
        /// exposes it as text.
        /// </summary>
        private enum SlotSelector
        {
            SLOT_ONE,
            SLOT_TWO
        }

        /// <summary>
        /// Set when a trial-mode game wraps past level index 13 in UpdateLevel. It is static, so it
        /// is shared by every Player instance and readable without one.
        /// </summary>
        public static bool goBuyGame = false;

        //CONSTANTS
        private const int EOL_BONUS = 2500;
        /// <summary>
        /// Content path of the texture that LoadContent splits into 32x32 animation frames.
        /// </summary>
        private const string SPRITE_SHEET = "Player/PlayerSheet";
        /// <summary>
        /// Health removed per TakeHealth call. These initial values stand only when the constructor
        /// gets a difficulty other than 1, 2 or 3; otherwise it overwrites them.
        /// </summary>
        private float ENEMY_DAMAGE = 0.5f;
        private float ROGUE_DAMAGE = 0.8f;
        /// <summary>
        /// Points taken per damaging contact, clamped so the score never drops below zero.
        /// </summary>
        private int STEAL_GOLD = 15;
        /// <summary>
        /// Screen whose InitLevelEnemies runs on a level change. theTScreen is used instead when
        /// this is null, so one of the two must be set before the player reaches an exit.
        /// </summary>
        public GameplayScreen theScreen;
        public TutorialScreen theTScreen;
        /// <summary>
        /// Starting clock values that PlaceStart copies into Points.MinuteHand and
        /// Points.SecondsHand at every level start.
        /// </summary>
        private int MIN_HAND;
        private int SEC_HAND;

        /// <summary>
        /// Instance used for start and exit positions and for tile reads and writes. The collision
        /// rectangles, hole rectangles and level index are read as statics of Levels, so that level
        /// state is shared.
        /// </summary>
        Levels theLevel = new Levels();
        TrapsAndTreats theTnT = new TrapsAndTreats(DifficultyMenuBG.Difficulty);

        //PLAYER SPRITE
        private SpriteAnimation thePlayer;

        //KEYBOARD STATE
        KeyboardState m_currentKey;
        /// <summary>
        /// Last frame's keyboard state. Comparing it with the current state makes each tool, slot
        /// and action key fire once per press instead of every frame it is held.
        /// </summary>
        KeyboardState m_previousKey;
        GamePadState m_currentPad;
        /// <summary>
        /// Last frame's gamepad state, used the same way for button and trigger edges.
        /// </summary>
        GamePadState m_previousPad;

        //PROPERTIES
        private float m_playerHealth;
        /// <summary>
        /// Reading clamps stored health to 100 and writes the clamped value back into the field.
        /// </summary>
        public float PlayerHealth
        {
            get
            {
                if (m_playerHealth > 100)
                    return m_playerHealth = 100;
                else
                    return m_playerHealth;
            }
            set
            {                
                if (m_playerHealth < 101)
                    m_playerHealth = value;
            }
        }
        /// <summary>
        /// Slot contents are compared as text ("Empty", "Spade", "Sword", "Shield", "Key")
        /// throughout, so any value assigned here must use exactly those spellings.
        /// </summary>
        private string m_slotOne;
        public string SlotOne
        {
            get { return m_slotOne; }
            set { m_slotOne = value; }
        }
        private string m_slotTwo;
        public string SlotTwo
        {
            get { return m_slotTwo; }
            set { m_slotTwo = value; }
        }
        /// <summary>
        /// Static, so the rock count is shared by every Player instance. Mining an 'R' tile raises
        /// it to at most 5, and crafting spends it.
        /// </summary>
        private static int m_rockCount;
        public int RockCount
        {
            get { return m_rockCount; }
            set { m_rockCount = value; }
        }
        /// <summary>
        /// Top-left corner of the tile one step ahead in the facing direction, recomputed near the
        /// end of each update after clamping.
        /// </summary>
        private Vector2 m_nextTile;
        public Vector2 NextTile
        {
            get { return m_nextTile; }
            set { m_nextTile = value; }
        }
        /// <summary>
        /// Cleared by BusyState after any tool action and set again by a 600 ms delay in
        /// UpDatePlayer. While it is false the player can neither start a step, turn nor use tools.
        /// </summary>
        private bool m_isAble;
        /// <summary>
        /// True from the first pixel of a step until a snap branch lands the sprite on the grid.
        /// While true it blocks starting a new step, turning and tool use.
        /// </summary>
        private bool m_isWalking;
        public bool PlayerWalking
        {
            get { return m_isWalking; }
            set { m_isWalking = value; }
        }
        /// <summary>
        /// Milliseconds the current shield has been held. It is reset when a shield is crafted and
        /// accumulated by BreakShield.
        /// </summary>
        private float m_shieldTimer;
        /// <summary>
        /// Set by the change-level delay in UpdateLevel and cleared once the new level is in place.
        /// </summary>
        private bool m_change;
        public bool ChangeLevel
        {
            get { return m_change; }
            set { m_change = value; }
        }
        private SoundEffect m_playerHurt;
        private SoundEffectInstance m_hurtInstance;
        /// <summary>
        /// Uses left on the current sword. Crafting sets it to 2, each hit on a 'C' tile lowers it,
        /// and BreakSword empties the slot at 0.
        /// </summary>
        private int m_swordHits;
        public int SwordHits
        {
            get { return m_swordHits; }
            set { m_swordHits = value; }
        }
        /// <summary>
        /// Multiplier for the next bonus-life threshold. BonusLife grants a life at 30000 times
        /// this value in points.
        /// </summary>
        private int m_bonusCount;
        /// <summary>
        /// Guards the full-health exit bonus so it is added once per level. It is reset after each
        /// level change.
        /// </summary>
        public static bool m_isHealthBonus;
        public static float m_timer;

        /// <summary>
        /// Walking speed of 1 pixel per frame on each axis after the int cast, so a step across a
        /// 32-pixel tile takes 32 updates.
        /// </summary>
        private Vector2 m_forwardVelocity = new Vector2(1, 1);

        /// <summary>
        /// Enum copies of the slot contents, used only to produce the strings written to SlotOne
        /// and SlotTwo.
        /// </summary>
        private Inventory m_slot1;
        private Inventory m_slot2;
        /// <summary>
        /// Defaults to SLOT_ONE, the enum's first value.
        /// </summary>
        private SlotSelector m_currentSlot;
        private SoundLibrary theSound;

        /// <summary>
        /// Separate delay objects, so the tool cooldown, the level-change wait and the crate
        /// clearing each count their own time.
        /// </summary>
        private Utilities m_isAbleDelay = new Utilities();
        private Utilities m_changeLevelDelay = new Utilities();
        private Utilities m_crateDelay = new Utilities();

        private Vector2 m_currTile;
        /// <summary>
        /// Holds a copy of the sprite position taken near the end of each update.
        /// </summary>
        public Vector2 PlayerPosition
        {
            get { return m_currTile; }
            set { m_currTile = value; }
        }
        /// <summary>
        /// Current slot as its enum name, "SLOT_ONE" or "SLOT_TWO".
        /// </summary>
        public string SelectSlot
        {
            get { return m_currentSlot.ToString(); }
        }
        
        //Player Facing Direction
        private Utilities m_changeDirectionDelay = new Utilities();
        /// <summary>
        /// False right after an in-place turn. PlayerMovement only walks while it is true, and
        /// UpDatePlayer sets it back after a 150 ms delay, so a tap turns the player and a held key
        /// walks.
        /// </summary>
        private bool changeDir = true;
        /// <summary>
        /// Starts facing right, matching the Right_Stop animation set in LoadContent.
        /// </summary>
        private PlayerFacing m_playerFacing = PlayerFacing.Right;

        /// <summary>
        /// Difficulty 1, 2 or 3 sets lives, damage, gold stolen and the starting clock. For
        /// example, difficulty 2 gives 2 lives, 0.7 per enemy hit, 1.0 per rogue hit, 10 points
        /// stolen per hit and MIN_HAND 4 with SEC_HAND 0. Any other value leaves the field
        /// initialisers and the inherited lives count unchanged.
        /// </summary>
        public Player(int difficulty)
        {
            switch (difficulty)
            {
                case 1:
                    m_livesCount = 3;
                    ENEMY_DAMAGE = 0.5f;
                    ROGUE_DAMAGE = 0.8f;
                    STEAL_GOLD = 5;
                    SEC_HAND = 0;
                    MIN_HAND = 5;
                    break;
                case 2:
                    m_livesCount = 2;
                    ENEMY_DAMAGE = 0.7f;
                    ROGUE_DAMAGE = 1.0f;
                    STEAL_GOLD = 10;
                    SEC_HAND = 0;
                    MIN_HAND = 4;
                    break;
                case 3:
                    m_livesCount = 1;
                    ENEMY_DAMAGE = 0.9f;
                    ROGUE_DAMAGE = 1.2f;
                    STEAL_GOLD = 15;
                    SEC_HAND = 0;
                    MIN_HAND = 3;                  
                    break;
            }
            // Without a countdown the hands become MIN_HAND 0 and SEC_HAND 1, overriding the
            // difficulty values.
            if (!Points.IsCountdownOn)
            {
                SEC_HAND = 1;
                MIN_HAND = 0;
            }
            m_isAlive = true;
            m_playerHealth = 100;
            m_isCollision = false;
            m_slotOne = "Empty";
            m_slotTwo = "Empty";
            // Resets the static rock count, so constructing a new Player also empties the rocks
            // seen by any other instance.
            m_rockCount = 0;
            m_nextTile = Vector2.Zero;
            m_isAble = true;
            m_swordHits = 0;
            m_bonusCount = 1;
            m_isHealthBonus = false;
        }

        /// <summary>
        /// Both parameters are passed by reference. A null content manager is replaced with a new
        /// one rooted at "Content", and the caller receives that instance.
        /// </summary>
        public void LoadContent(ref ContentManager content, ref Points thePoints)
        {
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            //load player
            m_objectSprite = content.Load<Texture2D>(SPRITE_SHEET);

            //set up animations
            thePlayer = new SpriteAnimation(m_objectSprite);

            // Each direction gets a moving entry with 4 frames and a standing _Stop entry with 1
            // frame at the same sheet offsets. The second offset is 0 for Up, 32 for Right, 64 for
            // Down and 96 for Left.
            thePlayer.AddAnimation("Left_Stop", 0, 96, 32, 32, 1, 0.1f);
            thePlayer.AddAnimation("Left", 0, 96, 32, 32, 4, 0.1f);
            thePlayer.AddAnimation("Right", 0, 32, 32, 32, 4, 0.1f);
            thePlayer.AddAnimation("Right_Stop", 0, 32, 32, 32, 1, 0.1f);
            thePlayer.AddAnimation("Up_Stop", 0, 0, 32, 32, 1, 0.1f);
            thePlayer.AddAnimation("Up", 0, 0, 32, 32, 4, 0.1f);
            thePlayer.AddAnimation("Down_Stop", 0, 64, 32, 32, 1, 0.1f);
            thePlayer.AddAnimation("Down", 0, 64, 32, 32, 4, 0.1f);

            // The sprite animation must exist before PlaceStart below sets its position and resets
            // the slots, rocks and clock.
            thePlayer.CurrentAnimation = "Right_Stop";


            //placestart
            PlaceStart(ref thePoints);

            theSound = new SoundLibrary();
            theSound.LoadContent(ref content);

            m_playerHurt = content.Load<SoundEffect>("SoundLibrary/PlayerHurt");
            
            
        }

        public override void UnloadContent()
        {
        }

        /// <summary>
        /// Runs one frame of player logic, and the order matters. The input handlers read the
        /// previous states before those are overwritten. Movement runs before the bounds, next-tile
        /// and collision checks, so the IsCollision that PlayerMovement and ChangeDirection see is
        /// the result from the previous frame.
        /// </summary>
        public void UpDatePlayer(ref GameTime theGameTime, ref Points thePoints, ref Rogue theRogue, PlayerIndex p)
        {
            // Rebuilt at the sprite's 32x32 size from the position before this frame's movement.
            m_objectRect = new Rectangle((int)thePlayer.Position.X, (int)thePlayer.Position.Y, 32, 32);

            // if the player is active
            if (IsActive && IsAlive)
            {
                // Advances the current animation's timing before any input changes which animation
                // is active.
                thePlayer.Update(theGameTime);
                //Get out the keyboard state                
                m_currentPad = GamePad.GetState(p);
               
                m_currentKey = Keyboard.GetState();

                // Players Direction 
                ChangeDirection(m_currentKey, m_previousKey, m_currentPad, m_previousPad);
                if (!changeDir)
                {
                    // Re-enables walking 150 ms after a turn. Until then PlayerMovement only shows
                    // the standing frame.
                    changeDir = m_changeDirectionDelay.isDelay(theGameTime, 150, true);
                }

                //controls
                PlayerMovement(m_currentKey, m_previousKey, m_currentPad, ref thePoints);

                // Passes the static rock count by reference, so crafting spends it directly.
                ToolCreation(m_currentKey, m_previousKey, m_currentPad, m_previousPad, ref m_rockCount);

                SlotSelect(m_currentKey, m_previousKey, m_currentPad, m_previousPad);

                UseTools(m_currentKey, m_previousKey, SlotOne, SlotTwo, m_currentPad, m_previousPad);
                
                // Stored only after every handler has compared against them, so each press counts
                // as new for exactly one frame.
                m_previousKey = m_currentKey;
                m_previousPad = m_currentPad;

                BonusLife();



                //stop the player moving off the screen
                thePlayer.Position = BoundPlayer(thePlayer.Position);
                // Uses the clamped position and the current facing. UseTools earlier in this
                // update used the value from the previous frame; ClearCrate below uses this one.
                m_nextTile = PlayersNextTile(thePlayer.Position, m_playerFacing);

                theLevel.GetTileContents(m_nextTile);

                CheckCollision();

                UpdateLevel(theGameTime, ref thePoints);

                // Converts health below 1 into a lost life and writes the count back through
                // LivesCount.
                LivesCount = RemoveLife(ref m_playerHealth, ref m_livesCount);
                if (!m_isAble)//if players can use tools agian
                {
                    // Tool cooldown: m_isAble stays false until the 600 ms delay reports true
                    // after BusyState.
                    m_isAble = m_isAbleDelay.isDelay(theGameTime, 600, true);
                }
                // With no lives left the player is marked dead, which stops later calls from
                // running this block.
                if (LivesCount == 0)
                {
                    IsAlive = false;
                }


                PlayerPosition = thePlayer.Position;
                // Slot one is checked first for a sword or a shield. Crafting refuses a second
                // sword or shield while one is held, so at most one of each sits in the slots.
                if (SlotOne == "Sword")
                    SlotOne = BreakSword(theGameTime, 5000);
                else if (SlotTwo == "Sword")
                    SlotTwo = BreakSword(theGameTime, 5000);

                // The shield slot empties once BreakShield has counted more than 3500 ms since the
                // shield was crafted.
                if (SlotOne == "Shield")
                    SlotOne = BreakShield(theGameTime, 3500);
                else if (SlotTwo == "Shield")
                    SlotTwo = BreakShield(theGameTime, 3500);
                
                // Runs after the next tile has been updated, so it acts on the tile that is now
                // ahead.
                ClearCrate(theGameTime);             
            }
            
        }

        /// <summary>
        /// Sprite positions are playfield coordinates. The draw call adds the safety-area origin
        /// plus 14 and 190 pixels.
        /// </summary>
        public void DrawPlayer(ref GameTime theGameTime, ref SpriteBatch spriteBatch)
        {
            thePlayer.Draw(spriteBatch, MyGame.SafetyBoundsBG.X + 14, MyGame.SafetyBoundsBG.Y + 190);
        }

        //called through level sys for init and end of level
        private void PlaceStart(ref Points thePoints)
        {
            // Called from LoadContent and after each level change. It moves the sprite to the
            // level start and resets the cooldown, rocks, slots, sword uses and clock; the
            // selected slot carries over.
            thePlayer.Position = theLevel.GetStartPosition();
            m_isAble = true;
            m_rockCount = 0;
            SlotOne = "Empty";
            SlotTwo = "Empty";
            m_swordHits = 0;
            thePoints.MinuteHand = MIN_HAND;
            thePoints.SecondsHand = SEC_HAND;
        }

        /// <summary>
        /// A step starts only when the player is standing still, able, not colliding and not at the
        /// end of a level. The first four branches start a step, with left winning over right, up
        /// and down. Once m_isWalking is set they are skipped, and the facing branches keep moving
        /// 1 pixel per frame until the position reaches a multiple of 32, then snap and stop.
        /// Example: a right tap from X=64 moves through 65 to 96 over 32 frames and stops at 96.
        /// </summary>
        private void PlayerMovement(KeyboardState currentKey, KeyboardState PreviousKey, GamePadState curGamePad, ref Points thePoints)
        {
            // set up input booleans
            bool left = (currentKey.IsKeyDown(Keys.Left) || curGamePad.DPad.Left == ButtonState.Pressed || curGamePad.IsButtonDown(Buttons.LeftThumbstickLeft) || currentKey.IsKeyDown(Keys.A));
            bool right = (currentKey.IsKeyDown(Keys.Right) || curGamePad.DPad.Right == ButtonState.Pressed || curGamePad.IsButtonDown(Buttons.LeftThumbstickRight) || currentKey.IsKeyDown(Keys.D));
            bool up = (currentKey.IsKeyDown(Keys.Up) || curGamePad.DPad.Up == ButtonState.Pressed || curGamePad.IsButtonDown(Buttons.LeftThumbstickUp) || currentKey.IsKeyDown(Keys.W));
            bool down = (currentKey.IsKeyDown(Keys.Down) || curGamePad.DPad.Down == ButtonState.Pressed || curGamePad.IsButtonDown(Buttons.LeftThumbstickDown) || currentKey.IsKeyDown(Keys.S));

            if (left && !IsCollision && m_isAble && !m_isWalking && !thePoints.IsEndOfLvL)
            {
                // Just after a turn, changeDir is false, so only the standing frame is shown and
                // movement waits until changeDir is true again.
                if (thePlayer.CurrentAnimation != "Left" && changeDir == true)
                {
                    thePlayer.CurrentAnimation = "Left";
                }
                else if (thePlayer.CurrentAnimation != "Left" && changeDir == false)
                {
                    thePlayer.CurrentAnimation = "Left_Stop";
                }

                if (thePlayer.CurrentAnimation == "Left" && changeDir == true)
                {
                    // Moving also sets the facing, so the snap branch below continues in this
                    // direction on later frames.
                    thePlayer.MoveBy(-(int)m_forwardVelocity.X, 0);
                    m_playerFacing = PlayerFacing.Left;
                    m_isWalking = true;
                }
            }
            else if (right && !IsCollision && m_isAble && !m_isWalking && !thePoints.IsEndOfLvL)
            {
                if (thePlayer.CurrentAnimation != "Right" && changeDir == true)
                {
                    thePlayer.CurrentAnimation = "Right";
                }
                else if (thePlayer.CurrentAnimation != "Right" && changeDir == false)
                {
                    thePlayer.CurrentAnimation = "Right_Stop";
                }

                if (thePlayer.CurrentAnimation == "Right" && changeDir == true)
                {
                    thePlayer.MoveBy((int)m_forwardVelocity.X, 0);
                    m_playerFacing = PlayerFacing.Right;
                    m_isWalking = true;
                }
            }
            else if (up && !IsCollision && m_isAble && !m_isWalking && !thePoints.IsEndOfLvL)
            {
                if (thePlayer.CurrentAnimation != "Up" && changeDir == true)
                {
                    thePlayer.CurrentAnimation = "Up";
                }
                else if (thePlayer.CurrentAnimation != "Up" && changeDir == false)
                {
                    thePlayer.CurrentAnimation = "Up_Stop";
                }

                if (thePlayer.CurrentAnimation == "Up" && changeDir == true)
                {
                    thePlayer.MoveBy(0, -(int)m_forwardVelocity.Y);
                    m_playerFacing = PlayerFacing.Up;
                    m_isWalking = true;
                }
            }
            else if (down && !IsCollision && m_isAble && !m_isWalking && !thePoints.IsEndOfLvL)
            {
                if (thePlayer.CurrentAnimation != "Down" && changeDir == true)
                {
                    thePlayer.CurrentAnimation = "Down";
                }
                else if (thePlayer.CurrentAnimation != "Down" && changeDir == false)
                {
                    thePlayer.CurrentAnimation = "Down_Stop";
                }

                if (thePlayer.CurrentAnimation == "Down" && changeDir == true)
                {
                    thePlayer.MoveBy(0, (int)m_forwardVelocity.Y);
                    m_playerFacing = PlayerFacing.Down;
                    m_isWalking = true;
                }
            }
            else if (m_playerFacing == PlayerFacing.Left)
            {
                //snap to grid
                Vector2 snap;
                
                snap = thePlayer.Position;
                // Mid-step: keep walking left until X lands on a grid line, whether or not the key
                // is still held.
                if ((int)snap.X % 32 != 0 && !IsCollision)
                {
                    m_isWalking = true;
                    if (thePlayer.CurrentAnimation != "Left")
                    {
                        thePlayer.CurrentAnimation = "Left";
                    }
                    thePlayer.MoveBy(-(int)m_forwardVelocity.X, 0);
                }
                else if ((int)snap.Y % 32 == 0 && !IsCollision)
                {
                    snap = thePlayer.Position;
                    // On the grid: round the position with Utilities.intConvert, show the standing
                    // frame and clear m_isWalking so the next step can start.
                    snap = Utilities.intConvert(ref snap.X, ref snap.Y);
                    thePlayer.Position = snap;
                    thePlayer.CurrentAnimation = "Left_Stop";
                    m_isWalking = false;
                }
            }
            else if (m_playerFacing == PlayerFacing.Right)
            {
                //snap to grid
                Vector2 snap;
                snap = thePlayer.Position;
                if ((int)snap.X % 32 != 0 && !IsCollision)
                {
                    m_isWalking = true;
                    if (thePlayer.CurrentAnimation != "Right")
                    {
                        thePlayer.CurrentAnimation = "Right";
                    }
                    thePlayer.MoveBy((int)m_forwardVelocity.X, 0);
                }
                else if ((int)snap.Y % 32 == 0 && !IsCollision)
                {
                    snap = thePlayer.Position;
                    snap = Utilities.intConvert(ref snap.X, ref snap.Y);
                    thePlayer.Position = snap;
                    thePlayer.CurrentAnimation = "Right_Stop";
                    m_isWalking = false;
                }

            }
            else if (m_playerFacing == PlayerFacing.Up)
            {
                //snap to grid
                Vector2 snap;
                snap = thePlayer.Position;
                // Vertical steps test Y instead of X.
                if ((int)snap.Y % 32 != 0 && !IsCollision)
                {
                    m_isWalking = true;
                    if (thePlayer.CurrentAnimation != "Up")
                    {
                        thePlayer.CurrentAnimation = "Up";
                    }
                    thePlayer.MoveBy(0, -(int)m_forwardVelocity.Y);
                }
                else if ((int)snap.Y % 32 == 0 && !IsCollision)
                {
                    snap = thePlayer.Position;
                    snap = Utilities.intConvert(ref snap.X, ref snap.Y);
                    thePlayer.Position = snap;
                    thePlayer.CurrentAnimation = "Up_Stop";
                    m_isWalking = false;
                }

            }
            else if (m_playerFacing == PlayerFacing.Down)
            {
                //snap to grid
                Vector2 snap;
                snap = thePlayer.Position;
                if ((int)snap.Y % 32 != 0 && !IsCollision)
                {
                    m_isWalking = true;
                    if (thePlayer.CurrentAnimation != "Down")
                    {
                        thePlayer.CurrentAnimation = "Down";
                    }
                    thePlayer.MoveBy(0, (int)m_forwardVelocity.Y);
                }
                else if ((int)snap.Y % 32 == 0 && !IsCollision)
                {
                    snap = thePlayer.Position;
                    snap = Utilities.intConvert(ref snap.X, ref snap.Y);
                    thePlayer.Position = snap;
                    thePlayer.CurrentAnimation = "Down_Stop";
                    m_isWalking = false;
                }

            }

            // Collision push-back: while IsCollision is set, the sprite is placed 32.5 pixels back
            // from m_nextTile, opposite its facing. Example: facing right with m_nextTile at X 96
            // gives X 63.5 on the same row as the next tile.
            switch (m_playerFacing)
            {
                case PlayerFacing.Left:
                    if (IsCollision == true)
                    {
                        Vector2 reset;
                        reset = m_nextTile;
                        reset.X = m_nextTile.X + 32 + 0.5f;
                        thePlayer.Position = reset;
                    }
                    break;
                case PlayerFacing.Right:
                    if (IsCollision == true)
                    {
                        Vector2 reset;
                        reset = m_nextTile;
                        reset.X = m_nextTile.X - 32 - 0.5f;
                        thePlayer.Position = reset;
                    }
                    break;
                case PlayerFacing.Up:
                    if (IsCollision)
                    {
                        Vector2 reset;
                        reset = m_nextTile;
                        reset.Y = m_nextTile.Y + 32 + 0.5f;
                        thePlayer.Position = reset;
                    }
                    break;
                case PlayerFacing.Down:
                    if (IsCollision)
                    {
                        Vector2 reset;
                        reset = m_nextTile;
                        reset.Y = m_nextTile.Y - 32 - 0.5f;
                        thePlayer.Position = reset;
                    }
                    break;

            }

        }

        /// <summary>
        /// Contact damage from an Enemy applies when the rectangles overlap, neither slot holds a
        /// shield and lives remain. Each call removes ENEMY_DAMAGE; on difficulty 2 (0.7 per call)
        /// about 142 overlapping calls take health from 100 below 1, which RemoveLife then turns
        /// into a lost life.
        /// </summary>
        public void TakeHealth(ref Enemy theEnemy)
        {

            if (IsObjectCollision(ObjectRect, theEnemy.ObjectRect) && SlotOne != "Shield" && SlotTwo != "Shield" && m_livesCount > 0)
            {
                m_playerHealth -= ENEMY_DAMAGE;

                // Score steals clamp at zero: with 12 points and STEAL_GOLD 15 the score becomes
                // 0.
                if (Points.GetCurrentPoints > 0)
                {
                    Points.GetCurrentPoints = Math.Max(0, Points.GetCurrentPoints - STEAL_GOLD);
                }

                // Only one hurt sound plays at a time. A new instance is created only when none is
                // held. A stopped instance is released on the next overlapping call, and the call
                // after that plays a fresh one.
                if (m_hurtInstance == null)
                {
                    m_hurtInstance = m_playerHurt.CreateInstance();
                    m_hurtInstance.Play();
                }
                if (m_hurtInstance.State == SoundState.Stopped)
                {
                    m_hurtInstance = null;
                }
            }
        }

        /// <summary>
        /// Follows the same rules as TakeHealth, but removes ROGUE_DAMAGE per call.
        /// </summary>
        public void TakeHealthRogue(ref Rogue theRogue)
        {

            if (IsObjectCollision(ObjectRect, theRogue.ObjectRect) && SlotOne != "Shield" && SlotTwo != "Shield" && m_livesCount > 0)
            {
                m_playerHealth -= ROGUE_DAMAGE;

                if (Points.GetCurrentPoints > 0)
                {
                    Points.GetCurrentPoints = Math.Max(0, Points.GetCurrentPoints - STEAL_GOLD);
                }

                if (m_hurtInstance == null)
                {
                    m_hurtInstance = m_playerHurt.CreateInstance();
                    m_hurtInstance.Play();
                }
                if (m_hurtInstance.State == SoundState.Stopped)
                {
                    m_hurtInstance = null;
                }
            }

        }

        /// <summary>
        /// Clamps toward X 0 to 608 and Y 0 to 288; with the 32-pixel sprite that range keeps it
        /// inside a 640 by 320 area.
        /// </summary>
        private Vector2 BoundPlayer(Vector2 playerPosition)
        {
            Vector2 boundedPosition = playerPosition;

            if (boundedPosition.X < 0)
            {
                boundedPosition.X = 0;
            }
            else if (boundedPosition.X > 608)
            {
                boundedPosition.X = 608;
            }
            else if (boundedPosition.Y < 0)
            {
                boundedPosition.Y = 0;
            }
            else if (boundedPosition.Y > 288)
            {
                boundedPosition.Y = 288;
            }
            return boundedPosition;
        }

        /// <summary>
        /// Sets IsCollision when the player's rectangle overlaps any wall or hole rectangle from
        /// Levels. The flag is reset first, so a frame without overlap clears it.
        /// </summary>
        private void CheckCollision()
        {
            IsCollision = false;

            foreach (Rectangle rTemp in Levels.rectCollision)
            {
                if (rTemp.Intersects(ObjectRect))
                {
                    IsCollision = true;
                }
            }

            foreach (Rectangle rTemp in Levels.rectHoles)
            {
                if (rTemp.Intersects(ObjectRect))
                {
                    IsCollision = true;
                }
            }
        }

        /// <summary>
        /// Health below 1 costs one life and refills health to 100, or sets it to 0 if that was the
        /// last life. Example: health 0.6 with 2 lives leaves 1 life and 100 health.
        /// </summary>
        private int RemoveLife(ref float health, ref int lives)
        {
            if (health < 1)
            {
                lives -= 1;
                health = 100;

                if (lives < 1)
                {
                    health = 0;
                }

            }
            return LivesCount;
        }

        /// <summary>
        /// Returns the top-left corner of the tile one 32-pixel step ahead. For example, (64, 96)
        /// facing Up gives (64, 64).
        /// </summary>
        private Vector2 PlayersNextTile(Vector2 playerposition, PlayerFacing direction)
        {
            //1 square worth of movement, seeing what square the user is facing currently
            Vector2 stepping = Vector2.Zero;

            switch (direction)
            {
                case PlayerFacing.Left:
                    stepping.X = playerposition.X - 32;
                    stepping.Y = playerposition.Y;
                    break;
                case PlayerFacing.Right:
                    stepping.X = playerposition.X + 32;
                    stepping.Y = playerposition.Y;
                    break;
                case PlayerFacing.Up:
                    stepping.X = playerposition.X;
                    stepping.Y = playerposition.Y - 32;
                    break;
                case PlayerFacing.Down:
                    stepping.X = playerposition.X;
                    stepping.Y = playerposition.Y + 32;
                    break;
            }
            return stepping;
        }
       
        /// <summary>
        /// Crafts into the selected slot and is ignored during cut-scenes. Each press is checked
        /// independently. Key 2 or pad B makes a sword for 3 rocks with 2 uses, 3 or Y a shield for
        /// 2 rocks, 1 or A a free spade, and 4 or X a key for 2 rocks. A tool already in either
        /// slot cannot be crafted again, and crafting overwrites whatever the selected slot held.
        /// Every successful craft starts the tool cooldown through BusyState.
        /// </summary>
        private void ToolCreation(KeyboardState currentKey, KeyboardState PreviousKey, GamePadState curPad, GamePadState prevPad, ref int rockCount)
        {
            if (!GameplayScreen.isCutScene)
            {
                switch (m_currentSlot)
                {
                    case SlotSelector.SLOT_ONE:
                        if ((currentKey.IsKeyDown(Keys.D2) && !PreviousKey.IsKeyDown(Keys.D2))
                            || (curPad.Buttons.B == ButtonState.Pressed && prevPad.Buttons.B != ButtonState.Pressed))
                        {
                            // Example: with 4 rocks and no sword, pressing 2 leaves 1 rock and
                            // SlotOne set to "Sword".
                            if (rockCount >= 3 && m_slotOne != "Sword" && m_slotTwo != "Sword")
                            {
                                m_slot1 = Inventory.Sword;
                                SlotOne = m_slot1.ToString();
                                theSound.NewTool.Play();
                                rockCount = rockCount - 3;
                                m_swordHits = 2;
                                BusyState();
                            }
                        }
                        if ((currentKey.IsKeyDown(Keys.D3) && !PreviousKey.IsKeyDown(Keys.D3))
                            || (curPad.Buttons.Y == ButtonState.Pressed && prevPad.Buttons.Y != ButtonState.Pressed))
                        {
                            if (rockCount >= 2 && m_slotOne != "Shield" && m_slotTwo != "Shield")
                            {
                                // The shield timer restarts, so a new shield gets the full 3500
                                // ms.
                                m_shieldTimer = 0;
                                m_slot1 = Inventory.Shield;
                                SlotOne = m_slot1.ToString();
                                theSound.NewTool.Play();
                                rockCount = rockCount - 2;
                                BusyState();
                            }
                        }
                        if ((currentKey.IsKeyDown(Keys.D1) && !PreviousKey.IsKeyDown(Keys.D1))
                            || (curPad.Buttons.A == ButtonState.Pressed && prevPad.Buttons.A != ButtonState.Pressed))
                        {
                            if (m_slotOne != "Spade" && m_slotTwo != "Spade")
                            {
                                m_slot1 = Inventory.Spade;
                                SlotOne = m_slot1.ToString();
                                theSound.NewTool.Play();
                                BusyState();
                            }
                        }
                        if ((currentKey.IsKeyDown(Keys.D4) && !PreviousKey.IsKeyDown(Keys.D4))
                            || (curPad.Buttons.X == ButtonState.Pressed && prevPad.Buttons.X != ButtonState.Pressed))
                        {
                            if (rockCount >= 2 && m_slotOne != "Key" && m_slotTwo != "Key")
                            {
                                m_slot1 = Inventory.Key;
                                SlotOne = m_slot1.ToString();
                                theSound.NewTool.Play();
                                rockCount = rockCount - 2;
                                BusyState();

                            }
                        }
                        break;
                    // Same recipes and limits, writing into slot two.
                    case SlotSelector.SLOT_TWO:
                        if ((currentKey.IsKeyDown(Keys.D2) && !PreviousKey.IsKeyDown(Keys.D2))
                           || (curPad.Buttons.B == ButtonState.Pressed && prevPad.Buttons.B != ButtonState.Pressed))
                        {
                            if (rockCount >= 3 && m_slotOne != "Sword" && m_slotTwo != "Sword")
                            {
                                m_slot2 = Inventory.Sword;
                                SlotTwo = m_slot2.ToString();
                                theSound.NewTool.Play();
                                rockCount = rockCount - 3;
                                m_swordHits = 2;
                                BusyState();
                            }
                        }
                        if ((currentKey.IsKeyDown(Keys.D3) && !PreviousKey.IsKeyDown(Keys.D3))
                         || (curPad.Buttons.Y == ButtonState.Pressed && prevPad.Buttons.Y != ButtonState.Pressed))
                        {
                            if (rockCount >= 2 && m_slotOne != "Shield" && m_slotTwo != "Shield")
                            {
                                m_shieldTimer = 0;
                                m_slot2 = Inventory.Shield;
                                SlotTwo = m_slot2.ToString();
                                theSound.NewTool.Play();
                                rockCount = rockCount - 2;
                                BusyState();
                            }
                        }
                        if ((currentKey.IsKeyDown(Keys.D1) && !PreviousKey.IsKeyDown(Keys.D1))
                         || (curPad.Buttons.A == ButtonState.Pressed && prevPad.Buttons.A != ButtonState.Pressed))
                        {
                            if (m_slotOne != "Spade" && m_slotTwo != "Spade")
                            {
                                m_slot2 = Inventory.Spade;
                                SlotTwo = m_slot2.ToString();
                                theSound.NewTool.Play();
                                BusyState();
                            }
                        }
                        if ((currentKey.IsKeyDown(Keys.D4) && !PreviousKey.IsKeyDown(Keys.D4))
                             || (curPad.Buttons.X == ButtonState.Pressed && prevPad.Buttons.X != ButtonState.Pressed))
                        {
                            if (rockCount >= 2 && m_slotOne != "Key" && m_slotTwo != "Key")
                            {
                                m_slot2 = Inventory.Key;
                                SlotTwo = m_slot2.ToString();
                                theSound.NewTool.Play();
                                rockCount = rockCount - 2;
                                BusyState();

                            }
                        }
                        break;
                }
            }
           

            
        }

        /// <summary>
        /// Tab or a left-trigger press toggles between the two slots; the trigger counts as pressed
        /// when it rises above 0 from 0. The inner if/else is the body of the outer if, even
        /// without braces.
        /// </summary>
        private void SlotSelect(KeyboardState currentKey, KeyboardState previousKey, GamePadState curPad, GamePadState prevPad)
        {            
            if ((currentKey.IsKeyDown(Keys.Tab) && !previousKey.IsKeyDown(Keys.Tab))
            || (curPad.Triggers.Left > 0 && prevPad.Triggers.Left <= 0))       
            if (m_currentSlot == SlotSelector.SLOT_ONE)
                m_currentSlot = SlotSelector.SLOT_TWO;
            else
                m_currentSlot = SlotSelector.SLOT_ONE;
        }

        /// <summary>
        /// Handles the exit in two phases. While the sprite stands exactly on the exit position,
        /// compared as Vector2 values, the clock stops and a full-health player gets EOL_BONUS
        /// once. Points.EndGameBonus is then polled until it reports false, after which a 500 ms
        /// delay sets ChangeLevel. Once ChangeLevel is set and the end-of-level phase is over, the
        /// level index advances, tiles and enemies are rebuilt, and PlaceStart moves the player off
        /// the exit.
        /// </summary>
        private void UpdateLevel(GameTime theGametime, ref Points thePoints)
        {
            if (thePlayer.Position == theLevel.GetExitPosition())
            {
                thePoints.IsEndOfLvL = true;
                thePoints.IsTimeActive = false;
                // PlayerHealth clamps to 100 on read, so only health of exactly 100 earns the
                // bonus. m_isHealthBonus stops it being added on every frame spent on the exit.
                if (PlayerHealth == 100 && !m_isHealthBonus)
                {
                    Points.GetCurrentPoints += EOL_BONUS;
                    m_isHealthBonus = true;
                    m_timer = 0;
                    
                }
                
                if (thePoints.IsEndOfLvL && IsAlive)
                {

                    thePoints.IsEndOfLvL = thePoints.EndGameBonus(theGametime);
                }
                if (!thePoints.IsEndOfLvL)
                {
                    ChangeLevel = m_changeLevelDelay.isDelay(theGametime, 500, true);
                }
            }
            if (ChangeLevel == true && !thePoints.IsEndOfLvL)
            {
                try
                {
                    // In trial mode the index is remapped before the increment below. Any index
                    // above 5 other than 13 becomes 12 and so advances to 13; 13 becomes 1,
                    // advances to 2 and sets goBuyGame. Indexes up to 5 advance normally. Any
                    // exception from this block is swallowed, so the level still changes.
                    if (Guide.IsTrialMode)
                    {
                        if (Levels.m_levelIndex > 5 && Levels.m_levelIndex != 13)
                        {
                            Levels.m_levelIndex = 12;
                        }
                        else if (Levels.m_levelIndex == 13)
                        {
                            Levels.m_levelIndex = 1;
                            goBuyGame = true;
                        }
                    }
                }
                catch (Exception)
                {
                }
                Levels.m_levelIndex++;
                theSound.ExitEffect.Play();
                // Tiles are rebuilt for the new index before enemies are set up and before
                // PlaceStart reads the start position.
                Levels.InitialiseTiles();
                if (theScreen != null)
                    theScreen.InitLevelEnemies();
                else
                    theTScreen.InitLevelEnemies();
                PlaceStart(ref thePoints);
                // Clearing both flags lets the next exit run the bonus and the delay again.
                ChangeLevel = false;
                m_isHealthBonus = false;
            }

        }

        /// <summary>
        /// Starts the tool cooldown by clearing m_isAble; UpDatePlayer sets it back after 600 ms.
        /// The returned value is false on every path.
        /// </summary>
        private bool BusyState()
        {
            if (m_isAble)
            {
                m_isAble = false;
            }
            return m_isAble;
        }

        /// <summary>
        /// Acts on the tile ahead when the player is standing still and able, on a Space press or a
        /// right-trigger rise, preferring slot one over slot two. A key turns 'x' into 'o' and 'X'
        /// into 'O'. A spade turns 'b', '0', 'P', 'B' or 'V' into 'H', and 'H' back into '0'. A
        /// sword turns 'C' into 'c' and loses a use. Mining 'R' needs no tool and adds a rock, up
        /// to 5. Keys and spades are used up; the sword stays until BreakSword empties its slot.
        /// </summary>
        private void UseTools(KeyboardState currentKey, KeyboardState previousKey, string slotone, string slottwo, GamePadState curPad, GamePadState prevPad)
        {
            if (m_isAble && !m_isWalking)
            {
                // m_nextTile here still holds the value computed at the end of the previous
                // update.
                switch (theLevel.GetTileContents(m_nextTile))
                {
                    case 'x':
                        if ((currentKey.IsKeyDown(Keys.Space) && !previousKey.IsKeyDown(Keys.Space))
                           || (curPad.Triggers.Right > 0 && prevPad.Triggers.Right <= 0))
                        {
                            if (slotone == "Key")
                            {
                                theLevel.changeTile(m_nextTile, 'o');
                                SlotOne = "Empty";
                                theSound.UseKey.Play();
                                BusyState();
                            }
                            else if (slottwo == "Key")
                            {
                                theLevel.changeTile(m_nextTile, 'o');
                                SlotTwo = "Empty";
                                BusyState();
                                theSound.UseKey.Play();
                            }

                        }
                        break;
                    case 'b':
                        if ((currentKey.IsKeyDown(Keys.Space) && !previousKey.IsKeyDown(Keys.Space))
                          || (curPad.Triggers.Right > 0 && prevPad.Triggers.Right <= 0))
                        {
                            if (slotone == "Spade")
                            {
                                theLevel.changeTile(m_nextTile, 'H');
                                SlotOne = "Empty";
                                BusyState();
                                theSound.UseKey.Play();
                            }
                            else if (slottwo == "Spade")
                            {
                                theLevel.changeTile(m_nextTile, 'H');
                                SlotTwo = "Empty";
                                BusyState();
                                theSound.UseKey.Play();
                            }


                        }
                        break;
                    case 'X':
                        if ((currentKey.IsKeyDown(Keys.Space) && !previousKey.IsKeyDown(Keys.Space))
                            || (curPad.Triggers.Right > 0 && prevPad.Triggers.Right <= 0))
                        {
                            if (slotone == "Key")
                            {
                                theLevel.changeTile(m_nextTile, 'O');
                                SlotOne = "Empty";
                                theSound.UseKey.Play();
                                BusyState();

                            }
                            else if (slottwo == "Key")
                            {
                                theLevel.changeTile(m_nextTile, 'O');
                                SlotTwo = "Empty";
                                BusyState();
                                theSound.UseKey.Play();
                            }

                        }
                        break;
                    case 'R':
                        if ((currentKey.IsKeyDown(Keys.Space) && !previousKey.IsKeyDown(Keys.Space))
                            || (curPad.Triggers.Right > 0 && prevPad.Triggers.Right <= 0))
                        {
                            // Rocks cap at 5; mining at the cap does nothing and starts no
                            // cooldown.
                            if (RockCount < 5)
                            {
                                BusyState();
                                RockCount += 1;
                                theSound.Mining.Play();
                            }
                        }
                        break;
                    case '0':
                        if ((currentKey.IsKeyDown(Keys.Space) && !previousKey.IsKeyDown(Keys.Space))
                          || (curPad.Triggers.Right > 0 && prevPad.Triggers.Right <= 0))
                        {
                            if (slotone == "Spade")
                            {
                                theLevel.changeTile(m_nextTile, 'H');
                                SlotOne = "Empty";
                                BusyState();
                                theSound.UseKey.Play();
                            }
                            else if (slottwo == "Spade")
                            {
                                theLevel.changeTile(m_nextTile, 'H');
                                SlotTwo = "Empty";
                                BusyState();
                                theSound.UseKey.Play();
                            }
                        }
                        break;
                    case 'P':
                        if ((currentKey.IsKeyDown(Keys.Space) && !previousKey.IsKeyDown(Keys.Space))
                           || (curPad.Triggers.Right > 0 && prevPad.Triggers.Right <= 0))
                        {
                            if (slotone == "Spade")
                            {
                                theLevel.changeTile(m_nextTile, 'H');
                                SlotOne = "Empty";
                                BusyState();
                                theSound.UseKey.Play();
                            }
                            else if (slottwo == "Spade")
                            {
                                theLevel.changeTile(m_nextTile, 'H');
                                SlotTwo = "Empty";
                                BusyState();
                                theSound.UseKey.Play();
                            }
                        }
                        break;
                    case 'B':
                        if ((currentKey.IsKeyDown(Keys.Space) && !previousKey.IsKeyDown(Keys.Space))
                           || (curPad.Triggers.Right > 0 && prevPad.Triggers.Right <= 0))
                        {
                            if (slotone == "Spade")
                            {
                                theLevel.changeTile(m_nextTile, 'H');
                                SlotOne = "Empty";
                                BusyState();
                                theSound.UseKey.Play();
                            }
                            else if (slottwo == "Spade")
                            {
                                theLevel.changeTile(m_nextTile, 'H');
                                SlotTwo = "Empty";
                                BusyState();
                                theSound.UseKey.Play();
                            }
                        }
                        break;
                    case 'V':
                        if ((currentKey.IsKeyDown(Keys.Space) && !previousKey.IsKeyDown(Keys.Space))
                      || (curPad.Triggers.Right > 0 && prevPad.Triggers.Right <= 0))
                        {
                            if (slotone == "Spade")
                            {
                                theLevel.changeTile(m_nextTile, 'H');
                                SlotOne = "Empty";
                                BusyState();
                                theSound.UseKey.Play();
                            }
                            else if (slottwo == "Spade")
                            {
                                theLevel.changeTile(m_nextTile, 'H');
                                SlotTwo = "Empty";
                                BusyState();
                                theSound.UseKey.Play();
                            }
                        }
                        break;
                    case 'H':
                        if ((currentKey.IsKeyDown(Keys.Space) && !previousKey.IsKeyDown(Keys.Space))
                           || (curPad.Triggers.Right > 0 && prevPad.Triggers.Right <= 0))
                        {
                            if (slotone == "Spade")
                            {
                                theLevel.changeTile(m_nextTile, '0');
                                SlotOne = "Empty";
                                BusyState();
                                theSound.UseKey.Play();
                            }
                            else if (slottwo == "Spade")
                            {
                                theLevel.changeTile(m_nextTile, '0');
                                SlotTwo = "Empty";
                                BusyState();
                                theSound.UseKey.Play();
                            }
                        }
                        break;
                    case 'C':
                        if ((currentKey.IsKeyDown(Keys.Space) && !previousKey.IsKeyDown(Keys.Space))
                           || (curPad.Triggers.Right > 0 && prevPad.Triggers.Right <= 0))
                        {
                            if (slotone == "Sword")
                            {
                                // The sword's slot is not emptied here. BreakSword, later in the
                                // same update, returns "Empty" once m_swordHits reaches 0.
                                theLevel.changeTile(m_nextTile, 'c');
                                m_swordHits--;
                                BusyState();
                            }
                            else if (slottwo == "Sword")
                            {
                                theLevel.changeTile(m_nextTile, 'c');
                                m_swordHits--;
                                BusyState();
                            }
                        }
                        break;
                }
            }
            
        }

        /// <summary>
        /// Keeps the sword until its uses run out. It returns "Empty" and plays the sound once
        /// m_swordHits is 0, otherwise "Sword". Example: a fresh sword has 2 uses, so the second
        /// 'C' hit empties the slot in that same update.
        /// </summary>
        private string BreakSword(Microsoft.Xna.Framework.GameTime gameTime, float interval)
        {
            if (m_swordHits == 0)
            {
                theSound.UseKey.Play();
                return "Empty";
            }
            else
                return "Sword";
        }

        /// <summary>
        /// Adds this frame's elapsed milliseconds to m_shieldTimer and empties the slot once the
        /// total exceeds interval. At about 16.7 ms per frame, a 3500 ms shield lasts about 210
        /// frames. The timer only advances in updates where the shield is held and the player is
        /// active and alive.
        /// </summary>
        private string BreakShield(Microsoft.Xna.Framework.GameTime gameTime, float interval)
        {
            m_shieldTimer += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (m_shieldTimer > interval)
            {
                theSound.UseKey.Play();
                return "Empty";
            }
            else
                return "Shield";
        }

        /// <summary>
        /// Turns in place when no step is in progress and the player is able and not colliding. A
        /// direction different from the current facing changes the facing and clears changeDir,
        /// which holds PlayerMovement on the standing frame until the 150 ms delay sets it again.
        /// Pressing the current facing leaves changeDir alone, so the step starts at once. Priority
        /// is left, right, up, down, as in PlayerMovement.
        /// </summary>
        private void ChangeDirection(KeyboardState currentKey, KeyboardState previousKey, GamePadState curGamePad, GamePadState prevGamePad)
        {
            bool left = (currentKey.IsKeyDown(Keys.Left) || curGamePad.DPad.Left == ButtonState.Pressed || curGamePad.IsButtonDown(Buttons.LeftThumbstickLeft) || currentKey.IsKeyDown(Keys.A));
            bool right = (currentKey.IsKeyDown(Keys.Right) || curGamePad.DPad.Right == ButtonState.Pressed || curGamePad.IsButtonDown(Buttons.LeftThumbstickRight) || currentKey.IsKeyDown(Keys.D));
            bool up = (currentKey.IsKeyDown(Keys.Up) || curGamePad.DPad.Up == ButtonState.Pressed || curGamePad.IsButtonDown(Buttons.LeftThumbstickUp) || currentKey.IsKeyDown(Keys.W));
            bool down = (currentKey.IsKeyDown(Keys.Down) || curGamePad.DPad.Down == ButtonState.Pressed || curGamePad.IsButtonDown(Buttons.LeftThumbstickDown) || currentKey.IsKeyDown(Keys.S));

            if (left && !IsCollision && m_isAble && !m_isWalking)
            {
                if (m_playerFacing != PlayerFacing.Left)
                {
                    m_playerFacing = PlayerFacing.Left;
                    changeDir = false;
                }
            }
            else if (right && !IsCollision && m_isAble && !m_isWalking)
            {
                if (m_playerFacing != PlayerFacing.Right)
                {
                    m_playerFacing = PlayerFacing.Right;
                    changeDir = false;
                }
            }
            else if (up && !IsCollision && m_isAble && !m_isWalking)
            {
                if (m_playerFacing != PlayerFacing.Up)
                {
                    m_playerFacing = PlayerFacing.Up;
                    changeDir = false;
                }
            }
            else if (down && !IsCollision && m_isAble && !m_isWalking)
            {
                if(m_playerFacing != PlayerFacing.Down)
                {
                    m_playerFacing = PlayerFacing.Down;
                    changeDir = false;
                }                
            }            
        }

        /// <summary>
        /// When the tile ahead is 'c', it becomes '0' on a frame where m_crateDelay.isDelay with
        /// 500 returns true. The delay is only polled while such a tile is ahead.
        /// </summary>
        private void ClearCrate(GameTime theGametime)
        {
            if (theLevel.GetTileContents(m_nextTile) == 'c' && m_crateDelay.isDelay(theGametime, 500, true))
            {
                theLevel.changeTile(m_nextTile, '0');                
            }
        }
        /// <summary>
        /// Grants a life each time the score reaches the next multiple of 30000, but only while
        /// lives are not 3. Example: reaching 30000 with 2 lives gives 3 and moves the threshold to
        /// 60000. Reaching it with 3 lives gives nothing and keeps the threshold, so the life is
        /// granted later if one is lost while the score is still at or above 30000.
        /// </summary>
        private void BonusLife()
        {
            if (Points.GetCurrentPoints >= m_bonusCount * 30000 && Points.GetCurrentPoints != 0 && LivesCount != 3)
            {
                LivesCount +=1;
                m_bonusCount++;
            }
        }
    }
}
