using System;

namespace Comm.Helper.Enum
{
    /// <summary>
    /// The log states use their own numbering, so Success is 3 here but 6 in EnumDeliveryState. Do
    /// not convert one set into the other by number.
    /// </summary>
    public class EnumDeliveryLogState : EnumBase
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
        /// 配送中
        /// </summary>
        [EnumAttribute("配送中")]
        public const int WaitBuyerseSign = 2;
        /// <summary>
        /// 配送成功
        /// </summary>
        [EnumAttribute("配送成功")]
        public const int Success = 3;
        /// <summary>
        /// 配送失败
        /// </summary>
        [EnumAttribute("配送失败")]
        public const int Failure = 4;
    }
}
