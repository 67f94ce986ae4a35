/*
 * Contract for types that can start a load of issues on request.
 */
namespace Codice.Client.Extension
{
	public interface IAsyncIssueLoad
	{
		void LoadIssues();
	}
}
