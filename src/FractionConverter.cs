/*
 * Turns a decimal into a mixed-fraction string such as "2 3/4". It reads the fractional digits as
 * a numerator over a power of ten and reduces the pair with a subtraction-based GCD. The string
 * overload returns zero for any input.
 */
namespace LorroTra
{
    using System;
    using System.Text;

    public static class FractionConverter
    {
        public static string Convert(decimal value)
        {
            // The sign is tracked separately and prefixed only if some text was built, so zero
            // yields an empty string.
            bool negative = value < new decimal(0);
            value = Math.Abs(value);
            decimal num = decimal.Truncate(value);
            decimal num2 = value - num;
            uint num3 = 0;
            uint num4 = 1;
            if (num2 > new decimal(0))
            {
                // Dropping the first two characters removes the leading "0" and separator. For
                // example, 0.75 becomes "75", giving 75/100, and GCD 25 reduces that to 3/4.
                // Trailing zeros kept by decimal are harmless: 0.50 becomes 50/100, which reduces
                // to 1/2.
                string str = num2.ToString().Remove(0, 2);
                // Nine digits keep 10^9 within uint, whose maximum is about 4.29 billion. Later
                // digits are truncated, not rounded.
                if (str.Length > 9)
                {
                    str = str.Substring(0, 9);
                }
                num3 = (uint) Math.Pow(10.0, str.Length);
                uint.TryParse(str, out num4);
                uint num1 = FractionConverter.GCD(num4, num3);
                num3 /= num1;
                num4 /= num1;
            }
            StringBuilder builder = new StringBuilder();
            // The whole part is written only when it is above zero, so 0.5 gives "1/2" and 3 gives
            // "3".
            if (num > new decimal(0))
            {
                builder.Append(num);
            }
            if (num2 > new decimal(0))
            {
                if (builder.Length > 0)
                {
                    builder.Append(" ");
                }
                builder.Append(num4);
                builder.Append("/");
                builder.Append(num3);
            }
            if (negative && (builder.Length > 0))
            {
                builder.Insert(0, "-");
            }
            return builder.ToString();
        }

        public static decimal Convert(string value)
        {
            return new decimal(0);
        }

        /// <summary>
        /// A zero operand is handled before the loop, because the loop would never end with one.
        /// For example, GCD(75, 100) steps through 100-75=25, then 75-25=50, then 50-25=25, and
        /// returns 25.
        /// </summary>
        private static uint GCD(uint a, uint b)
        {
            if ((a == 0) && (b == 0))
            {
                return 0;
            }
            if ((a == 0) && (b != 0))
            {
                return b;
            }
            if ((a != 0) && (b == 0))
            {
                return a;
            }
            uint num2 = a;
            uint num3 = b;
            while (num2 != num3)
            {
                if (num2 > num3)
                {
                    num2 -= num3;
                }
                else
                {
                    num3 -= num2;
                }
            }
            return num2;
        }
    }
}
