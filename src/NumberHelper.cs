/*
 * Converts a decimal amount to uppercase Chinese financial numerals, such as 壹万零伍元整. ToUpper pads
 * the two-decimal string to 15 characters and splits the integer part into 亿, 万 and 元 groups of
 * four digits. It spells each group with GetUpper, joins the groups with 零 where zeros cross a
 * boundary, then adds 角 and 分 or 整.
 */
namespace Comm.Helper
{
    public static class NumberHelper
    {
        public static string ToUpper(decimal d)
        {
            if (d == 0) return "零元整";
            // "####.00" keeps two decimals and writes no leading zero below 1, so 0.5 gives ".50";
            // anything over 15 characters, twelve integer digits, returns empty.
            string str = d.ToString("####.00");
            if (str.Length > 15) { return ""; }
            // After padding, characters 0 to 11 are integer digits and 13 to 14 are 角 and 分, so
            // 1234.56 becomes "000000001234.56".
            str = new string('0', 15 - str.Length) + str;
            string s4 = str.Substring(0, 4);
            string s3 = str.Substring(4, 4);
            string s2 = str.Substring(8, 4);
            string s1 = str.Substring(13, 2);
            string r1 = "";
            string r2 = "";
            string r3 = "";

            r1 = GetUpper(s4, "亿");
            r2 = GetUpper(s3, "万");
            r3 = GetUpper(s2, "元");

            string r21 = "";
            string r31 = "";
            // Adds a single 零 where a group boundary falls inside a run of zeros. For 10005 the
            // padded string is "000000010005.00", so the parts are "壹万" + "零" + "伍元", giving
            // 壹万零伍元. An empty 万 group after a 亿 group takes the one 零 of the first boundary.
            if (str[3] == '0' || str[4] == '0') r21 = "零";
            if ((str[7] == '0' || str[8] == '0') && (r1 == "" || r2 != "")) r31 = "零";

            string r = r1 + r21 + r2 + r31 + r3;
            int i1;
            for (i1 = 0; i1 < r.Length; i1++)
            {
                if (r[i1] != '零')
                {
                    r = r.Substring(i1);
                    break;
                }
            }
            for (i1 = r.Length - 1; i1 > -1; i1--)
            {
                if (r[i1] != '零')
                {
                    r = r.Substring(0, i1 + 1);
                    break;
                }
            }
            if (r[r.Length - 1] != '元') r += "元";
            // Below 1 every group is empty and only the two boundary 零 remain, so 0.5 reaches here
            // as 零零元, is cleared, and ends as 伍角整.
            if (r == "零零元") r = "";
            if (s1 == "00")
            {
                r += "整";
            }
            else
            {
                string r4 = "";
                r4 = GetInt(s1[0]);
                // A zero 角 adds 零 with no unit, so 1.05 gives 壹元零伍分.
                if (r4 == "零") { r += r4; }
                else r += r4 + "角";
                r4 = GetInt(s1[1]);
                if (r4 == "零") r += "整";
                else r += r4 + "分";
            }


            // Covers amounts with no integer part and no 角: for 0.05 the text 零伍分 becomes 伍分.
            if (r[0] == '零') { r = r.Substring(1); }
            return r;
        }
        /// <summary>
        /// Spells one four-digit group and appends its unit. A run of zeros inside the group yields
        /// a single 零, and 零 at either end is dropped, so "1005" gives 壹仟零伍 and "0000" gives
        /// nothing, not even the unit.
        /// </summary>
        private static string GetUpper(string str, string strDW)
        {
            if (str == "0000") return "";
            string r = "";
            string s1 = GetInt(str[0]);
            string s2 = GetInt(str[1]);
            string s3 = GetInt(str[2]);
            string s4 = GetInt(str[3]);

            if (s1 != "零")
            {
                r += s1 + "仟";
            }
            else
            {
                r += s1;
            }
            if (s2 != "零")
            {
                r += s2 + "佰";
            }
            else
            {
                if (s1 != "零") r += s2;
            }
            if (s3 != "零")
            {
                r += s3 + "拾";
            }
            else
            {
                if (s2 != "零") r += s3;
            }
            if (s4 != "零")
            {
                r += s4;
            }

            if (r[0] == '零') r = r.Substring(1);
            if (r[r.Length - 1] == '零') r = r.Substring(0, r.Length - 1);
            return r + strDW;
        }
        private static string GetInt(char c)
        {
            string r = "";
            switch (c)
            {
                case '0':
                    r = "零";
                    break;
                case '1':
                    r = "壹";
                    break;
                case '2':
                    r = "贰";
                    break;
                case '3':
                    r = "叁";
                    break;
                case '4':
                    r = "肆";
                    break;
                case '5':
                    r = "伍";
                    break;
                case '6':
                    r = "陆";
                    break;
                case '7':
                    r = "柒";
                    break;
                case '8':
                    r = "捌";
                    break;
                case '9':
                    r = "玖";
                    break;
            }
            return r;
        }
    }
}
