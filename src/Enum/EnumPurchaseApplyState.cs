/*
 * Integer codes for the review state of a purchase application, each carrying a display label in
 * EnumAttribute; the codes start at 1, so 0 matches no state.
 */
using System;

namespace Comm.Helper.Enum
{
	public class EnumPurchaseApplyState : EnumBase
	{
        /// <summary>
        /// 待审核
        /// </summary>
        [EnumAttribute("已申请，待审核")]
        public const int PreCheck = 1;
        /// <summary>
        /// 审核通过
        /// </summary>
        [EnumAttribute("审核通过")]
        public const int PassCheck = 2;
        /// <summary>
        /// 审核失败
        /// </summary>
        [EnumAttribute("审核失败")]
        public const int FailureCheck = 3;
    }
}
