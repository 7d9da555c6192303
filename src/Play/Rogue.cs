/*
 * Runs one rogue enemy on a tile grid. It loads the rogue's four-direction sprite sheet, moves it
 * each frame, turns it at random where side passages open, reverses it when it collides, lets a
 * player holding a sword kill it while it is trapped, and respawns it on higher-numbered levels.
 * UpDateRogue is the per-frame entry point. It calls RogueMovement, CheckCollision,
 * ChangeDirection and PathFinder in that order, then handles lives, level end, death and traps.
 * RogueMovement and PathFinder share m_isScanAble: the flag decides which of the two moves the
 * rogue in a given frame. LoadContent must run before the first update or draw, because it creates
 * the animation object that holds the rogue's position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GladiatorsEscapade
{
    /// <summary>
    /// Starts dead and only enters play through PlaceStart. Its live position is kept in the
    /// theRogue animation, not in a field of its own.
    /// </summary>
    class Rogue : Enemy
    {
        /// <summary>
        /// Copy of the animation's position. It is refreshed only on frames when the rogue is
        /// alive, so after death it holds the last living position.
        /// </summary>
        Vector2 m_currentPosition;

        #region Property stuff

        public Vector2 CurrentPosition
        {
            get { return this.m_currentPosition; }
            set { this.m_currentPosition = value; }
        }

        #endregion

        /// <summary>
        /// Asset name relative to the content root, loaded as a Texture2D in LoadContent.
        /// </summary>
        const string SPRITE_SHEET = "Enemy/RogueSheet";

        /// <summary>
        /// Created in LoadContent. It holds the on-screen position, which MoveBy shifts and
        /// PlaceStart sets, and the name of the current animation.
        /// </summary>
        SpriteAnimation theRogue;
        /// <summary>
        /// This rogue's own Levels instance. Every tile lookup, spawn position and changeTile call
        /// in this class goes through it.
        /// </summary>
        Levels theLevel = new Levels();
        /// <summary>
        /// The difficulty is read once, when the Rogue is constructed. A later change to
        /// DifficultyMenuBG.Difficulty does not reach this instance.
        /// </summary>
        TrapsAndTreats theTnT = new TrapsAndTreats(DifficultyMenuBG.Difficulty);
        SoundLibrary theSound;

        /// <summary>
        /// Hand-off flag between PathFinder and RogueMovement. PathFinder sets it whenever the
        /// rogue is able and clears it after deciding a turn on a tile boundary. While it is set,
        /// PathFinder moves the rogue; while it is clear, RogueMovement does.
        /// </summary>
        bool m_isScanAble;

        /// <summary>
        /// Base reward for a sword kill. HasDied multiplies it by the player's minute count and
        /// MULTIPLIER before adding it to the score.
        /// </summary>
        const int KILL_4_MORE_GOLD = 300;

        /// <summary>
        /// One generator is shared by every junction decision, so successive choices come from a
        /// single random sequence.
        /// </summary>
        Random m_direction = new Random();
        /// <summary>
        /// Gates respawn attempts: UpDateRogue calls PlaceStart only when this reports true for a
        /// 5000 ms delay.
        /// </summary>
        Utilities m_scanDelay = new Utilities();
        Utilities m_spawnDelay = new Utilities();

        /// <summary>
        /// IsAlive starts false, so UpDateRogue skips all movement until PlaceStart places the
        /// rogue.
        /// </summary>
        public Rogue()
            : base()
        {
            this.IsAlive = false;
        }
        /// <summary>
        /// The content manager is passed by ref. If the caller passes null, a new manager rooted at
        /// "Content" is created and written back to the caller's variable.
        /// </summary>
        public override void LoadContent(ref ContentManager content)
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            this.m_objectSprite = content.Load<Texture2D>(SPRITE_SHEET);
            this.theRogue = new SpriteAnimation(m_objectSprite);

            // Judging by the arguments, each direction uses its own 32-pixel row of the sheet: Up
            // at y 0, Right at 32, Down at 64, Left at 96. Each walking animation takes 4 frames
            // from its row, and each _Stop animation takes only the first frame of the same row.
            this.theRogue.AddAnimation("Left_Stop", 0, 96, 32, 32, 1, 0.10f);
            this.theRogue.AddAnimation("Left", 0, 96, 32, 32, 4, 0.10f);
            this.theRogue.AddAnimation("Right", 0, 32, 32, 32, 4, 0.10f);
            this.theRogue.AddAnimation("Right_Stop", 0, 32, 32, 32, 1, 0.10f);
            this.theRogue.AddAnimation("Up_Stop", 0, 0, 32, 32, 1, 0.10f);
            this.theRogue.AddAnimation("Up", 0, 0, 32, 32, 4, 0.10f);
            this.theRogue.AddAnimation("Down_Stop", 0, 64, 32, 32, 1, 0.10f);
            this.theRogue.AddAnimation("Down", 0, 64, 32, 32, 4, 0.10f);

            // The rogue shows the standing right-facing frame until it first moves. This matches
            // the Right facing that PlaceStart assigns.
            this.theRogue.CurrentAnimation = "Right_Stop";

            // The shared sound library is loaded through the same content manager. The grunt
            // effect is stored separately because HasDied plays it when the rogue is killed.
            this.theSound = new SoundLibrary();
            this.theSound.LoadContent(ref content);
            m_enemyHurt = content.Load<SoundEffect>("SoundLibrary/EnemyGrunt");

        }

        /// <summary>
        /// Per-frame update. All the work for a living rogue is inside the IsAlive block; the block
        /// at the end only tries to respawn a dead rogue. The player and points objects are passed
        /// on to UpdateLevel, HasDied and PlaceStart.
        /// </summary>
        public void UpDateRogue(ref GameTime theGameTime, ref Player thePlayer, ref Points thePoints)
        {
            // The rectangle is rebuilt from the position at the start of the frame, before any
            // movement below, and it is rebuilt even while the rogue is dead.
            this.m_objectRect = new Rectangle((int)this.theRogue.Position.X, (int)this.theRogue.Position.Y, 32, 32);
            if (this.IsAlive == true)
            {
                this.theRogue.Update(theGameTime);

                //checks to see if the object is bounded by the screen
                theRogue.Position = BoundEnemy(theRogue.Position);

                // Next tile in the current facing direction, computed from the position after
                // BoundEnemy has run.
                this.m_nextTile = EnemyNextTile(theRogue.Position, this.m_enemyFacing);

                theLevel.GetTileContents(m_nextTile);

                // Movement happens before the collision check, so CheckCollision, ChangeDirection
                // and PathFinder all see this frame's moved position.
                this.RogueMovement(theGameTime);

                // ChangeDirection and PathFinder both branch on IsCollision, so they must run
                // after CheckCollision.
                this.CheckCollision();
                this.ChangeDirection();
                this.PathFinder(theGameTime);

                // RemoveLife works on the lives field by ref, and its return value is stored back
                // through LivesCount. The zero check below reads that result.
                this.LivesCount = RemoveLife(ref this.m_livesCount);

                // A rogue that cannot move becomes able again once the 1500 ms delay reports true.
                // A trap later in the frame can overwrite m_isAble with its own 4000 ms delay.
                if (this.m_isAble == false)
                {
                    this.m_isAble = this.m_isAbleDelay.isDelay(theGameTime, 1500, true);
                }
                // Two separate ways the rogue can die this frame: its lives reach zero, or the
                // level has ended.
                if (LivesCount == 0)
                    this.IsAlive = false;
                if (thePoints.IsEndOfLvL == true)
                    this.IsAlive = false;

                // UpdateLevel and HasDied still run on a frame where the rogue has just been
                // marked dead. HasDied itself requires IsAlive, so a rogue that is already dead
                // cannot be killed again.
                this.UpdateLevel(theGameTime, ref thePlayer);

                this.HasDied(ref thePlayer, ref thePoints);

                // Both the local CurrentPosition and the base class's GetEnemyPosition receive the
                // same animation position.
                CurrentPosition = GetEnemyPosition = theRogue.Position;

                //Traps
                theRogue.Position = theTnT.TrapEnemy(ref this.m_enemyPos, this.ObjectRect, ref this.m_isTrapped);

                // While trapped, the 4000 ms trapped delay alone decides m_isAble. When it reports
                // true, or when the rogue has died, the tile at m_enemyPos is reset to '0'.
                if (this.m_isTrapped == true)
                {
                    this.m_isAble = this.m_isTrappedDelay.isDelay(theGameTime, 4000, true);

                    if (this.m_isAble == true)
                    theLevel.changeTile(this.m_enemyPos, '0');
                    if (IsAlive == false)
                        theLevel.changeTile(this.m_enemyPos, '0');

                }
            }
            // Respawn happens only when the rogue is dead, the level has not ended, and the level
            // index is above 15. On lower levels a dead rogue stays dead.
            if (this.IsAlive == false && thePoints.IsEndOfLvL == false && Levels.m_levelIndex > 15)
            {
                if (this.m_scanDelay.isDelay(theGameTime, 5000, true) == true)
                {
                    this.PlaceStart(ref thePlayer);
                }
            }
        }

        /// <summary>
        /// The animation position is in level coordinates. Adding the SafetyBoundsBG origin plus 14
        /// and 190 pixels places it on screen. Example: a position of (64, 32) with bounds at (0,
        /// 0) is drawn at (78, 222).
        /// </summary>
        public void DrawRogue(ref GameTime theGameTime, ref SpriteBatch spriteBatch)
        {
            this.theRogue.Draw(spriteBatch, MyGame.SafetyBoundsBG.X + 14, MyGame.SafetyBoundsBG.Y + 190);
        }
        /// <summary>
        /// Tries once to bring the rogue back to life. If no position is accepted, IsAlive stays
        /// false and UpDateRogue tries again after the next 5000 ms delay.
        /// </summary>
        private void PlaceStart(ref Player thePlayer)
        {

            theRogue.Position = theLevel.GetRoguePosition();

            // A nonzero spawn position from the level is used as it is, with no check against the
            // player. A zero result falls through to picking a random tile.
            if (theRogue.Position != Vector2.Zero)
            {
                this.m_isAble = true;
                this.IsAlive = true;
                this.m_enemyFacing = EnemyFacing.Right;
            }
            else
            {
                // A new Random is created on each attempt, separate from m_direction.
                Random Rnd = new Random();
                // Next's upper bound is exclusive, so columns run 0–19 and rows 0–9, snapped to
                // 32-pixel tiles. Example: draws of 3 and 5 give (96, 160).
                Vector2 temp = new Vector2(Rnd.Next(0, 20) * 32, Rnd.Next(0, 10) * 32);
                // The tile is rejected if it is exactly the player's position or the player's next
                // tile, so the rogue never appears on or directly in front of the player.
                if (temp != thePlayer.NextTile && temp != thePlayer.PlayerPosition) 
                {
                    // Only '0' and the P, b and B tile characters are accepted as spawn tiles. Any
                    // other tile makes this attempt fail without moving the rogue.
                    if (theLevel.GetTileContents(temp) == '0' ||
                        theLevel.GetTileContents(temp) == tileChar_P ||
                        theLevel.GetTileContents(temp) == tileChar_b ||
                        theLevel.GetTileContents(temp) == tileChar_B)
                    {
                        theRogue.Position = temp;
                        this.m_isAble = true;
                        this.IsAlive = true;
                        this.m_enemyFacing = EnemyFacing.Right;
                    }
                }
            }


        }
        /// <summary>
        /// Since &amp;&amp; binds tighter than ||, this is two alternatives that differ only in the
        /// slot checked. A sword in either slot, overlapping rectangles, being alive and being
        /// trapped must all hold.
        /// </summary>
        protected override void HasDied(ref Player thePlayer, ref Points thePoints)
        {
            if (thePlayer.SlotOne == "Sword" && IsObjectCollision(this.ObjectRect, thePlayer.ObjectRect) &&
                this.IsAlive == true && this.m_isTrapped == true ||
                thePlayer.SlotTwo == "Sword" && IsObjectCollision(this.ObjectRect, thePlayer.ObjectRect) &&
                this.IsAlive == true && this.m_isTrapped == true)
            {
                this.IsAlive = false;
                // The rogue dies even when the player has no sword hits left. The hit count and
                // the gold reward change only when SwordHits is positive.
                if (thePlayer.SwordHits > 0)
                {
                    thePlayer.SwordHits = (thePlayer.SwordHits - 1);
                    // Score added is 300 × MinuteHand × MULTIPLIER, written to the static
                    // Points.GetCurrentPoints rather than to the thePoints instance.
                    Points.GetCurrentPoints += KILL_4_MORE_GOLD * thePoints.MinuteHand * MULTIPLIER;

                }
                // A new grunt instance is created only if none exists or the previous one has
                // stopped. This keeps kills from stacking overlapping grunts.
                if (this.m_hurtInstance == null || this.m_hurtInstance.State == SoundState.Stopped)
                {
                    this.m_hurtInstance = this.m_enemyHurt.CreateInstance();
                    this.m_hurtInstance.Play();
                }
                // The reference is cleared only when the instance already reports Stopped at this
                // point. Otherwise it is kept until the next kill finds it stopped.
                if (this.m_hurtInstance.State == SoundState.Stopped)
                {
                    this.m_hurtInstance = null;
                }
            }
        }

        /// <summary>
        /// Moves the rogue one velocity step in its facing direction, switching to the walking
        /// animation if needed. When the rogue cannot move, it shows that direction's stop frame
        /// instead.
        /// </summary>
        protected void RogueMovement(GameTime theGameTime)
        {

            // Movement here needs three things: no collision, m_isAble true, and m_isScanAble
            // clear, which means PathFinder is not driving movement this frame. If the condition
            // fails while IsAble is false, one of the _Stop animations is chosen. If it fails only
            // because of a collision or scanning, the animation is left unchanged.
            if (this.IsCollision == false && this.m_isAble == true && this.m_isScanAble == false)
            {
                #region// Ifs and elses that change between animations and stop animations.
                if (this.m_enemyFacing == EnemyFacing.Right)
                {
                        if (theRogue.CurrentAnimation != "Right")
                        {
                            theRogue.CurrentAnimation = "Right";
                        }
                        // Right and Down use m_forwardVelocity, and Left and Up use
                        // m_reverseVelocity. Each direction moves along one axis only.
                        theRogue.MoveBy((int)this.m_forwardVelocity.X, 0);
                        
                }
                else if (this.m_enemyFacing == EnemyFacing.Left)
                {
                        if (theRogue.CurrentAnimation != "Left")
                        {
                            theRogue.CurrentAnimation = "Left";
                        }
                        theRogue.MoveBy((int)this.m_reverseVelocity.X, 0);

                }
                else if ((this.m_enemyFacing == EnemyFacing.Down))
                {
                    if (theRogue.CurrentAnimation != "Down")
                    {
                        theRogue.CurrentAnimation = "Down";
                    }
                    theRogue.MoveBy(0, (int)this.m_forwardVelocity.Y);

                }
                else if ((this.m_enemyFacing == EnemyFacing.Up))
                {
                    if (theRogue.CurrentAnimation != "Up")
                    {
                        theRogue.CurrentAnimation = "Up";
                    }
                    theRogue.MoveBy(0, (int)this.m_reverseVelocity.Y);
                }
            }
            else if (this.m_enemyFacing == EnemyFacing.Up && this.IsAble == false)
                this.theRogue.CurrentAnimation = "Up_Stop";
            else if (this.m_enemyFacing == EnemyFacing.Down && this.IsAble == false)
                this.theRogue.CurrentAnimation = "Down_Stop";
            else if (this.m_enemyFacing == EnemyFacing.Right && this.IsAble == false)
                this.theRogue.CurrentAnimation = "Right_Stop";
            else if (this.m_enemyFacing == EnemyFacing.Left && this.IsAble == false)
                this.theRogue.CurrentAnimation = "Left_Stop";
                #endregion

        }
        /// <summary>
        /// On a collision the facing is reversed and the rogue is pushed 5 pixels back against its
        /// direction of travel. Without a collision nothing changes.
        /// </summary>
        protected override void ChangeDirection()
        {
            switch (this.m_enemyFacing)
            {

                case EnemyFacing.Right:

                    if (this.IsCollision == true)
                    {
                        // Example: a rogue facing Right at X 100 that collides moves to X 95 and
                        // faces Left.
                        this.theRogue.Position = new Vector2(this.theRogue.Position.X - 5, this.theRogue.Position.Y);
                        this.m_enemyFacing = EnemyFacing.Left;
                    }
                    break;

                case EnemyFacing.Left:

                    if (this.IsCollision == true)
                    {
                        this.theRogue.Position = new Vector2(this.theRogue.Position.X + 5, this.theRogue.Position.Y);
                        this.m_enemyFacing = EnemyFacing.Right;
                    }
                    break;

                case EnemyFacing.Up:

                    if (this.IsCollision == true)
                    {
                        this.theRogue.Position = new Vector2(this.theRogue.Position.X, this.theRogue.Position.Y + 5);
                        this.m_enemyFacing = EnemyFacing.Down;
                    }

                    break;

                case EnemyFacing.Down:

                    if (this.IsCollision == true)
                    {
                        this.theRogue.Position = new Vector2(this.theRogue.Position.X, this.theRogue.Position.Y - 5);
                        this.m_enemyFacing = EnemyFacing.Up;
                    }

                    break;
            }
        }

        /// <summary>
        /// Picks turns at tile boundaries and moves the rogue between boundaries. Turns are only
        /// considered when both coordinates are exact multiples of 32. A movement step or the
        /// 5-pixel push that skips those values also skips the chance to turn.
        /// </summary>
        void PathFinder(GameTime theGameTime)
        {

            // The flag is set whenever the rogue is able, so off-grid frames move through the else
            // branch below.
            if (this.m_isScanAble == false && this.IsAble == true)
                this.m_isScanAble = true;


            // Example: at (96, 64) the rogue is on a boundary and may turn; at (98, 64) it only
            // keeps moving.
            if (this.theRogue.Position.X % 32 == 0 && this.theRogue.Position.Y % 32 == 0)
            {
                // Chance of turning once a side direction is chosen. Next(0, 100) ≤ 50 passes for
                // 51 of the 100 values, so about 51%.
                int percentage = 50;

                // When moving horizontally, only the tiles above and below are checked. Reversing
                // is left to ChangeDirection.
                if (this.m_enemyFacing == EnemyFacing.Left || this.m_enemyFacing == EnemyFacing.Right)
                {
                    if (this.m_isScanAble == true)
                    {
                        // The negation makes this true only when IsCollision is false, so a
                        // colliding rogue does not turn here.
                        if (!this.IsCollision == true)
                        {
                            bool canGoUp;
                            bool canGoDown;
                            // The tile above counts as open if it is '0' or one of the listed tile
                            // characters. This set is wider than the one PlaceStart accepts for
                            // spawning.
                            if (theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == '0' ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_B ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_V ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_b ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_p ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_Plus ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_QMark ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_T ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_M ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_u ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_U ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_o ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_O ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_E ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_S ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_F ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y - 32)) == tileChar_f)
                            {
                                canGoUp = true;
                            }
                            else
                            {
                                canGoUp = false;
                            }
                            if (theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == '0' ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_B ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_V ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_b ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_p ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_Plus ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_QMark ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_T ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_M ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_u ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_U ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_o ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_O ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_E ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_S ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_F ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X, theRogue.Position.Y + 32)) == tileChar_f)
                            {
                                canGoDown = true;
                            }
                            else
                            {
                                canGoDown = false;
                            }

                            #region
                            // If neither side is open, the facing is kept and the rogue carries on
                            // straight.
                            if (canGoUp == true || canGoDown == true)
                            {

                                if (canGoUp == true)
                                {
                                    if (canGoDown == true)
                                    {
                                        // Next(1, 3) returns 1 or 2. A 1 drops up and keeps down;
                                        // a 2 drops up's rival and keeps up. This leaves exactly
                                        // one candidate before the turn roll.
                                        int Num = this.m_direction.Next(1, 3);
                                        if (Num == 1)
                                        {
                                            canGoUp = false;
                                        }
                                        else if (Num == 2)
                                        {
                                            canGoDown = false;
                                        }

                                    }
                                }
                                if (canGoUp == true)
                                {

                                    // Even with an open side, the rogue turns only if the roll
                                    // passes. Otherwise it keeps its horizontal facing.
                                    if (this.m_direction.Next(0, 100) <= percentage)
                                    {
                                        this.m_enemyFacing = EnemyFacing.Up;
                                    }
                                }
                                else if (canGoDown == true)
                                {
                                    if (this.m_direction.Next(0, 100) <= percentage)
                                    {
                                        this.m_enemyFacing = EnemyFacing.Down;
                                    }
                                }

                            }
                            #endregion
                        }
                    }
                }
                else if (this.m_enemyFacing == EnemyFacing.Up || this.m_enemyFacing == EnemyFacing.Down)
                {
                    // Vertical counterpart of the horizontal scan: when moving up or down, only
                    // the tiles to the left and right are checked.
                    if (this.m_isScanAble == true)
                    {
                        if (!this.IsCollision == true)
                        {
                            bool canGoLeft;
                            bool canGoRight;
                            // Uses the same open-tile set as the vertical checks, applied at X −
                            // 32 and X + 32.
                            if (theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == '0' ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_B ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_V ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_b ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_p ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_Plus ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_QMark ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_T ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_M ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_u ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_U ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_o ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_O ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_E ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_S ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_F ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X - 32, theRogue.Position.Y)) == tileChar_f)
                            {
                                canGoLeft = true;
                            }
                            else
                            {
                                canGoLeft = false;
                            }
                            if (theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == '0' ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_B ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_V ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_b ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_p ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_Plus ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_QMark ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_T ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_M ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_u ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_U ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_O ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_o ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_E ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_S ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_F ||
                                theLevel.GetTileContents(new Vector2(theRogue.Position.X + 32, theRogue.Position.Y)) == tileChar_f)
                            {
                                canGoRight = true;
                            }
                            else
                            {
                                canGoRight = false;
                            }
                            if (canGoLeft == true || canGoRight == true)
                            {
                                if (canGoLeft == true)
                                {
                                    if (canGoRight == true)
                                    {
                                        // A 1 keeps left and a 2 keeps right. The chosen side then
                                        // faces the same 51% turn roll as in the horizontal case.
                                        int Num = this.m_direction.Next(1, 3);
                                        if (Num == 1)
                                        {
                                            canGoRight = false;
                                        }
                                        else if (Num == 2)
                                        {
                                            canGoLeft = false;
                                        }


                                    }
                                }
                                if (canGoLeft == true)
                                {
                                    if (this.m_direction.Next(0, 100) <= percentage)
                                    {

                                        this.m_enemyFacing = EnemyFacing.Left;
                                    }
                                }
                                else if (canGoRight == true)
                                {
                                    if (this.m_direction.Next(0, 100) <= percentage)
                                    {
                                        this.m_enemyFacing = EnemyFacing.Right;
                                    }
                                }
                            }
                        }
                    }
                }
                // Clearing the flag after a boundary scan hands the next step to RogueMovement.
                // That step moves the rogue off the boundary, and PathFinder then takes over
                // again.
                this.m_isScanAble = false;
            }
            else
            {
                // Off a boundary, the rogue moves here only if the flag is set, which happens only
                // when IsAble was true this frame.
                if (this.m_isScanAble == true)
                {

                    if (this.m_enemyFacing == EnemyFacing.Up)
                    {

                        // Up and Left here use the negated m_forwardVelocity, whereas
                        // RogueMovement uses m_reverseVelocity for those directions.
                        this.theRogue.MoveBy(0, (int)-this.m_forwardVelocity.Y);
                        if (this.theRogue.CurrentAnimation != "Up")
                            this.theRogue.CurrentAnimation = "Up";
                    }
                    else if (this.m_enemyFacing == EnemyFacing.Down)
                    {

                        this.theRogue.MoveBy(0, (int)this.m_forwardVelocity.Y);
                        if (this.theRogue.CurrentAnimation != "Down")
                            this.theRogue.CurrentAnimation = "Down";

                    }
                    else if (this.m_enemyFacing == EnemyFacing.Left)
                    {

                        this.theRogue.MoveBy((int)-this.m_forwardVelocity.X, 0);
                        if (this.theRogue.CurrentAnimation != "Left")
                            this.theRogue.CurrentAnimation = "Left";
                    }
                    else if (this.m_enemyFacing == EnemyFacing.Right)
                    {

                        this.theRogue.MoveBy((int)this.m_forwardVelocity.X, 0);
                        if (this.theRogue.CurrentAnimation != "Right")
                            this.theRogue.CurrentAnimation = "Right";
                    }
                }
            }

        }

    }
}
