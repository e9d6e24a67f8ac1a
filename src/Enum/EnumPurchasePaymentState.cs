/*
 * Integer payment-state constants for purchases, 0 to 2, each tagged with a display label through
 * EnumAttribute.
 */
using System;

namespace Comm.Helper.Enum
{
    public class EnumPurchasePaymentState : EnumBase
    {
        [EnumAttribute("未支付")]
        public const int PayUnpaid = 0;

        [EnumAttribute("支付成功")]
        public const int PaySuccess = 1;

        [EnumAttribute("支付失败")]
        public const int PayFailure = 2;
    }
}
