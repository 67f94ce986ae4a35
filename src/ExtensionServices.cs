/*
 * Static helpers for extensions: reading task numbers out of branch names, loading and saving XML
 * configuration, and formatting task data. A configuration is read from a local file and from a
 * global copy. The local file is looked up first beside the executing assembly and then in the
 * user configuration folder. The global copy is fetched through the update server set by
 * InitUpdateServer. Loading merges the global copy under the local one through ObjectMerger.
 * Saving writes only values that differ from the global copy, so unchanged settings keep following
 * it. Both paths first check that the configuration type round-trips through XmlSerializer.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using Codice.Utils;

using Codice.CM.Common;
using Codice.Update;
using System.Reflection;

namespace Codice.Client.Extension
{
    public class ExtensionServices
    {
        const string TASK_SEPARATOR = ",";
        const string PLASTIC_VERSION_STRING = "Plastic version:";
        static IUpdateServer mUpdateServer = null;
        
        public static void InitUpdateServer(IUpdateServer proxy)
        {
            mUpdateServer = proxy;
        }

        /// <summary>
        /// Only the last path segment counts. It must be longer than the prefix and start with it,
        /// ignoring case, and the rest must parse as an int. Example with prefix scm: /main/SCM0042
        /// gives 42, while /main/scm and /main/scm12a give -1.
        /// </summary>
        public static int GetTaskNumberFromBranch(string branchName,
            string branchPrefix)
        {
            int i = branchName.LastIndexOf("/");
            if (i > -1)
            {
                branchName = branchName.Substring(i + 1);
            }

            if (branchName.Length > branchPrefix.Length &&
                branchName.ToLower().StartsWith(branchPrefix.ToLower()))
            {
                string number = branchName.Substring(branchPrefix.Length);
                try
                {
                    return Int32.Parse(number);
                }
                catch { }
            }

            return -1;
        }

        /// <summary>
        /// Returns the text after the last slash, or an empty string when the name has no slash;
        /// /main/task7 gives task7, and task7 gives "".
        /// </summary>
        public static string GetTaskNameFromBranch(string branchName)
        {
            string name = string.Empty;

            int i = branchName.LastIndexOf("/");
            if (i > -1)
                name = branchName.Substring(i + 1);

            return name;
        }

        /// <summary>
        /// The type check runs outside the try, so an unusable configuration type throws, while
        /// every later failure yields null with bSuccess false. A local file with no global copy is
        /// returned as read, and a global copy alone comes back unchanged from the merge.
        /// </summary>
        public static Object LoadConfig(string configfile, Type type,
            out bool bSuccess)
        {
            CheckInvalidExtension(type);

            bSuccess = false;

            try
            {
                Object localConfig = LoadLocalConfig(configfile, type);

                Object globalConfig = LoadGlobalConfig(configfile, type);

                Object returnValue = null;

                if (globalConfig == null)
                    returnValue = localConfig;
                else
                {
                    BaseExtensionConfiguration beConfiguration = 
                        globalConfig as BaseExtensionConfiguration;
                    // The array keys are taken from the global configuration and stored in the
                    // static list that ObjectMerger reads.
                    if (beConfiguration != null)
                        ObjectMerger.SetDescriptors(
                            beConfiguration.GetSubDescriptors());

                    returnValue = ObjectMerger.Merge(globalConfig, localConfig);
                }

                if (returnValue != null)
                    bSuccess = true;

                return returnValue;
            }
            catch
            {
                return null;
            }
        }

        static Object LoadLocalConfig(string configfile, Type type)
        {
            // Read user config file name
            string configPath = GetConfigFileName(configfile);
            // A missing file and an unreadable or invalid one both give null, so callers cannot
            // tell them apart.
            if (configPath == null || !File.Exists(configPath))
                return null;

            StreamReader reader = null;
            try
            {
                // Read configuration from the file
                reader = new StreamReader(configPath);
                return DeserializeConfig(type, reader);
            }
            catch
            {
                return null; 
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        static Object DeserializeConfig(Type configType, TextReader reader)
        {
            XmlSerializer ser = new XmlSerializer(configType);
            return ser.Deserialize(reader);
        }

        public static Object LoadConfig(string configfile, Type type)
        {
            bool bSuccess;
            return LoadConfig(configfile, type, out bSuccess);
        }

        /// <summary>
        /// Returns null when no update server was set. The file is requested for this machine's
        /// name under a fixed extensions path, and a null content or any error also gives null.
        /// </summary>
        static Object LoadGlobalConfig(string configfile, Type configType)
        {
            // If server is not present return null
            if (mUpdateServer == null)
                return null;

            StringReader reader = null;
            try
            {
                // Read configuration from the update model
                string path = "server\\config\\extensions\\" + configfile;

                string content = mUpdateServer.GetFileContent(
                    Environment.MachineName, path);

                if (content == null)
                    return null;

                reader = new StringReader(content);
                return DeserializeConfig(configType, reader);
            }
            catch
            {
                // If config did not exist at the specified location
                // return null
                return null;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Merges with a fresh default as the base, the current values as overrides and the global
        /// copy as the reference for unset. A field equal to its global value is therefore replaced
        /// by the type's default, which loading treats as unset, so the global value shows through.
        /// Example: global BranchPrefix task and current task is saved as scm and loads back as
        /// task. An array field keeps the current array whenever the default has none.
        /// </summary>
        static BaseExtensionConfiguration GetLocalConfigForSaving(
            string configFile, BaseExtensionConfiguration currentConfig)
        {
            Type currentType = currentConfig.GetType();
            object globalConfig = LoadGlobalConfig(configFile, currentType);

            if (globalConfig == null)
                return currentConfig;

            Object defaultConfig = ObjectMerger.ConstructObject(currentType);

            ObjectMerger.SetDescriptors(currentConfig.GetSubDescriptors());

            return ObjectMerger.Merge(defaultConfig, currentConfig, globalConfig) as BaseExtensionConfiguration;
        }

        /// <summary>
        /// The path is the file beside the assembly if one exists, else the user configuration
        /// folder path, which need not exist yet. The XML is built in memory first, so a serializer
        /// error leaves any existing file untouched; FileMode.Create then replaces its contents.
        /// </summary>
        public static void SaveConfig(string configfile, BaseExtensionConfiguration configuration)
        {
            if (configuration == null)
                return;

            CheckInvalidExtension(configuration.GetType());

            bool bDeleteFile = false;

            string configPath = GetConfigFileNameFromAssemblyIfExists(
                configfile);

            if (configPath == null)
                configPath = UserConfigFolder.GetConfigFile(configfile);

            if (configPath == null)
                return;

            FileStream file = null;

            BaseExtensionConfiguration localConfiguration = 
                GetLocalConfigForSaving(configfile, configuration);

            if (localConfiguration == null)
                return;

            MemoryStream content = new MemoryStream();
            try
            {
                XmlSerializer formatter = new XmlSerializer(configuration.GetType());
                formatter.Serialize(content, localConfiguration);
                file = new FileStream(
                    configPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                content.WriteTo(file);
            }
            catch
            {
                // Only a file left half written goes; the caller hears of the failure
                bDeleteFile = file != null;
                throw;
            }
            finally
            {
                if (file != null)
                    file.Close();
                if (bDeleteFile)
                    File.Delete(configPath);
            }
        }

        /// <summary>
        /// Returns null when neither location holds the file.
        /// </summary>
        public static string GetConfigFileName(string configfile)
        {
            string configPath = GetConfigFileNameFromAssemblyIfExists(configfile);
            if (configPath != null)
                return configPath;

            configPath = UserConfigFolder.GetConfigFile(configfile);
            if (!File.Exists(configPath))
                return null;
            
            return configPath;
        }

        /// <summary>
        /// Serializes a newly created instance and reads it back; any failure is reported as the
        /// type's assembly being expected beside the executing assembly, with that path named. The
        /// XmlSerializer is built before the try, so errors there surface unwrapped.
        /// </summary>
        static void CheckInvalidExtension(Type type)
        {
            XmlSerializer ser = new XmlSerializer(type);

            MemoryStream stream = new MemoryStream();

            Object newConfig = null;

            try
            {
                // Create a configuration and save it in configuration file
                newConfig = Activator.CreateInstance(type);

                ser.Serialize(stream, newConfig);

                stream.Position = 0;

                // Here we test it de-serializing it (also validating it
                // agains XML Schemas
                newConfig = ser.Deserialize(stream);
            }
            catch
            {
                string assemblyPath = type.Assembly.Location;

                string assemblyName = Path.GetFileName(assemblyPath);

                string currentAssemblyForConfigFile = Path.Combine(
                    AssemblyLocation.GetAssemblyDirectory(
                        Assembly.GetExecutingAssembly()),
                    assemblyName);
                throw new Exception(string.Format(
                    Localization.GetString("ASSEMBLY_DIFFERENT_LOCATION"),
                    assemblyName, currentAssemblyForConfigFile));
            }
            finally
            {
                stream.Close();
            }
        }

        static string GetConfigFileNameFromAssemblyIfExists(string configfile)
        {
            string assemblyDirectory = AssemblyLocation.GetAssemblyDirectory(
                System.Reflection.Assembly.GetExecutingAssembly());

            string configPath = Path.Combine(
                assemblyDirectory,
                configfile);

            if (!File.Exists(configPath))
                return null;

            return configPath;
        }

        /// <summary>
        /// Skips null entries and joins the rest with commas. Example: {"1", null, "3"} gives
        /// "1,3"; an empty array or one holding only nulls gives "".
        /// </summary>
        public static string ConcatTaskIds(string[] ids)
        {
            string taskIds = string.Empty;
            for (int i = 0; i < ids.Length; i++)
            {
                if (ids[i] == null)
                {
                    continue;
                }

                taskIds += ids[i];
                taskIds += TASK_SEPARATOR;
            }
            return taskIds.EndsWith(TASK_SEPARATOR) ?
                taskIds.Substring(0, taskIds.Length - 1) : taskIds;
        }

        /// <summary>
        /// Every element must be a PlasticTask or the loop's cast throws; a null list gives null.
        /// </summary>
        public static IList GetTaskIds(IList linkedTasks)
        {
            if (linkedTasks == null)
                return null;
            IList ids = new ArrayList();
            foreach (PlasticTask t in linkedTasks)
                ids.Add(t.Id);
            return ids;
        }

        /// <summary>
        /// Example: "&amp;lt;b&amp;gt; &amp;amp;" becomes "&lt;b&gt; &amp;".
        /// </summary>
        public static string DecodeHTMLSpecialChars(string text)
        {
            StringWriter writer = new StringWriter();
            try
            {
                System.Web.HttpUtility.HtmlDecode(text, writer);
                return writer.ToString();
            }
            finally
            {
                writer.Close();
            }
        }

        /// <summary>
        /// The version is cut at the marker's length from the start, so the marker is expected to
        /// open the response; the rest is trimmed. A null response, or one without the marker,
        /// returns false with an empty version.
        /// </summary>
        public static bool GetConfigServer(string response, out string version)
        {
			version = String.Empty;
			
            if (response == null)
                return false;

            if (response.IndexOf(PLASTIC_VERSION_STRING) != -1)
			{
                version = response.Substring(
                    PLASTIC_VERSION_STRING.Length);
				version = version.Trim();
				return true;
			}
			return false;
		}

        /// <summary>
        /// Skips mappings that are null or have an empty From or To. Each remaining mapping copies
        /// the value read from the source at the From path to the task at the To path; a mapping
        /// that fails is ignored and the rest still run.
        /// </summary>
        public static void MapTaskFields(
            Object from, PlasticTask to, BaseExtensionConfiguration config)
        {
            if (config.FieldMappings == null)
                return;

            foreach (ExtensionFieldMapping m in config.FieldMappings)
            {
                if (m == null)
                {
                    continue;
                }
                if (m.From == null || m.From == string.Empty)
                {
                    continue;
                }
                if (m.To == null || m.To == string.Empty)
                {
                    continue;
                }

                try
                {
                    Object val = ObjectSolver.GetValue(from, m.From);
                    ObjectSolver.SetValue(to, m.To, val);
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
