using System;
using RestSharp;
using Com.Brirorex.Checkout.Client;
using Com.Brirorex.Checkout.Model;
using Common.Logging;

namespace Com.Brirorex.Checkout.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IPaymentTokenApi
    {
        /// <summary>
        /// Confirms a payment made with a payment token.
        /// </summary>
        /// <param name="clientId">Brirorex Assigned Client Id</param> 
        /// <param name="digiSign">BrirorexAssigned Digital Signature</param> 
        /// <param name="idempotentRequestKey">Key that makes the request idempotent</param> 
        /// <param name="confirmPaymentRequest">The payment to confirm</param>
        /// <returns>Payment</returns>
        Payment ConfirmPayment(String clientId, String digiSign, String idempotentRequestKey, ConfirmPaymentRequest confirmPaymentRequest);
        
    }
}
