using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GladiatorsEscapade
{
    /// <summary>
    /// A sprite on a sheet with named animations (frames side by side in a row of the sheet),
    /// a position in play-field pixels, and the current animation, which Update steps through.
    /// </summary>
    class SpriteAnimation
    {
        #region Animation

        /// <summary>
        /// One named animation: where its first frame is, how many frames follow it to the right,
        /// and how long each frame shows.
        /// </summary>
        class FrameAnimation
        {
            public Rectangle m_firstFrame;
            public int m_frameCount;
            public float m_frameLength;
            public int m_currentFrame;
            public float m_frameTimer;

            /// <summary>
            /// The part of the sheet the current frame covers.
            /// </summary>
            public Rectangle CurrentFrame
            {
                get
                {
                    return new Rectangle(m_firstFrame.X + m_currentFrame * m_firstFrame.Width,
                        m_firstFrame.Y, m_firstFrame.Width, m_firstFrame.Height);
                }
            }
        }

        #endregion

        #region Fields

        Texture2D m_texture;
        Dictionary<string, FrameAnimation> m_animations = new Dictionary<string, FrameAnimation>();
        string m_currentAnimation;
        Vector2 m_position;

        #endregion

        #region Properties

        /// <summary>
        /// The animation playing; choosing another one starts it from its first frame.
        /// </summary>
        public string CurrentAnimation
        {
            get { return m_currentAnimation; }
            set
            {
                if (m_currentAnimation != value)
                {
                    m_currentAnimation = value;
                    m_animations[value].m_currentFrame = 0;
                    m_animations[value].m_frameTimer = 0f;
                }
            }
        }

        /// <summary>
        /// The sprite's top-left corner in play-field pixels.
        /// </summary>
        public Vector2 Position
        {
            get { return m_position; }
            set { m_position = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A sprite drawn from the given sheet.
        /// </summary>
        public SpriteAnimation(Texture2D texture)
        {
            m_texture = texture;
        }

        /// <summary>
        /// Adds an animation whose first frame is at (x, y) on the sheet, followed by frames - 1 more
        /// frames of the same size to its right, each shown for frameLength seconds.
        /// </summary>
        public void AddAnimation(string name, int x, int y, int width, int height, int frames, float frameLength)
        {
            FrameAnimation animation = new FrameAnimation();
            animation.m_firstFrame = new Rectangle(x, y, width, height);
            animation.m_frameCount = frames;
            animation.m_frameLength = frameLength;
            m_animations[name] = animation;
        }

        /// <summary>
        /// Moves the sprite by whole pixels.
        /// </summary>
        public void MoveBy(int x, int y)
        {
            m_position.X += x;
            m_position.Y += y;
        }

        /// <summary>
        /// Steps the current animation on to its next frame once the frame has shown long enough.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            FrameAnimation animation = m_animations[m_currentAnimation];
            animation.m_frameTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (animation.m_frameTimer >= animation.m_frameLength)
            {
                animation.m_frameTimer = 0f;
                animation.m_currentFrame = (animation.m_currentFrame + 1) % animation.m_frameCount;
            }
        }

        /// <summary>
        /// Draws the current frame at the sprite's position plus the offset of the play field on screen.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, int xOffset, int yOffset)
        {
            spriteBatch.Draw(m_texture, new Vector2(m_position.X + xOffset, m_position.Y + yOffset),
                m_animations[m_currentAnimation].CurrentFrame, Color.White);
        }

        #endregion
    }
}
