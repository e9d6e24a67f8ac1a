/*
 * Two sets of integer codes with display labels in EnumAttribute: the kind of stock-in order and
 * the kind of agreement.
 */
using System;

namespace Comm.Helper.Enum
{
    /// <summary>
    /// Purchase stock-in is 0, so an unset int field reads as a purchase entry.
    /// </summary>
    public class EnumStorageOrderType : EnumBase
    {
        /// <summary>
        /// 采购入库
        /// </summary>
        [EnumAttribute("采购入库")]
        public const int PurchaseOrderStorage = 0;
        /// <summary>
        /// 其它入库
        /// </summary>
        [EnumAttribute("其它入库")]
        public const int OtherStorage = 1;
    }

    /// <summary>
    /// Codes run from 0 to 2, with 2 for any agreement that is neither purchase nor sale.
    /// </summary>
    public class EnumAgreementType : EnumBase
    {
        /// <summary>
        /// 采购
        /// </summary>
        [EnumAttribute("采购合同")]
        public const int PurchaseAgree = 0;
        /// <summary>
        /// 销售
        /// </summary>
        [EnumAttribute("销售合同")]
        public const int SaleAgree = 1;
        /// <summary>
        /// 其它
        /// </summary>
        [EnumAttribute("其它合同")]
        public const int Other = 2;
    }
}
