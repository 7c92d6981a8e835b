using System;

namespace Com.Brirorex.Checkout.Model
{
    /// <summary>
    /// The headers that the checkout service sends with every answer.
    /// </summary>
    public class ResponseHeaders
    {
        /// <summary>
        /// Gets or sets the time of the request (header request_timestamp).
        /// </summary>
        public String RequestTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the id of the request (header request_uuid).
        /// </summary>
        public String RequestUuid { get; set; }

        /// <summary>
        /// Gets or sets the client key (header client_key).
        /// </summary>
        public String ClientKey { get; set; }

        /// <summary>
        /// Gets or sets the response code (header response_code).
        /// </summary>
        public String ResponseCode { get; set; }

        /// <summary>
        /// Gets or sets the idempotency key of the request (header idempotent_request_key).
        /// </summary>
        public String IdempotentRequestKey { get; set; }
    }
}
