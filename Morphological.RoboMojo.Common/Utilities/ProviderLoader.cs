namespace Morphological.RoboMojo.Common.Utilities
{
    using System;

    /// <summary>
    /// Creates the providers named in the application's settings.
    /// </summary>
    public static class ProviderLoader
    {
        /// <summary>
        /// Creates an instance of the type whose assembly-qualified name the setting holds.
        /// </summary>
        /// <param name="key">The setting's key.</param>
        /// <returns>the new instance</returns>
        /// <exception cref="ProviderLoaderException">the setting is missing, or the type cannot be loaded or made</exception>
        public static object CreateInstanceFromConfig(string key)
        {
            string typeName = ConfigHelper.GetAppSetting(key);
            try
            {
                return Activator.CreateInstance(Type.GetType(typeName, true));
            }
            catch (Exception ex)
            {
                throw new ProviderLoaderException(string.Format("Unable to create the provider '{0}' set under the key '{1}'.", typeName, key), ex);
            }
        }
    }
}
