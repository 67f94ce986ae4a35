/*
 * Keeps a cache of task info strings keyed by branch name, filled in batches on a worker thread.
 * RequestTaskInfo queues branches that are neither cached nor already pending, then starts a
 * worker unless one is alive or a previous fetch failed. The worker drains the queue and passes
 * the batch to the supplied delegate in one call. It merges the result into the cache and raises
 * TasksLoaded when something new arrived. A failed fetch blocks further loads until Clean aborts
 * the worker, empties queue and cache, and re-enables loading.
 */
using System;
using System.Collections;
using System.Threading;

namespace Codice.Client.Extension
{
    public class AsyncTaskLoader
    {
        public event TasksLoadedDelegate TasksLoaded;

        public AsyncTaskLoader(RequestTaskDelegate requestTasks)
        {
            mRequestTasksWorker = requestTasks;
        }

        public void RequestTaskInfo(IList request)
        {
            PushTasksRequest(request);
            LoadTasksRequest();
        }

        void PushTasksRequest(IList request)
        {
            // Each item must be a string or the cast throws; repeated branches in one request are
            // queued once because of the Contains check.
            foreach(string branch in request)
            {
                // Cache and queue are checked under separate locks, so a branch can become cached
                // in between; LoadTasks checks the cache again.
                lock(mTaskCache.SyncRoot)
                {
                    if (mTaskCache.ContainsKey(branch))
                        continue;
                }

                lock(mPendingTasks.SyncRoot)
                {
                    if (mPendingTasks.Contains(branch))
                        continue;

                    mPendingTasks.Enqueue(branch);
                }
            }
        }

        void LoadTasksRequest()
        {
            lock(mPendingTasks.SyncRoot)
            {
                if (mPendingTasks.Count == 0)
                    return;
            }

            lock(mLock)
            {
                if (!mbIsConnected)
                    return;

                // Re-entering mLock is allowed because Monitor locks are reentrant.
                if (IsLoadInProgress())
                    return;

                // Branches queued after this worker has drained the queue wait for the next
                // RequestTaskInfo call.
                mWorkThread = new Thread(LoadTasks);

                mWorkThread.Start();
            }
        }

        bool IsLoadInProgress()
        {
            lock(mLock)
            {
                return mWorkThread != null && mWorkThread.IsAlive;
            }
        }

        void AbortCurrentLoad()
        {
            lock(mLock)
            {
                try
                {
                    // Abort does not wait for the thread; on runtimes without Thread.Abort the
                    // exception is caught here.
                    if (mWorkThread != null && mWorkThread.IsAlive)
                        mWorkThread.Abort();
                }
                catch { /*Not a danger. If we can not abort it, let it finish.*/ }
                finally
                {
                    // Cleared even if the abort failed, so IsLoadInProgress reports no load and a
                    // new worker may start.
                    mWorkThread = null;
                }
            }
        }

        void LoadTasks()
        {
            try
            {
                ArrayList pendingTasks = new ArrayList();

                string branch;

                while((branch = GetPendingTask()) != null)
                {
                    lock(mTaskCache.SyncRoot)
                    {
                        if (mTaskCache.ContainsKey(branch))
                            continue;
                    }

                    pendingTasks.Add(branch);
                }

                // Called even when every drained branch was already cached, in which case the list
                // is empty.
                Hashtable mapping = mRequestTasksWorker(pendingTasks);

                if (UpdateCache(mapping))
                    OnTasksLoaded();
            }
            catch (ThreadAbortException) { /*Load has been aborted. Just end it.*/ }
            catch (Exception)
            {
                // Any failure turns loading off; the drained branches are not queued again.
                lock(mLock)
                {
                    mbIsConnected = false;
                }
            }
            finally
            {
                lock(mLock)
                {
                    mWorkThread = null;
                }
            }
        }

        string GetPendingTask()
        {
            lock(mPendingTasks.SyncRoot)
            {
                if (mPendingTasks.Count == 0)
                    return null;

                return mPendingTasks.Dequeue() as string;
            }
        }

        protected virtual void OnTasksLoaded()
        {
            if (TasksLoaded != null)
                TasksLoaded();
        }

        bool UpdateCache(Hashtable mapping)
        {
            // Existing entries are never overwritten: with cache {a:"x"} and mapping {a:"y",
            // b:"z"}, only b is added and the result is true.
            if (mapping == null || mapping.Count == 0)
                return false;

            bool bChanged = false;

            lock(mTaskCache.SyncRoot)
            {
                foreach(DictionaryEntry cacheEntry in mapping)
                    if (mTaskCache[cacheEntry.Key] == null)
                    {
                        bChanged = true;
                        mTaskCache[cacheEntry.Key] = cacheEntry.Value;
                    }
            }

            return bChanged;
        }

        public string GetTaskInfoForBranch(string branchName)
        {
            lock(mTaskCache.SyncRoot)
            {
                // Null when the branch is not loaded yet or its value is not a string.
                return mTaskCache[branchName] as string;
            }
        }

        public void Clean()
        {
            lock(mLock)
            {
                AbortCurrentLoad();

                // Resets the flag set by a failed fetch so new requests can start a worker again.
                mbIsConnected = true;

                lock(mPendingTasks.SyncRoot)
                {
                    mPendingTasks.Clear();
                }

                lock(mTaskCache.SyncRoot)
                {
                    mTaskCache.Clear();
                }
            }
        }

        object mLock = new object();

        RequestTaskDelegate mRequestTasksWorker;
        Thread mWorkThread;

        Queue mPendingTasks = new Queue();

        Hashtable mTaskCache = new Hashtable();

        bool mbIsConnected = true;
    }
}
