using System.Configuration;
using System.IO;
using Morphological.RoboMojo.BusinessLogic;
using Xunit;

// The tests share the test host's appSettings, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Morphological.RoboMojo.Tests
{
	/// <summary>
	/// Sets the test host's appSettings, as a program's App.config would.
	/// </summary>
	internal static class TestSettings
	{
		/// <summary>
		/// Sets a setting; a null value removes it.
		/// </summary>
		public static void Set(string key, string value)
		{
			Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
			config.AppSettings.Settings.Remove(key);
			if (value != null)
			{
				config.AppSettings.Settings.Add(key, value);
			}

			config.Save(ConfigurationSaveMode.Modified);
			ConfigurationManager.RefreshSection("appSettings");
		}

		/// <summary>
		/// Configures the program's providers over a new, empty repository in a temporary folder,
		/// with stubs/robocopy as the robocopy program.
		/// </summary>
		/// <returns>the repository's path</returns>
		public static string UseNewRepository()
		{
			string xmlProvider = "Morphological.RoboMojo.DataProviderXml.XmlDataProvider, Morphological.RoboMojo.DataProviderXml";
			Set(AppSettingKeys.IJobDataProviderKey, xmlProvider);
			Set(AppSettingKeys.ITaskDataProviderKey, xmlProvider);
			Set(AppSettingKeys.ITaskExecutorProvider, "Morphological.RoboMojo.TaskExecutorMSRoboCopy.RoboMojo, Morphological.RoboMojo.TaskExecutorMSRoboCopy");
			Set(TaskExecutorMSRoboCopy.AppSettingKeys.LocationOfRoboCopyEXE, Path.GetFullPath(Path.Combine(System.AppContext.BaseDirectory, "../../../../stubs/robocopy")));
			string repository = Path.Combine(Directory.CreateTempSubdirectory().FullName, "Jobs.xml");
			Set(DataProviderXml.AppSettingKeys.LocationOfRepositoryXml, repository);
			return repository;
		}

		/// <summary>
		/// Makes a temporary folder holding a "source" folder with one file, a.txt.
		/// </summary>
		/// <returns>the temporary folder</returns>
		public static string NewSourceFolder()
		{
			string root = Directory.CreateTempSubdirectory().FullName;
			Directory.CreateDirectory(Path.Combine(root, "source"));
			File.WriteAllText(Path.Combine(root, "source", "a.txt"), "a");
			return root;
		}
	}
}
