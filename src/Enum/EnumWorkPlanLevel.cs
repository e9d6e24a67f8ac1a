using System;

namespace Comm.Helper.Enum
{
	/// <summary>
	/// 工作计划级别
	/// </summary>
	public class EnumWorkPlanLevel : EnumBase
	{
		/// <summary>
		/// 高级
		/// </summary>
        [EnumAttribute("高级")]
        public const int Advanced = 0;
        /// <summary>
        /// 中级
        /// </summary>
        [EnumAttribute("中级")]
        public const int Intermediate = 1;
        /// <summary>
        /// 低级
        /// </summary>
        [EnumAttribute("低级")]
        public const int Lower = 2;
	}
}
