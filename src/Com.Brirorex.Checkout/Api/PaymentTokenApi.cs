using System;
using System.Collections.Generic;
using System.Net;
using RestSharp;
using Com.Brirorex.Checkout.Client;
using Com.Brirorex.Checkout.Model;
using Newtonsoft.Json;
using Common.Logging;

namespace Com.Brirorex.Checkout.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public class PaymentTokenApi : IPaymentTokenApi
    {
        /// <summary>
        /// Shared by all instances; the debug output below includes full response bodies.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger<PaymentTokenApi>();

        /// <summary>
        /// Initializes a new instance of the <see cref="PaymentTokenApi"/> class
        /// using Configuration.Default.ApiClient
        /// </summary>
        /// <param name="apiClient"> an instance of ApiClient (optional)</param>
         public PaymentTokenApi(ApiClient apiClient = null)
        {
            // Without an explicit client, all instances share the configured default, so a base
            // path set on one affects the others.
            if (apiClient == null) // use the default one in Configuration
                this.ApiClient =  Configuration.DefaultApiClient; 
            else
                this.ApiClient = apiClient;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PaymentTokenApi"/> class
        /// </summary>
        /// <param name="clientId">your Client Id</param>
        /// <param name="digiSign">your Digital sign</param>
        public PaymentTokenApi(String clientId, String digiSign)
        {
            // Each instance built from credentials gets its own client rather than the shared
            // default.
            ApiClient = new ApiClient(clientId, digiSign);
        }

        /// <summary>
        /// Sets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
         public void SetBasePath(String basePath)
        {
            // Changes the address on the client in use, which may be the shared default one.
            this.ApiClient.BasePath = basePath;
        }
        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
         public String GetBasePath(String basePath)
        {
            // The argument is ignored; the client's current address is returned.
            return this.ApiClient.BasePath;
        }

        /// <summary>
        /// Gets or sets the API client.
        /// </summary>
        /// <value>An instance of the ApiClient</value>
        public ApiClient ApiClient {get; set;}

        /// <summary>
        /// Confirms a payment made with a payment token.
        /// </summary>
        /// <param name="clientId">Brirorex Assigned Client Id</param> 
        /// <param name="digiSign">BrirorexAssigned Digital Signature</param> 
        /// <param name="idempotentRequestKey">Key that makes the request idempotent</param> 
        /// <param name="confirmPaymentRequest">The payment to confirm</param>
        /// <returns>Payment</returns>
        public Payment ConfirmPayment(String clientId, String digiSign, String idempotentRequestKey, ConfirmPaymentRequest confirmPaymentRequest)
        {
            // verify the required parameter 'ConfirmPaymentRequest' is set
            if (confirmPaymentRequest == null)
                throw new ApiException(400, "Missing required parameter 'confirmPaymentRequest' when calling ConfirmPayment");
            // The message names 'partnerId', but the value checked is clientId.
            if (clientId == null)
                throw new ApiException(400, "Missing required parameter 'partnerId' when calling ConfirmPayment");
            // Verify the required parameter 'TokenId' is set
            if (confirmPaymentRequest.PaymentToken?.Token == null)
                throw new ApiException(400, "Missing required parameter 'tokenId' when calling ConfirmPayment");
            if (digiSign == null)
                throw new ApiException(400, "Missing required parameter 'digiSign' when calling ConfirmPayment");


            // The path holds no "{format}" placeholder, so the replace below leaves it unchanged.
            var path = "/payments/token";
            path = path.Replace("{format}", "json");

            // query params
            var queryParams = new Dictionary<String, String>();
            // Query, form and file collections stay empty; the request carries only headers and a
            // JSON body.
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            // Filled by serializing the request model; nothing else is sent in the body.
            String postBody = null;

            // The credentials travel as headers on every call; the null checks here always pass
            // because nulls were rejected above.
            if (clientId != null) headerParams.Add("client_id", ApiClient.ParameterToString(clientId)); // header parameter
            if (digiSign != null) headerParams.Add("digi_sign", ApiClient.ParameterToString(digiSign)); // header parameter
            // body params
            
            postBody = ApiClient.Serialize(confirmPaymentRequest); // http body (model) parameter
            // authentication setting, if any
            String[] authSettings = new String[] {  };

            // make the HTTP request
            RestResponse response = ApiClient.CallApi(path,
                Method.Post, "POST", queryParams, postBody, headerParams, formParams, fileParams, authSettings, idempotentRequestKey);
            // Only the response object's string form is logged here; status and content follow
            // inside the null check.
            log.Debug("response is : " + response);
            // Headers are read before the null check below, so a null response would throw here
            // rather than reach the 500 branch.
            log.Debug("response header json : " + JsonConvert.SerializeObject(response.Headers));
            if (response != null)
            {
                log.Debug("response.StatusCode is " + response.StatusCode);
                log.DebugFormat("Response content {0} and error message{1}", response.Content, response.ErrorMessage);
                // Any status of 400 or above is a service error; the body is passed on as the
                // error content and the headers are kept for the caller.
                if (response.StatusCode >= HttpStatusCode.BadRequest)
                {
                    log.Debug("recieved error");
                    throw new ApiException((int)response.StatusCode, response.Content, response.Content, (IList<HeaderParameter>)response.Headers);
                }
                else if (response.StatusCode == 0)
                {
                    // A status of 0 means no HTTP response arrived (for example a transport
                    // failure), so RestSharp's error message is reported instead of the body.
                    throw new ApiException((int)response.StatusCode, "Error calling ConfirmPayment: " + response.ErrorMessage, response.ErrorMessage);
                }
            }
            else {
                // This branch is reached only if the debug lines above did not already fail on the
                // null response.
                throw new ApiException(500, "Error calling ConfirmPayment: API Response is null");
            }

            // Reached only for statuses 1 to 399; the content is then deserialized as a Payment.
            log.Debug("Response content before return");
            log.Debug(response.Content);
            // return
            return (Payment) ApiClient.Deserialize(response.Content, typeof(Payment), (IList<HeaderParameter>)response.Headers);
        }   
    }
}
