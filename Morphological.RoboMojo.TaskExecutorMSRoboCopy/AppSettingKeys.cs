namespace Morphological.RoboMojo.TaskExecutorMSRoboCopy
{
    /// <summary>
    /// The AppSetting keys used by this provider.
    /// </summary>
    public class AppSettingKeys
    {
		/// <summary>
		///     This is the key of the setting holding the location of the ROBOCOPY.EXE.
		/// </summary>
		public static readonly string LocationOfRoboCopyEXE = "Morphological.RoboMojo.TaskExecutorMSRoboCopy.LocationOfRoboCopyEXE";
    }
}
