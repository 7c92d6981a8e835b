/*
 * Sends signed JSON requests to the checkout service through RestSharp and turns response bodies
 * back into objects. A constructor fixes the base URL, from the CHECKOUT_API_SERVICE_URL property
 * or from a live-mode string, and stores the client id and signature key. CallApi then passes the
 * full URL, method, query, headers, body and signature key to
 * AuthenticationUtil.ComputeHMACSHA256Hash, puts the result into an Authorization header, adds the
 * default headers, and blocks until the request completes. Deserialize and
 * DeserializeFundingSource map the returned body to a string, temp-file stream, date, primitive or
 * model, copying selected response headers into the model.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using RestSharp;
using Newtonsoft.Json;
using System.Reflection;
using System.Web;
using System.Text;
using System.Text.RegularExpressions;
using Com.Brirorex.Checkout.Util;
using Com.Brirorex.Checkout.Model;
using Com.Brirorex.Checkout.Constants;

namespace Com.Brirorex.Checkout.Client
{
    /// <summary>
    /// API client is mainly responsible for making the HTTP call to the API backend.
    /// </summary>
    public class ApiClient
    {
        /// <summary>
        /// Copied onto every request CallApi builds, ahead of the per-call headers; filled only by
        /// AddDefaultHeader.
        /// </summary>
        private readonly Dictionary<String, String> _defaultHeaderMap = new Dictionary<String, String>();
        private String clientId = null;
        private String signatureKey = null;
        private String clientApiKey = null;
        private String liveMode = null;
        private String basePath = null;
        /// <summary>
        /// Stored by the five-argument constructor, but CallApi sends the idempotentRequestKey
        /// passed to it, not this field.
        /// </summary>
        private String idempotentRequestKey = null;
        /// <summary>
        /// Throws ApiException with code 400 when the CHECKOUT_API_SERVICE_URL property is not set.
        /// clientApiKey stays null here, so CallApi later uses clientId as the credential.
        /// </summary>
        public ApiClient(String clientId, String signatureKey)
        {
            
            if (PropertiesUtil.CheckProperty("CHECKOUT_API_SERVICE_URL"))
            {
                basePath = PropertiesUtil.GetProperty("CHECKOUT_API_SERVICE_URL");
            }
           
             else {
                throw new ApiException(400, "An Exception occured while loading config params - service url", "service url is not set");
            }
            this.BasePath = basePath;
            this.RestClient = new RestClient(BasePath);
            this.clientId = clientId;
            this.signatureKey = signatureKey;

          

        }

        /// <summary>
        /// liveMode is compared without regard to letter case against the ApiConstants live-mode
        /// values; a null, empty or unmatched value throws ApiException with code 400 before any
        /// field is stored.
        /// </summary>
        public ApiClient(String clientId, String signatureKey, String clientApiKey, string liveMode,String idempotentRequestKey)
        {
            Debug.WriteLine("inside apiclient");
            
            if (!String.IsNullOrEmpty(liveMode))
            {
                Debug.WriteLine("Received the live mode values as : " + liveMode);

                if (liveMode.Equals(ApiConstants.LIVE_MODE_TRUE, StringComparison.OrdinalIgnoreCase))
                {
                    Debug.WriteLine("live mode is true, setting basepath as production url");
                    basePath = "https://api.checkout.example/app/v5/service";

                }
                else if (liveMode.Equals(ApiConstants.LIVE_MODE_FALSE, StringComparison.OrdinalIgnoreCase))
                {
                    Debug.WriteLine("live mode is false, setting basepath as sandbox url");
                    basePath = "https://sandbox.checkout.example/app/v5/service";
                }
                else if (liveMode.Equals(ApiConstants.LIVE_MODE_DEVITG, StringComparison.OrdinalIgnoreCase))
                {
                    Debug.WriteLine("live mode is devitg, setting basepath as devitg url");
                    basePath = "https://devitg.checkout.example/app/v5/service";
                }
                else if (liveMode.Equals(ApiConstants.LIVE_MODE_QA, StringComparison.OrdinalIgnoreCase))
                {
                    Debug.WriteLine("live mode is qa, setting basepath as qa url");
                    basePath = "https://qa.checkout.example/app/v5/service";
                }
                else if (liveMode.Equals(ApiConstants.LIVE_MODE_PRODFIX, StringComparison.OrdinalIgnoreCase))
                {
                    Debug.WriteLine("live mode is qa, setting basepath as qa url");
                    basePath = "https://prodfix.checkout.example/app/v5/service";
                }
                else
                {
                    throw new ApiException(400, "An Exception occured while loading config params - livemode", "Invalid livemode configuration");
                }
            }
            
            else {
                throw new ApiException(400, "An Exception occured while loading config params - livemode is null", "livemode is null/empty");
            }

            this.BasePath = basePath;
            // The RestClient is bound to this base URL, so CallApi's path is relative to it, and
            // BasePath + path is also the URL that gets signed.
            this.RestClient = new RestClient(BasePath);
            this.clientApiKey = clientApiKey;
            this.clientId = clientId;
            this.signatureKey = signatureKey;
            this.idempotentRequestKey = idempotentRequestKey;

        }

        /// <summary>
        /// Leaves BasePath, RestClient and every credential unset; Configuration.DefaultApiClient
        /// is created with this constructor.
        /// </summary>
        public ApiClient()
        {
           
        }
  
        /// <summary>
        /// Gets or sets the base path.
        /// </summary>
        /// <value>The base path.</value>
        public String BasePath { get; set; }

      

        /// <summary>
        /// Gets or sets the RestClient
        /// </summary>
        /// <value>An instance of the RestClient</value>
        public RestSharp.RestClient RestClient { get; set; }
        
        /// <summary>
        /// Gets the default header.
        /// </summary>
        /// <value>The default header.</value>
        public Dictionary<String, String> DefaultHeader
        {
            get { return this._defaultHeaderMap; }
        }

       

        /// <summary>
        /// Makes the HTTP request (Sync).
        /// </summary>
        /// <param name="path">URL path.</param>
        /// <param name="method">HTTP method.</param>
        /// <param name="queryParams">Query parameters.</param>
        /// <param name="postBody">HTTP body (POST request).</param>
        /// <param name="headerParams">Header parameters.</param>
        /// <param name="formParams">Form parameters.</param>
        /// <param name="fileParams">File parameters.</param>
        /// <param name="authSettings">Authentication settings.</param>
        /// <returns>Object</returns>
        public RestSharp.RestResponse CallApi(String path, Method method, string methodType ,Dictionary<String, String> queryParams, String postBody,
            Dictionary<String, String> headerParams, Dictionary<String, String> formParams,
            Dictionary<String, FileParameter> fileParams, String[] authSettings,String idempotentRequestKey)
        {

            // A new request is built for each call; queryParams, headerParams, formParams and
            // fileParams are all enumerated below, so none may be null, and headerParams is
            // changed in place.
            var request = new RestRequest(path, method);
            if (clientApiKey != null)
            {
                Debug.WriteLine("Client Api Key received");
            }else
            //                setting clientId as the clientApiKey to preserve the functionality.
            {
                Debug.WriteLine("Setting clientId to apiKey");
                // This writes the field, so after the first call through a client built without an
                // API key, every later call also sends clientId as the credential.
                clientApiKey = clientId;
            }

            // The hash is computed before the Authorization, idempotent-request-key and User-Agent
            // headers are added, so it receives headerParams without them.
            var hash = AuthenticationUtil.ComputeHMACSHA256Hash(BasePath + path, methodType, queryParams, headerParams, postBody, signatureKey);
            // The value has the form "<scheme> Credential=<clientApiKey>,Signature=<hash>", with
            // the scheme taken from ApiConstants.
            headerParams["Authorization"] = ApiConstants.OPAY1_AUTHORIZATION_SCHEME + " Credential=" + clientApiKey + ",Signature=" + hash;
            // The indexer overwrites any earlier value for these two keys, so a repeated call with
            // the same dictionary replaces them instead of throwing.
            // A null key is optional and sends no idempotent-request-key header.
            if (idempotentRequestKey != null)
                headerParams["idempotent-request-key"] = idempotentRequestKey;
            // Unlike the indexer writes above, Add throws ArgumentException when headerParams
            // already holds User-Agent, so the same dictionary cannot be passed to a second call.
            headerParams.Add("User-Agent", ApiConstants.USER_AGENT);
            Debug.WriteLine("Authorization header set");

            UpdateParamsForAuth(queryParams, headerParams, authSettings);

            // add header parameter, if any
            request.AddHeader("ContentType", "Application/json");
            request.AddHeader("Accept", "Application/json");

            // Default headers are added before the per-call headers, so both sets reach the
            // request.
            foreach (var defaultHeader in _defaultHeaderMap)
                request.AddHeader(defaultHeader.Key, defaultHeader.Value);

            foreach (var headerParam in headerParams)
                request.AddHeader(headerParam.Key, headerParam.Value);

            // add query parameter, if any
            foreach (var queryParam in queryParams)
                request.AddParameter(queryParam.Key, queryParam.Value, ParameterType.QueryString);
            // add form parameter, if any
            foreach (var formParam in formParams)
                request.AddParameter(formParam.Key, formParam.Value, ParameterType.GetOrPost);

            // add file parameter, if any
            foreach (var fileParam in fileParams)
                request.AddFile(fileParam.Value.Name, fileParam.Value.GetFile, fileParam.Value.FileName, fileParam.Value.ContentType);
            // The body is attached only when postBody is not null.
            if (postBody != null) // http body (model) parameter
                request.AddBody(postBody,"application/json");

            // Blocks the calling thread until the asynchronous execution finishes and hands back
            // the response itself; no status check happens here.
            return RestClient.ExecuteAsync(request).GetAwaiter().GetResult();
        }
        public void AddDefaultHeader(string key, string value)
        {
            // Add throws ArgumentException when the key is already present, so a default header
            // can be set only once per client.
            _defaultHeaderMap.Add(key, value);
        }
        /// <summary>
        /// Returns its argument unchanged; no escaping is applied.
        /// </summary>
        public String EscapeString(String str)
        {
            return str;
        }

        /// <summary>
        /// Create FileParameter based on Stream.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="stream">Input stream.</param>
        /// <returns>FileParameter.</returns>
        public FileParameter ParameterToFile(String name, Stream stream)
        {
            byte[] data;
            // Disposing the reader also closes the stream; the stream must report Length, and its
            // bytes are read from its current position.
            using (BinaryReader reader = new BinaryReader(stream))
                data = reader.ReadBytes((int)stream.Length);

            // A FileStream gives its file name without the directory, e.g. one opened on dir/a.pdf
            // yields "a.pdf"; any other stream gets a fixed placeholder name.
            if (stream is FileStream)
                return FileParameter.Create(name, data, Path.GetFileName(((FileStream)stream).Name));
            else
                return FileParameter.Create(name, data, "no_file_name_provided");
        }



        /// <summary>
        /// If parameter is DateTime, output in ISO8601 format.
        /// If parameter is a list of string, join the list with ",".
        /// Otherwise just return the string.
        /// </summary>
        /// <param name="obj">The parameter (header, path, query, form).</param>
        /// <returns>Formatted string.</returns>
        public string ParameterToString(object obj)
        {
            // A DateTime uses Configuration.DateTimeFormat ("o" by default, an ISO 8601 round-trip
            // string); a List<string> holding "a" and "b" becomes "a,b"; anything else goes
            // through Convert.ToString, which gives an empty string for null.
            if (obj is DateTime)
                // Return a formatted date string
                return ((DateTime)obj).ToString(Configuration.DateTimeFormat);else if(obj is List<string>)
                return String.Join(",", (obj as List<string>).ToArray());
            else
                return Convert.ToString(obj);
        }

        /// <summary>
        /// Deserialize the JSON string into a proper object.
        /// </summary>
        /// <param name="content">HTTP body (e.g. string, JSON).</param>
        /// <param name="type">Object type.</param>
        /// <returns>Object representation of the JSON string.</returns>
        public object Deserialize(string content, Type type, IList<HeaderParameter> headers)
        {
            // Type object returns the raw body string with no parsing and no header handling.
            if (type == typeof(Object)) // return an object
            {
                Debug.WriteLine("type is object");
                return content;
            }

            if (type == typeof(Stream))
            {
                // Path.GetTempPath ends with a directory separator, and so does
                // Configuration.TempFolderPath when set non-empty, so plain concatenation gives a
                // path inside the folder, named by a fresh GUID unless a filename is found below.
                var tempFolderPath = string.IsNullOrEmpty(Configuration.TempFolderPath) ? Path.GetTempPath() : Configuration.TempFolderPath;
                var fileName = tempFolderPath + Guid.NewGuid().ToString();
                if (headers != null)
                {
                    // Captures the filename value at the end of the header, without quotes or
                    // whitespace; for attachment; filename="r.pdf" the group is r.pdf, and
                    // Path.GetFileName drops any directory part. If the header is absent, only the
                    // prefix is matched against, which fails.
                    var regex = new Regex(@"Content-Disposition:.*filename=['""]?([^'""\s]+)['""]?$");
                    var match = regex.Match("Content-Disposition: " + headers.Where(x => x.Name == "Content-Disposition").Select(x => x.Value).FirstOrDefault());
                    if (match.Success)
                        fileName = tempFolderPath + Path.GetFileName(match.Groups[1].Value);
                }
                // The body is written as text, then reopened; the returned FileStream stays open
                // for the caller to dispose, and the file is not deleted here.
                File.WriteAllText(fileName, content);
                return new FileStream(fileName, FileMode.Open);

            }

            Debug.WriteLine("Header is : " + headers?.ToString());
            Debug.WriteLine("response header json : " + JsonConvert.SerializeObject(headers));

            // Only Nullable<DateTime> has this FullName prefix; RoundtripKind keeps the kind given
            // in the text, so a trailing Z yields a UTC value.
            if (type.FullName.StartsWith("System.Nullable`1[[System.DateTime")) // return a datetime object
            {
                return DateTime.Parse(content, null, System.Globalization.DateTimeStyles.RoundtripKind);

            }
            // Strings and types whose FullName starts with "System.Nullable" go through
            // Convert.ChangeType, not through JSON.
            if (type == typeof(String) || type.FullName.StartsWith("System.Nullable")) // return primitive type
                return ConvertType(content, type);

            // at this point, it must be a model (json)
            try
            {
                Debug.WriteLine("type is json");
                // The cast requires type to be Payment or derived from it; JSON parse errors are
                // not IOException, so they pass the handler below uncaught.
                var result = (Payment)JsonConvert.DeserializeObject(content, type);
                var resHeaders = new ResponseHeaders();
                // Each header is matched by exact, case-sensitive name and yields null when
                // absent; headers must be non-null on this path, unlike the Stream branch, which
                // checks it.
                resHeaders.RequestTimestamp = headers.Where(x => x.Name == "request_timestamp").Select(x => x.Value).FirstOrDefault();
                resHeaders.RequestUuid = headers.Where(x => x.Name == "request_uuid").Select(x => x.Value).FirstOrDefault();
                resHeaders.ClientKey= headers.Where(x => x.Name == "client_key").Select(x => x.Value).FirstOrDefault();
                resHeaders.ResponseCode = headers.Where(x => x.Name == "response_code").Select(x => x.Value).FirstOrDefault();
                resHeaders.IdempotentRequestKey = headers.Where(x => x.Name == "idempotent_request_key").Select(x => x.Value).FirstOrDefault();
                // The five values go into a one-element list that replaces any ResponseHeaders the
                // JSON produced.
                List<ResponseHeaders> headersList = new List<ResponseHeaders>();
                headersList.Add(resHeaders);
                
                result.ResponseHeaders = headersList;

                return result;
            }
            catch (IOException e)
            {
                // Only IOException is translated, into ApiException with code 500 and the original
                // message.
                throw new ApiException(500, e.Message);
            }
        }

        /// <summary>
        /// Follows Deserialize step for step, except that the model branch casts to
        /// ConfirmFundAcctResponse, so type must be that class or derived from it.
        /// </summary>
        public object DeserializeFundingSource(string content, Type type, IList<HeaderParameter> headers)
        {
            if (type == typeof(Object)) // return an object
            {
                Debug.WriteLine("type is object");
                return content;
            }

            if (type == typeof(Stream))
            {
                var tempFolderPath = string.IsNullOrEmpty(Configuration.TempFolderPath) ? Path.GetTempPath() : Configuration.TempFolderPath;
                var fileName = tempFolderPath + Guid.NewGuid().ToString();
                if (headers != null)
                {
                    var regex = new Regex(@"Content-Disposition:.*filename=['""]?([^'""\s]+)['""]?$");
                    var match = regex.Match("Content-Disposition: " + headers.Where(x => x.Name == "Content-Disposition").Select(x => x.Value).FirstOrDefault());
                    if (match.Success)
                        fileName = tempFolderPath + Path.GetFileName(match.Groups[1].Value);
                }
                File.WriteAllText(fileName, content);
                return new FileStream(fileName, FileMode.Open);

            }

            Debug.WriteLine("Header is : " + headers?.ToString());
            Debug.WriteLine("response header json : " + JsonConvert.SerializeObject(headers));

            if (type.FullName.StartsWith("System.Nullable`1[[System.DateTime")) // return a datetime object
            {
                return DateTime.Parse(content, null, System.Globalization.DateTimeStyles.RoundtripKind);

            }
            if (type == typeof(String) || type.FullName.StartsWith("System.Nullable")) // return primitive type
                return ConvertType(content, type);

            // at this point, it must be a model (json)
            try
            {
                Debug.WriteLine("type is json");
                var result = (ConfirmFundAcctResponse)JsonConvert.DeserializeObject(content, type);
                var resHeaders = new ResponseHeaders();
                resHeaders.RequestTimestamp = headers.Where(x => x.Name == "request_timestamp").Select(x => x.Value).FirstOrDefault();
                resHeaders.RequestUuid = headers.Where(x => x.Name == "request_uuid").Select(x => x.Value).FirstOrDefault();
                resHeaders.ClientKey = headers.Where(x => x.Name == "client_key").Select(x => x.Value).FirstOrDefault();
                resHeaders.ResponseCode = headers.Where(x => x.Name == "response_code").Select(x => x.Value).FirstOrDefault();
                resHeaders.IdempotentRequestKey = headers.Where(x => x.Name == "idempotent_request_key").Select(x => x.Value).FirstOrDefault();
                List<ResponseHeaders> headersList = new List<ResponseHeaders>();
                headersList.Add(resHeaders);

                result.ResponseHeaders = headersList;

                return result;
            }
            catch (IOException e)
            {
                throw new ApiException(500, e.Message);
            }
        }
        /// <summary>
        /// Serialize an object into JSON string.
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <returns>JSON string.</returns>
        public string Serialize(object obj)
        {
            try
            {
                // A null object gives null, not the JSON text "null"; any serializer failure is
                // rethrown as ApiException with code 500.
                return obj != null ? JsonConvert.SerializeObject(obj) : null;
            }
            catch (Exception e)
            {
                throw new ApiException(500, e.Message);
            }
        }
        public string GetApiKeyWithPrefix(string apiKeyIdentifier)
        {
            // TryGetValue sets apiKeyValue to null when the identifier is missing, so the result
            // can be null. With ApiKey["k"] = "abc" and ApiKeyPrefix["k"] = "Token" the result is
            // "Token abc"; without a prefix entry it is "abc".
            var apiKeyValue = "";
            Configuration.ApiKey.TryGetValue(apiKeyIdentifier, out apiKeyValue);
            var apiKeyPrefix = "";
            if (Configuration.ApiKeyPrefix.TryGetValue(apiKeyIdentifier, out apiKeyPrefix))
                return apiKeyPrefix + " " + apiKeyValue;else
                return apiKeyValue;
        }
        public void UpdateParamsForAuth(Dictionary<String, String> queryParams, Dictionary<String, String> headerParams, String[] authSettings)
        {
            // Null or empty settings return at once, leaving both dictionaries untouched.
            if (authSettings == null || authSettings.Length == 0)
                return;

            foreach (string auth in authSettings)
            {
                // determine which one to use
                switch (auth)
                {

                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Encode string in base64 format.
        /// </summary>
        /// <param name="text">String to be encoded.</param>
        /// <returns>Encoded string.</returns>
        public static string Base64Encode(string text)
        {
            // The text's UTF-8 bytes are encoded, so "hi" becomes "aGk="; a null text throws from
            // GetBytes.
            var textByte = System.Text.Encoding.UTF8.GetBytes(text);
            return System.Convert.ToBase64String(textByte);
        }
        /// <summary>
        /// Dynamically cast the object into target type.
        /// Ref: http://stackoverflow.com/questions/4925718/c-dynamic-runtime-cast
        /// </summary>
        /// <param name="source">Object to be casted</param>
        /// <param name="dest">Target type</param>
        /// <returns>Casted object</returns>
        public static object ConvertType(object source, Type dest)
        {
            // Nullable targets convert to their underlying type, so "42" with int? gives a boxed
            // 42; text that does not parse as the target makes Convert.ChangeType throw
            // FormatException.
            return Convert.ChangeType(source, Nullable.GetUnderlyingType(dest) ?? dest);
        }

    }
}
