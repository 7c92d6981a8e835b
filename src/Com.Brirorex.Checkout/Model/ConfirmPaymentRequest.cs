using System;

namespace Com.Brirorex.Checkout.Model
{
    /// <summary>
    /// The body of a payment confirmation: the payment token to confirm.
    /// </summary>
    public class ConfirmPaymentRequest
    {
        /// <summary>
        /// Gets or sets the payment token.
        /// </summary>
        /// <value>The payment token.</value>
        public PaymentToken PaymentToken { get; set; }
    }
}
