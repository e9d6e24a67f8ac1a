/*
 * Defines two message status codes, 0 for normal and 1 for banned, each labelled with display text
 * through the Enum attribute.
 */
namespace Comm.Helper.WebHelper.Enum.SERP
{
    public class EnumMessage : Comm.Helper.Enum.EnumBase
    {
        /// <summary>
        /// 正常
        /// </summary>
        [Comm.Helper.Enum.Enum("正常")]
        public const int Normal = 0;
        /// <summary>
        /// 禁用
        /// </summary>
        [Comm.Helper.Enum.Enum("禁用")]
        public const int Ban = 1;
    }
}
