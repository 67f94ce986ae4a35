/*
 * Values reporting whether a branch has a matching task, or that the check does not apply.
 */
namespace Codice.Client.Extension
{
    public enum EnumTaskStatusForBranch
    {
        NotAplicable = 0,
        Existing = 1,
        NotExisting = 2
    }
}
