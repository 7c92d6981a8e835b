using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Com.Brirorex.Checkout.Client;
using Com.Brirorex.Checkout.Model;
using Newtonsoft.Json;
namespace Com.Brirorex.Checkout.Api
{
    public class FundingAccountApi : IFundingAccountApi
    {        
        /// <summary>
        /// One logger is shared by all instances of this class.
        /// </summary>
        private static readonly Common.Logging.ILog log = Common.Logging.LogManager.GetLogger<FundingAccountApi>();
        /// <summary>
        /// Initializes a new instance of the <see cref="FundingAccountApi"/> class
        /// using Configuration.default
        /// </summary>
        /// <param name="apiClient"> an instance of ApiClient (optional)</param>
        public FundingAccountApi(ApiClient apiClient = null)
        {
            // A null argument falls back to the shared Configuration.DefaultApiClient, so every
            // instance built this way shares one client and its base path.
            if (apiClient == null) // use the default one in Configuration
                ApiClient = Configuration.DefaultApiClient;
            else
                ApiClient = apiClient;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FundingAccountApi"/> class
        /// </summary>
        /// <param name="clientId">Client ID provided by Checkout </param>
        /// <param name="digiSign">Digital Signature that is the combination of the RequestId, HashType, ClientId and the ClientSecret </param>
        public FundingAccountApi(String clientId, String digiSign)
        {
            // This client is built from the given credentials and is not shared, unlike the
            // default one.
            ApiClient = new ApiClient(clientId, digiSign);
        }
              
        /// <summary>
        /// Sets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        public void SetBasePath(String basePath)
        {
            this.ApiClient.BasePath = basePath;
        }

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        public String GetBasePath(String basePath)
        {
            return this.ApiClient.BasePath;
        }

        /// <summary>
        /// Gets or sets the API client.
        /// </summary>
        /// <value>An instance of the ApiClient</value>
        public ApiClient ApiClient{get;set;}    

        /// <summary>
        /// Confirm funding account is used to complete the registration of a account where the user entered their own
        /// credentials.
        /// </summary>
        /// <param name="clientId">Client ID provided by Checkout </param>
        /// <param name="digiSign">Digital Signature that is the combination of the RequestId, HashType, ClientId and the ClientSecret </param>
        /// <param name="idempotentRequestKey">A unique random number use for request idempotence. The value is used to detect and prevent duplicate requests caused by a connection problem or by an unwanted repeated action from a user interface on the client application. (optional)</param>
        /// <param name="confirmAddFundAcctRequest"></param>
        /// <param name="isUpdateCall">To identify update funding account call</param>
        /// <param name="idAccount">accountId for the funding account</param>
        /// <returns>ConfirmFundAcctResponse</returns>
        public ConfirmFundAcctResponse ConfirmFundingAccount(String clientId, String digiSign, String idempotentRequestKey, ConfirmFundAcctRequest confirmAddFundAcctRequest, bool isUpdateCall, String idAccount)
        {
            // verify the required parameter 'clientId' is set
            if (clientId == null)
                throw new ApiException(400, "Missing required parameter 'clientId' when calling ConfirmAddFundingAccount");
            // verify the required parameter 'digiSign' is set
            if (digiSign == null)
                throw new ApiException(400, "Missing required parameter 'digiSign' when calling ConfirmAddFundingAccount");
            // verify the required parameter 'confirmAddFundAcctRequest' is set
            if (confirmAddFundAcctRequest == null)
                throw new ApiException(400, "Missing required parameter 'confirmAddFundAcctRequest' when calling ConfirmAddFundingAccount");
            // verify the required parameter 'idAccount' is set for an update
            if (isUpdateCall && String.IsNullOrEmpty(idAccount))
                throw new ApiException(400, "Missing required parameter 'idAccount' when calling ConfirmAddFundingAccount");

            var path = "/fundingaccounts/token";

            // The same confirm request body is posted to both routes; only the path tells a new
            // account apart from an updated one.
            if (isUpdateCall)
            {
                // For an update, idAccount is escaped and placed into the path as one segment.
                path = "/fundingaccounts/" + Uri.EscapeDataString(idAccount) + "/token";
            }

            // Neither path contains "{format}", so this replacement leaves them unchanged.
            path = path.Replace("{format}", "json");

            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

            // The null checks above already guarantee both values here, so these headers are
            // always added.
            if (clientId != null) headerParams.Add("client_id", ApiClient.ParameterToString(clientId)); // header parameter
            if (digiSign != null) headerParams.Add("digi_sign", ApiClient.ParameterToString(digiSign)); // header parameter
            postBody = ApiClient.Serialize(confirmAddFundAcctRequest);
            // authentication setting, if any
            String[] authSettings = new String[] { };
            log.Debug("Just before calling the api");
                        // make the HTTP request
            IRestResponse response = (IRestResponse)ApiClient.CallApi(path,
                Method.POST, "POST", queryParams,postBody, headerParams, formParams, fileParams, authSettings,idempotentRequestKey);
            // These lines write the body and headers to the debug log.
            log.Debug("Response is "+(response));
            log.Debug("Response status code "+response.StatusCode);
            log.Debug("Response content "+response.Content);
            log.Debug("Response message "+response.ErrorMessage);
            log.Debug("response header json : " + JsonConvert.SerializeObject(response.Headers));
            // Any status of 400 or above is raised as an ApiException that carries the raw body
            // and headers, so callers can inspect the error returned by the service.
            if (((int)response.StatusCode) >= 400)
            {
                log.Debug("Response is > 400");
                throw new ApiException((int)response.StatusCode, response.Content, response.Content, response.Headers );
            }
            // A status of 0 means no HTTP response was received, such as a transport failure, so
            // the error text comes from ErrorMessage rather than from a body.
            if (((int)response.StatusCode) == 0)
            {
                log.Debug("Response is  0");
                throw new ApiException((int)response.StatusCode, "Error calling ConfirmFundAccount: " + response.ErrorMessage, response.ErrorMessage);
            }


            // Deserialization receives the headers as well as the body, and the result is cast to
            // ConfirmFundAcctResponse.
            return (ConfirmFundAcctResponse)ApiClient.DeserializeFundingSource(response.Content, typeof(ConfirmFundAcctResponse),response.Headers);
      }
    }
}
