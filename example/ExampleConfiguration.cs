using System;

using Codice.Client.Extension;

namespace Example
{
    // The configuration of the example extension, edited in the library's panel.
    public class ExampleConfiguration : BaseGuiConfiguration
    {
        protected override BaseConfigurationPanel GetRawConfigurationPanel()
        {
            return new BaseConfigurationPanel();
        }

        protected override Type GetConfigurationType()
        {
            return typeof(BaseExtensionConfiguration);
        }

        // With no server to reach, checks that a branch named with the prefix gives a task.
        protected override void TestConnection(BaseExtensionConfiguration configuration)
        {
            if (configuration.WorkingMode != ExtensionWorkingMode.TaskOnBranch)
                return;

            string branch = "/main/" + configuration.BranchPrefix + "1";
            if (ExtensionServices.GetTaskNumberFromBranch(branch, configuration.BranchPrefix) != 1)
                throw new Exception(string.Format(
                    "a branch named {0} would have no task", branch));
        }

        protected override string GetConfigFileName()
        {
            return ExampleExtension.CONFIG_FILE;
        }
    }
}
