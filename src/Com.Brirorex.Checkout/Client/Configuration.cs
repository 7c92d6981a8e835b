using System;
using System.Collections.Generic;
using RestSharp;
using System.IO;
using System.Reflection;
using System.Linq;

namespace Com.Brirorex.Checkout.Client
{
    /// <summary>
    /// Represents a set of configuration settings
    /// </summary>
    public class Configuration
    {    

        /// <summary>
        /// Version of the package.
        /// </summary>
        /// <value>Version of the package.</value>
        public const string Version = "1.0.5";

        /// <summary>
        /// Gets or sets the username (HTTP basic authentication)
        /// </summary>
        /// <value>The username.</value>
        public static String Username { get; set; }
        /// <summary>
        /// Gets or sets the ApiClient 
        /// </summary>
        /// <value>An instance of ApiClient</value>
        public static  ApiClient DefaultApiClient = new ApiClient();
        /// <summary>
        /// Gets or sets the password (HTTP basic authentication)
        /// </summary>
        /// <value>The password.</value>
        public static String Password { get; set; }
        /// <summary>
        /// Gets or sets the API key based on the authentication name.
        /// </summary>
        /// <value>The API key.</value>
        public static Dictionary<String, String> ApiKey = new Dictionary<String, String>();
        /// <summary>
        /// Gets or sets the prefix (e.g. Token) of the API key based on the authentication name.
        /// </summary>
        /// <value>The prefix of the API key.</value>
        public static Dictionary<String, String> ApiKeyPrefix = new Dictionary<String, String>();
        /// <summary>
        /// Starts at the system temp path.
        /// </summary>
        private static string _tempFolderPath = Path.GetTempPath();
        /// <summary>
        /// Gets or sets the temporary folder path to store the files downloaded from the server.
        /// </summary>
        /// <value>Folder path.</value>
        public static String TempFolderPath
        {
            get { return _tempFolderPath; }
            set
            {
                // Null or empty is stored as given, and ApiClient then falls back to the system
                // temp path.
                if (String.IsNullOrEmpty(value))
                {
                    _tempFolderPath = value;
                    return;
                }

                // create the directory if it does not exist
                if (!Directory.Exists(value))
                    Directory.CreateDirectory(value);

                // check if the path contains directory separator at the end
                if (value[value.Length - 1] == Path.DirectorySeparatorChar)
                    _tempFolderPath = value;
                else
                    _tempFolderPath = value + Path.DirectorySeparatorChar;
            }
        }
        /// <summary>
        /// The "o" round-trip format keeps the offset or kind, for example
        /// 2024-01-02T03:04:05.0000000Z.
        /// </summary>
        private const string ISO8601_DATETIME_FORMAT = "o";
        private static string _dateTimeFormat = ISO8601_DATETIME_FORMAT;
        /// <summary>
        /// Gets or sets the the date time format used when serializing in the ApiClient
        /// By default, it's set to ISO 8601 - "o", for others see: 
        /// https://msdn.microsoft.com/en-us/library/system.globalization.datetimeformatinfo.aspx
        /// and https://msdn.microsoft.com/en-us/library/zdtaw1bw(v=vs.110).aspx
        /// No validation is done to ensure that the string you're providing is valid
        /// </summary>
        /// <value>The DateTimeFormat string</value>
        public static String DateTimeFormat
        {
            get
            {
                return _dateTimeFormat;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    // Never allow a blank or null string, go back to the default
                    _dateTimeFormat = ISO8601_DATETIME_FORMAT;
                    return;
                }

                // Caution, no validation when you choose date time format other than ISO 8601
                // Take a look at the above links
                _dateTimeFormat = value;
            }
        }

        /// <summary>
        /// Returns a string with essential information for debugging.
        /// </summary>
        public static String ToDebugReport()
        {
            // The API version in this report is fixed text; the package version is read from
            // Version.
            String report = "C# SDK (Com.Brirorex.Checkout) Debug Report:\n";
            report += "    OS: " + System.Environment.OSVersion + "\n";
            // First throws if the assembly does not reference System.Core.
            report += "    .NET Framework Version: " + Assembly
                    .GetExecutingAssembly()
                    .GetReferencedAssemblies()
                    .Where(x => x.Name == "System.Core")
                    .First().Version.ToString() + "\n";
            report += "    Version of the API: 1.0.0\n";
            report += "    SDK Package Version: " + Version + "\n";

            return report;
        }
    }
}
