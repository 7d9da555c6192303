using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace GladiatorsEscapade
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("GladiatorsEscapade.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string Back
        {
            get { return ResourceManager.GetString("Back", resourceCulture); }
        }

        internal static string BuyGame
        {
            get { return ResourceManager.GetString("BuyGame", resourceCulture); }
        }

        internal static string ConfirmExitSample
        {
            get { return ResourceManager.GetString("ConfirmExitSample", resourceCulture); }
        }

        internal static string ConfirmLeaveSession
        {
            get { return ResourceManager.GetString("ConfirmLeaveSession", resourceCulture); }
        }

        internal static string ConfirmMarketplace
        {
            get { return ResourceManager.GetString("ConfirmMarketplace", resourceCulture); }
        }

        internal static string ConfirmQuitGame
        {
            get { return ResourceManager.GetString("ConfirmQuitGame", resourceCulture); }
        }

        internal static string ErrorGamerPrivilege
        {
            get { return ResourceManager.GetString("ErrorGamerPrivilege", resourceCulture); }
        }

        internal static string ErrorTrialMode
        {
            get { return ResourceManager.GetString("ErrorTrialMode", resourceCulture); }
        }

        internal static string ErrorUnknown
        {
            get { return ResourceManager.GetString("ErrorUnknown", resourceCulture); }
        }

        internal static string Exit
        {
            get { return ResourceManager.GetString("Exit", resourceCulture); }
        }

        internal static string HighScores
        {
            get { return ResourceManager.GetString("HighScores", resourceCulture); }
        }

        internal static string Loading
        {
            get { return ResourceManager.GetString("Loading", resourceCulture); }
        }

        internal static string MainMenu
        {
            get { return ResourceManager.GetString("MainMenu", resourceCulture); }
        }

        internal static string MessageBoxUsage
        {
            get { return ResourceManager.GetString("MessageBoxUsage", resourceCulture); }
        }

        internal static string Paused
        {
            get { return ResourceManager.GetString("Paused", resourceCulture); }
        }

        internal static string QuitGame
        {
            get { return ResourceManager.GetString("QuitGame", resourceCulture); }
        }

        internal static string ResumeGame
        {
            get { return ResourceManager.GetString("ResumeGame", resourceCulture); }
        }

        internal static string SinglePlayer
        {
            get { return ResourceManager.GetString("SinglePlayer", resourceCulture); }
        }
    }
}
