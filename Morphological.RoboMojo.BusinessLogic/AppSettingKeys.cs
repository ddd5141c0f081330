namespace Morphological.RoboMojo.BusinessLogic
{
	/// <summary>
	/// a hard typed app settings key class
	/// </summary>
	public class AppSettingKeys
	{
		/// <summary>
		/// gets the configuration key name for the ITaskExecutorProvider parameter
		/// </summary>
		public static readonly string ITaskExecutorProvider = "Morphological.RoboMojo.BusinessLogic.ITaskExecutorProvider";

		/// <summary>
		/// gets the configuration key name for the IJobDataProviderKey parameter
		/// </summary>
		public static readonly string IJobDataProviderKey = "Morphological.RoboMojo.BusinessLogic.IJobDataProvider";

		/// <summary>
		/// gets the configuration key name for the ITaskDataProviderKey parameter
		/// </summary>
		public static readonly string ITaskDataProviderKey = "Morphological.RoboMojo.BusinessLogic.ITaskDataProvider";
	}
}
