/*
 * Contract for loading tasks by id within a repository and for opening a single task.
 */
namespace Codice.Client.Extension
{
    public interface ITaskProvider
    {
        PlasticTask[] LoadTask(
            string[] id,
            string repName);

        void OpenTask(
            string id,
            string repName);
    }
}
