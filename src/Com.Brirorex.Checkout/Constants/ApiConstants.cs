/*
 * Gathers the fixed strings the client shares: an application path prefix, the names of two
 * HMAC-SHA256 signing schemes, a user agent, the accepted live-mode values and one service base
 * URL for each environment.
 */
using System;

namespace Com.Brirorex.Checkout.Constants
{
    /// <summary>
    /// With no access modifier this class is internal, so only this assembly sees it, and each
    /// const is copied into callers at compile time.
    /// </summary>
    static class ApiConstants
    {
        public const string APP_URL_BASE = "/app";

        // Brirorex Api Security Constants
        public const string OPCO_HASH_ALGORITHM = "OPCO1-HMAC-SHA256";
        public const string OPAY1_AUTHORIZATION_SCHEME = "OPAY1-HMAC-SHA256";

        // Digital Signature
        public const string HMAC_ALGORITHM = "HmacSHA256";

        // User Agent Details
        public const string USER_AGENT = "co-dotnet-sdk-v5.4.1";

        //Live Mode Constant Values
        public const string LIVE_MODE_TRUE = "true";
        /// <summary>
        /// Live mode is held as a string rather than a bool, so besides true and false it can name
        /// the devitg, qa and prodfix environments.
        /// </summary>
        public const string LIVE_MODE_FALSE = "false";
        public const string LIVE_MODE_DEVITG = "devitg";
        public const string LIVE_MODE_QA = "qa";
        public const string LIVE_MODE_PRODFIX = "prodfix";

        //Environment Uri
        public const string SANDBOX_API_SERVICE_URL = "https://sandbox.checkout-service.example/app/opco/v5/service";
        /// <summary>
        /// These environment URLs share one path and differ only in host.
        /// </summary>
        public const string PRODUCTION_API_SERVICE_URL = "https://api.checkout-service.example/app/opco/v5/service";
        public const string DEVITG_API_SERVICE_URL = "https://devitg.checkout-service.example/app/opco/v5/service";
        public const string QA_API_SERVICE_URL = "https://qa.checkout-service.example/app/opco/v5/service";
        public const string PRODFIX_API_SERVICE_URL = "https://prodfix.checkout-service.example/app/opco/v5/service";

    }
}
