/*
 * Contract for reporting whether a branch has a matching task.
 */
namespace Codice.Client.Extension
{
    public interface ITaskVerified
    {
        EnumTaskStatusForBranch GetTaskStatusForBranch(string branchName);
    }
}
