namespace Morphological.RoboMojo.DataProviderXml
{
	/// <summary>
	/// The AppSetting keys used by this provider.
	/// </summary>
	public class AppSettingKeys
	{
		/// <summary>
		///     This is the key of the setting holding the location of the repository's XML file.
		/// </summary>
		public static readonly string LocationOfRepositoryXml = "Morphological.RoboMojo.DataProviderXml.LocationOfRepositoryXml";
	}
}
