using System;

namespace Comm.Helper.Enum
{
    /// <summary>
    /// 仓库盘点状态
    /// </summary>
    public class EnumInventoryState : EnumBase
    {
        /// <summary>
        /// 待审核
        /// </summary>
        [EnumAttribute("待审核")]
        public const int WaitAudit = 0x00;
        /// <summary>
        /// 审核未通过
        /// </summary>
        [EnumAttribute("审核未通过")]
        public const int AuditFailure = 0x01;
        /// <summary>
        /// 审核成功
        /// </summary>
        [EnumAttribute("审核成功")]
        public const int AuditSuccess = 0x02;
        /// <summary>
        /// 开始盘点
        /// </summary>
        [EnumAttribute("开始盘点")]
        public const int StartInventory = 0x03;
        /// <summary>
        /// 结束盘点，录入信息
        /// </summary>
        [EnumAttribute("结束盘点，录入信息")]
        public const int EndInventory = 0x04;
        /// <summary>
        /// 盘点完成
        /// </summary>
        [EnumAttribute("盘点完成")]
        public const int Success = 0x05;
    }
}
