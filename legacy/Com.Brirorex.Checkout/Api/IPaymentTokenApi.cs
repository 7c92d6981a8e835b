using System;
using RestSharp;
using Com.Brirorex.Checkout.Client;
using Com.Brirorex.Checkout.Model;

namespace Com.Brirorex.Checkout.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IPaymentTokenApi
    {
        /// <summary>
        ///Request a Payment Token
        /// </summary>
        /// <exception cref="Com.Brirorex.Checkout.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="confirmPaymentRequest"> Confirm Payment request Object</param>
        /// <returns>Payment</returns>
        Payment ConfirmPayment(string clientId, string digiSign, string idempotentRequestKey, ConfirmPaymentRequest confirmPaymentRequest);

    }
}
