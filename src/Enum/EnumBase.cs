/*
 * Looks up the label of a code by reflection among the public constant int fields of an enum class
 * and their culture-tagged EnumAttribute entries.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace Comm.Helper.Enum
{
    /// <summary>
    /// 枚举基类，子类以 public const int 字段定义编码，并以 EnumAttribute 标注描述
    /// </summary>
    public class EnumBase
    {
        /// <summary>
        /// 获取编码的描述：优先取当前界面语言的描述，否则取未指定语言的描述；没有该编码时返回空字符串
        /// </summary>
        public static string GetDescription(Type enumType, int value)
        {
            foreach (FieldInfo field in enumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                // Static fields that are not constants are skipped, and the cast expects every
                // constant in the class to be an int.
                if (!field.IsLiteral || (int)field.GetValue(null) != value) continue;
                string description = string.Empty;
                foreach (EnumAttribute attribute in field.GetCustomAttributes(typeof(EnumAttribute), false))
                {
                    // An exact UI-culture match returns at once. A neutral entry is only a
                    // fallback, and if there are several neutral entries the last one read wins.
                    if (attribute.Culture == CultureInfo.CurrentUICulture.Name) return attribute.Description;
                    if (attribute.Culture == string.Empty) description = attribute.Description;
                }
                return description;
            }
            return string.Empty;
        }
    }
}
