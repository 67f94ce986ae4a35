/*
 * Contract for extensions that map a changeset, given as a spec string together with workspace and
 * repository info, to task ids or full task objects, and that supply an attribute prefix string.
 */
namespace Codice.Client.Extension
{
    using CmCommon = Codice.CM.Common;
	public interface ITaskOnChangeset
	{
        //Obtiene los identificadores de una tarea para un changeset dado
        int[] GetTaskIdsForChangeset(
            CmCommon.WorkspaceInfo currentWkInfo,
            CmCommon.RepositoryInfo currentRepInfo,
            string changesetspec);

        PlasticTask[] GetTasksForChangeset(
            CmCommon.WorkspaceInfo currentWkInfo,
            CmCommon.RepositoryInfo currentRepInfo,
            string changesetspec);

        string GetAttributePreffix();
	}
}
