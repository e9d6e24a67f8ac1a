using System;

namespace Comm.Helper.Enum
{
    /// <summary>
    /// 销售发票付款方式
    /// </summary>
    public class EnumSellPaymentType : EnumBase
    {
        /// <summary>
        /// 现金
        /// </summary>
        [EnumAttribute("现金")]
        public const int ReadyMoney = 1;
        /// <summary>
        /// 信用卡
        /// </summary>
        [EnumAttribute("信用卡")]
        public const int CreditCard = 2;
        /// <summary>
        /// 银行转账
        /// </summary>
        [EnumAttribute("银行转账")]
        public const int BankTransfer = 3;
        /// <summary>
        /// 支付宝
        /// </summary>
        [EnumAttribute("支付宝")]
        public const int Paypal = 4;
        /// <summary>
        /// 支票
        /// </summary>
        [EnumAttribute("支票")]
        public const int Cheque = 5;
         /// <summary>
        /// 其它
        /// </summary>
        [EnumAttribute("其它")]
        public const int Other = 0;
    }
}
