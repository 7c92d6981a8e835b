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
    public interface IFundingAccountApi
    {
        /// <summary>
        /// Confirms adding or updating a funding account.
        /// </summary>
        /// <param name="clientId">Brirorex Assigned Client Id</param> 
        /// <param name="digiSign">BrirorexAssigned Digital Signature</param> 
        /// <param name="idempotentRequestKey">Key that makes the request idempotent</param> 
        /// <param name="confirmAddFundAcctRequest">The funding account to confirm</param>
        /// <param name="isUpdateCall">Whether an existing account is updated</param>
        /// <param name="idAccount">Id of the account</param> 
        /// <returns>ConfirmFundAcctResponse</returns>
        ConfirmFundAcctResponse ConfirmFundingAccount(String clientId, String digiSign, String idempotentRequestKey, ConfirmFundAcctRequest confirmAddFundAcctRequest, bool isUpdateCall, String idAccount);
        
    }
  
}
