/*
 * Supplies an extension's configuration panel and the actions behind it: loading, testing the
 * connection, saving and the help link. The panel is built once through the subclass and cached in
 * mPanel. On that first build its test button is wired to TestConnection, and the panel is filled
 * with the stored configuration, which ExtensionServices merges from the global and local copies.
 * GetConfiguration reads the panel back, and SaveConfiguration hands that object to
 * ExtensionServices.SaveConfig.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Codice.CM.Common;

namespace Codice.Client.Extension
{
    public abstract class BaseGuiConfiguration : IExtensionConfiguration
    {
        private const string BASE_HELP_URL =
            "http://www.vendor.example/releases/manuals-html/";

        protected const string EXTENSIONS_RELATIVE_URI =
            "ExtensionsGuide-EN.htm";

        /// <summary>
        /// Only a non-null panel is cached, so a subclass that returns null is asked again, and the
        /// stored configuration reloaded, on every call.
        /// </summary>
        public BaseConfigurationPanel GetConfigurationPanel()
        {
            if (mPanel != null)
                return mPanel;

            mPanel = GetRawConfigurationPanel();

            if (mPanel != null)
                mPanel.testConnectionButton.Click +=
                    new EventHandler(testConnectionButton_Click);

            BaseExtensionConfiguration currentConfiguration =
                LoadExistingConfiguration();

            if (currentConfiguration != null &&
                mPanel != null)
                mPanel.SetConfiguration(currentConfiguration);

            return mPanel;
        }

        protected BaseExtensionConfiguration LoadExistingConfiguration()
        {
            object currentConfiguration = ExtensionServices.LoadConfig(
                GetConfigFileName(), GetConfigurationType());

            // Anything that is not a BaseExtensionConfiguration, including a failed load, comes
            // back as null.
            return currentConfiguration as BaseExtensionConfiguration;
        }

        /// <summary>
        /// A failure while reading the panel shows the bare exception message and stops; a failure
        /// in the subclass test is shown inside the localized failure text. A null configuration
        /// ends the test without any message.
        /// </summary>
        protected virtual void TestConnection()
        {
            BaseExtensionConfiguration conf = null;
            try
            {
                conf = GetConfiguration();
            }
            catch (Exception ex)
            {
                // MessageBox
                MessageBox.Show(ex.Message, "Plastic SCM",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
                return;
            }

            try
            {
                if (conf == null)
                    return;

                TestConnection(conf);

                MessageBox.Show(
                    Localization.GetString("TEST_CONNECTION_SUCCESS"),
                    "Plastic SCM",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(
                    Localization.GetString("TEST_CONNECTION_FAILED"),
                    ex.Message),
                    "Plastic SCM",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Nothing is written when the panel yields no configuration.
        /// </summary>
        public virtual void SaveConfiguration()
        {
            BaseExtensionConfiguration conf = GetConfiguration();
            if (conf == null)
                return;

            ExtensionServices.SaveConfig(GetConfigFileName(), conf);
        }

        /// <summary>
        /// Returns null when the subclass gives no relative page, and the base GetRelativeHelpURI
        /// always gives none.
        /// </summary>
        public virtual string GetHelpURI()
        {
            string uriRelative = GetRelativeHelpURI();
            if (uriRelative == null)
                return null;
            return BASE_HELP_URL + uriRelative;
        }

        protected virtual BaseExtensionConfiguration GetConfiguration()
        {
            BaseConfigurationPanel p = GetConfigurationPanel();
            if (p == null)
                return null;
            return p.GetConfiguration();
        }

        private void testConnectionButton_Click(object sender, EventArgs e)
        {
            TestConnection();
        }

        protected virtual string GetRelativeHelpURI()
        {
            return null;
        }

        protected abstract BaseConfigurationPanel GetRawConfigurationPanel();

        protected abstract Type GetConfigurationType();

        protected abstract void TestConnection(BaseExtensionConfiguration configuration);

        protected abstract string GetConfigFileName();

        BaseConfigurationPanel mPanel = null;
    }
}
