using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace GladiatorsEscapade
{
    /// <summary>
    /// The sound effects of the play field: leaving a level, using a tool, mining a rock, making a tool.
    /// </summary>
    class SoundLibrary
    {
        #region Properties

        /// <summary>
        /// Played when the player leaves a level through the exit.
        /// </summary>
        public SoundEffect ExitEffect { get; private set; }

        /// <summary>
        /// Played when a tool is used (a key in a door, the spade) or breaks.
        /// </summary>
        public SoundEffect UseKey { get; private set; }

        /// <summary>
        /// Played when a rock is mined.
        /// </summary>
        public SoundEffect Mining { get; private set; }

        /// <summary>
        /// Played when a tool is made.
        /// </summary>
        public SoundEffect NewTool { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the four sounds from SoundLibrary/.
        /// </summary>
        public void LoadContent(ref ContentManager content)
        {
            ExitEffect = content.Load<SoundEffect>("SoundLibrary/ExitEffect");
            UseKey = content.Load<SoundEffect>("SoundLibrary/UseKey");
            Mining = content.Load<SoundEffect>("SoundLibrary/Mining");
            NewTool = content.Load<SoundEffect>("SoundLibrary/NewTool");
        }

        #endregion
    }
}
