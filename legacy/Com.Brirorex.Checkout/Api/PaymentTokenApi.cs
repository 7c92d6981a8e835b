using System;
using System.Collections.Generic;
using RestSharp;
using Com.Brirorex.Checkout.Client;
using Com.Brirorex.Checkout.Model;
using System.Net;
using Newtonsoft.Json;
using System.Reflection;
using Common.Logging;
using Com.Brirorex.Checkout.Commons;


namespace Com.Brirorex.Checkout.Api
{
    /// <summary>
    /// Confirms a payment against an issued token by posting the serialized request, and returns
    /// the resulting Payment or throws ApiException.
    /// </summary>
    public class PaymentTokenApi : IPaymentTokenApi
    {

        /// <summary>
        /// Shared by all instances, and response bodies are written to it at debug level.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger<PaymentTokenApi>();

        /// <summary>
        /// Initializes a new instance of the <see cref="PaymentTokenApi"/> class
        /// using Configuration.DefaultApiClient
        /// </summary>
        public PaymentTokenApi(ApiClient apiClient = null)
        {
            // Without an explicit client, every instance shares the single default client, so
            // changing its base path affects them all.
            if (apiClient == null) 
                ApiClient = Configuration.DefaultApiClient;
            else
                ApiClient = apiClient;
        }

        /// <summary>
        /// Each instance built this way owns its own client, holding the credentials it was given.
        /// </summary>
        public PaymentTokenApi(string clientId, string digiSign)
        {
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
            // The argument is ignored, and the value read is the client's current base path.
            return this.ApiClient.BasePath;
        }


       
        /// <summary>
        /// Gets or sets the API client.
        /// </summary>
        /// <value>An instance of the ApiClient</value>
        public ApiClient ApiClient {get; set;}

        /// <summary>
        /// Request a Payment
        /// </summary>
        /// <param name="confirmPaymentRequest">Confirm Payment request Object</param>
        /// <returns>Payment</returns>
        public Payment ConfirmPayment(string clientId, string digiSign,string idempotentRequestKey, ConfirmPaymentRequest confirmPaymentRequest)
        {            
            // verify the required parameter 'confirmPaymentRequest' is set
            if (confirmPaymentRequest == null)
                throw new ApiException(400, "Missing required parameter 'confirmPaymentRequest' when calling ConfirmPayment");
            // verify the required parameter 'clientId is set
            if (clientId == null)
                throw new ApiException(400, "Missing required parameter 'partnerId' when calling ConfirmPayment");
            // verify the required parameter 'token is set
            if (confirmPaymentRequest.PaymentToken?.Token == null)
                throw new ApiException(400, "Missing required parameter 'tokenId' when calling ConfirmPayment");
            // verify the required parameter 'digiSign is set
            if (digiSign == null)
                throw new ApiException(400, "Missing required parameter 'digiSign' when calling ConfirmPayment");

            var path = "/payments/token";
            // The path holds no "{format}" placeholder, so this replacement leaves it unchanged.
            path = path.Replace("{format}", "json");

            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>();
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            String postBody = null;

            // Both credentials travel as headers, and the null checks above make these conditions
            // always true.
            if (clientId != null) headerParams.Add("client_id", ApiClient.ParameterToString(clientId)); // header parameter
            if (digiSign != null) headerParams.Add("digi_sign", ApiClient.ParameterToString(digiSign)); // header parameter
            postBody = ApiClient.Serialize(confirmPaymentRequest); // http body (model) parameter

            // authentication setting, if any        
            String[] authSettings = new String[0];

            // make the HTTP request
            IRestResponse response = (IRestResponse) ApiClient.CallApi(path,
                Method.POST, "POST", queryParams, postBody, headerParams, formParams, fileParams,
                authSettings, idempotentRequestKey);
            // The response is logged before the null check below, so a null response throws here
            // rather than reaching the 500 branch.
            log.Debug("response is : " + response.ToString());
            log.Debug("response header json : " + JsonConvert.SerializeObject(response.Headers));

            if (response!= null)
            {
                log.Debug("response.StatusCode is " + response.StatusCode.ToString());                
                log.DebugFormat("Response content {0} and error message{1}",response.Content,response.ErrorMessage);
                // Any status of 400 or above is raised with the raw body as both message and
                // content, along with the headers, so callers can read the service's own error
                // payload.
                if(response.StatusCode>= (System.Net.HttpStatusCode)400)
                {
                    log.Debug("recieved error");
                    throw new ApiException((int)response.StatusCode,response.Content,response.Content,response.Headers);
                }else if (response.StatusCode == 0) {
                    // A status of zero means no HTTP response arrived, so the transport error
                    // message is the only detail available.
                    throw new ApiException((int)response.StatusCode, "Error calling ConfirmPayment: " + response.ErrorMessage, response.ErrorMessage);
                }
            }else {
                throw new ApiException(500, "Error calling ConfirmPayment: " + "API Response is null");
            }
            log.Debug("Response content before return");
            log.Debug(response.Content);
            // Statuses from 1 to 399 all reach here, and the body is deserialized as a Payment
            // whatever its shape.
            return (Payment) ApiClient.Deserialize(response.Content, typeof(Payment),response.Headers);
            
        }

       
    }
}
