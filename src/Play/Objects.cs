using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <summary>
    /// The base of everything that moves on the play field (the player and the enemies):
    /// its sprite sheet, its rectangle in play-field pixels, whether it lives, collides, and its lives.
    /// </summary>
    abstract class Objects
    {
        #region Fields

        /// <summary>
        /// The sprite sheet of the object.
        /// </summary>
        protected Texture2D m_objectSprite;

        /// <summary>
        /// The tile-sized rectangle the object covers, in play-field pixels.
        /// </summary>
        protected Rectangle m_objectRect;

        /// <summary>
        /// Whether the object is alive.
        /// </summary>
        protected bool m_isAlive;

        /// <summary>
        /// Whether the object touches something it cannot walk through.
        /// </summary>
        protected bool m_isCollision;

        /// <summary>
        /// The lives the object has left.
        /// </summary>
        protected int m_livesCount;

        /// <summary>
        /// This is private and set nowhere in this class, so IsActive is always true.
        /// </summary>
        bool m_isActive = true;

        #endregion

        #region Properties

        /// <summary>
        /// The tile-sized rectangle the object covers, in play-field pixels.
        /// </summary>
        public Rectangle ObjectRect
        {
            get { return m_objectRect; }
        }

        /// <summary>
        /// Whether the object is alive.
        /// </summary>
        public virtual bool IsAlive
        {
            get { return m_isAlive; }
            set { m_isAlive = value; }
        }

        /// <summary>
        /// True while the object is in play.
        /// </summary>
        public bool IsActive
        {
            // Player updates only while this and IsAlive are both true.
            get { return m_isActive; }
        }

        /// <summary>
        /// Whether the object touches something it cannot walk through.
        /// </summary>
        public bool IsCollision
        {
            get { return m_isCollision; }
            set { m_isCollision = value; }
        }

        /// <summary>
        /// The lives the object has left.
        /// </summary>
        public int LivesCount
        {
            get { return m_livesCount; }
            set { m_livesCount = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Whether two rectangles overlap (touching edges do not count).
        /// </summary>
        public bool IsObjectCollision(Rectangle first, Rectangle second)
        {
            // Rectangle.Intersects needs a positive overlap. (0, 0, 32, 32) and (32, 0, 32, 32)
            // share an edge and do not collide, so objects on neighbouring tiles never count as
            // touching.
            return first.Intersects(second);
        }

        /// <summary>
        /// Releases what the object loaded.
        /// </summary>
        public virtual void UnloadContent()
        {
        }

        #endregion
    }
}
