using System.Threading;

namespace Jaltelio.Common.CommonCore.ThreadWatcher
{
    /// <summary>
    /// Starts the worker threads of the process; one shared watcher serves every caller.
    /// </summary>
    public class ThreadWatcher
    {
        /// <summary>
        /// The shared watcher.
        /// </summary>
        public static ThreadWatcher Instance { get; } = new ThreadWatcher();

        /// <summary>
        /// Starts the thread as it was built; its flags, such as IsBackground, stay unchanged.
        /// </summary>
        public void Start(Thread thread)
        {
            thread.Start();
        }
    }
}
