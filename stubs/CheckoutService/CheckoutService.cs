// A stand-in for the checkout service that the library calls, not that service: it answers the
// library's three calls with the headers that the library reads, checks no signature and keeps no
// state.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CheckoutService
{
    /// <summary>
    /// Answers POST …/payments/token, …/fundingaccounts/token and …/fundingaccounts/{idAccount}/token
    /// under any base path.
    /// </summary>
    public static class CheckoutServiceStub
    {
        private static readonly Regex Route = new Regex(@"/(payments|fundingaccounts)(?:/([^/]+))?/token$");

        public static void Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8931/";
            Start(prefix);
            Console.WriteLine("Checkout service stand-in listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts listening on the prefix; closing the listener that it returns stops it. Each
        /// request is handed to seen, if given, before it is answered.
        /// </summary>
        public static HttpListener Start(string prefix, Action<HttpListenerRequest> seen = null)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    seen?.Invoke(context.Request);
                    Answer(context);
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();

            var status = 200;
            JObject json = null;
            var route = Route.Match(request.RawUrl.Split('?')[0]);
            var payment = route.Groups[1].Value == "payments";
            if (request.HttpMethod != "POST" || !route.Success || (payment && route.Groups[2].Success))
                status = 404;
            else if (!(request.Headers["Authorization"] ?? "").StartsWith("OPAY1-HMAC-SHA256 Credential=")
                     || request.Headers["client_id"] == null || request.Headers["digi_sign"] == null)
                status = 401;
            else
            {
                try { json = JsonConvert.DeserializeObject(body) as JObject; }
                catch (JsonException) { }
                if (json == null || (payment && String.IsNullOrEmpty((string)json.SelectToken("PaymentToken.Token"))))
                    status = 400;
            }

            var answer = new JObject { ["status"] = status };
            if (status == 200)
                answer["confirmed"] = payment ? "payment" : route.Groups[2].Success ? "fundingaccount " + route.Groups[2].Value : "new fundingaccount";
            else
                answer["error"] = status == 404 ? "no such path" : status == 401 ? "not authorized" : "invalid request body";

            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.Headers["request_uuid"] = Guid.NewGuid().ToString();
            response.Headers["request_timestamp"] = DateTime.UtcNow.ToString("o");
            response.Headers["client_key"] = request.Headers["client_id"] ?? "";
            response.Headers["response_code"] = status.ToString();
            response.Headers["idempotent_request_key"] = request.Headers["idempotent-request-key"] ?? "";
            var bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
