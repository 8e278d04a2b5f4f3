using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace TalmeRix.Filter
{
    /// <summary>
    /// The input rules of a TextBox's SetFilter: which keys it takes while typing, and the value
    /// its text is brought to when it is checked. Numbers are written with a '.' decimal point.
    /// </summary>
    public static class TextBoxFilterService
    {
        public enum TextBoxFilterType
        {
            None,
            Integer,
            PositiveInteger,
            Decimal,
            PositiveDecimal,
            UnitDecimal,
            Alpha,
            Charter
        }

        /// <summary>
        /// The text brought to the filter's rule. A number that doesn't follow it, or lies outside
        /// MinValue..MaxValue when MaxValue is above MinValue, gives "0"; Alpha keeps only letters
        /// and spaces, Charter also digits; None keeps the text.
        /// </summary>
        public static string ValidateValue(TextBoxFilterType FilterType, string Value, double MinValue, double MaxValue)
        {
            string Text = (Value ?? "").Trim();
            switch (FilterType)
            {
                case TextBoxFilterType.Integer:
                    return InRange(Text, @"^-?\d+$", MinValue, MaxValue);
                case TextBoxFilterType.PositiveInteger:
                    return InRange(Text, @"^\d+$", MinValue, MaxValue);
                case TextBoxFilterType.Decimal:
                    return InRange(Text, @"^-?(\d+\.?\d*|\.\d+)$", MinValue, MaxValue);
                case TextBoxFilterType.PositiveDecimal:
                case TextBoxFilterType.UnitDecimal:
                    return InRange(Text, @"^(\d+\.?\d*|\.\d+)$", MinValue, MaxValue);
                case TextBoxFilterType.Alpha:
                    return Regex.Replace(Value ?? "", @"[^\p{L} ]", "");
                case TextBoxFilterType.Charter:
                    return Regex.Replace(Value ?? "", @"[^\p{L}\d ]", "");
                default:
                    return Value;
            }
        }

        private static string InRange(string Text, string Pattern, double MinValue, double MaxValue)
        {
            if (!Regex.IsMatch(Text, Pattern))
                return "0";
            double Number = double.Parse(Text, CultureInfo.InvariantCulture);
            if (MaxValue > MinValue && (Number < MinValue || Number > MaxValue))
                return "0";
            return Text;
        }

        /// <summary>Keys that move or edit rather than type, taken by every filter.</summary>
        public static bool IsValidOtherKey(Key Key)
        {
            switch (Key)
            {
                case Key.Back: case Key.Delete: case Key.Tab: case Key.Enter: case Key.Escape:
                case Key.Left: case Key.Right: case Key.Up: case Key.Down: case Key.Home: case Key.End:
                case Key.PageUp: case Key.PageDown: case Key.Insert:
                case Key.LeftShift: case Key.RightShift: case Key.LeftCtrl: case Key.RightCtrl: case Key.LeftAlt: case Key.RightAlt:
                    return true;
            }
            return (Keyboard.Modifiers & ModifierKeys.Control) != 0;
        }

        public static bool IsValidIntegerKey(System.Windows.Controls.TextBox Box, Key Key, bool AllowNegative)
        {
            return IsValidTyping(Box, Key, AllowNegative ? @"^-?\d*$" : @"^\d*$");
        }

        public static bool IsValidDecmialKey(System.Windows.Controls.TextBox Box, Key Key, bool AllowNegative)
        {
            return IsValidTyping(Box, Key, AllowNegative ? @"^-?\d*\.?\d*$" : @"^\d*\.?\d*$");
        }

        public static bool IsValidAlphaKey(Key Key)
        {
            return (Key >= Key.A && Key <= Key.Z) || Key == Key.Space;
        }

        public static bool IsValidCharterKey(Key Key)
        {
            return IsValidAlphaKey(Key) || (Key >= Key.D0 && Key <= Key.D9) || (Key >= Key.NumPad0 && Key <= Key.NumPad9);
        }

        /// <summary>Whether the text, with the key's character typed at the caret, still follows the pattern.</summary>
        private static bool IsValidTyping(System.Windows.Controls.TextBox Box, Key Key, string Pattern)
        {
            string Typed = KeyChar(Key);
            if (Typed == null)
                return false;
            string Text = Box.Text.Remove(Box.SelectionStart, Box.SelectionLength).Insert(Box.SelectionStart, Typed);
            return Regex.IsMatch(Text, Pattern);
        }

        /// <summary>The digit, point or minus sign a key types, or null.</summary>
        private static string KeyChar(Key Key)
        {
            if (Key >= Key.NumPad0 && Key <= Key.NumPad9)
                return ((int)(Key - Key.NumPad0)).ToString();
            if (Key >= Key.D0 && Key <= Key.D9 && (Keyboard.Modifiers & ModifierKeys.Shift) == 0)
                return ((int)(Key - Key.D0)).ToString();
            if (Key == Key.OemPeriod || Key == Key.Decimal)
                return ".";
            if (Key == Key.OemMinus || Key == Key.Subtract)
                return "-";
            return null;
        }
    }
}
