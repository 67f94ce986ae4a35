/*
 * Runs an extension's issue loading on a separate thread, swallowing any exception it throws. When
 * the load ends, it sets a completion flag and raises a static event. Load creates and starts the
 * thread under a running flag. InternalLoad is the thread body.
 */
using System.Threading;

using Codice.CM.Common;

namespace Codice.Client.Extension
{
    /// <summary>
    /// Loads the issues of an extension on a background thread and
    /// notifies the listeners when the load has ended.
    /// </summary>
    public class AsyncIssueLoader
    {
        /// <summary>
        /// Static, so every loader instance raises the same event and every subscriber hears about
        /// every loader; it is raised on the worker thread.
        /// </summary>
        public static event EndTasksLoadEventDelegate EndTasksLoad;

        public AsyncIssueLoader( IAsyncIssueLoad extension )
        {
            mExtension = extension;
        }

        public void Load()
        {
            // The running flag covers only creating and starting the thread; the finally clears it
            // once Start returns, so a later call starts another load.
            lock(mLock)
            {
                if (mbIsRunning)
                    return;
                mbIsRunning = true;
            }

            try
            {
                mThread = new Thread(InternalLoad);
                Localization.SetThreadCulture(mThread);

                mThread.Start();
            }
            finally
            {
                lock(mLock)
                {
                    mbIsRunning = false;
                }
            }
        }

        public bool HashFinished
        {
            get { return mbHashFinished; }
        }

        void InternalLoad()
        {
            try
            {
                // Errors from the extension are discarded so the finally still marks completion
                // and notifies listeners.
                try
                {
                    mExtension.LoadIssues();
                }
                catch{}
            }
            finally
            {
                mbHashFinished = true;
            
                OnEndTasksLoad();
            }
        }

        static void OnEndTasksLoad()
        {
            if (EndTasksLoad != null)
                EndTasksLoad();
        }

        Thread mThread;
        bool mbHashFinished = false;
        bool mbIsRunning = false;

        object mLock = new object();
        IAsyncIssueLoad mExtension;
    }
}
