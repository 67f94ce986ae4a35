/*
 * Tests the two background loaders. AsyncTaskLoader fetches the titles of branches through the
 * delegate it is given, caches them per branch and raises TasksLoaded. AsyncIssueLoader calls
 * LoadIssues on this class and raises the static EndTasksLoad even when that call throws. Each
 * wait is capped at ten seconds, so an event that never comes fails the test instead of hanging
 * it.
 */
using System.Collections;
using System.Threading;

using Codice.Client.Extension;

using Xunit;

namespace ExtensionCommon.Tests
{
    public class LoaderTests : IAsyncIssueLoad
    {
        [Fact]
        public void AsyncTaskLoaderCachesTheTasksOfTheBranches()
        {
            TestExtension ext = new TestExtension(new BaseExtensionConfiguration());
            int requests = 0;
            // Counting calls shows that cached branches are not fetched again.
            AsyncTaskLoader loader = new AsyncTaskLoader(delegate(IList branches)
            {
                requests++;
                return ext.GetTasksForBranches(branches, "rep");
            });
            ManualResetEvent loaded = new ManualResetEvent(false);
            loader.TasksLoaded += delegate { loaded.Set(); };

            // scm12 appears twice in the request; both lookups below must still come out right.
            loader.RequestTaskInfo(new string[] { "/main/scm12", "/main/scm3", "/main/scm12" });
            Assert.True(loaded.WaitOne(10000));
            Assert.Equal("Fix the login", loader.GetTaskInfoForBranch("/main/scm12"));
            Assert.Equal("Add a report", loader.GetTaskInfoForBranch("/main/scm3"));

            loader.RequestTaskInfo(new string[] { "/main/scm3" });
            // scm3 is already cached, so this request is expected not to call the delegate a
            // second time.
            Assert.Equal(1, requests);

            // Clean empties the cache, so a branch read before now gives null.
            loader.Clean();
            Assert.Null(loader.GetTaskInfoForBranch("/main/scm12"));
        }

        [Fact]
        public void AsyncIssueLoaderEndsEvenWhenTheLoadFails()
        {
            ManualResetEvent ended = new ManualResetEvent(false);
            EndTasksLoadEventDelegate onEnd = delegate { ended.Set(); };
            // The event is static, so the handler is removed in finally; otherwise it would stay
            // attached for later tests.
            AsyncIssueLoader.EndTasksLoad += onEnd;
            try
            {
                AsyncIssueLoader loader = new AsyncIssueLoader(this);
                loader.Load();
                Assert.True(ended.WaitOne(10000));
                Assert.True(loader.HashFinished);
                Assert.True(mbLoaded);

                ended.Reset();
                // Makes LoadIssues throw; the loader must still raise the end event and report
                // HashFinished.
                mbFail = true;
                AsyncIssueLoader failing = new AsyncIssueLoader(this);
                failing.Load();
                Assert.True(ended.WaitOne(10000));
                Assert.True(failing.HashFinished);
            }
            finally
            {
                AsyncIssueLoader.EndTasksLoad -= onEnd;
            }
        }

        /// <summary>
        /// Runs on the loader's thread; it records that the call happened, then throws when asked
        /// to fail.
        /// </summary>
        void IAsyncIssueLoad.LoadIssues()
        {
            mbLoaded = true;
            if (mbFail)
                throw new System.Exception("tracker down");
        }

        /// <summary>
        /// Shared between the test and the loader threads; mbFail is set before the second loader
        /// starts.
        /// </summary>
        bool mbLoaded;
        bool mbFail;
    }
}
