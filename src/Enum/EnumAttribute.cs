/*
 * Defines a field attribute that pairs an enum member's description with a culture code, and
 * several can sit on one field, one per culture.
 */
using System;

namespace Comm.Helper.Enum
{
    /// <summary>
    /// 枚举类 自定义特性 涉及到枚举描述以及多语言
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class EnumAttribute : Attribute
    {
        /// <summary>
        /// 文化编码，英文，中文等等
        /// </summary>
        public string Culture { get; set; }

        /// <summary>
        /// 枚举描述
        /// </summary>
        public string Description { get; set; }

        public EnumAttribute(string description)
        {
            Description = description;
            // Culture defaults to an empty string, not null, when only a description is given.
            Culture = string.Empty;
        }

        public EnumAttribute(string description, string culture)
        {
            Description = description;
            Culture = culture;
        }
    }
}
