using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <summary>
    /// An enemy of the mine: from its start it walks its line (its first direction comes from the
    /// level's start marker) and turns back at whatever stops it (walls, rocks, doors, crates, the edge
    /// of the field). It falls into a hole it walks onto and is trapped there 4 s, after which the
    /// hole fills and it walks on. The screens hurt the player with it (Player.TakeHealth); a player
    /// holding a sword who touches it kills it and is paid gold. The rogue is an enemy too.
    /// </summary>
    class Enemy : Objects
    {
        #region Enums

        /// <summary>
        /// The way an enemy faces and walks.
        /// </summary>
        public enum EnemyFacing
        {
            Up,
            Down,
            Left,
            Right
        }

        #endregion

        #region Constants

        const string SPRITE_SHEET = "Enemy/EnemySheet";
        /// <summary>
        /// A kill pays KILL_GOLD × MULTIPLIER: 100 × 2 = 200 gold.
        /// </summary>
        const int KILL_GOLD = 100;

        /// <summary>
        /// What a kill's gold is multiplied by.
        /// </summary>
        protected const int MULTIPLIER = 2;

        // the tiles of the map, by name
        protected const char tileChar_P = 'P';
        protected const char tileChar_p = 'p';
        protected const char tileChar_b = 'b';
        protected const char tileChar_B = 'B';
        protected const char tileChar_V = 'V';
        protected const char tileChar_Plus = '+';
        protected const char tileChar_QMark = '?';
        protected const char tileChar_T = 'T';
        protected const char tileChar_M = 'M';
        protected const char tileChar_u = 'u';
        protected const char tileChar_U = 'U';
        protected const char tileChar_o = 'o';
        protected const char tileChar_O = 'O';
        protected const char tileChar_E = 'E';
        protected const char tileChar_S = 'S';
        protected const char tileChar_F = 'F';
        protected const char tileChar_f = 'f';

        // the play field in pixels
        static readonly Rectangle FIELD = new Rectangle(0, 0, 640, 320);

        #endregion

        #region Fields

        SpriteAnimation theEnemy;
        Levels theLevel = new Levels();
        /// <summary>
        /// Built when the enemy is, with the difficulty chosen at that moment.
        /// </summary>
        TrapsAndTreats theTnT = new TrapsAndTreats(DifficultyMenuBG.Difficulty);
        int m_level;
        EnemyFacing m_dirWalk;

        /// <summary>
        /// The grunt the enemy gives when it dies.
        /// </summary>
        protected SoundEffect m_enemyHurt;
        protected SoundEffectInstance m_hurtInstance;

        /// <summary>
        /// The tile in front of the enemy.
        /// </summary>
        protected Vector2 m_nextTile;

        /// <summary>
        /// The way the enemy walks now.
        /// </summary>
        protected EnemyFacing m_enemyFacing;

        /// <summary>
        /// Whether the enemy may move (false while it is trapped).
        /// </summary>
        protected bool m_isAble;
        protected Utilities m_isAbleDelay = new Utilities();

        /// <summary>
        /// The enemy's position (GetEnemyPosition); TrapsAndTreats.TrapEnemy puts it in a hole.
        /// </summary>
        protected Vector2 m_enemyPos;

        /// <summary>
        /// Whether the enemy is stuck in a hole, and for how long it has been.
        /// </summary>
        protected bool m_isTrapped;
        protected Utilities m_isTrappedDelay = new Utilities();

        /// <summary>
        /// One pixel a frame, forwards (right, down) and in reverse (left, up).
        /// </summary>
        protected Vector2 m_forwardVelocity = new Vector2(1, 1);
        protected Vector2 m_reverseVelocity = new Vector2(-1, -1);

        #endregion

        #region Properties

        /// <summary>
        /// The enemy's position in play-field pixels.
        /// </summary>
        public Vector2 GetEnemyPosition
        {
            get { return m_enemyPos; }
            set { m_enemyPos = value; }
        }

        /// <summary>
        /// The way the enemy first walks, from the level (SetWalkPath starts it).
        /// </summary>
        public EnemyFacing GetDirWalk
        {
            get { return m_dirWalk; }
            set { m_dirWalk = value; }
        }

        /// <summary>
        /// Whether the enemy is alive; an enemy belongs to the level it comes to life in.
        /// </summary>
        public override bool IsAlive
        {
            get { return base.IsAlive; }
            set
            {
                // The level is taken only on a change from dead to alive; setting alive again on a
                // living enemy keeps its level.
                if (value && !base.IsAlive)
                    m_level = Levels.m_levelIndex;
                base.IsAlive = value;
            }
        }

        /// <summary>
        /// Whether the enemy may move.
        /// </summary>
        protected bool IsAble
        {
            get { return m_isAble; }
        }

        #endregion

        #region Initialisation

        /// <summary>
        /// An enemy of the current level, alive and able to move.
        /// </summary>
        public Enemy()
        {
            m_isAlive = true;
            m_livesCount = 1;
            m_isAble = true;
            m_isCollision = false;
            m_enemyFacing = EnemyFacing.Right;
            // The enemy belongs to the level current when it is made; UpdateLevel ends it once
            // that index changes.
            m_level = Levels.m_levelIndex;
        }

        /// <summary>
        /// An enemy starting on the given tile; count is how many enemies the level has.
        /// </summary>
        public Enemy(Rectangle startRect, int count)
            : this()
        {
            m_objectRect = startRect;
            m_enemyPos = new Vector2(startRect.X, startRect.Y);
        }

        /// <summary>
        /// Sets the enemy walking its first direction.
        /// </summary>
        public void SetWalkPath()
        {
            // GetDirWalk must be set first. Left unset it holds Up, the first EnemyFacing value,
            // and the constructor's Right is overwritten either way.
            m_enemyFacing = m_dirWalk;
        }

        /// <summary>
        /// Loads the enemy's sheet (rows: up, right, down, left) and its grunt.
        /// </summary>
        public virtual void LoadContent(ref ContentManager content)
        {
            m_objectSprite = content.Load<Texture2D>(SPRITE_SHEET);
            theEnemy = new SpriteAnimation(m_objectSprite);

            // Rows at y 0, 32, 64 and 96 hold up, right, down and left, with four 32 px frames
            // each; a _Stop animation is the first frame alone. The names must be the EnemyFacing
            // names, and those plus "_Stop", since the animation is chosen by ToString.
            theEnemy.AddAnimation("Left_Stop", 0, 96, 32, 32, 1, 0.10f);
            theEnemy.AddAnimation("Left", 0, 96, 32, 32, 4, 0.10f);
            theEnemy.AddAnimation("Right", 0, 32, 32, 32, 4, 0.10f);
            theEnemy.AddAnimation("Right_Stop", 0, 32, 32, 32, 1, 0.10f);
            theEnemy.AddAnimation("Up_Stop", 0, 0, 32, 32, 1, 0.10f);
            theEnemy.AddAnimation("Up", 0, 0, 32, 32, 4, 0.10f);
            theEnemy.AddAnimation("Down_Stop", 0, 64, 32, 32, 1, 0.10f);
            theEnemy.AddAnimation("Down", 0, 64, 32, 32, 4, 0.10f);

            theEnemy.CurrentAnimation = m_enemyFacing.ToString();
            // Starts at m_enemyPos, so the start position must be set before LoadContent.
            theEnemy.Position = m_enemyPos;

            m_enemyHurt = content.Load<SoundEffect>("SoundLibrary/EnemyGrunt");
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Walks the enemy one frame: it turns back at a collision, dies to the player's sword,
        /// ends when the player has left its level, and is held by a hole until the hole fills.
        /// </summary>
        public void UpDateEnemy(ref GameTime theGameTime, ref Player thePlayer, ref Points thePoints)
        {
            // The rectangle is taken before this frame's clamp and step, so CheckCollision tests
            // where the enemy stood before this frame.
            m_objectRect = new Rectangle((int)theEnemy.Position.X, (int)theEnemy.Position.Y, 32, 32);
            if (IsAlive)
            {
                theEnemy.Update(theGameTime);

                // Clamps to 0..608 by 0..288, the field less one 32 px sprite. The rectangle above
                // is taken before the clamp, so a step past the edge still counts as a collision
                // and turns the enemy.
                theEnemy.Position = BoundEnemy(theEnemy.Position);

                // Order matters: move, then test, then turn; ChangeDirection acts only on what
                // CheckCollision found this frame.
                EnemyMovement();

                CheckCollision();
                ChangeDirection();

                LivesCount = RemoveLife(ref m_livesCount);
                if (LivesCount == 0)
                    IsAlive = false;

                UpdateLevel(theGameTime, ref thePlayer);

                HasDied(ref thePlayer, ref thePoints);

                // The position is stored before TrapEnemy, which reads it by ref and may put the
                // enemy in a hole.
                GetEnemyPosition = theEnemy.Position;

                //Traps
                theEnemy.Position = theTnT.TrapEnemy(ref m_enemyPos, ObjectRect, ref m_isTrapped);

                if (m_isTrapped)
                {
                    // While trapped, the enemy may move only once the delay reports 4000 ms (4 s).
                    m_isAble = m_isTrappedDelay.isDelay(theGameTime, 4000, true);

                    // The hole under the enemy becomes tile '0' when the hold ends or when the
                    // enemy has died in it.
                    if (m_isAble || !IsAlive)
                        theLevel.changeTile(m_enemyPos, '0');
                }
            }
        }

        /// <summary>
        /// Draws the enemy on the play field.
        /// </summary>
        public void DrawEnemy(ref GameTime theGameTime, ref SpriteBatch spriteBatch)
        {
            // Field pixel (0, 0) draws at screen (54, 220): 40 + 14 and 30 + 190, the same place
            // as the sand in HUD.DrawHUDSand.
            theEnemy.Draw(spriteBatch, MyGame.SafetyBoundsBG.X + 14, MyGame.SafetyBoundsBG.Y + 190);
        }

        #endregion

        #region Movement

        /// <summary>
        /// One pixel on in the way the enemy faces, unless it is stopped.
        /// </summary>
        void EnemyMovement()
        {
            // A colliding or trapped enemy takes no step and shows its facing's one-frame _Stop
            // animation.
            if (!IsCollision && m_isAble)
            {
                if (theEnemy.CurrentAnimation != m_enemyFacing.ToString())
                {
                    theEnemy.CurrentAnimation = m_enemyFacing.ToString();
                }

                switch (m_enemyFacing)
                {
                    case EnemyFacing.Right:
                        theEnemy.MoveBy((int)m_forwardVelocity.X, 0);
                        break;
                    case EnemyFacing.Left:
                        theEnemy.MoveBy((int)m_reverseVelocity.X, 0);
                        break;
                    case EnemyFacing.Down:
                        theEnemy.MoveBy(0, (int)m_forwardVelocity.Y);
                        break;
                    case EnemyFacing.Up:
                        theEnemy.MoveBy(0, (int)m_reverseVelocity.Y);
                        break;
                }
            }
            else
            {
                theEnemy.CurrentAnimation = m_enemyFacing.ToString() + "_Stop";
            }
        }

        /// <summary>
        /// Turns the enemy back, a few pixels off what it ran into.
        /// </summary>
        protected virtual void ChangeDirection()
        {
            if (!IsCollision)
                return;

            switch (m_enemyFacing)
            {
                case EnemyFacing.Right:
                    // Pushed back 5 px against a 1 px step, so the push-back exceeds the step that
                    // brought it in.
                    theEnemy.Position = new Vector2(theEnemy.Position.X - 5, theEnemy.Position.Y);
                    m_enemyFacing = EnemyFacing.Left;
                    break;
                case EnemyFacing.Left:
                    theEnemy.Position = new Vector2(theEnemy.Position.X + 5, theEnemy.Position.Y);
                    m_enemyFacing = EnemyFacing.Right;
                    break;
                case EnemyFacing.Up:
                    theEnemy.Position = new Vector2(theEnemy.Position.X, theEnemy.Position.Y + 5);
                    m_enemyFacing = EnemyFacing.Down;
                    break;
                case EnemyFacing.Down:
                    theEnemy.Position = new Vector2(theEnemy.Position.X, theEnemy.Position.Y - 5);
                    m_enemyFacing = EnemyFacing.Up;
                    break;
            }
        }

        /// <summary>
        /// Whether the enemy runs into a collision tile or out of the field.
        /// </summary>
        protected void CheckCollision()
        {
            // Set from the field test first, so last frame's value never carries over; the tiles
            // below can only set it true.
            IsCollision = !FIELD.Contains(ObjectRect);

            foreach (Rectangle rect in Levels.rectCollision)
            {
                if (rect.Intersects(ObjectRect))
                {
                    IsCollision = true;
                }
            }
        }

        /// <summary>
        /// Keeps a position on the play field.
        /// </summary>
        protected Vector2 BoundEnemy(Vector2 position)
        {
            return new Vector2(MathHelper.Clamp(position.X, 0, FIELD.Width - 32),
                MathHelper.Clamp(position.Y, 0, FIELD.Height - 32));
        }

        /// <summary>
        /// The tile one step on from a position in the given direction.
        /// </summary>
        protected Vector2 EnemyNextTile(Vector2 position, EnemyFacing direction)
        {
            // Any direction but the three above is taken as Down.
            switch (direction)
            {
                case EnemyFacing.Left:
                    return new Vector2(position.X - 32, position.Y);
                case EnemyFacing.Right:
                    return new Vector2(position.X + 32, position.Y);
                case EnemyFacing.Up:
                    return new Vector2(position.X, position.Y - 32);
                default:
                    return new Vector2(position.X, position.Y + 32);
            }
        }

        #endregion

        #region Life and Death

        /// <summary>
        /// The lives the enemy has left (an enemy dies outright, see HasDied).
        /// </summary>
        protected int RemoveLife(ref int lives)
        {
            return lives;
        }

        /// <summary>
        /// Ends the enemy once the player has moved on from its level.
        /// </summary>
        protected void UpdateLevel(GameTime theGameTime, ref Player thePlayer)
        {
            if (m_level != Levels.m_levelIndex)
            {
                IsAlive = false;
            }
        }

        /// <summary>
        /// A player holding a sword who touches the enemy kills it: a sword hit is spent and the
        /// kill pays gold.
        /// </summary>
        protected virtual void HasDied(ref Player thePlayer, ref Points thePoints)
        {
            // This needs a sword in either slot and an overlap. The enemy dies and grunts even
            // with no sword hits left; only the gold and the spent hit need SwordHits above 0.
            if ((thePlayer.SlotOne == "Sword" || thePlayer.SlotTwo == "Sword") &&
                IsObjectCollision(ObjectRect, thePlayer.ObjectRect) && IsAlive)
            {
                IsAlive = false;
                if (thePlayer.SwordHits > 0)
                {
                    thePlayer.SwordHits = thePlayer.SwordHits - 1;
                    Points.GetCurrentPoints += KILL_GOLD * MULTIPLIER;
                }
                m_hurtInstance = m_enemyHurt.CreateInstance();
                m_hurtInstance.Play();
            }
        }

        #endregion
    }
}
