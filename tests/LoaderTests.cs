using System.Collections;
using System.Globalization;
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
            AsyncTaskLoader loader = new AsyncTaskLoader(delegate(IList branches)
            {
                requests++;
                return ext.GetTasksForBranches(branches, "rep");
            });
            ManualResetEvent loaded = new ManualResetEvent(false);
            loader.TasksLoaded += delegate { loaded.Set(); };

            loader.RequestTaskInfo(new string[] { "/main/scm12", "/main/scm3", "/main/scm12" });
            Assert.True(loaded.WaitOne(10000));
            Assert.Equal("Fix the login", loader.GetTaskInfoForBranch("/main/scm12"));
            Assert.Equal("Add a report", loader.GetTaskInfoForBranch("/main/scm3"));

            loader.RequestTaskInfo(new string[] { "/main/scm3" });
            Assert.Equal(1, requests);

            loader.Clean();
            Assert.Null(loader.GetTaskInfoForBranch("/main/scm12"));
        }

        [Fact]
        public void AsyncIssueLoaderLoadsInTheCallersCulture()
        {
            ManualResetEvent ended = new ManualResetEvent(false);
            EndTasksLoadEventDelegate onEnd = delegate { ended.Set(); };
            AsyncIssueLoader.EndTasksLoad += onEnd;
            CultureInfo previous = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("es-ES");
            try
            {
                AsyncIssueLoader loader = new AsyncIssueLoader(this);
                loader.Load();
                Assert.True(ended.WaitOne(10000));
                Assert.True(loader.HashFinished);
                Assert.Equal("es-ES", mLoadCulture);

                ended.Reset();
                mbFail = true;
                AsyncIssueLoader failing = new AsyncIssueLoader(this);
                failing.Load();
                Assert.True(ended.WaitOne(10000));
                Assert.True(failing.HashFinished);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
                AsyncIssueLoader.EndTasksLoad -= onEnd;
            }
        }

        void IAsyncIssueLoad.LoadIssues()
        {
            mLoadCulture = Thread.CurrentThread.CurrentCulture.Name;
            if (mbFail)
                throw new System.Exception("tracker down");
        }

        string mLoadCulture;
        bool mbFail;
    }
}
