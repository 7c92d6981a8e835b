using System;

namespace Com.Brirorex.Checkout.Util
{
    /// <summary>
    /// Reads the library's settings, such as CHECKOUT_API_SERVICE_URL, from the process
    /// environment.
    /// </summary>
    public static class PropertiesUtil
    {
        /// <summary>
        /// Tells whether the setting is present with a value.
        /// </summary>
        /// <param name="name">Name of the setting.</param>
        /// <returns>False for a missing or empty setting.</returns>
        public static bool CheckProperty(String name)
        {
            return !String.IsNullOrEmpty(GetProperty(name));
        }

        /// <summary>
        /// Gets the value of the setting.
        /// </summary>
        /// <param name="name">Name of the setting.</param>
        /// <returns>The value, or null when it is not set.</returns>
        public static String GetProperty(String name)
        {
            return Environment.GetEnvironmentVariable(name);
        }
    }
}
