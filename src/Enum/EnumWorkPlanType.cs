/*
 * Declares the work plan scopes as integer constants, each tagged with an EnumAttribute label,
 * alongside EnumBase.
 */
using System;

namespace Comm.Helper.Enum
{
    /// <summary>
    /// Values run 0 to 2, and PersonPlan is 0, so an unset int reads as a personal plan.
    /// </summary>
    public class EnumWorkPlanType : EnumBase
    {
        /// <summary>
        /// 个人工作计划
        /// </summary>
        [EnumAttribute("个人工作计划")]
        public const int PersonPlan = 0;
        /// <summary>
        /// 部门工作计划
        /// </summary>
        [EnumAttribute("部门工作计划")]
        public const int DepartPlan = 1;

        /// <summary>
        /// 公司工作计划
        /// </summary>
        [EnumAttribute("公司工作计划")]
        public const int CompanyPlan = 2;
    }
}
