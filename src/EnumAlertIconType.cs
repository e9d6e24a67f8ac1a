/*
 * Maps alert kinds to script-call templates held in EnumAttribute, where {0} marks where a string
 * is formatted in; the templates differ by the icon and close options.
 */
using Comm.Helper.Enum;

namespace Comm.Helper
{
    public class EnumAlertIconType : EnumBase
    {
        /// <summary>
        /// 成功
        /// </summary>
        [EnumAttribute("Success(\"{0}\",{closeFn:true});")]
        public const int showSuccess = 0;
        /// <summary>
        /// 警示
        /// </summary>
        [EnumAttribute("Success(\"{0}\",{icon: 'error',closeFn:true});")]
        public const int showFault = 1;
        /// <summary>
        /// 提示
        /// </summary>
        [EnumAttribute("Alert(\"{0}\");")]
        public const int Alert = 2;
    }
}
