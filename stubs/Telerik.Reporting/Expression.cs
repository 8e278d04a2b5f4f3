// Stand-in for Telerik Reporting (outside code, a report renderer that can't be had): the small
// expression reader behind the plain renderer, for the values the program's reports give their
// items. A value that does not start with "=" is plain text. After "=": Fields.Name (or
// Fields.[Name]) of the current row, numbers, quoted strings, + - * / and brackets, SUM, COUNT,
// AVG, MIN and MAX over the rows in scope, and PageNumber / PageCount (1: the plain document
// has one page).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Telerik.Reporting.Processing
{
    internal class Expression
    {
        private readonly string _Text;
        private int _Pos;

        private Expression(string Text)
        {
            _Text = Text;
        }

        public static object Evaluate(string Value, DataScope Scope)
        {
            if (Value == null)
                return null;
            if (!Value.StartsWith("="))
                return Value;
            Expression Reader = new Expression(Value.Substring(1));
            Func<DataScope, object> Node = Reader.ReadSum();
            Reader.SkipSpace();
            if (Reader._Pos < Reader._Text.Length)
                throw new FormatException("Unexpected text in expression: " + Value);
            return Node(Scope);
        }

        private void SkipSpace()
        {
            while (_Pos < _Text.Length && char.IsWhiteSpace(_Text[_Pos]))
                _Pos++;
        }

        private bool Take(char C)
        {
            SkipSpace();
            if (_Pos < _Text.Length && _Text[_Pos] == C)
            {
                _Pos++;
                return true;
            }
            return false;
        }

        private Func<DataScope, object> ReadSum()
        {
            Func<DataScope, object> Left = ReadProduct();
            while (true)
            {
                Func<DataScope, object> L = Left;
                if (Take('+'))
                {
                    Func<DataScope, object> R = ReadProduct();
                    Left = S => Add(L(S), R(S));
                }
                else if (Take('-'))
                {
                    Func<DataScope, object> R = ReadProduct();
                    Left = S => Number(L(S)) - Number(R(S));
                }
                else
                    return Left;
            }
        }

        private Func<DataScope, object> ReadProduct()
        {
            Func<DataScope, object> Left = ReadUnary();
            while (true)
            {
                Func<DataScope, object> L = Left;
                if (Take('*'))
                {
                    Func<DataScope, object> R = ReadUnary();
                    Left = S => Number(L(S)) * Number(R(S));
                }
                else if (Take('/'))
                {
                    Func<DataScope, object> R = ReadUnary();
                    Left = S => Number(L(S)) / Number(R(S));
                }
                else
                    return Left;
            }
        }

        private Func<DataScope, object> ReadUnary()
        {
            if (Take('-'))
            {
                Func<DataScope, object> Inner = ReadUnary();
                return S => -Number(Inner(S));
            }
            return ReadPrimary();
        }

        private Func<DataScope, object> ReadPrimary()
        {
            SkipSpace();
            if (_Pos >= _Text.Length)
                throw new FormatException("Expression ends too early.");
            char C = _Text[_Pos];
            if (Take('('))
            {
                Func<DataScope, object> Inner = ReadSum();
                if (!Take(')'))
                    throw new FormatException("Missing ).");
                return Inner;
            }
            if (C == '\'' || C == '"')
            {
                int End = _Text.IndexOf(C, _Pos + 1);
                if (End < 0)
                    throw new FormatException("Unclosed string.");
                string Literal = _Text.Substring(_Pos + 1, End - _Pos - 1);
                _Pos = End + 1;
                return S => Literal;
            }
            if (char.IsDigit(C) || C == '.')
            {
                int Start = _Pos;
                while (_Pos < _Text.Length && (char.IsDigit(_Text[_Pos]) || _Text[_Pos] == '.'))
                    _Pos++;
                decimal Literal = decimal.Parse(_Text.Substring(Start, _Pos - Start), CultureInfo.InvariantCulture);
                return S => Literal;
            }
            string Name = ReadName();
            if (Name.StartsWith("Fields.", StringComparison.OrdinalIgnoreCase))
            {
                string Field = Name.Substring("Fields.".Length);
                if (Field == "")
                    Field = ReadBracketed();
                return S => DataScope.FieldOf(S.Current, Field);
            }
            if (Take('('))
            {
                Func<DataScope, object> Arg = ReadSum();
                if (!Take(')'))
                    throw new FormatException("Missing ).");
                return Aggregate(Name, Arg);
            }
            if (Name.Equals("PageNumber", StringComparison.OrdinalIgnoreCase) || Name.Equals("PageCount", StringComparison.OrdinalIgnoreCase))
                return S => 1m;
            throw new FormatException("Unknown name in expression: " + Name);
        }

        private string ReadName()
        {
            SkipSpace();
            int Start = _Pos;
            while (_Pos < _Text.Length && (char.IsLetterOrDigit(_Text[_Pos]) || _Text[_Pos] == '_' || _Text[_Pos] == '.'))
                _Pos++;
            if (_Pos == Start)
                throw new FormatException("Unexpected character in expression: " + _Text[_Pos]);
            return _Text.Substring(Start, _Pos - Start);
        }

        private string ReadBracketed()
        {
            if (_Pos >= _Text.Length || _Text[_Pos] != '[')
                throw new FormatException("Missing field name.");
            int End = _Text.IndexOf(']', _Pos);
            if (End < 0)
                throw new FormatException("Missing ].");
            string Field = _Text.Substring(_Pos + 1, End - _Pos - 1);
            _Pos = End + 1;
            return Field;
        }

        private static Func<DataScope, object> Aggregate(string Name, Func<DataScope, object> Arg)
        {
            Func<DataScope, List<decimal>> Values = S => S.Rows
                .Select(Row => Arg(new DataScope(new List<object> { Row }, Row)))
                .Where(V => V != null)
                .Select(V => Number(V))
                .ToList();
            switch (Name.ToUpperInvariant())
            {
                case "SUM":
                    return S => Values(S).Sum();
                case "COUNT":
                    return S => (decimal)Values(S).Count;
                case "AVG":
                    return S => Values(S).Count == 0 ? (object)null : Values(S).Average();
                case "MIN":
                    return S => Values(S).Count == 0 ? (object)null : Values(S).Min();
                case "MAX":
                    return S => Values(S).Count == 0 ? (object)null : Values(S).Max();
                default:
                    throw new FormatException("Unknown function in expression: " + Name);
            }
        }

        private static bool IsText(object Value)
        {
            return Value is string || Value is char || Value is DateTime;
        }

        /// <summary>Adds numbers, or joins the two as text when either is text.</summary>
        private static object Add(object Left, object Right)
        {
            if (IsText(Left) || IsText(Right))
                return Convert.ToString(Left, CultureInfo.CurrentCulture) + Convert.ToString(Right, CultureInfo.CurrentCulture);
            return Number(Left) + Number(Right);
        }

        private static decimal Number(object Value)
        {
            if (Value == null)
                return 0m;
            if (Value is bool)
                return (bool)Value ? 1m : 0m;
            if (Value is string)
            {
                decimal Parsed;
                if (decimal.TryParse((string)Value, NumberStyles.Any, CultureInfo.CurrentCulture, out Parsed))
                    return Parsed;
                return decimal.Parse((string)Value, NumberStyles.Any, CultureInfo.InvariantCulture);
            }
            return Convert.ToDecimal(Value, CultureInfo.InvariantCulture);
        }
    }
}
