using System;

namespace Comm.Helper.Enum
{
    /// <summary>
    /// 订单状态
    /// </summary>
    public class EnumSellOrderState : EnumBase
    {
        /// <summary>
        /// 等待审核
        /// </summary>
        [EnumAttribute("已下单，等待审核")]
        public const int WaitAudit = 0x01;

        /// <summary>
        /// 卖家关闭订单
        /// </summary>
        [EnumAttribute("卖家关闭订单")]
        public const int SellerCloseOrder = 0x02;

        /// <summary>
        /// 买家关闭订单
        /// </summary>
        [EnumAttribute("买家关闭订单")]
        public const int BuyerCloseOrder = 0x03;

        /// <summary>
        /// 待付款
        /// </summary>
        [EnumAttribute("待付款")]
        public const int WaitPayment = 0x04;

        /// <summary>
        /// 待生成出库单
        /// </summary>
        [EnumAttribute("待生成出库单")]
        public const int WaitCreateDeliveryOrder = 0x05;

        /// <summary>
        /// 待配货
        /// </summary>
        [EnumAttribute("待配货")]
        public const int WaitPicking = 0x06;

        /// <summary>
        /// 待出库
        /// </summary>
        [EnumAttribute("待出库")]
        public const int WaitOutLibrary = 0x07;

        /// <summary>
        /// 待配送
        /// </summary>
        [EnumAttribute("待配送")]
        public const int WaitDelivery = 0x08;

        /// <summary>
        /// 配送
        /// </summary>
        [EnumAttribute("配送")]
        public const int WaitBuyerseSign = 0x09;

        /// <summary>
        /// 交易成功
        /// </summary>
        [EnumAttribute("交易成功")]
        public const int Success = 0x0a;

        /// <summary>
        /// 交易失败
        /// </summary>
        [EnumAttribute("交易失败")]
        public const int Failure = 0x0b;
    }
}
