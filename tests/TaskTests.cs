/*
 * Tests MapTaskFields, which copies values from a tracker issue into a PlasticTask by following
 * member paths, and what it does with mappings that can't be followed. It also tests how
 * PlasticTask cleans HTML and compares tasks by id. The remaining tests cover small
 * ExtensionServices helpers, the localized messages of CmExtensionException and the certificate
 * policy.
 */
using System;
using System.Collections;

using Codice.Client.Extension;

using Xunit;

namespace ExtensionCommon.Tests
{
    public class Person
    {
        public string Name { get { return mName; } set { mName = value; } }
        string mName;
    }

    /// <summary>
    /// Mixes public fields, a property, arrays, an ArrayList and a null reference, so the mapping
    /// paths meet each kind.
    /// </summary>
    public class TrackerIssue
    {
        /// <summary>
        /// Holds tags, to show that Title strips them.
        /// </summary>
        public string Summary = "<i>Crash</i> on save";
        public Person Reporter = new Person();
        public string[] Labels = new string[] { "ui", "open" };
        public ArrayList Notes = new ArrayList(new string[] { "first", "second" });
        public Person Assignee = null;
        /// <summary>
        /// A property rather than a field, so mapping must read properties too; each get gives a
        /// new array.
        /// </summary>
        public string[] Versions { get { return new string[] { "4.1", "4.2" }; } }
    }

    public class TaskTests
    {
        /// <summary>
        /// Runs MapTaskFields with the given mappings over a new issue whose reporter is ana.
        /// </summary>
        static PlasticTask MapFields(params ExtensionFieldMapping[] mappings)
        {
            TrackerIssue issue = new TrackerIssue();
            issue.Reporter.Name = "ana";
            BaseExtensionConfiguration config = new BaseExtensionConfiguration();
            config.FieldMappings = mappings;
            PlasticTask task = new PlasticTask();
            ExtensionServices.MapTaskFields(issue, task, config);
            return task;
        }

        [Fact]
        public void MapTaskFieldsFollowsDottedAndIndexedPaths()
        {
            // A dot walks into a member, and [n] indexes an array or list from zero, so Labels[1]
            // gives "open" and Versions[1] gives "4.2".
            PlasticTask task = MapFields(ConfigTests.Map("Summary", "Title"),
                ConfigTests.Map("Reporter.Name", "Owner"), ConfigTests.Map("Labels[1]", "Status"),
                ConfigTests.Map("Notes[0]", "Description"), ConfigTests.Map("Versions[1]", "RepName"));

            Assert.Equal("Crash on save", task.Title);
            Assert.Equal("ana", task.Owner);
            Assert.Equal("open", task.Status);
            Assert.Equal("first", task.Description);
            Assert.Equal("4.2", task.RepName);
        }

        [Fact]
        public void MappingThatFailsIsSkipped()
        {
            // A missing member, a null Assignee, an unknown task field, index 5 past the end, a
            // null mapping and an empty path are each skipped without throwing. Mapping goes on
            // after them, so the last one still sets Description to "ui".
            PlasticTask task = MapFields(ConfigTests.Map("Missing", "Title"),
                ConfigTests.Map("Assignee.Name", "Owner"), ConfigTests.Map("Summary", "Nowhere"),
                ConfigTests.Map("Labels[5]", "Status"), null, ConfigTests.Map("", "Status"),
                ConfigTests.Map("Labels[0]", "Description"));

            Assert.Null(task.Title);
            Assert.Null(task.Owner);
            Assert.Null(task.Status);
            Assert.Equal("ui", task.Description);
        }

        [Fact]
        public void PlasticTaskCleansHtmlAndComparesById()
        {
            PlasticTask task = new PlasticTask();
            task.Id = "12";
            // The setter removes tags and decodes entities: &amp; becomes &, and &lt; and &gt;
            // become < and >.
            task.Title = "<b>Fix</b> &amp; <a href=\"x\">test</a> &lt;now&gt;";
            task.Owner = null;
            PlasticTask same = new PlasticTask();
            same.Id = "12";
            PlasticTask other = new PlasticTask();
            other.Id = "b";

            Assert.Equal("Fix & test <now>", task.Title);
            // A null Owner reads back as an empty string.
            Assert.Equal("", task.Owner);
            Assert.Equal("12 - Fix & test <now>", task.ToString());
            Assert.True(task.Equals(same));
            Assert.False(task.Equals(other));
            // A task with no id equals neither task.
            Assert.False(task.Equals(new PlasticTask()));
            Hashtable byTask = new Hashtable();
            byTask[task] = "found";
            // A lookup through another instance with the same id finds the entry, so the hash code
            // follows Id as Equals does.
            Assert.Equal("found", byTask[same]);

            ArrayList tasks = new ArrayList(new object[] { other, null, task });
            tasks.Sort(new PlasticTaskIdComparer());
            // The comparer puts null first and "12" before "b".
            Assert.Equal(new object[] { null, task, other }, tasks.ToArray());
            // Ids that differ only in case compare as equal.
            Assert.Equal(0, new PlasticTaskIdComparer().Compare(other, new PlasticTask() { Id = "B" }));
        }

        [Fact]
        public void ExtensionServicesHelpers()
        {
            // Null ids are skipped and the rest are joined with commas and no spaces; an empty
            // array gives "".
            Assert.Equal("1,2", ExtensionServices.ConcatTaskIds(new string[] { "1", null, "2", null }));
            Assert.Equal("", ExtensionServices.ConcatTaskIds(new string[0]));

            PlasticTask task = new PlasticTask();
            task.Id = "7";
            Assert.Equal(new object[] { "7" },
                ((ArrayList)ExtensionServices.GetTaskIds(new ArrayList(new object[] { task }))).ToArray());
            Assert.Null(ExtensionServices.GetTaskIds(null));

            // /main/scm12 gives scm12: the last part of the path, prefix included.
            Assert.Equal("scm12", ExtensionServices.GetTaskNameFromBranch("/main/scm12"));

            string version;
            // Reads the version after "Plastic version:" with the space around it trimmed; any
            // other text, or null, gives false.
            Assert.True(ExtensionServices.GetConfigServer("Plastic version: 4.1.10 ", out version));
            Assert.Equal("4.1.10", version);
            Assert.False(ExtensionServices.GetConfigServer("Apache", out version));
            Assert.False(ExtensionServices.GetConfigServer(null, out version));
        }

        [Fact]
        public void ExceptionMessageIsLocalized()
        {
            // The message is the key's localized text filled in with the arguments.
            Assert.Equal("The field 'Url' can't be empty.",
                new CmExtensionException("FIELD_EMPTY", "Url").Message);
            Assert.Equal("The branch prefix is missing.",
                new CmExtensionException(new Exception("inner"), "BRANCH_PREFIX_MISSING").Message);
        }

        [Fact]
        public void ExceptionKeyWithNoTextIsItsOwnMessage()
        {
            // A key with no text is itself used as the format, so "Task {0} not found" with 7
            // gives "Task 7 not found".
            Assert.Equal("Task 7 not found", new CmExtensionException("Task {0} not found", 7).Message);
            Assert.Equal("NO_SUCH_KEY", new CmExtensionException("NO_SUCH_KEY").Message);
        }

        [Fact]
        public void CertificateIsValidOnlyWithoutProblem()
        {
            ExtensionCertificatePolicy policy = new ExtensionCertificatePolicy();
            // A result of 0 counts as valid; the nonzero code here is rejected.
            Assert.True(policy.CheckValidationResult(null, null, null, 0));
            Assert.False(policy.CheckValidationResult(null, null, null, -2146762487));
        }
    }
}
