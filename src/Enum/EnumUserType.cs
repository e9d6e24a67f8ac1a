using System;
using Comm.Helper.Enum;

namespace Comm.Helper.Enum
{
	/// <summary>
	/// 用户类型
	/// </summary>
	public class EnumUserType : EnumBase
	{
		/// <summary>
		/// 普通用户
		/// </summary>
        [EnumAttribute("普通用户")]
		public const int Member = 1;
        /// <summary>
        /// 企业用户
        /// </summary>
		[EnumAttribute("企业用户")]
		public const int Enterprise = 2;
	}
}
