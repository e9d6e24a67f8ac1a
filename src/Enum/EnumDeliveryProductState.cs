using System;

namespace Comm.Helper.Enum
{
    /// <summary>
    /// 出库单状态
    /// </summary>
    public class EnumDeliveryProductState : EnumBase
    {
        /// <summary>
        /// 待配货
        /// </summary>
        [EnumAttribute("待配货")]
        public const int WaitPicking = 0x00;
        /// <summary>
        /// 待出库
        /// </summary>
        [EnumAttribute("待出库")]
        public const int WaitOutLibrary = 0x01;
        /// <summary>
        /// 已出库
        /// </summary>
        [EnumAttribute("已出库")]
        public const int OutLibrarySuccess = 0x02;
        /// <summary>
        /// 库存不足
        /// </summary>
        [EnumAttribute("库存不足")]
        public const int StorageShortage = 0x03;
        /// <summary>
        /// 退回库存
        /// </summary>
        [EnumAttribute("退回库存")]
        public const int ReturnStocks = 0x04;
    }
}
