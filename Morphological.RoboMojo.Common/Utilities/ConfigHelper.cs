namespace Morphological.RoboMojo.Common.Utilities
{
    using System.Configuration;

    /// <summary>
    /// Reads the application's settings.
    /// </summary>
    public static class ConfigHelper
    {
        /// <summary>
        /// Gets an appSettings value.
        /// </summary>
        /// <param name="key">The setting's key.</param>
        /// <returns>the value, or an empty string where the key is absent</returns>
        public static string GetAppSetting(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? string.Empty;
        }
    }
}
