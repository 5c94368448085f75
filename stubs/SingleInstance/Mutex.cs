// A stand-in for System.Threading.Mutex as Program.Main uses it: a named mutex that other
// processes must see, so that a second start is refused. Mono keeps named mutexes inside one
// process, so this holds an exclusive lock on a file named after the mutex in the temp folder
// (flock on Unix, an unshared open on Windows). The lock goes with the process.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Checkmates
{
    internal sealed class Mutex : IDisposable
    {
        [DllImport("libc", SetLastError = true)]
        private static extern int flock(int fd, int operation);
        private const int LOCK_EX = 2, LOCK_NB = 4;

        private readonly string _file;
        private FileStream _lock;

        public Mutex(bool initiallyOwned, string name)
        {
            _file = Path.Combine(Path.GetTempPath(), name + ".lock");
            if (initiallyOwned) WaitOne(0, false);
        }

        /// <summary>Takes the lock without waiting; false when another process holds it.</summary>
        public bool WaitOne(int millisecondsTimeout, bool exitContext)
        {
            if (_lock != null) return true;
            try
            {
                var fs = new FileStream(_file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                if (Environment.OSVersion.Platform == PlatformID.Unix
                    && flock((int)fs.SafeFileHandle.DangerousGetHandle(), LOCK_EX | LOCK_NB) != 0)
                {
                    fs.Dispose();
                    return false;
                }
                _lock = fs;
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public void ReleaseMutex()
        {
            _lock?.Dispose();
            _lock = null;
        }

        public void Dispose()
        {
            ReleaseMutex();
        }
    }
}
