/*
 * Contract giving an extension the Windows Forms panels it may draw into.
 */
namespace Codice.Client.Extension
{
    using System.Windows.Forms;

    public interface IExtensionContainer
    {
        Panel GetExtensionPanel();
        Panel GetToolbarPanel();
	    }
}
