// Stand-in for XNA 3.1's Storage (Microsoft.Xna.Framework.Storage), which MonoGame lacks: the one storage
// device of this machine, whose containers are real folders in XNA's layout under the user's home:
// $HOME/SavedGames/<game>/<container>/AllPlayers.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    /// <summary>
    /// A storage device: the user's home folder.
    /// </summary>
    public class StorageDevice
    {
        /// <summary>
        /// Opens (creating it if needed) the container with that name.
        /// </summary>
        public StorageContainer OpenContainer(string titleName)
        {
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            string path = System.IO.Path.Combine(home, "SavedGames",
                typeof(StorageDevice).Assembly.GetName().Name, titleName, "AllPlayers");
            Directory.CreateDirectory(path);
            return new StorageContainer(path);
        }
    }

    /// <summary>
    /// An open storage container: a folder the game reads and writes its files in.
    /// </summary>
    public class StorageContainer : IDisposable
    {
        internal StorageContainer(string path)
        {
            Path = path;
        }

        /// <summary>
        /// The folder of the container.
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// Closes the container.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
