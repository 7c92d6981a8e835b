using System;
using System.Collections.Generic;

namespace Com.Brirorex.Checkout.Model
{
    /// <summary>
    /// The answer to a funding account confirmation.
    /// </summary>
    public class ConfirmFundAcctResponse
    {
        /// <summary>
        /// Gets or sets the response headers, set by ApiClient.DeserializeFundingSource.
        /// </summary>
        /// <value>The response headers.</value>
        public List<ResponseHeaders> ResponseHeaders { get; set; }
    }
}
