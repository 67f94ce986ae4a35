/*
 * Test doubles for the host side. TestExtension holds three tasks in memory and records each task
 * it opens and each checkin it logs. TestHost plays the host's commands and update server,
 * answering from its public fields. The assembly attribute runs tests one at a time, because they
 * share static ExtensionServices state, static loader events and the user configuration folder.
 */
using System.Collections;

using Codice.Client.Commands;
using Codice.Client.Extension;
using Codice.CM.Common;
using Codice.Update;

using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExtensionCommon.Tests
{
    // An extension as its author writes it, over a few tasks held in memory.
    class TestExtension : OperationPlasticExtension
    {
        /// <summary>
        /// Stores the configuration in mBaseConfig, where the base class reads it. Tasks are keyed
        /// by their id string.
        /// </summary>
        public TestExtension(BaseExtensionConfiguration config)
        {
            mBaseConfig = config;
            mTasks["12"] = "Fix the login";
            mTasks["3"] = "Add a report";
            mTasks["5"] = "Speed up the load";
        }

        public override string GetName() { return "test"; }

        /// <summary>
        /// The result matches ids by position: a null or unknown id leaves null at its place.
        /// </summary>
        public override PlasticTask[] LoadTask(string[] ids, string repName)
        {
            PlasticTask[] result = new PlasticTask[ids.Length];
            for (int i = 0; i < ids.Length; i++)
            {
                if (ids[i] == null || !mTasks.ContainsKey(ids[i]))
                    continue;
                result[i] = new PlasticTask();
                result[i].Id = ids[i];
                result[i].Title = (string)mTasks[ids[i]];
                result[i].RepName = repName;
            }
            return result;
        }

        /// <summary>
        /// Records "id@repository" instead of opening anything.
        /// </summary>
        public override void OpenTask(string id, string repName)
        {
            Opened.Add(id + "@" + repName);
        }

        /// <summary>
        /// Has no per-task configuration, so it gives null.
        /// </summary>
        public override PlasticTaskConfiguration[] GetTaskConfiguration(string task)
        {
            return null;
        }

        /// <summary>
        /// Records "taskId:changesetId" so tests can check which pairs were logged.
        /// </summary>
        protected override void LogCheckinOnTask(string taskId, PlasticChangeset cset)
        {
            Logged.Add(taskId + ":" + cset.Id);
        }

        public ArrayList Opened = new ArrayList();
        public ArrayList Logged = new ArrayList();
        Hashtable mTasks = new Hashtable();
    }

    // The host's side: commands that answer the attributes of a changeset, and the update server.
    class TestHost : IBaseCommands, IUpdateServer
    {
        /// <summary>
        /// Records what it was asked for and returns TaskList as it is, null included.
        /// </summary>
        public IList GetTaskList(WorkspaceInfo wkInfo, RepositoryInfo repInfo,
            string changesetSpec, string attributePrefix)
        {
            Asked = changesetSpec + " " + attributePrefix;
            return TaskList;
        }

        public string GetFileContent(string machineName, string path)
        {
            // A missing path gives null, because the Hashtable indexer returns null for an absent
            // key.
            return Files[path] as string;
        }

        public string Asked;
        public IList TaskList;
        /// <summary>
        /// Keyed by the server path that GetFileContent receives.
        /// </summary>
        public Hashtable Files = new Hashtable();
    }
}
