/*
 * Contract for checking that a given extension configuration can connect.
 */
namespace Codice.Client.Extension
{
    public interface ITestConnection
    {
        void TestConnection(
            BaseExtensionConfiguration config);
    }
}
