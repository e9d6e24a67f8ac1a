using System;

namespace Comm.Helper.Enum
{
    /// <summary>
    /// 后台管理员状态
    /// </summary>
    public class EnumManagerState : EnumBase
    {
        /// <summary>
        /// 禁用
        /// </summary>
        [Enum("禁用")]
        public const int Disable = 0;
        /// <summary>
        /// 正常
        /// </summary>
        [Enum("正常")]
        public const int Normal = 1;
    }
    
    /// <summary>
    /// 工作计划类型
    /// </summary>
    public class EnumWorkPlanDateType : EnumBase
    {
        /// <summary>
        /// 周工作计划
        /// </summary>
        [Enum("周工作计划")]
        public const int WeekPlan = 0;
        /// <summary>
        /// 月工作计划
        /// </summary>
        [Enum("月工作计划")]
        public const int MonthPlan = 1;
        /// <summary>
        /// 季工作计划
        /// </summary>
        [Enum("季工作计划")]
        public const int SeasonPlan = 2;
        /// <summary>
        /// 半年工作计划
        /// </summary>
        [Enum("半年工作计划")]
        public const int HalfYearPlan = 3;
        /// <summary>
        /// 年工作计划
        /// </summary>
        [Enum("年工作计划")]
        public const int YearPlan = 4;
    }
    /// <summary>
    /// 采购付款状态
    /// </summary>
    public class EnumSellPaymentState : EnumBase
    {
        /// <summary>
        /// 未支付
        /// </summary>
        [Enum("未支付")]
        public const int PayUnpaid = 0;
        /// <summary>
        /// 支付成功
        /// </summary>
        [Enum("支付成功")]
        public const int PaySuccess = 1;
        /// <summary>
        /// 支付失败
        /// </summary>
        [Enum("支付失败")]
        public const int PayFailure = 2;
    }
    #region 库存损耗

    /// <summary>
    /// Loss sources are stored as plain int constants (0 to 3), not a C# enum. Const values are
    /// compiled into every caller, so changing a number needs callers rebuilt, and it no longer
    /// matches values already saved. The Enum attribute holds the display text, which here drops
    /// the word for loss that the summaries use.
    /// </summary>
    public class EnumLossType : EnumBase
    {
        /// <summary>
        /// 采购入库损耗
        /// </summary>
        [Enum("采购入库")]
        public const int PurchaseStorage = 0;
        /// <summary>
        /// 其它入库损耗
        /// </summary>
        [Enum("其它入库")]
        public const int OtherStorage = 1;
        /// <summary>
        /// 出库单产品损耗
        /// </summary>
        [Enum("出库单产品")]
        public const int OutLibrary = 2;
        /// <summary>
        /// 其它损耗
        /// </summary>
        [Enum("其它损耗")]
        public const int OtherLoss = 3;
    }
    #endregion
}
