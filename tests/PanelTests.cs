/*
 * Tests the configuration panel that BaseGuiConfiguration builds. A configuration saved first must
 * show up in the controls, found by their names. The prefix box must be enabled only in branch
 * mode, and edits must raise ConfigurationDirty. SaveConfiguration must write the edits back, or
 * throw when branch mode has no prefix. GetHelpURI must build the manual's address from the
 * relative URI.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Codice.Client.Extension;
using Codice.CM.Common;

using Xunit;

namespace ExtensionCommon.Tests
{
    // A configuration as an extension's author writes it.
    class TestGuiConfiguration : BaseGuiConfiguration
    {
        /// <summary>
        /// The file name is passed in, so each run uses its own file.
        /// </summary>
        public TestGuiConfiguration(string fileName)
        {
            mFileName = fileName;
        }

        protected override BaseConfigurationPanel GetRawConfigurationPanel()
        {
            return new BaseConfigurationPanel();
        }

        protected override Type GetConfigurationType()
        {
            return typeof(BaseExtensionConfiguration);
        }

        /// <summary>
        /// Left empty: the connection test always passes.
        /// </summary>
        protected override void TestConnection(BaseExtensionConfiguration configuration)
        {
        }

        protected override string GetConfigFileName()
        {
            return mFileName;
        }

        protected override string GetRelativeHelpURI()
        {
            // GetHelpURI is expected to join this base-class constant to a base address, as the
            // last check in the test shows.
            return EXTENSIONS_RELATIVE_URI;
        }

        string mFileName;
    }

    public class PanelTests
    {
        static T Find<T>(Control panel, string name) where T : Control
        {
            // Searches nested controls by Name; a name that isn't found gives an empty array, so
            // indexing it throws.
            return (T)panel.Controls.Find(name, true)[0];
        }

        [Fact]
        public void PanelShowsAndSavesTheConfiguration()
        {
            string name = "test-panel-" + Guid.NewGuid().ToString("N") + ".conf";
            BaseExtensionConfiguration saved = new BaseExtensionConfiguration();
            saved.WorkingMode = ExtensionWorkingMode.TaskOnChangeset;
            saved.BranchPrefix = "abc";
            // Saved before the panel is built, so the panel starts from these values.
            ExtensionServices.SaveConfig(name, saved);
            try
            {
                TestGuiConfiguration gui = new TestGuiConfiguration(name);
                BaseConfigurationPanel panel = gui.GetConfigurationPanel();

                RadioButton onBranch = Find<RadioButton>(panel, "taskOnBranchRadioButton");
                TextBox prefix = Find<TextBox>(panel, "branchPrefixTextBox");
                Assert.True(Find<RadioButton>(panel, "taskOnChangesetRadioButton").Checked);
                Assert.False(onBranch.Checked);
                Assert.Equal("abc", prefix.Text);
                // In changeset mode, the prefix box is disabled.
                Assert.False(prefix.Enabled);

                int dirty = 0;
                panel.ConfigurationDirty += delegate { dirty++; };
                // Switching to branch mode enables the prefix box and marks the panel dirty; the
                // test accepts more than one event from this switch.
                onBranch.Checked = true;
                Assert.True(prefix.Enabled);
                Assert.True(dirty > 0);
                int before = dirty;
                prefix.Text = "prj";
                // A single text change must raise exactly one dirty event.
                Assert.Equal(before + 1, dirty);

                gui.SaveConfiguration();
                BaseExtensionConfiguration loaded = (BaseExtensionConfiguration)
                    ExtensionServices.LoadConfig(name, typeof(BaseExtensionConfiguration));
                Assert.Equal(ExtensionWorkingMode.TaskOnBranch, loaded.WorkingMode);
                Assert.Equal("prj", loaded.BranchPrefix);

                prefix.Text = "";
                // In branch mode, an empty prefix makes the save throw a plain Exception with the
                // BRANCH_PREFIX_MISSING text.
                Exception error = Assert.Throws<Exception>(() => gui.SaveConfiguration());
                Assert.Equal(Localization.GetString("BRANCH_PREFIX_MISSING"), error.Message);

                Assert.Equal("http://www.vendor.example/releases/manuals-html/ExtensionsGuide-EN.htm",
                    gui.GetHelpURI());
            }
            finally
            {
                // Looks up where the save went, beside the assembly or in the user folder, and
                // deletes that file.
                File.Delete(ExtensionServices.GetConfigFileName(name));
            }
        }
    }
}
