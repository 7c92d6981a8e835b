/*
 * Holds the assembly-internal string constants for the checkout client: the base application path,
 * the names of two HMAC-SHA256 signing schemes and an HMAC algorithm, a user agent string, the
 * accepted live-mode values, and one service URL per environment.
 */
namespace Com.Brirorex.Checkout.Constants
{
    internal static class ApiConstants
    {
        public const string APP_URL_BASE = "/app";
        public const string OPCO_HASH_ALGORITHM = "OPCO1-HMAC-SHA256";
        public const string OPAY1_AUTHORIZATION_SCHEME = "OPAY1-HMAC-SHA256";
        public const string HMAC_ALGORITHM = "HmacSHA256";
        public const string USER_AGENT = "co-dotnet-sdk-v5.3.0";
        /// <summary>
        /// Three of the five live-mode values (devitg, qa, prodfix) have a service URL constant
        /// named after them.
        /// </summary>
        public const string LIVE_MODE_TRUE = "true";
        public const string LIVE_MODE_FALSE = "false";
        public const string LIVE_MODE_DEVITG = "devitg";
        public const string LIVE_MODE_QA = "qa";
        public const string LIVE_MODE_PRODFIX = "prodfix";

        
        /// <summary>
        /// All five service URLs share the path /app/opco/v5/service and differ only in host, so
        /// APP_URL_BASE matches their first path segment.
        /// </summary>
        public const string SANDBOX_API_SERVICE_URL = "https://sandbox-api.gateway.example/app/opco/v5/service";
        

        
        public const string PRODUCTION_API_SERVICE_URL = "https://api.gateway.example/app/opco/v5/service";
        


        

        public const string DEVITG_API_SERVICE_URL = "https://devitg-api.gateway.example/app/opco/v5/service";
        

	
        public const string QA_API_SERVICE_URL = "https://qa-api.gateway.example/app/opco/v5/service";
        

        
        public const string PRODFIX_API_SERVICE_URL = "https://prodfix-api.gateway.example/app/opco/v5/service";
        


        
        
    }
}
