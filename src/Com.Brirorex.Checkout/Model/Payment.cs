using System;
using System.Collections.Generic;

namespace Com.Brirorex.Checkout.Model
{
    /// <summary>
    /// The answer to a payment confirmation.
    /// </summary>
    public class Payment
    {
        /// <summary>
        /// Gets or sets the response headers, set by ApiClient.Deserialize.
        /// </summary>
        /// <value>The response headers.</value>
        public List<ResponseHeaders> ResponseHeaders { get; set; }
    }
}
