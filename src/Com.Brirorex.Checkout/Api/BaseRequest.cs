/*
 * Holds a request's settings as eight string fields (client id, signature key, API key, live mode,
 * private key, its password, public key and idempotent request key), each read and written through
 * its own get/set method pair, with nothing computed or checked; InvocationContext derives from
 * it.
 */
using System;

namespace Com.Brirorex.Checkout.Api
{
    public class BaseRequest
    {
        /// <summary>
        /// Every field starts null and changes only through its setter; no setter checks its
        /// argument, so null or empty strings are kept as given.
        /// </summary>
        private String clientId = null;
        private String signatureKey = null;
        private String clientApiKey = null;
        private String liveMode = null;
        private String clientPrivateKey = null;
        private String checkoutPublicKey = null;
        private String clientPrivateKeyPassword = null;
        private String idempotentRequestKey = null;

        

        public BaseRequest()
        {
            //doesn't do anything
        }

        public string getClientId()
        {
            return clientId;
        }

        public void setClientId(string clientId)
        {
            this.clientId = clientId;
        }

        public string getSignatureKey()
        {
            return signatureKey;
        }

        public void setSignatureKey(string signatureKey)
        {
            this.signatureKey = signatureKey;
        }

        public string getClientApiKey()
        {
            return clientApiKey;
        }

        public void setClientApiKey(string clientApiKey)
        {
            this.clientApiKey = clientApiKey;
        }

        public string getLiveMode()
        {
            return liveMode;
        }

        public void setLiveMode(string liveMode)
        {
            this.liveMode = liveMode;
        }

        public string getClientPrivateKey()
        {
            return clientPrivateKey;
        }

        public void setClientPrivateKey(string clientPrivateKey)
        {
            this.clientPrivateKey = clientPrivateKey;
        }

        public string getCheckoutPublicKey()
        {
            return checkoutPublicKey;
        }

        public void setCheckoutPublicKey(string checkoutPublicKey)
        {
            this.checkoutPublicKey = checkoutPublicKey;
        }

        public string getClientPrivateKeyPassword()
        {
            return clientPrivateKeyPassword;
        }

        public void setClientPrivateKeyPassword(string clientPrivateKeyPassword)
        {
            this.clientPrivateKeyPassword = clientPrivateKeyPassword;
        }
        /// <summary>
        /// InvocationContext declares methods with these same names without override, so which
        /// field is read depends on whether the call goes through a BaseRequest or an
        /// InvocationContext reference.
        /// </summary>
        public string getIdempotentRequestKey()
        {
            return idempotentRequestKey;
        }


        public void SetIdempotentRequestKey(string idempotentRequestKey)
        {
            this.idempotentRequestKey = idempotentRequestKey;
        }
    }
}
