/*
 * Lists the sales payment-term codes 1 to 3, meaning cash on delivery, prepaid and monthly
 * statement, each paired with display text in its EnumAttribute.
 */
using System;

namespace Comm.Helper.Enum
{
    public class EnumSellPaymentReceiveTerm : EnumBase
    {
        /// <summary>
        /// 货到付款
        /// </summary>
        [EnumAttribute("货到付款")]
        public const int DeliveryPayment = 0x01;

        /// <summary>
        /// 预付
        /// </summary>
        [EnumAttribute("预付")]
        public const int Prepaid = 0x02;

        /// <summary>
        /// 月结
        /// </summary>
        [EnumAttribute("月结")]
        public const int MonthlyStatement = 0x03;
    }
}
