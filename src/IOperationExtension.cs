namespace Codice.Client.Extension
{
    using System.Collections;
    using CmCommon = Codice.CM.Common;

    /// <summary>
    /// Checkin takes changesets as an array, CreateChangesetTaskLink takes them as an IList, and
    /// DeleteChangesetTaskLink needs only the changeset id.
    /// </summary>
    public interface IOperationExtension
    {
        // crear el enlace a las tareas / peticiones
        bool Checkin(PlasticChangeset[] changesets, IList linkedTasks);

        // Crear el enlace entre el changeset y las tareas idendificadas
        void CreateChangesetTaskLink(
            IList changesets,
            IList taskIds);

        // Actualiza el enlace entre el changeset y las tareas idendificadas
        void UpdateChangesetTaskLink(
            PlasticChangeset changeset,
            IList taskIds);

        // Elimina la relación de un changeset con las tareas
        void DeleteChangesetTaskLink(long changesetId);
    }
}
