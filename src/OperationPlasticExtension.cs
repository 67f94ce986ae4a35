/*
 * Base class for extensions that react to check-ins. Checkin records each committed changeset
 * against its tasks through the abstract LogCheckinOnTask. The tasks come either from the links
 * passed with the check-in or from each changeset's branch, depending on the configured working
 * mode. The hooks that create, update and delete links do nothing here and are left for subclasses
 * to override.
 */
namespace Codice.Client.Extension
{
    using System.Collections;
    using CmCommon = Codice.CM.Common;

    public abstract class OperationPlasticExtension : BasePlasticExtension, IOperationExtension
    {
        #region IOperationExtension Members

        public virtual bool Checkin(
            PlasticChangeset[] changesets,
            IList linkedTasks)
        {
            // Any mode other than TaskOnChangeset, including None, takes the branch path; the
            // method returns true whatever was logged.
            if (mBaseConfig.WorkingMode == ExtensionWorkingMode.TaskOnChangeset)
                WriteLogTaskOnChangeset(changesets, linkedTasks);
            else
                WriteLogTaskOnBranch(changesets);

            return true;
        }

        public virtual void CreateChangesetTaskLink(
            IList changesets,
            IList taskIds)
        {
        }

        public virtual void UpdateChangesetTaskLink(
            PlasticChangeset changeset,
            IList taskIds)
        {
        }

        public virtual void DeleteChangesetTaskLink(long changesetId)
        {
        }
        #endregion

        protected abstract void LogCheckinOnTask(
            string taskId,
            PlasticChangeset cset);

        protected void WriteLogTaskOnChangeset(
            PlasticChangeset[] changesets,
            IList linkedTasks)
        {
            if (changesets == null || changesets.Length == 0 || linkedTasks == null)
                return;

            IList taskIds = ExtensionServices.GetTaskIds(linkedTasks);

            if (taskIds == null)
                return;

            // Every changeset is logged against every task id, so two changesets and three ids
            // give six LogCheckinOnTask calls.
            for (int i = 0; i < changesets.Length; i++)
                foreach (string taskId in taskIds)
                    LogCheckinOnTask(taskId, changesets[i]);
        }

        void WriteLogTaskOnBranch(
            PlasticChangeset[] changesets)
        {
            if (changesets == null || changesets.Length == 0)
                return;

            for (int i = 0; i < changesets.Length; i++)
            {
                string cmBranchName = changesets[i].Branch;

                // A changeset with no branch, or whose branch maps to no task id, is skipped
                // without logging.
                if (cmBranchName == null)
                    continue;

                string taskId = GetTaskIdForBranch(cmBranchName, changesets[i].Repository);
                if (taskId == null)
                    continue;

                LogCheckinOnTask(taskId, changesets[i]);
            }
        }
    }
}
