/*
 * Tests OperationPlasticExtension through TestExtension, which holds tasks 12, 3 and 5. In branch
 * mode, a task id is read from the branch name after the prefix. A configuration with no prefix
 * set turns scm12 into 12 and SCM3 into 3, so the match ignores case. In changeset mode, the ids
 * come from the host's GetTaskList. The last two tests cover checkin logging, the capabilities and
 * the attribute prefix.
 */
using System.Collections;

using Codice.Client.Extension;
using Codice.CM.Common;

using Xunit;

namespace ExtensionCommon.Tests
{
    public class ExtensionTests
    {
        /// <summary>
        /// The attribute prefix "task" is what the host receives in changeset mode, as the Asked
        /// check shows.
        /// </summary>
        static TestExtension NewExtension(ExtensionWorkingMode mode)
        {
            BaseExtensionConfiguration config = new BaseExtensionConfiguration();
            config.WorkingMode = mode;
            config.AttributePrefix = "task";
            return new TestExtension(config);
        }

        [Fact]
        public void TaskOnBranchFindsAndOpensTheBranchTask()
        {
            TestExtension ext = NewExtension(ExtensionWorkingMode.TaskOnBranch);

            Assert.Equal("12", ext.GetTaskIdForBranch("/main/scm12", "rep"));
            // The text is the task's ToString, which gives id, dash, title.
            Assert.Equal("12 - Fix the login", ext.GetTaskForBranch("/main/scm12", "rep").ToString());

            // Gives a table from branch to task title. A branch with no task still has a key, but
            // its value is null.
            Hashtable titles = ext.GetTasksForBranches(new string[] { "/main/SCM3", "/main/fix" }, "rep");
            Assert.Equal("Add a report", titles["/main/SCM3"]);
            Assert.True(titles.ContainsKey("/main/fix"));
            Assert.Null(titles["/main/fix"]);

            // Opens the task with its id and repository, recorded by TestExtension as "12@rep".
            ext.TaskActionForBranch("/main/scm12", "rep");
            Assert.Equal(new object[] { "12@rep" }, ext.Opened.ToArray());
        }

        [Fact]
        public void BranchWithoutPrefixOrNumberHasNoTask()
        {
            TestExtension ext = NewExtension(ExtensionWorkingMode.TaskOnBranch);

            // fix12 doesn't start with the prefix, scm has no number after it, and scmabc has no
            // digits, so none of them gives a task or opens one.
            foreach (string branch in new string[] { "/main/fix12", "/main/scm", "/main/scmabc" })
            {
                Assert.Null(ext.GetTaskIdForBranch(branch, "rep"));
                Assert.Null(ext.GetTaskForBranch(branch, "rep"));
                ext.TaskActionForBranch(branch, "rep");
            }
            Assert.Empty(ext.Opened);
            // An empty branch list gives null, not an empty table.
            Assert.Null(ext.GetTasksForBranches(new ArrayList(), "rep"));
        }

        [Fact]
        public void TaskOnChangesetTakesTheNumericIdsFromTheHost()
        {
            TestExtension ext = NewExtension(ExtensionWorkingMode.TaskOnChangeset);
            TestHost host = new TestHost();
            // Ids that aren't numbers are dropped; the others are parsed into ints in their order.
            host.TaskList = new ArrayList(new string[] { "3", "not-a-number", "5" });
            ext.SetBaseCommands(host);

            RepositoryInfo rep = new RepositoryInfo("rep");
            Assert.Equal(new int[] { 3, 5 }, ext.GetTaskIdsForChangeset(new WorkspaceInfo(), rep, "cs:7"));
            // The host is asked with the changeset spec and the configured attribute prefix.
            Assert.Equal("cs:7 task", host.Asked);

            PlasticTask[] tasks = ext.GetTasksForChangeset(new WorkspaceInfo(), rep, "cs:7");
            // Tasks come back in id order, so index 1 is task 5.
            Assert.Equal("Speed up the load", tasks[1].Title);
            Assert.Equal("rep", tasks[1].RepName);

            host.TaskList = null;
            // A null list from the host gives an empty array, not null.
            Assert.Empty(ext.GetTaskIdsForChangeset(new WorkspaceInfo(), rep, "cs:8"));
        }

        [Fact]
        public void CheckinLogsEachChangesetOnItsTasks()
        {
            PlasticChangeset cs1 = new PlasticChangeset();
            cs1.Id = 41;
            cs1.Branch = "/main/scm12";
            PlasticChangeset cs2 = new PlasticChangeset();
            cs2.Id = 42;
            cs2.Branch = "/main/fix-login";
            PlasticTask linked = new PlasticTask();
            linked.Id = "3";

            TestExtension onChangeset = NewExtension(ExtensionWorkingMode.TaskOnChangeset);
            // In changeset mode, each given task is logged for each changeset, and Checkin returns
            // true.
            Assert.True(onChangeset.Checkin(new PlasticChangeset[] { cs1, cs2 }, new ArrayList(new object[] { linked })));
            Assert.Equal(new object[] { "3:41", "3:42" }, onChangeset.Logged.ToArray());

            TestExtension onBranch = NewExtension(ExtensionWorkingMode.TaskOnBranch);
            // In branch mode, the task list is not used (null here); each changeset's branch picks
            // its task. cs1 on scm12 logs on task 12, and fix-login has no prefix, so nothing is
            // logged for cs2.
            onBranch.Checkin(new PlasticChangeset[] { cs1, cs2 }, null);
            Assert.Equal(new object[] { "12:41" }, onBranch.Logged.ToArray());
        }

        [Fact]
        public void CapabilitiesAndWorkingMode()
        {
            TestExtension ext = NewExtension(ExtensionWorkingMode.TaskOnChangeset);

            // Both capabilities are reported, whatever the working mode.
            Assert.Equal(ExtensionCapabilities.TaskOnBranch | ExtensionCapabilities.TaskOnChangeset,
                ext.LoadExtension());
            Assert.Equal(ExtensionWorkingMode.TaskOnChangeset, ext.GetWorkingMode());
            Assert.Equal("task", ext.GetAttributePreffix());

            BaseExtensionConfiguration config = new BaseExtensionConfiguration();
            // Only the first default takes effect; the second call leaves jira in place.
            config.SetDefaultAttributePrefix("jira");
            config.SetDefaultAttributePrefix("other");
            Assert.Equal("jira", config.AttributePrefix);
        }
    }
}
