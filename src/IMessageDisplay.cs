#region File Description
//-----------------------------------------------------------------------------
// IMessageDisplay.cs
//
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using Microsoft.Xna.Framework;
#endregion

namespace GladiatorsEscapade
{
    /// <summary>
    /// Interface for an object that can display a message.  The message displayer
    /// draws on top of all existing components.  It also maintains its own state.
    /// </summary>
    interface IMessageDisplay : IDrawable, IUpdateable
    {
        /// <summary>
        /// Formats the given message string, then shows the message.
        /// </summary>
        void ShowMessage(string message, params object[] parameters);
    }
}
