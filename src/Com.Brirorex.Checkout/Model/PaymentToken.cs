using System;

namespace Com.Brirorex.Checkout.Model
{
    /// <summary>
    /// A payment token issued by the checkout service.
    /// </summary>
    public class PaymentToken
    {
        /// <summary>
        /// Gets or sets the token.
        /// </summary>
        /// <value>The token.</value>
        public String Token { get; set; }
    }
}
