namespace Morphological.RoboMojo.BusinessLogic
{
	using System;
	using System.Collections.Generic;
	using Morphological.RoboMojo.Common.Interfaces;
	using Morphological.RoboMojo.Common.Utilities;

	/// <summary>
	/// Reports the configured provider types and their settings.
	/// </summary>
	public class ConfigReporter
	{
		private static Dictionary<string, string> Config;

		/// <summary>
		/// return a list of object types and their config settings.
		/// Errors thrown while loading the providers are not handled here.
		/// </summary>
		/// <returns>a dictionary of key value pairs</returns>
		public static Dictionary<string, string> GuessWhatMyConfigIs()
		{
			// Rebuilt on every call, so keys from an earlier call never linger; the static field
			// is shared, so concurrent calls can overwrite each other's result.
			Config = new Dictionary<string, string>();

			Config.Add("Base Directory", AppDomain.CurrentDomain.BaseDirectory);

			IJobDataProvider jdp = (IJobDataProvider)ProviderLoader.CreateInstanceFromConfig(AppSettingKeys.IJobDataProviderKey);
			Config.Add("IJobDataProvider", jdp.GetType().ToString());
			// Empty-valued entry acts as a heading before this provider's own settings.
			Config.Add("IJobDataProvider Config", string.Empty);
			// Provider keys go into the same flat dictionary, so a key repeated across providers,
			// or equal to one added above, makes Add throw ArgumentException.
			foreach (var item in jdp.GuessWhatMyConfigIs())
			{
				Config.Add(item.Key, item.Value);
			}

			ITaskDataProvider tdp = (ITaskDataProvider)ProviderLoader.CreateInstanceFromConfig(AppSettingKeys.ITaskDataProviderKey);
			Config.Add("ITaskDataProvider", tdp.GetType().ToString());

			ITaskExecutorProvider tep = (ITaskExecutorProvider)ProviderLoader.CreateInstanceFromConfig(AppSettingKeys.ITaskExecutorProvider);
			Config.Add("ITaskExecutorProvider", tep.GetType().ToString());
			Config.Add("ITaskExecutorProvider Config", string.Empty);
			foreach (var item in tep.GuessWhatMyConfigIs())
			{
				Config.Add(item.Key, item.Value);
			}

			return Config;
		}
	}
}
