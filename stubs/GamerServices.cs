// Stand-in for XNA 3.1's Gamer Services (Microsoft.Xna.Framework.GamerServices), which MonoGame lacks:
// sign-in, the trial/marketplace and the storage device selector. Nobody is signed in, the game is
// never bought here (IsTrialMode stays true; only a test may change it), and the selector hands out
// the one storage device of this machine.
using System;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The system guide: trial mode, marketplace and storage device selector.
    /// </summary>
    public static class Guide
    {
        /// <summary>
        /// True while the game has not been bought; it is never bought here.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>
        /// Shows the marketplace offer; there is no marketplace here, so the game stays unpaid.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        /// <summary>
        /// Starts choosing a storage device; there is only one, so it completes at once.
        /// </summary>
        public static IAsyncResult BeginShowStorageDeviceSelector(AsyncCallback callback, object state)
        {
            IAsyncResult result = new DeviceSelection(state);
            if (callback != null)
                callback(result);
            return result;
        }

        /// <summary>
        /// Ends choosing a storage device and hands it out.
        /// </summary>
        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return new StorageDevice();
        }

        class DeviceSelection : IAsyncResult
        {
            public DeviceSelection(object state)
            {
                AsyncState = state;
            }

            public object AsyncState { get; private set; }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    /// <summary>
    /// A gamer; only the signed-in gamers are reached here.
    /// </summary>
    public abstract class Gamer
    {
        static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        /// <summary>
        /// The gamers signed in on this machine: nobody.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers
        {
            get { return signedInGamers; }
        }

        /// <summary>
        /// The gamer's name.
        /// </summary>
        public string Gamertag { get; protected set; }
    }

    /// <summary>
    /// A gamer signed in on this machine.
    /// </summary>
    public class SignedInGamer : Gamer
    {
        GamerProfile profile = new GamerProfile();

        /// <summary>
        /// The gamer's profile.
        /// </summary>
        public GamerProfile GetProfile()
        {
            return profile;
        }
    }

    /// <summary>
    /// A gamer's profile.
    /// </summary>
    public class GamerProfile
    {
        /// <summary>
        /// The gamer's picture.
        /// </summary>
        public Texture2D GamerPicture { get; internal set; }
    }

    /// <summary>
    /// The signed-in gamers by player index; no sign-in service here, so every slot is empty.
    /// </summary>
    public class SignedInGamerCollection
    {
        readonly SignedInGamer[] gamers = new SignedInGamer[4];

        /// <summary>
        /// The gamer signed in as that player, or null.
        /// </summary>
        public SignedInGamer this[PlayerIndex index]
        {
            get { return gamers[(int)index]; }
        }
    }
}
