/*
 * Prints NumberHelper.ToUpper of the first argument, read as a decimal, and the EnumDeliveryState
 * label of the second, read as an int.
 */
using System;
using Comm.Helper;
using Comm.Helper.Enum;

namespace Example
{
    /// <summary>
    /// 示例：打印金额的大写与配送状态的名称，如 Example.exe 10005.5 6
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            Console.WriteLine(NumberHelper.ToUpper(decimal.Parse(args[0])));
            // A code with no matching constant prints an empty line.
            Console.WriteLine(EnumBase.GetDescription(typeof(EnumDeliveryState), int.Parse(args[1])));
        }
    }
}
