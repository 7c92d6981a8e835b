using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Com.Brirorex.Checkout.Util
{
    /// <summary>
    /// Computes the signature that ApiClient sends in the Authorization header.
    /// </summary>
    public static class AuthenticationUtil
    {
        /// <summary>
        /// HMAC-SHA256, keyed with the UTF-8 bytes of the signature key, over the method, the full
        /// URL, the query parameters and the header parameters (each as name=value in ordinal
        /// order of name) and the body (empty when null), joined by newlines.
        /// </summary>
        /// <param name="url">Base path and path of the request.</param>
        /// <param name="methodType">HTTP method, such as "POST".</param>
        /// <param name="queryParams">Query parameters.</param>
        /// <param name="headerParams">Header parameters.</param>
        /// <param name="postBody">HTTP body, or null.</param>
        /// <param name="signatureKey">Key that signs the request.</param>
        /// <returns>The signature in lowercase hex.</returns>
        public static String ComputeHMACSHA256Hash(String url, String methodType, Dictionary<String, String> queryParams,
            Dictionary<String, String> headerParams, String postBody, String signatureKey)
        {
            var lines = new List<String> { methodType, url };
            lines.AddRange(queryParams.OrderBy(x => x.Key, StringComparer.Ordinal).Select(x => x.Key + "=" + x.Value));
            lines.AddRange(headerParams.OrderBy(x => x.Key, StringComparer.Ordinal).Select(x => x.Key + "=" + x.Value));
            lines.Add(postBody ?? "");

            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(signatureKey)))
            {
                var hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(String.Join("\n", lines)));
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
