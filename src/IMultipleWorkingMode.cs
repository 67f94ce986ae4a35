/*
 * Contract for an extension that reports which working mode it uses.
 */
namespace Codice.Client.Extension
{
	public interface IMultipleWorkingMode
	{
		ExtensionWorkingMode GetWorkingMode();
    }
}
