/*
 * Extends BaseRequest with its own API key, private key, public key and idempotent request key,
 * all stored together by the constructor and then read or replaced through get/set pairs. The
 * constructor leaves the inherited BaseRequest fields null.
 */
using Com.Brirorex.Checkout.Util;
using Common.Logging;
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Com.Brirorex.Checkout.Api
{
    public class InvocationContext : BaseRequest
    {
        private String apiKey = null;
        /// <summary>
        /// One static logger shared by every instance; the constructor writes a debug entry through
        /// it.
        /// </summary>
        private static readonly Common.Logging.ILog log = Common.Logging.LogManager.GetLogger<InvocationContext>();
        private String clientPrivKey = null;
        private String checkoutPubKey = null;

        /// <summary>
        /// Separate from BaseRequest's private field of the same name; the two methods below hide
        /// the base pair, so a call through a BaseRequest reference reads or writes the base field
        /// instead of this one.
        /// </summary>
        private String idempotentRequestKey = null;

        public string getApiKey()
        {
            return apiKey;
        }

        public void setApiKey(string apiKey)
        {
            this.apiKey = apiKey;
        }

        public string getClientPrivKey()
        {
            return clientPrivKey;
        }

        public void setClientPrivKey(string clientPrivKey)
        {
            this.clientPrivKey = clientPrivKey;
        }

        public string getCheckoutPubKey()
        {
            return checkoutPubKey;
        }

        public void setCheckoutPubKey(string checkoutPubKey)
        {
            this.checkoutPubKey = checkoutPubKey;
        }
        public string getIdempotentRequestKey()
        {
            return idempotentRequestKey;
        }


        public void SetIdempotentRequestKey(string idempotentRequestKey)
        {
            this.idempotentRequestKey = idempotentRequestKey;
        }

        /// <summary>
        /// Stores all four arguments unchecked, so any of them may be null.
        /// </summary>
        public InvocationContext(string apiKey, string clientPrivKey, string checkoutPubKey,string idempotentRequestKey)
        {
            log.Debug("InvocationContext constructor");
            this.apiKey = apiKey;
            this.clientPrivKey = clientPrivKey;
            this.checkoutPubKey = checkoutPubKey;
            this.idempotentRequestKey = idempotentRequestKey;

        }
    }
}
