namespace Codice.Client.Extension
{
	using System.Collections;

	/// <summary>
	/// Every branch call takes the full branch name together with the repository name, while
	/// GetTaskConfiguration takes only a task string.
	/// </summary>
	public interface ITaskOnBranch
	{
		// Busca las tareas correspondientes a una rama connectando con su extensión
        PlasticTask GetTaskForBranch(string fullBranchName, string repName);

		//Busca las tareas correspondientes a un conjunto de ramas. Devuelve un Hashtable cuya key corresponde al nombre de la rama y su valor a la tarea correspondiente
        Hashtable GetTasksForBranches(IList fullBranchName, string repName);

        // Ejecuta una acción al seleccionar una tarea del buscador
		void TaskActionForBranch(string fullBranchName, string repName);
		
		// Obtiene la configuración de una tarea
        PlasticTaskConfiguration[] GetTaskConfiguration(string task);
    }
}
