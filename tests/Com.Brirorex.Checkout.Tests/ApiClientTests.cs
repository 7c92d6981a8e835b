/*
 * Tests ApiClient, the two API classes, AuthenticationUtil and Configuration without sending
 * anything to a service. They check how the base path is picked from a live mode word or from the
 * environment, and that missing arguments give a 400 ApiException. They also check the signature
 * against a fixed vector, Deserialize into a Stream and ParameterToString formatting. Each test
 * that changes shared state puts it back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.Brirorex.Checkout.Api;
using Com.Brirorex.Checkout.Client;
using Com.Brirorex.Checkout.Model;
using Com.Brirorex.Checkout.Util;
using Xunit;

// The tests set CHECKOUT_API_SERVICE_URL and Configuration's statics, so none run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Com.Brirorex.Checkout.Tests
{
    public class ApiClientTests
    {
        /// <summary>
        /// The cases mix upper case, lower case and mixed case, so the live mode word is matched
        /// without regard to case. "true" picks the api host, "false" picks the sandbox, and each
        /// other word picks a host of the same name.
        /// </summary>
        [Theory]
        [InlineData("true", "https://api.checkout.example/app/v5/service")]
        [InlineData("FALSE", "https://sandbox.checkout.example/app/v5/service")]
        [InlineData("DevItg", "https://devitg.checkout.example/app/v5/service")]
        [InlineData("qa", "https://qa.checkout.example/app/v5/service")]
        [InlineData("PRODFIX", "https://prodfix.checkout.example/app/v5/service")]
        public void LiveModePicksTheBasePath(string liveMode, string basePath)
        {
            Assert.Equal(basePath, new ApiClient("client", "key", "apiKey", liveMode, "idem").BasePath);
        }

        /// <summary>
        /// A word outside the known set, or an empty string, already fails in the constructor, with
        /// ErrorCode 400.
        /// </summary>
        [Theory]
        [InlineData("production")]
        [InlineData("")]
        public void UnknownOrEmptyLiveModeIsRefused(string liveMode)
        {
            var e = Assert.Throws<ApiException>(() => new ApiClient("client", "key", "apiKey", liveMode, "idem"));
            Assert.Equal(400, e.ErrorCode);
        }

        [Fact]
        public void ServiceUrlComesFromTheEnvironment()
        {
            // With the two-argument constructor, the base path comes only from
            // CHECKOUT_API_SERVICE_URL. When it is unset the constructor throws a 400
            // ApiException. When it is set, BasePath is that exact value with nothing appended.
            Environment.SetEnvironmentVariable("CHECKOUT_API_SERVICE_URL", null);
            Assert.Equal(400, Assert.Throws<ApiException>(() => new ApiClient("client", "key")).ErrorCode);

            Environment.SetEnvironmentVariable("CHECKOUT_API_SERVICE_URL", "http://127.0.0.1:1/app");
            try
            {
                Assert.Equal("http://127.0.0.1:1/app", new ApiClient("client", "key").BasePath);
            }
            finally
            {
                // The variable is cleared even when the assert fails, so later tests start with it
                // unset.
                Environment.SetEnvironmentVariable("CHECKOUT_API_SERVICE_URL", null);
            }
        }

        // The default client has no RestClient, so a call that got past the checks would fail otherwise.
        [Fact]
        public void MissingParametersAreRefusedBeforeSending()
        {
            var payments = new PaymentTokenApi();
            var payment = new ConfirmPaymentRequest { PaymentToken = new PaymentToken { Token = "tok" } };
            // Each case leaves out one required value: the client id, the signature or the
            // request. Each one must give ErrorCode 400.
            Assert.Equal(400, Assert.Throws<ApiException>(() => payments.ConfirmPayment(null, "sign", "idem", payment)).ErrorCode);
            Assert.Equal(400, Assert.Throws<ApiException>(() => payments.ConfirmPayment("client", null, "idem", payment)).ErrorCode);
            Assert.Equal(400, Assert.Throws<ApiException>(() => payments.ConfirmPayment("client", "sign", "idem", null)).ErrorCode);
            // A token object whose Token is null is also refused. The check therefore looks inside
            // the body and not only at the request object.
            Assert.Equal(400, Assert.Throws<ApiException>(() => payments.ConfirmPayment("client", "sign", "idem", new ConfirmPaymentRequest { PaymentToken = new PaymentToken() })).ErrorCode);

            var accounts = new FundingAccountApi();
            var account = new ConfirmFundAcctRequest();
            Assert.Equal(400, Assert.Throws<ApiException>(() => accounts.ConfirmFundingAccount(null, "sign", "idem", account, false, null)).ErrorCode);
            Assert.Equal(400, Assert.Throws<ApiException>(() => accounts.ConfirmFundingAccount("client", null, "idem", account, false, null)).ErrorCode);
            // A null body is refused even for an update call that has an account id.
            Assert.Equal(400, Assert.Throws<ApiException>(() => accounts.ConfirmFundingAccount("client", "sign", "idem", null, true, "1")).ErrorCode);
        }

        [Fact]
        public void DebugReportNamesTheFrameworkVersion()
        {
            // The pattern pins the report's layout: a line indented by four spaces, with a
            // four-part version number and a newline on both sides.
            Assert.Matches(@"\n    \.NET Framework Version: \d+\.\d+\.\d+\.\d+\n", Configuration.ToDebugReport());
        }

        // Worked out with: printf 'POST\nhttp://127.0.0.1/app/payments/token\na=1\nb=2\nclient_id=c1\ndigi_sign=SIGN\n{"a":1}' | openssl dgst -sha256 -hmac secret
        [Fact]
        public void SignatureIsHmacSha256OfTheRequest()
        {
            // Both dictionaries are filled in reverse order. The expected hash holds only because
            // the method sorts each set of keys with StringComparer.Ordinal, giving a=1, b=2 and
            // then client_id=c1, digi_sign=SIGN, with query lines before header lines.
            var hash = AuthenticationUtil.ComputeHMACSHA256Hash("http://127.0.0.1/app/payments/token", "POST",
                new Dictionary<String, String> { { "b", "2" }, { "a", "1" } },
                new Dictionary<String, String> { { "digi_sign", "SIGN" }, { "client_id", "c1" } }, "{\"a\":1}", "secret");
            Assert.Equal("a952fecb3abcc6e29e5b861790bd921d6411983fe6679a1ca65511290d66d8ef", hash);
        }

        [Fact]
        public void StreamBodyIsWrittenToTheTempFolder()
        {
            // The folder is a fresh, unique one under the temp path and is not created here. The
            // asserts expect Deserialize to write the text into a file inside it and to return a
            // FileStream that reads that text from the start.
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Configuration.TempFolderPath = folder;
            try
            {
                using (var stream = (FileStream)new ApiClient().Deserialize("file body", typeof(Stream), null))
                using (var reader = new StreamReader(stream))
                {
                    Assert.Equal(folder, Path.GetDirectoryName(stream.Name));
                    Assert.Equal("file body", reader.ReadToEnd());
                }
            }
            finally
            {
                // The using blocks have already closed the stream by this point, so the file is no
                // longer held open when the folder is deleted recursively.
                Configuration.TempFolderPath = Path.GetTempPath();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ParameterToStringFormatsDatesAndLists()
        {
            var client = new ApiClient();
            // A UTC DateTime comes out in round-trip form, with seven fraction digits and a
            // trailing Z. A list comes out as its items joined by a comma with no spaces.
            Assert.Equal("2024-01-02T03:04:05.0000000Z", client.ParameterToString(new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc)));
            Assert.Equal("a,b", client.ParameterToString(new List<string> { "a", "b" }));
        }
    }
}
