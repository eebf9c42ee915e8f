// Stand-in for XNA's Microsoft.Xna.Framework.Storage, which MonoGame lacks: a small working
// replacement on the file system. The selector picks the one device at once; each container is one
// folder under the user's data folder, named after the program and the container.
using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        readonly string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), Assembly.GetEntryAssembly()?.GetName().Name ?? "Game");

        /// <summary>
        /// Fixed true in this stub; in XNA it turns false once the device is removed.
        /// </summary>
        public bool IsConnected => true;

        /// <summary>
        /// Completes at once with a new device; XNA's selector can show the Guide to let the player
        /// choose one.
        /// </summary>
        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            StandInResult result = new StandInResult { AsyncState = state };
            result.Complete(new StorageDevice(), callback);
            return result;
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            result.AsyncWaitHandle.WaitOne();
            return (StorageDevice)((StandInResult)result).Answer;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            StandInResult result = new StandInResult { AsyncState = state };
            result.Complete(new StorageContainer(Directory.CreateDirectory(Path.Combine(root, displayName)).FullName), callback);
            return result;
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            result.AsyncWaitHandle.WaitOne();
            return (StorageContainer)((StandInResult)result).Answer;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        readonly string folder;
        bool disposed;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
        }

        string PathOf(string file)
        {
            if (disposed)
                throw new ObjectDisposedException(nameof(StorageContainer));
            return Path.Combine(folder, file);
        }

        public bool FileExists(string file) => File.Exists(PathOf(file));

        public void DeleteFile(string file) => File.Delete(PathOf(file));

        public Stream CreateFile(string file) => File.Create(PathOf(file));

        public Stream OpenFile(string file, FileMode mode) => File.Open(PathOf(file), mode);

        public void Dispose()
        {
            disposed = true;
        }
    }
}
