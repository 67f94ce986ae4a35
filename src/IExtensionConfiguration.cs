namespace Codice.Client.Extension
{
    /// <summary>
    /// Manages the functionality of configuring the extension
    /// </summary>
    public interface IExtensionConfiguration
    {
        /// <summary>
        /// Get the Windows Forms control with the configuration options for the extension
        /// </summary>
        /// <returns>Configuration options panel</returns>
        BaseConfigurationPanel GetConfigurationPanel();

        /// <summary>
        /// Save the current configuration into some persistent media storage
        /// </summary>
        void SaveConfiguration();

        /// <summary>
        /// Get the URI of the extension help
        /// </summary>
        string GetHelpURI();
    }
}
