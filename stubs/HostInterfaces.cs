// Stand-in for the interfaces of the Plastic SCM host that it hands to an extension:
// IUpdateServer (Codice.Update) and IBaseCommands (Codice.Client.Commands).
// Interfaces only: the host, or a test acting as the host, implements them.
using System.Collections;

using Codice.CM.Common;

namespace Codice.Update
{
    public interface IUpdateServer
    {
        // The content of a file that the server keeps, or null when it has none.
        string GetFileContent(string machineName, string path);
    }
}

namespace Codice.Client.Commands
{
    public interface IBaseCommands
    {
        // The ids, as strings, of the tasks linked to a changeset through its attributes.
        IList GetTaskList(
            WorkspaceInfo wkInfo,
            RepositoryInfo repInfo,
            string changesetSpec,
            string attributePrefix);
    }
}
