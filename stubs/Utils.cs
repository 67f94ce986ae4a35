// Stand-in for the host's Codice.Utils assembly (Plastic SCM): the configuration folder
// and assembly location helpers that the extension library calls.
using System;
using System.IO;
using System.Reflection;

namespace Codice.Utils
{
    public class UserConfigFolder
    {
        // The path of a file in the user's configuration folder; the folder is created when missing.
        public static string GetConfigFile(string fileName)
        {
            string folder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "plastic");

            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            return Path.Combine(folder, fileName);
        }
    }

    public class AssemblyLocation
    {
        public static string GetAssemblyDirectory(Assembly assembly)
        {
            return Path.GetDirectoryName(assembly.Location);
        }
    }
}
