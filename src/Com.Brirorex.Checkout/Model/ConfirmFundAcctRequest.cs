using System;

namespace Com.Brirorex.Checkout.Model
{
    /// <summary>
    /// The body of a funding account confirmation, for a new account or an update of one.
    /// </summary>
    public class ConfirmFundAcctRequest
    {
    }
}
