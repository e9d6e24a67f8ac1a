using System;

namespace Comm.Helper.Enum
{
	/// <summary>
	/// 记录类型
	/// </summary>
	public class EnumRecordType : EnumBase
	{
        /// <summary>
        /// 管理员登录
        /// </summary>
        [EnumAttribute("管理员登录")]
        public const int ManagerLogin = 1;
	}
}
