/*
 * Runs the library over HTTP against CheckoutServiceStub, which is started for each test on a free
 * loopback port, because xUnit builds the class for every test and disposes it afterward. The
 * constructor starts the stub with a callback that records the method, path and headers of every
 * request in seen. It then points CHECKOUT_API_SERVICE_URL at the stub under /app/opco/v5/service.
 * Tests check both the headers the library parsed from the answer and what the stub recorded.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Com.Brirorex.Checkout.Api;
using Com.Brirorex.Checkout.Client;
using Com.Brirorex.Checkout.Model;
using CheckoutService;
using RestSharp;
using Xunit;

namespace Com.Brirorex.Checkout.Tests
{
    /// <summary>
    /// Each job against the stand-in for the checkout service, running in-process on a free loopback port.
    /// </summary>
    public class ServiceTests : IDisposable
    {
        private readonly string prefix = "http://127.0.0.1:" + FreePort() + "/";
        private readonly HttpListener service;
        /// <summary>
        /// The stub calls the callback on its own thread before it answers. The client call returns
        /// only after that answer, so the entry is already in seen when a test reads it.
        /// </summary>
        private readonly List<Tuple<string, string, NameValueCollection>> seen = new List<Tuple<string, string, NameValueCollection>>();
        /// <summary>
        /// A format string: {0} takes the expected credential, and {{64}} turns into {64}. The
        /// signature must therefore be exactly 64 lowercase hex characters, which is the hex form
        /// of a 32-byte SHA-256 HMAC.
        /// </summary>
        private const string Signed = @"^OPAY1-HMAC-SHA256 Credential={0},Signature=[0-9a-f]{{64}}$";

        public ServiceTests()
        {
            service = CheckoutServiceStub.Start(prefix, request =>
                seen.Add(Tuple.Create(request.HttpMethod, request.Url.AbsolutePath, new NameValueCollection(request.Headers))));
            // The stub's route pattern accepts any base path, so the paths asserted below all
            // begin with /app/opco/v5/service.
            Environment.SetEnvironmentVariable("CHECKOUT_API_SERVICE_URL", prefix + "app/opco/v5/service");
        }

        public void Dispose()
        {
            // Closing the listener makes the stub's GetContext throw, which ends its background
            // loop.
            Environment.SetEnvironmentVariable("CHECKOUT_API_SERVICE_URL", null);
            service.Close();
        }

        /// <summary>
        /// Port 0 lets the system choose a free port. The listener is stopped again so that the
        /// HttpListener can bind that port.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static ConfirmPaymentRequest PaymentOf(string token)
        {
            return new ConfirmPaymentRequest { PaymentToken = new PaymentToken { Token = token } };
        }

        [Fact]
        public void ConfirmPayment()
        {
            // The stub copies client_id into client_key and idempotent-request-key into
            // idempotent_request_key. The asserts on those two values therefore also check what
            // the library sent. With this constructor, the Authorization credential is the client
            // id.
            var payment = new PaymentTokenApi("client-7", "SIGN").ConfirmPayment("client-7", "SIGN", "idem-1", PaymentOf("tok-1"));

            var headers = Assert.Single(payment.ResponseHeaders);
            Assert.Equal("client-7", headers.ClientKey);
            Assert.Equal("idem-1", headers.IdempotentRequestKey);
            Assert.Equal("200", headers.ResponseCode);
            var request = Assert.Single(seen);
            Assert.Equal("POST", request.Item1);
            Assert.Equal("/app/opco/v5/service/payments/token", request.Item2);
            Assert.Matches(String.Format(Signed, "client-7"), request.Item3["Authorization"]);
        }

        [Fact]
        public void ConfirmPaymentWithoutIdempotentKeySendsNoKey()
        {
            var payment = new PaymentTokenApi("client-7", "SIGN").ConfirmPayment("client-7", "SIGN", null, PaymentOf("tok-1"));

            Assert.Equal("200", payment.ResponseHeaders[0].ResponseCode);
            // A null idempotency key means no idempotent-request-key header is sent at all. A
            // missing name reads as null from the collection.
            Assert.Null(Assert.Single(seen).Item3["idempotent-request-key"]);
        }

        /// <summary>
        /// False with no id must go to …/fundingaccounts/token, and true with "acct-9" must go to
        /// …/fundingaccounts/acct-9/token. The stub answers 404 to any other shape, so a wrong path
        /// fails the call before the asserts run.
        /// </summary>
        [Theory]
        [InlineData(false, null, "/app/opco/v5/service/fundingaccounts/token")]
        [InlineData(true, "acct-9", "/app/opco/v5/service/fundingaccounts/acct-9/token")]
        public void ConfirmFundingAccount(bool isUpdateCall, string idAccount, string path)
        {
            var response = new FundingAccountApi("client-7", "SIGN")
                .ConfirmFundingAccount("client-7", "SIGN", "idem-2", new ConfirmFundAcctRequest(), isUpdateCall, idAccount);

            var headers = Assert.Single(response.ResponseHeaders);
            Assert.Equal("client-7", headers.ClientKey);
            Assert.Equal("idem-2", headers.IdempotentRequestKey);
            var request = Assert.Single(seen);
            Assert.Equal("POST", request.Item1);
            Assert.Equal(path, request.Item2);
            Assert.Matches(String.Format(Signed, "client-7"), request.Item3["Authorization"]);
        }

        [Fact]
        public void LiveModeClientSignsWithTheApiKeyAndSendsDefaultHeaders()
        {
            // With "qa" this client would aim at the qa host, so its RestClient is replaced by one
            // that points at the stub. With the five-argument constructor, the credential in
            // Authorization is the third argument, "api-key-3", not the client id. A default
            // header added on the client must reach the request.
            var apiClient = new ApiClient("client-7", "SIGN", "api-key-3", "qa", "idem-3");
            apiClient.RestClient = new RestClient(prefix + "app/v5/service");
            apiClient.AddDefaultHeader("X-Shop", "shop-5");

            var payment = new PaymentTokenApi(apiClient).ConfirmPayment("client-7", "SIGN", "idem-3", PaymentOf("tok-1"));

            Assert.Equal("client-7", payment.ResponseHeaders[0].ClientKey);
            var request = Assert.Single(seen);
            Assert.Matches(String.Format(Signed, "api-key-3"), request.Item3["Authorization"]);
            Assert.Equal("shop-5", request.Item3["X-Shop"]);
        }

        [Fact]
        public void FileParameterFromAStreamSendsItsBytes()
        {
            string body = null;
            var uploadPrefix = "http://127.0.0.1:" + FreePort() + "/";
            // This is a second stub on another port. Its callback reads the body before the stub
            // answers. "/upload" matches none of the stub's routes, so it answers 404, and the
            // test looks only at the captured bytes.
            var upload = CheckoutServiceStub.Start(uploadPrefix, request => body = new StreamReader(request.InputStream).ReadToEnd());
            try
            {
                var apiClient = new ApiClient("client-7", "SIGN") { RestClient = new RestClient(uploadPrefix) };
                var files = new Dictionary<string, FileParameter> { { "receipt", apiClient.ParameterToFile("receipt", new MemoryStream(Encoding.UTF8.GetBytes("receipt bytes"))) } };
                apiClient.CallApi("/upload", Method.Post, "POST", new Dictionary<string, string>(), null,
                    new Dictionary<string, string>(), new Dictionary<string, string>(), files, new String[0], "idem-6");
            }
            finally
            {
                upload.Close();
            }

            // Contains rather than Equal: only the presence of the stream's bytes somewhere in the
            // body is checked.
            Assert.Contains("receipt bytes", body);
        }

        [Fact]
        public void ServiceErrorBecomesApiException()
        {
            // An empty token gets past the library, unlike the null token refused in
            // ApiClientTests. The stub then answers 400 with "invalid request body", and that
            // status, body and response headers all come back in the ApiException.
            var e = Assert.Throws<ApiException>(() =>
                new PaymentTokenApi("client-7", "SIGN").ConfirmPayment("client-7", "SIGN", "idem-4", PaymentOf("")));

            Assert.Equal(400, e.ErrorCode);
            Assert.Contains("invalid request body", (string)e.ErrorContent);
            Assert.Equal("400", e.Header.Single(h => h.Name == "response_code").Value);
        }

        [Fact]
        public void NoAnswerGivesErrorCodeZero()
        {
            // This replaces the constructor's setting with a port that has no listener, so no HTTP
            // answer arrives and ErrorCode is 0. Dispose still clears the variable afterward.
            Environment.SetEnvironmentVariable("CHECKOUT_API_SERVICE_URL", "http://127.0.0.1:" + FreePort() + "/app");

            var e = Assert.Throws<ApiException>(() =>
                new FundingAccountApi("client-7", "SIGN").ConfirmFundingAccount("client-7", "SIGN", "idem-5", new ConfirmFundAcctRequest(), false, null));

            Assert.Equal(0, e.ErrorCode);
        }
    }
}
