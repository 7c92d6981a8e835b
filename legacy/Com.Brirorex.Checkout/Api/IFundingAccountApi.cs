using System;
using RestSharp;
using Com.Brirorex.Checkout.Client;
using Com.Brirorex.Checkout.Model;

namespace Com.Brirorex.Checkout.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IFundingAccountApi
    {
        /// <summary>
        ///Confirm a Funding Instrument
        /// </summary>
        /// <exception cref="Com.Brirorex.Checkout.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="confirmAddFundAcctRequest"> Confirm Funding Account request Object</param>
        /// <returns>ConfirmFundAcctResponse</returns>
        ConfirmFundAcctResponse ConfirmFundingAccount(String clientId, String digiSign,string idempotentRequestKey,ConfirmFundAcctRequest confirmAddFundAcctRequest,Boolean isUpdateCall,String idAccount);

    }
}
