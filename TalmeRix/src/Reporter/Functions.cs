/*
 * Spells a decimal amount in English words with Indian grouping. changeToWords parses and rounds
 * the text, then splits it into a whole part and two-digit hundredths. It passes each part to
 * InWords, which recursively peels off crores, lakhs, thousands and hundreds before reading the
 * last two digits from the Ones and Tens tables.
 */
using System;
using System.Globalization;

namespace TalmeRix.Reporter
{
    public static class Functions
    {
        private static readonly string[] Ones = { "", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten",
            "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
        private static readonly string[] Tens = { "", "", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

        /// <summary>
        /// An amount in words, counted in crores, lakhs and thousands: "1250.5" gives "One
        /// Thousand Two Hundred Fifty" and, as currency, "Rupees One Thousand Two Hundred Fifty
        /// and Fifty Paise Only". Text that is not a number gives "".
        /// </summary>
        public static string changeToWords(string Numb, bool IsCurrency)
        {
            decimal Amount;
            if (!decimal.TryParse(Numb, NumberStyles.Number, CultureInfo.InvariantCulture, out Amount))
                return "";
            // The sign is dropped, so "-5" reads as "Five"; Math.Round on a decimal rounds a
            // midpoint to even, so 0.125 becomes 0.12.
            Amount = Math.Round(Math.Abs(Amount), 2);
            long Whole = (long)Math.Truncate(Amount);
            // Hundredths as a whole number: 1250.5 leaves 0.50 here, giving 50.
            int Fraction = (int)((Amount - Whole) * 100);
            // InWords gives "" for 0, so a zero whole part is spelled out here.
            string Words = Whole == 0 ? "Zero" : InWords(Whole);
            if (!IsCurrency)
                return Fraction == 0 ? Words : Words + " Point " + InWords(Fraction);
            return "Rupees " + Words + (Fraction == 0 ? "" : " and " + InWords(Fraction) + " Paise") + " Only";
        }

        private static string InWords(long Number)
        {
            if (Number >= 10000000)
                return (InWords(Number / 10000000) + " Crore " + InWords(Number % 10000000)).Trim();
            if (Number >= 100000)
                return (InWords(Number / 100000) + " Lakh " + InWords(Number % 100000)).Trim();
            if (Number >= 1000)
                return (InWords(Number / 1000) + " Thousand " + InWords(Number % 1000)).Trim();
            if (Number >= 100)
                return (InWords(Number / 100) + " Hundred " + InWords(Number % 100)).Trim();
            // For 45, Tens[4] and Ones[5] give "Forty Five"; for 40, Ones[0] is empty and Trim
            // removes the space left after "Forty".
            if (Number >= 20)
                return (Tens[Number / 10] + " " + Ones[Number % 10]).Trim();
            return Ones[Number];
        }
    }
}
