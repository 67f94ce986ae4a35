/*
 * Contract through which an extension receives the container that holds its panels.
 */
namespace Codice.Client.Extension
{
	using CmCommon = Codice.CM.Common;

	public interface IGuiExtension
	{
		void SetParentContainer(IExtensionContainer container);
	}	
}
