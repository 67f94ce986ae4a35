/*
 * Modes saying whether tasks link to changesets, to branches, or to neither.
 */
namespace Codice.Client.Extension
{
    public enum ExtensionWorkingMode
    {
        TaskOnChangeset,
        TaskOnBranch,
        None
    };
}
