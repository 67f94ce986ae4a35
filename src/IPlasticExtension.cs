/*
 * Core extension contract: report a name, load and return capability flags, then unload.
 */
namespace Codice.Client.Extension
{
	public interface IPlasticExtension
	{
		string GetName();

		ExtensionCapabilities LoadExtension();
		void UnloadExtension();
	}
}
