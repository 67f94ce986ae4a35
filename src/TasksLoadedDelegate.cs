/*
 * Three notification delegate types that take no parameters and return nothing.
 */
namespace Codice.Client.Extension
{
    public delegate void TasksLoadedDelegate();
    public delegate void ConfigurationDirtyDelegate();
    public delegate void EndTasksLoadEventDelegate();
}
