using System;

namespace GladiatorsEscapade
{
    /// <summary>
    /// The main entry point for the game.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Runs the game.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            using (MyGame game = new MyGame())
            {
                game.Run();
            }
        }
    }
}
