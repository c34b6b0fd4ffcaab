using System.Text;

namespace CreateLandReport.MyClass
{
    /// <summary>
    /// Writes a money amount in digits as the Chinese capital amount of the report:
    /// "6255100" gives "陆佰贰拾伍万伍仟壹佰元整", "1234.56" gives "壹仟贰佰叁拾肆元伍角陆分".
    /// </summary>
    public class NumConvertClass
    {
        private const string Digits = "零壹贰叁肆伍陆柒捌玖";
        private static readonly string[] Units = { "", "拾", "佰", "仟" };
        private static readonly string[] GroupUnits = { "", "万", "亿", "万亿" };

        /// <summary>
        /// Digits past the fen are dropped. A zero inside the amount is written once as 零, and
        /// an amount with no 角 and no 分 ends in 整.
        /// </summary>
        public string ConvertSum(string str)
        {
            string[] parts = str.Trim().Split('.');
            string integer = parts[0].TrimStart('0');
            string fraction = ((parts.Length > 1 ? parts[1] : "") + "00").Substring(0, 2);

            StringBuilder result = new StringBuilder();
            bool zero = false;
            for (int i = 0; i < integer.Length; i++)
            {
                int digit = integer[i] - '0';
                int position = integer.Length - 1 - i;
                if (digit == 0)
                {
                    zero = true;
                }
                else
                {
                    if (zero)
                    {
                        result.Append('零');
                        zero = false;
                    }
                    result.Append(Digits[digit]).Append(Units[position % 4]);
                }
                // A group of four digits that is all zeros gets no 万 or 亿.
                if (position % 4 == 0 && integer.Substring(Math.Max(0, i - 3), Math.Min(4, i + 1)).Trim('0').Length > 0)
                {
                    result.Append(GroupUnits[position / 4]);
                }
            }

            int jiao = fraction[0] - '0';
            int fen = fraction[1] - '0';
            if (result.Length > 0 || (jiao == 0 && fen == 0))
            {
                result.Append(result.Length > 0 ? "元" : "零元");
            }
            if (jiao == 0 && fen == 0)
            {
                return result.Append('整').ToString();
            }
            if (jiao != 0)
            {
                result.Append(Digits[jiao]).Append('角');
            }
            else if (result.Length > 0)
            {
                result.Append('零');
            }
            if (fen != 0)
            {
                result.Append(Digits[fen]).Append('分');
            }
            return result.ToString();
        }
    }
}
