/*
 * Name and version of one item, as listed in a changeset's Items.
 */
namespace Codice.Client.Extension
{
    public class PlasticItem
    {
        public string Name;
        public string Version;
    }
}
