using System.Globalization;

namespace LannoNix
{
    /// <summary>
    /// Reads the server's values: stock codes such as "A005930" or "005930_AL", and number
    /// strings such as "000000000562400", "-00000000003663", "+71500" or "1,234".
    /// </summary>
    public static class KV
    {
        /// <summary>The plain stock code: "A005930" and "005930_AL" give "005930", null gives "".</summary>
        public static string Code(string raw)
        {
            string code = (raw ?? "").Trim();
            int cut = code.IndexOf('_');
            if (cut >= 0) code = code.Substring(0, cut);
            if (code.Length == 7 && code[0] == 'A') code = code.Substring(1);
            return code;
        }

        /// <summary>The number in s; empty or unreadable gives 0. A fraction is cut off.</summary>
        public static long L(string s)
        {
            string t = Clean(s);
            if (long.TryParse(t, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long n)) return n;
            return decimal.TryParse(t, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal d) ? (long)d : 0;
        }

        public static int I(string s) => (int)L(s);

        public static double D(string s)
        {
            return double.TryParse(Clean(s), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
        }

        private static string Clean(string s) => (s ?? "").Replace(",", "").Trim();
    }
}
