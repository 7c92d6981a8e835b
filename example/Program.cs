/*
 * Confirms a payment, a new funding account and an update of the given account, in that order, and
 * prints the response headers of each answer, then the configuration's debug report. Each call
 * gets a fresh Guid as its idempotency key, so the three requests never share one. An ApiException
 * from any call stops the remaining calls. The exit code is 0 on success, 1 on a service error and
 * 2 on a wrong argument count.
 */
using System;
using System.Collections.Generic;
using Com.Brirorex.Checkout.Api;
using Com.Brirorex.Checkout.Client;
using Com.Brirorex.Checkout.Model;

namespace Example
{
    /// <summary>
    /// Confirms a payment, a new funding account and an update of an account with the service at
    /// CHECKOUT_API_SERVICE_URL.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly four arguments, in the order of the usage line, are needed. The usage error
            // returns 2 so that it can be told apart from the 1 that a service error gives.
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: Example.exe CLIENT_ID DIGITAL_SIGNATURE PAYMENT_TOKEN ACCOUNT_ID");
                return 2;
            }
            String clientId = args[0], digiSign = args[1], token = args[2], idAccount = args[3];
            try
            {
                // The client id and signature go both to the constructor and to the call itself.
                var payment = new PaymentTokenApi(clientId, digiSign).ConfirmPayment(clientId, digiSign, Guid.NewGuid().ToString(),
                    new ConfirmPaymentRequest { PaymentToken = new PaymentToken { Token = token } });
                Print("Payment confirmed", payment.ResponseHeaders);

                var fundingAccountApi = new FundingAccountApi(clientId, digiSign);
                // False with a null id confirms a new account, while true with an id confirms an
                // update of that account. The ServiceTests paths for these calls are
                // …/fundingaccounts/token and …/fundingaccounts/{id}/token. Both calls send an
                // empty request body and share one FundingAccountApi.
                var added = fundingAccountApi.ConfirmFundingAccount(clientId, digiSign, Guid.NewGuid().ToString(), new ConfirmFundAcctRequest(), false, null);
                Print("New funding account confirmed", added.ResponseHeaders);
                var updated = fundingAccountApi.ConfirmFundingAccount(clientId, digiSign, Guid.NewGuid().ToString(), new ConfirmFundAcctRequest(), true, idAccount);
                Print("Funding account " + idAccount + " update confirmed", updated.ResponseHeaders);

                Console.WriteLine(Configuration.ToDebugReport());
                return 0;
            }
            catch (ApiException e)
            {
                // ErrorContent can be null, for example when no answer came back, so Message is
                // printed instead.
                Console.Error.WriteLine("ApiException " + e.ErrorCode + ": " + (e.ErrorContent ?? e.Message));
                return 1;
            }
        }

        /// <summary>
        /// Prints one indented block of five header values per entry. An empty list prints only the
        /// title, and a null list would make the foreach throw a NullReferenceException.
        /// </summary>
        private static void Print(String title, List<ResponseHeaders> headers)
        {
            Console.WriteLine(title);
            foreach (var header in headers)
            {
                Console.WriteLine("    request_uuid: " + header.RequestUuid);
                Console.WriteLine("    request_timestamp: " + header.RequestTimestamp);
                Console.WriteLine("    client_key: " + header.ClientKey);
                Console.WriteLine("    response_code: " + header.ResponseCode);
                Console.WriteLine("    idempotent_request_key: " + header.IdempotentRequestKey);
            }
        }
    }
}
