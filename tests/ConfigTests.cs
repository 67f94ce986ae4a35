/*
 * Tests how ExtensionServices saves, finds and loads configuration files. The first test makes
 * TestHost the update server with a global copy of the configuration, saves a local copy in the
 * user configuration folder, and expects the load to merge the two. The second puts a file beside
 * the library's assembly and expects that file to be used first. The third checks the message
 * given when the configuration type can't be created. Each file name carries a fresh GUID, so no
 * run or test reads another's file.
 */
using System;
using System.IO;

using Codice.Client.Extension;
using Codice.CM.Common;
using Codice.Utils;

using Xunit;

namespace ExtensionCommon.Tests
{
    /// <summary>
    /// Its constructor always throws, so LoadConfig can't create this type; the last test relies on
    /// that.
    /// </summary>
    public class UnbuildableConfiguration : BaseExtensionConfiguration
    {
        public UnbuildableConfiguration()
        {
            throw new InvalidOperationException("no");
        }
    }

    /// <summary>
    /// A derived mapping with nothing of its own; the merge test expects SaveConfig to throw when a
    /// mapping of this type is in the list.
    /// </summary>
    public class UnknownMapping : ExtensionFieldMapping
    {
    }

    public class ConfigTests
    {
        /// <summary>
        /// Builds a mapping from a source field path to a task field name; TaskTests uses it too.
        /// </summary>
        internal static ExtensionFieldMapping Map(string from, string to)
        {
            ExtensionFieldMapping map = new ExtensionFieldMapping();
            map.From = from;
            map.To = to;
            return map;
        }

        [Fact]
        public void LocalConfigIsMergedUnderTheGlobalOne()
        {
            string name = "test-merge-" + Guid.NewGuid().ToString("N") + ".conf";
            TestHost host = new TestHost();
            // The key is the server path the host is asked for. The global copy holds prefix glob,
            // mode TaskOnChangeset, attribute prefix gattr and two mappings, Summary→Title and
            // State→Status.
            host.Files["server\\config\\extensions\\" + name] =
                "<BaseExtensionConfiguration><BranchPrefix>glob</BranchPrefix>" +
                "<WorkingMode>TaskOnChangeset</WorkingMode><AttributePrefix>gattr</AttributePrefix>" +
                "<FieldMappings><Map from=\"Summary\" to=\"Title\" /><Map from=\"State\" to=\"Status\" />" +
                "</FieldMappings></BaseExtensionConfiguration>";
            ExtensionServices.InitUpdateServer(host);
            try
            {
                // The server's copy doesn't count as a file here: before the save, no local file
                // exists, so the name is null.
                Assert.Null(ExtensionServices.GetConfigFileName(name));

                BaseExtensionConfiguration config = new BaseExtensionConfiguration();
                config.BranchPrefix = "loc";
                config.WorkingMode = ExtensionWorkingMode.TaskOnChangeset;
                config.FieldMappings = new ExtensionFieldMapping[] { Map("Name", "Title") };
                ExtensionServices.SaveConfig(name, config);

                string path = ExtensionServices.GetConfigFileName(name);
                // With no file beside the assembly, the save goes to the user configuration
                // folder.
                Assert.Equal(UserConfigFolder.GetConfigFile(name), path);
                string saved = File.ReadAllText(path);
                Assert.Contains("<BranchPrefix>loc</BranchPrefix>", saved);
                // The working mode was set to the same value as in the global copy, and the test
                // expects it to be left out of the saved text.
                Assert.DoesNotContain("TaskOnChangeset", saved);

                config.FieldMappings = new ExtensionFieldMapping[] { new UnknownMapping() };
                Assert.ThrowsAny<Exception>(() => ExtensionServices.SaveConfig(name, config));
                // A save that throws must leave the file from the earlier save untouched.
                Assert.Equal(saved, File.ReadAllText(path));

                bool bSuccess;
                // Expected merge: loc from the local file wins over glob, and gattr comes from the
                // global copy because the local one sets none. The local Name→Title replaces the
                // global mapping with the same target, Title, while State→Status is kept, giving
                // two mappings with the local one first.
                BaseExtensionConfiguration loaded = (BaseExtensionConfiguration)ExtensionServices.LoadConfig(
                    name, typeof(BaseExtensionConfiguration), out bSuccess);
                Assert.True(bSuccess);
                Assert.Equal("loc", loaded.BranchPrefix);
                Assert.Equal(ExtensionWorkingMode.TaskOnChangeset, loaded.WorkingMode);
                Assert.Equal("gattr", loaded.AttributePrefix);
                Assert.Equal(2, loaded.FieldMappings.Length);
                Assert.Equal("Name", loaded.FieldMappings[0].From);
                Assert.Equal("Title", loaded.FieldMappings[0].To);
                Assert.Equal("State", loaded.FieldMappings[1].From);
                // This delete is inside try, so a failed assert leaves the file behind; the GUID
                // keeps it from affecting later runs.
                File.Delete(path);
            }
            finally
            {
                // Resets the update server that InitUpdateServer set, so later tests don't read
                // this test's global copy.
                ExtensionServices.InitUpdateServer(null);
            }
        }

        [Fact]
        public void ConfigBesideTheAssemblyComesFirst()
        {
            string name = "test-beside-" + Guid.NewGuid().ToString("N") + ".conf";
            string beside = Path.Combine(
                AssemblyLocation.GetAssemblyDirectory(typeof(ExtensionServices).Assembly), name);
            // A file must already exist beside the assembly for it to be chosen over the user
            // folder.
            File.WriteAllText(beside, "<BaseExtensionConfiguration />");
            try
            {
                BaseExtensionConfiguration config = new BaseExtensionConfiguration();
                config.BranchPrefix = "bes";
                ExtensionServices.SaveConfig(name, config);

                Assert.Equal(beside, ExtensionServices.GetConfigFileName(name));
                // The save went to the file beside the assembly, so nothing was written to the
                // user folder.
                Assert.False(File.Exists(UserConfigFolder.GetConfigFile(name)));
                BaseExtensionConfiguration loaded = (BaseExtensionConfiguration)
                    ExtensionServices.LoadConfig(name, typeof(BaseExtensionConfiguration));
                Assert.Equal("bes", loaded.BranchPrefix);
            }
            finally
            {
                File.Delete(beside);
            }
        }

        [Fact]
        public void ConfigurationTypeThatCannotBeCreatedIsReported()
        {
            // Expects a plain Exception whose text is ASSEMBLY_DIFFERENT_LOCATION, filled in with
            // the test assembly's file name and with that name placed beside the ExtensionServices
            // assembly.
            Exception loadError = Assert.Throws<Exception>(() =>
                ExtensionServices.LoadConfig("test-bad.conf", typeof(UnbuildableConfiguration)));

            string expected = string.Format(Localization.GetString("ASSEMBLY_DIFFERENT_LOCATION"),
                "extensioncommon.Tests.dll", Path.Combine(
                    AssemblyLocation.GetAssemblyDirectory(typeof(ExtensionServices).Assembly),
                    "extensioncommon.Tests.dll"));
            Assert.Equal(expected, loadError.Message);
        }
    }
}
