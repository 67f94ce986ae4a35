/*
 * Serves tasks from a Hashtable filled in the constructor rather than from a tracker, and LoadTask
 * reads tasks by id from it. LoadExtension takes the branch prefix from the configuration file,
 * and GetTaskConfiguration passes that prefix back out. Opening a task and logging a checkin only
 * write to the console.
 */
using System;
using System.Collections;

using Codice.Client.Extension;

namespace Example
{
    // An extension over a few tasks that it holds itself, in place of an issue tracker.
    public class ExampleExtension : OperationPlasticExtension
    {
        public const string CONFIG_FILE = "example.conf";

        /// <summary>
        /// The mTasks initializer runs before this body, so the table exists when AddTask is
        /// called.
        /// </summary>
        public ExampleExtension()
        {
            AddTask("1", "Write the README");
            AddTask("2", "Fix the crash on save");
            AddTask("42", "Answer the question");
        }

        public override string GetName()
        {
            return "Example tracker";
        }

        public override ExtensionCapabilities LoadExtension()
        {
            BaseExtensionConfiguration config = ExtensionServices.LoadConfig(
                CONFIG_FILE, typeof(BaseExtensionConfiguration)) as BaseExtensionConfiguration;
            // A missing or unreadable file leaves mBaseConfig unchanged.
            if (config != null)
                mBaseConfig = config;

            return base.LoadExtension() | ExtensionCapabilities.Operation;
        }

        public override PlasticTask[] LoadTask(string[] ids, string repName)
        {
            PlasticTask[] result = new PlasticTask[ids.Length];
            // The result keeps the order and length of ids; a null id or an unknown id (the
            // Hashtable indexer returns null for a missing key) leaves a null entry.
            for (int i = 0; i < ids.Length; i++)
                result[i] = ids[i] == null ? null : mTasks[ids[i]] as PlasticTask;
            return result;
        }

        public override void OpenTask(string id, string repName)
        {
            Console.WriteLine("Opening task {0} of {1}", id, repName);
        }

        public override PlasticTaskConfiguration[] GetTaskConfiguration(string task)
        {
            PlasticTaskConfiguration config = new PlasticTaskConfiguration();
            // Only numeric ids fit here; "42" gives 42, and "abc" makes long.Parse throw.
            config.TaskId = long.Parse(task);
            config.PlasticPrefix = mBaseConfig.BranchPrefix;
            return new PlasticTaskConfiguration[] { config };
        }

        protected override void LogCheckinOnTask(string taskId, PlasticChangeset cset)
        {
            Console.WriteLine("Task {0}: logged changeset {1} on {2}: {3}",
                taskId, cset.Id, cset.Branch, cset.Comment);
        }

        void AddTask(string id, string title)
        {
            PlasticTask task = new PlasticTask();
            task.Id = id;
            task.Title = title;
            // Indexer assignment replaces any task already stored under the same id.
            mTasks[id] = task;
        }

        Hashtable mTasks = new Hashtable();
    }
}
