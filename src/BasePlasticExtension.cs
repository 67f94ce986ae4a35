/*
 * Links branches and changesets to the tasks of an issue tracker, and leaves tracker access to
 * subclasses through LoadTask and OpenTask. A branch is tied to a task by its name: the last
 * segment must be the configured prefix followed by the task number. A changeset is tied to the
 * tasks that the base commands return for the configured attribute prefix. Both prefixes and the
 * working mode come from mBaseConfig, which starts as a default configuration. SetBaseCommands
 * must be called before any changeset lookup.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

using Codice.CM.Common;
using Codice.Client.Commands;

namespace Codice.Client.Extension
{
    public abstract class BasePlasticExtension : IPlasticExtension, ITaskOnBranch,
        ITaskOnChangeset, IMultipleWorkingMode, ITaskProvider
    {
        public abstract string GetName();
        public abstract void OpenTask(
            string id, string repName);
        public abstract PlasticTask[] LoadTask(
            string[] id, string repName);
        public abstract PlasticTaskConfiguration[] GetTaskConfiguration(
            string task);
        public void SetBaseCommands(IBaseCommands cmd)
        { mCmd = cmd; }
        public virtual ExtensionCapabilities LoadExtension()
        {
            return ExtensionCapabilities.TaskOnBranch |
                ExtensionCapabilities.TaskOnChangeset;
        }
        public virtual void UnloadExtension() { }
        /// <summary>
        /// The repository name is not used, so one prefix serves every repository.
        /// </summary>
        public virtual string GetBranchPrefix(string repName)
        {
            return mBaseConfig.BranchPrefix;
        }

        public int[] GetTaskIdsForChangeset(
            WorkspaceInfo currentWkInfo,
            RepositoryInfo currentRepInfo,
            string changesetspec)
        {
            // Entries that do not parse as integers are dropped, so the array can be shorter than
            // the list.
            IList taskList = mCmd.GetTaskList(currentWkInfo, currentRepInfo,
                changesetspec, GetAttributePreffix());
            if (taskList == null)
                return new int[0];
            ArrayList idlist = new ArrayList();
            foreach (string item in taskList)
            {
                try
                {
                    idlist.Add(Int32.Parse(item));
                }
                catch { /* Invalid id provided. */}
            }
            return (int[])idlist.ToArray(typeof(int));
        }

        public virtual PlasticTask[] GetTasksForChangeset(
            WorkspaceInfo currentWkInfo,
            RepositoryInfo currentRepInfo,
            string changesetspec)
        {
            int[] TaskIds = GetTaskIdsForChangeset(
                currentWkInfo, currentRepInfo, changesetspec);
            return LoadTask(GetStringsFromIds(TaskIds),
                currentRepInfo.Name);
        }

        public virtual string GetTaskIdForBranch(
            string fullBranchName, string repName)
        {
            // Example with prefix scm: /main/scm123 gives 123 and the text "123"; a branch without
            // the prefix gives -1 and so null.
            int TaskId = ExtensionServices.GetTaskNumberFromBranch(
                fullBranchName, GetBranchPrefix(repName));
            if (TaskId == -1)
                return null;
            return TaskId.ToString();
        }

        public virtual string[] GetTasksIdsForBranch(
            IList branchesNames, string repName)
        {
            string[] TaskIds = new string[branchesNames.Count];
            int i = 0;
            foreach (string branchname in branchesNames)
                TaskIds[i++] = GetTaskIdForBranch(branchname, repName);
            return TaskIds;
        }

        public virtual PlasticTask GetTaskForBranch(
            string fullBranchName, string repName)
        {
            string TaskId = GetTaskIdForBranch(fullBranchName, repName);
            if (TaskId == null)
                return null;

            // Only the first returned task is used.
            PlasticTask[] Tasks = LoadTask(new string[] { TaskId }, repName);

            if (Tasks != null && Tasks.Length > 0)
            {
                return Tasks[0];
            }

            return null;
        }

        public virtual Hashtable GetTasksForBranches(
            IList fullBranchesNames,
            string repName)
        {
            // A null or empty list, or a null result from LoadTask, gives null rather than an
            // empty table.
            if (fullBranchesNames == null || fullBranchesNames.Count == 0)
                return null;

            // One id per branch in input order, null where a branch carries no task number;
            // LoadTask receives those nulls as they are.
            string[] TaskIds = GetTasksIdsForBranch(fullBranchesNames, repName);
            PlasticTask[] Tasks = LoadTask(TaskIds, repName);
            if (Tasks == null)
                return null;

            Hashtable MultiTasks = new Hashtable();
            // Pairs the i-th branch name with the i-th task, so LoadTask must return tasks in the
            // order of the ids it was given; each branch maps to the task's title or to null.
            for (int i = 0; i < Tasks.Length; i++)
                MultiTasks[fullBranchesNames[i]] =
                    (Tasks[i] == null) ? null : Tasks[i].Title;

            return MultiTasks;
        }

        public virtual void TaskActionForBranch(
            string fullBranchName, string repName)
        {
            int TaskId = ExtensionServices.GetTaskNumberFromBranch(
                fullBranchName, GetBranchPrefix(repName));
            if (TaskId != -1)
                OpenTask(TaskId.ToString(), repName);
        }

        protected BaseExtensionConfiguration mBaseConfig
          = new BaseExtensionConfiguration();

        int[] GetIdsFromStrings(string[] ids)
        {
            int[] return_ids = new int[ids.Length];
            for (int i = 0; i < ids.Length; i++)
                return_ids[i] = ConvertStringToInt(ids[i]);
            return return_ids;
        }
        string[] GetStringsFromIds(int[] ids)
        {
            string[] return_ids = new string[ids.Length];
            for (int i = 0; i < ids.Length; i++)
                return_ids[i] = ids[i].ToString();
            return return_ids;
        }
        /// <summary>
        /// Tries a plain parse first, then the first run of digits anywhere in the text. Example:
        /// "TASK-42" gives 42, "abc" gives -1, and a digit run too large for an int also gives -1.
        /// </summary>
        int ConvertStringToInt(string id)
        {
            try { return Int32.Parse(id); }
            catch (Exception)
            {
                Regex r = new Regex(@"(\d+)", RegexOptions.IgnoreCase);
                Match m = r.Match(id);
                if (m.Success)
                    try { return Int32.Parse(m.Groups[1].ToString()); }
                    catch { }
            }
            return -1;
        }

        #region TaskBranch

        /// <summary>
        /// Returns None when no configuration object is present.
        /// </summary>
        public ExtensionWorkingMode GetWorkingMode()
        {
            if (mBaseConfig == null)
                return ExtensionWorkingMode.None;
            return mBaseConfig.WorkingMode;
        }

        #endregion
        #region PropertyPrefix

        /// <summary>
        /// Empty unless the configuration sets a prefix.
        /// </summary>
        public string GetAttributePreffix() { return mBaseConfig.AttributePrefix; }
        #endregion
        #region Helper private Variables Are here...

        Codice.Client.Commands.IBaseCommands mCmd = null;
        #endregion
    }
}
