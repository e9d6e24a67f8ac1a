/*
 * Holds the work-diary state codes: 0 for valid and 1 for overdue, each with display text.
 */
using System;


namespace Comm.Helper.Enum
{
    public class EnumWorkDiaryState : EnumBase
    {
        [EnumAttribute("有效")]
        public const int Valid = 0x00;

        [EnumAttribute("过期")]
        public const int Overdue = 0x01;
    }
}
