using System.Configuration;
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
	}
}
