using System;

namespace Comm.Helper.Enum
{
    /// <summary>
    /// Other is 0 while the named methods run from 1 to 5, so a new method should take the next
    /// free number above 5. The constant Paypal carries the label 支付宝.
    /// </summary>
    public class EnumPurchasePaymentType : EnumBase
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



    /// <summary>
    /// The values 0 to 7 follow the delivery flow from audit through picking, leaving the warehouse
    /// and shipping to success or failure. Code that compares states as numbers depends on this
    /// order. WaitBuyerseSign has the label 配送中.
    /// </summary>
    public class EnumDeliveryState : EnumBase
    {
        /// <summary>
        /// 待审核
        /// </summary>
        [EnumAttribute("待审核")]
        public const int WaitAudit = 0;
        /// <summary>
        /// 审核未通过
        /// </summary>
        [EnumAttribute("审核未通过")]
        public const int AuditFailure = 1;
        /// <summary>
        /// 待配货
        /// </summary>
        [EnumAttribute("待配货")]
        public const int WaitPicking = 2;
        /// <summary>
        /// 待出库
        /// </summary>
        [EnumAttribute("待出库")]
        public const int WaitOutLibrary = 3;
        /// <summary>
        /// 待配送
        /// </summary>
        [EnumAttribute("待配送")]
        public const int WaitDelivery = 4;
        /// <summary>
        /// 配送中
        /// </summary>
        [EnumAttribute("配送中")]
        public const int WaitBuyerseSign = 5;
        /// <summary>
        /// 交易成功
        /// </summary>
        [EnumAttribute("交易成功")]
        public const int Success = 6;
        /// <summary>
        /// 交易失败
        /// </summary>
        [EnumAttribute("交易失败")]
        public const int Failure = 7;
    }
}
