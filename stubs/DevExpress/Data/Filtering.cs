// Stand-in for the DevExpress WinForms suite (DevExpress.Data and DevExpress.Data.Filtering): column
// sort and unbound enums, and filter criteria written from the callers: a parser of the criteria text
// ("[Name] = 'dbo' And Contains([Schema], 'x')"), its operator tree, and an evaluator over rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DevExpress.Data
{
    /// <summary>Sort order of a column.</summary>
    public enum ColumnSortOrder { None, Ascending, Descending }

    /// <summary>Type of an unbound column.</summary>
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.Data.Filtering
{
    /// <summary>Kinds of binary operators.</summary>
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like, BitwiseAnd, BitwiseOr, BitwiseXor, Divide, Modulo, Multiply, Plus, Minus }

    /// <summary>Kinds of groups.</summary>
    public enum GroupOperatorType { And, Or }

    /// <summary>Kinds of unary operators.</summary>
    public enum UnaryOperatorType { BitwiseNot, Plus, Minus, Not, IsNull }

    /// <summary>Kinds of functions.</summary>
    public enum FunctionOperatorType { None, Contains, StartsWith, EndsWith, IsNullOrEmpty, Upper, Lower, Len, Trim, Iif, IsNull, Concat, Substring, Custom }

    /// <summary>A node of a filter criteria.</summary>
    public abstract class CriteriaOperator
    {
        /// <summary>Parses a criteria text; null for an empty text.</summary>
        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            // The given parameters are ignored in this stub, so each '?' stays an OperandValue
            // with a null value; DevExpress assigns the passed values to the '?' placeholders in
            // order.
            return Parse(criteria, out OperandValue[] _);
        }

        /// <summary>Parses a criteria text and returns its '?' parameters.</summary>
        public static CriteriaOperator Parse(string criteria, out OperandValue[] criteriaParametersList)
        {
            CriteriaParser parser = new CriteriaParser(criteria ?? string.Empty);
            CriteriaOperator result = parser.ParseAll();
            criteriaParametersList = parser.Parameters.ToArray();
            return result;
        }

        /// <summary>The criteria text of an operator (empty for null).</summary>
        public static string ToString(CriteriaOperator criteria) => criteria?.ToString() ?? string.Empty;

        /// <summary>The criteria text with And/Or/Not words (the form this parser writes).</summary>
        public static string ToBasicStyleString(CriteriaOperator criteria) => ToString(criteria);

        /// <summary>Whether an operator is null.</summary>
        public static bool IsNull(CriteriaOperator criteria) => ReferenceEquals(criteria, null);

        /// <summary>Joins operators with And.</summary>
        public static CriteriaOperator And(params CriteriaOperator[] operands) => GroupOperator.Combine(GroupOperatorType.And, operands);

        /// <summary>Joins operators with Or.</summary>
        public static CriteriaOperator Or(params CriteriaOperator[] operands) => GroupOperator.Combine(GroupOperatorType.Or, operands);

        /// <summary>Evaluates the node for a row.</summary>
        internal abstract object Evaluate(Func<string, object> getValue, bool caseSensitive);

        internal static string Quote(object value)
        {
            switch (value)
            {
                case null:
                    return "null";
                case string s:
                    return "'" + s.Replace("'", "''") + "'";
                case bool b:
                    return b ? "True" : "False";
                case DateTime d:
                    return "#" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "#";
                case IFormattable f:
                    return f.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return "'" + value.ToString().Replace("'", "''") + "'";
            }
        }

        internal static bool IsTrue(object value) => value is bool b && b;

        internal static int Compare(object a, object b, bool caseSensitive)
        {
            if (a == null || b == null)
            {
                return a == null ? (b == null ? 0 : -1) : 1;
            }
            if (IsNumber(a) && IsNumber(b))
            {
                return Convert.ToDecimal(a, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(b, CultureInfo.InvariantCulture));
            }
            if (a is bool || b is bool)
            {
                bool ba = a is bool x ? x : bool.TryParse(a.ToString(), out bool pa) && pa;
                bool bb = b is bool y ? y : bool.TryParse(b.ToString(), out bool pb) && pb;
                return ba.CompareTo(bb);
            }
            if (a is DateTime da && b is DateTime db)
            {
                return da.CompareTo(db);
            }
            if (a is Enum || b is Enum)
            {
                return string.Compare(a.ToString(), b.ToString(), !caseSensitive, CultureInfo.InvariantCulture);
            }
            return string.Compare(a.ToString(), b.ToString(), caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsNumber(object value) => value is byte || value is short || value is int || value is long || value is decimal || value is double || value is float || value is sbyte || value is ushort || value is uint || value is ulong;
    }

    /// <summary>A field of the row: [Name].</summary>
    public class OperandProperty : CriteriaOperator
    {
        /// <summary>Creates an empty property.</summary>
        public OperandProperty()
        {
        }

        /// <summary>Creates a property by name.</summary>
        public OperandProperty(string propertyName)
        {
            PropertyName = propertyName;
        }

        /// <summary>The field name.</summary>
        public string PropertyName { get; set; }

        /// <inheritdoc />
        public override string ToString() => "[" + PropertyName + "]";

        internal override object Evaluate(Func<string, object> getValue, bool caseSensitive) => getValue(PropertyName);
    }

    /// <summary>A constant value.</summary>
    public class OperandValue : CriteriaOperator
    {
        /// <summary>Creates a null value.</summary>
        public OperandValue()
        {
        }

        /// <summary>Creates a value.</summary>
        public OperandValue(object value)
        {
            Value = value;
        }

        /// <summary>The value.</summary>
        public object Value { get; set; }

        /// <inheritdoc />
        public override string ToString() => Quote(Value);

        internal override object Evaluate(Func<string, object> getValue, bool caseSensitive) => Value;
    }

    /// <summary>A constant value (as written by the parser for literals).</summary>
    public class ConstantValue : OperandValue
    {
        /// <summary>Creates a constant.</summary>
        public ConstantValue(object value) : base(value)
        {
        }
    }

    /// <summary>A comparison or arithmetic of two operands.</summary>
    public class BinaryOperator : CriteriaOperator
    {
        private static readonly Dictionary<BinaryOperatorType, string> s_signs = new Dictionary<BinaryOperatorType, string>
        {
            { BinaryOperatorType.Equal, "=" }, { BinaryOperatorType.NotEqual, "<>" }, { BinaryOperatorType.Greater, ">" },
            { BinaryOperatorType.Less, "<" }, { BinaryOperatorType.LessOrEqual, "<=" }, { BinaryOperatorType.GreaterOrEqual, ">=" },
            { BinaryOperatorType.Like, "Like" }, { BinaryOperatorType.Plus, "+" }, { BinaryOperatorType.Minus, "-" },
            { BinaryOperatorType.Multiply, "*" }, { BinaryOperatorType.Divide, "/" }, { BinaryOperatorType.Modulo, "%" },
            { BinaryOperatorType.BitwiseAnd, "&" }, { BinaryOperatorType.BitwiseOr, "|" }, { BinaryOperatorType.BitwiseXor, "^" },
        };

        /// <summary>Creates an operator.</summary>
        public BinaryOperator(CriteriaOperator left, CriteriaOperator right, BinaryOperatorType type)
        {
            LeftOperand = left;
            RightOperand = right;
            OperatorType = type;
        }

        /// <summary>Compares a field with a value.</summary>
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type) : this(new OperandProperty(propertyName), new OperandValue(value), type)
        {
        }

        /// <summary>Tests a field for equality with a value.</summary>
        public BinaryOperator(string propertyName, object value) : this(propertyName, value, BinaryOperatorType.Equal)
        {
        }

        /// <summary>The left operand.</summary>
        public CriteriaOperator LeftOperand { get; set; }
        /// <summary>The right operand.</summary>
        public CriteriaOperator RightOperand { get; set; }
        /// <summary>The operator.</summary>
        public BinaryOperatorType OperatorType { get; set; }

        /// <inheritdoc />
        public override string ToString() => LeftOperand + " " + s_signs[OperatorType] + " " + RightOperand;

        internal override object Evaluate(Func<string, object> getValue, bool caseSensitive)
        {
            object a = LeftOperand?.Evaluate(getValue, caseSensitive);
            object b = RightOperand?.Evaluate(getValue, caseSensitive);
            switch (OperatorType)
            {
                case BinaryOperatorType.Equal:
                    return a != null && b != null && Compare(a, b, caseSensitive) == 0;
                case BinaryOperatorType.NotEqual:
                    return a == null || b == null ? a != b : Compare(a, b, caseSensitive) != 0;
                case BinaryOperatorType.Greater:
                    return a != null && b != null && Compare(a, b, caseSensitive) > 0;
                case BinaryOperatorType.Less:
                    return a != null && b != null && Compare(a, b, caseSensitive) < 0;
                case BinaryOperatorType.LessOrEqual:
                    return a != null && b != null && Compare(a, b, caseSensitive) <= 0;
                case BinaryOperatorType.GreaterOrEqual:
                    return a != null && b != null && Compare(a, b, caseSensitive) >= 0;
                case BinaryOperatorType.Like:
                    return a != null && b != null && FunctionOperator.Like(a.ToString(), b.ToString(), caseSensitive);
                case BinaryOperatorType.Plus:
                    if (a is string || b is string)
                    {
                        return string.Concat(a, b);
                    }
                    return a == null || b == null ? null : (object)(Convert.ToDecimal(a) + Convert.ToDecimal(b));
                case BinaryOperatorType.Minus:
                    return a == null || b == null ? null : (object)(Convert.ToDecimal(a) - Convert.ToDecimal(b));
                case BinaryOperatorType.Multiply:
                    return a == null || b == null ? null : (object)(Convert.ToDecimal(a) * Convert.ToDecimal(b));
                case BinaryOperatorType.Divide:
                    return a == null || b == null ? null : (object)(Convert.ToDecimal(a) / Convert.ToDecimal(b));
                case BinaryOperatorType.Modulo:
                    return a == null || b == null ? null : (object)(Convert.ToDecimal(a) % Convert.ToDecimal(b));
                default:
                    // Any type not handled above, BitwiseOr and BitwiseXor included, computes a
                    // bitwise and of the two Int64 values in this stub; DevExpress evaluates Or as
                    // a bitwise or and Xor as an exclusive or.
                    return a == null || b == null ? null : (object)(Convert.ToInt64(a) & Convert.ToInt64(b));
            }
        }

        internal static bool TryGetType(string sign, out BinaryOperatorType type)
        {
            foreach (KeyValuePair<BinaryOperatorType, string> pair in s_signs)
            {
                if (string.Equals(pair.Value, sign, StringComparison.OrdinalIgnoreCase))
                {
                    type = pair.Key;
                    return true;
                }
            }
            type = BinaryOperatorType.Equal;
            return false;
        }
    }

    /// <summary>Operands joined by And or Or.</summary>
    public class GroupOperator : CriteriaOperator
    {
        /// <summary>Creates an And group.</summary>
        public GroupOperator(params CriteriaOperator[] operands) : this(GroupOperatorType.And, operands)
        {
        }

        /// <summary>Creates a group.</summary>
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            OperatorType = type;
            Operands.AddRange(operands.Where(o => o != null));
        }

        /// <summary>The kind of group.</summary>
        public GroupOperatorType OperatorType { get; set; }
        /// <summary>The operands.</summary>
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();

        /// <summary>Joins operators; a single one stands alone.</summary>
        public static CriteriaOperator Combine(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            CriteriaOperator[] present = operands.Where(o => o != null).ToArray();
            return present.Length == 0 ? null : present.Length == 1 ? present[0] : new GroupOperator(type, present);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            string glue = OperatorType == GroupOperatorType.And ? " And " : " Or ";
            return string.Join(glue, Operands.Select(o => o is GroupOperator ? "(" + o + ")" : o.ToString()));
        }

        internal override object Evaluate(Func<string, object> getValue, bool caseSensitive)
        {
            if (OperatorType == GroupOperatorType.And)
            {
                return Operands.All(o => IsTrue(o.Evaluate(getValue, caseSensitive)));
            }
            return Operands.Any(o => IsTrue(o.Evaluate(getValue, caseSensitive)));
        }
    }

    /// <summary>Not, IsNull or a sign applied to one operand.</summary>
    public class UnaryOperator : CriteriaOperator
    {
        /// <summary>Creates an operator.</summary>
        public UnaryOperator(UnaryOperatorType type, CriteriaOperator operand)
        {
            OperatorType = type;
            Operand = operand;
        }

        /// <summary>The kind of operator.</summary>
        public UnaryOperatorType OperatorType { get; set; }
        /// <summary>The operand.</summary>
        public CriteriaOperator Operand { get; set; }

        /// <inheritdoc />
        public override string ToString()
        {
            switch (OperatorType)
            {
                case UnaryOperatorType.Not:
                    return "Not " + (Operand is GroupOperator || Operand is BinaryOperator ? "(" + Operand + ")" : Operand.ToString());
                case UnaryOperatorType.IsNull:
                    return Operand + " Is Null";
                case UnaryOperatorType.Minus:
                    return "-" + Operand;
                case UnaryOperatorType.BitwiseNot:
                    return "~" + Operand;
                default:
                    return "+" + Operand;
            }
        }

        internal override object Evaluate(Func<string, object> getValue, bool caseSensitive)
        {
            object value = Operand?.Evaluate(getValue, caseSensitive);
            switch (OperatorType)
            {
                case UnaryOperatorType.Not:
                    return !IsTrue(value);
                case UnaryOperatorType.IsNull:
                    return value == null || value is DBNull;
                case UnaryOperatorType.Minus:
                    return value == null ? null : (object)(-Convert.ToDecimal(value));
                // BitwiseNot and Plus both return the operand unchanged in this stub; DevExpress
                // applies a bitwise complement for BitwiseNot.
                default:
                    return value;
            }
        }
    }

    /// <summary>A test of a value against a list: [F] In ('a', 'b').</summary>
    public class InOperator : CriteriaOperator
    {
        /// <summary>Creates an operator.</summary>
        public InOperator(CriteriaOperator leftOperand, IEnumerable<CriteriaOperator> operands)
        {
            LeftOperand = leftOperand;
            Operands.AddRange(operands);
        }

        /// <summary>Creates an operator for a field and values.</summary>
        public InOperator(string propertyName, IEnumerable values) : this(new OperandProperty(propertyName), values.Cast<object>().Select(v => (CriteriaOperator)new OperandValue(v)))
        {
        }

        /// <summary>The tested value.</summary>
        public CriteriaOperator LeftOperand { get; set; }
        /// <summary>The values.</summary>
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();

        /// <inheritdoc />
        public override string ToString() => LeftOperand + " In (" + string.Join(", ", Operands.Select(o => o.ToString())) + ")";

        internal override object Evaluate(Func<string, object> getValue, bool caseSensitive)
        {
            object value = LeftOperand?.Evaluate(getValue, caseSensitive);
            return value != null && Operands.Any(o => Compare(value, o.Evaluate(getValue, caseSensitive), caseSensitive) == 0);
        }
    }

    /// <summary>A range test: [F] Between (a, b).</summary>
    public class BetweenOperator : CriteriaOperator
    {
        /// <summary>Creates an operator.</summary>
        public BetweenOperator(CriteriaOperator testExpression, CriteriaOperator beginExpression, CriteriaOperator endExpression)
        {
            TestExpression = testExpression;
            BeginExpression = beginExpression;
            EndExpression = endExpression;
        }

        /// <summary>The tested value.</summary>
        public CriteriaOperator TestExpression { get; set; }
        /// <summary>The lower bound.</summary>
        public CriteriaOperator BeginExpression { get; set; }
        /// <summary>The upper bound.</summary>
        public CriteriaOperator EndExpression { get; set; }

        /// <inheritdoc />
        public override string ToString() => TestExpression + " Between(" + BeginExpression + ", " + EndExpression + ")";

        internal override object Evaluate(Func<string, object> getValue, bool caseSensitive)
        {
            object value = TestExpression?.Evaluate(getValue, caseSensitive);
            object begin = BeginExpression?.Evaluate(getValue, caseSensitive);
            object end = EndExpression?.Evaluate(getValue, caseSensitive);
            return value != null && Compare(value, begin, caseSensitive) >= 0 && Compare(value, end, caseSensitive) <= 0;
        }
    }

    /// <summary>A test over a collection field: [Collection][Condition].</summary>
    public class ContainsOperator : CriteriaOperator
    {
        /// <summary>Creates an operator.</summary>
        public ContainsOperator(OperandProperty collectionProperty, CriteriaOperator aggregatedExpression)
        {
            CollectionProperty = collectionProperty;
            AggregatedExpression = aggregatedExpression;
        }

        /// <summary>The collection field.</summary>
        public OperandProperty CollectionProperty { get; set; }
        /// <summary>The condition on its elements.</summary>
        public CriteriaOperator AggregatedExpression { get; set; }

        /// <inheritdoc />
        public override string ToString() => CollectionProperty + "[" + AggregatedExpression + "]";

        internal override object Evaluate(Func<string, object> getValue, bool caseSensitive)
        {
            if (!(CollectionProperty?.Evaluate(getValue, caseSensitive) is IEnumerable items) || items is string)
            {
                return false;
            }
            foreach (object item in items)
            {
                if (AggregatedExpression == null || IsTrue(AggregatedExpression.Evaluate(name => Helpers.ExpressionEvaluator.GetValue(item, name), caseSensitive)))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>A function call: Contains([F], 'x').</summary>
    public class FunctionOperator : CriteriaOperator
    {
        /// <summary>Creates a call.</summary>
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands)
        {
            OperatorType = type;
            Operands.AddRange(operands);
        }

        /// <summary>Creates a call of a custom function; the name is the first operand.</summary>
        public FunctionOperator(string customFunctionName, params CriteriaOperator[] operands) : this(FunctionOperatorType.Custom, new CriteriaOperator[] { new OperandValue(customFunctionName) }.Concat(operands).ToArray())
        {
        }

        /// <summary>The function.</summary>
        public FunctionOperatorType OperatorType { get; set; }
        /// <summary>The operands.</summary>
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();

        /// <inheritdoc />
        public override string ToString()
        {
            if (OperatorType == FunctionOperatorType.Custom && Operands.Count > 0 && Operands[0] is OperandValue name)
            {
                return name.Value + "(" + string.Join(", ", Operands.Skip(1).Select(o => o.ToString())) + ")";
            }
            return OperatorType + "(" + string.Join(", ", Operands.Select(o => o.ToString())) + ")";
        }

        internal static bool Like(string value, string pattern, bool caseSensitive)
        {
            StringBuilder regex = new StringBuilder("^");
            foreach (char c in pattern)
            {
                regex.Append(c == '%' ? ".*" : c == '_' ? "." : System.Text.RegularExpressions.Regex.Escape(c.ToString()));
            }
            regex.Append('$');
            return System.Text.RegularExpressions.Regex.IsMatch(value, regex.ToString(), caseSensitive ? System.Text.RegularExpressions.RegexOptions.None : System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        internal override object Evaluate(Func<string, object> getValue, bool caseSensitive)
        {
            object[] values = Operands.Select(o => o.Evaluate(getValue, caseSensitive)).ToArray();
            StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            string first = values.Length > 0 ? values[0]?.ToString() : null;
            string second = values.Length > 1 ? values[1]?.ToString() : null;
            switch (OperatorType)
            {
                case FunctionOperatorType.Contains:
                    return first != null && second != null && first.IndexOf(second, comparison) >= 0;
                case FunctionOperatorType.StartsWith:
                    return first != null && second != null && first.StartsWith(second, comparison);
                case FunctionOperatorType.EndsWith:
                    return first != null && second != null && first.EndsWith(second, comparison);
                case FunctionOperatorType.IsNullOrEmpty:
                    return string.IsNullOrEmpty(first);
                case FunctionOperatorType.IsNull:
                    return values.Length > 1 ? (values[0] ?? values[1]) : (object)(values.Length == 0 || values[0] == null);
                case FunctionOperatorType.Upper:
                    return first?.ToUpperInvariant();
                case FunctionOperatorType.Lower:
                    return first?.ToLowerInvariant();
                case FunctionOperatorType.Trim:
                    return first?.Trim();
                case FunctionOperatorType.Len:
                    return first?.Length;
                case FunctionOperatorType.Concat:
                    return string.Concat(values);
                case FunctionOperatorType.Substring:
                    if (first == null || values.Length < 2)
                    {
                        return null;
                    }
                    int start = Convert.ToInt32(values[1]);
                    return values.Length > 2 ? first.Substring(start, Convert.ToInt32(values[2])) : first.Substring(start);
                case FunctionOperatorType.Iif:
                    for (int i = 0; i + 1 < values.Length; i += 2)
                    {
                        if (IsTrue(values[i]))
                        {
                            return values[i + 1];
                        }
                    }
                    return values.Length % 2 == 1 ? values[values.Length - 1] : null;
                default:
                    throw new InvalidOperationException("Unknown function: " + this);
            }
        }
    }

    /// <summary>A list of operands.</summary>
    public class CriteriaOperatorCollection : List<CriteriaOperator>
    {
    }

    /// <summary>Reads criteria text into an operator tree.</summary>
    internal class CriteriaParser
    {
        private readonly string m_text;
        private int m_pos;

        public CriteriaParser(string text)
        {
            m_text = text;
        }

        public List<OperandValue> Parameters { get; } = new List<OperandValue>();

        public CriteriaOperator ParseAll()
        {
            SkipSpaces();
            if (m_pos >= m_text.Length)
            {
                return null;
            }
            CriteriaOperator result = ParseOr();
            SkipSpaces();
            if (m_pos < m_text.Length)
            {
                throw Error("Unexpected text");
            }
            return result;
        }

        private Exception Error(string message) => new CriteriaParserException(message + " at position " + m_pos + " in: " + m_text);

        private void SkipSpaces()
        {
            while (m_pos < m_text.Length && char.IsWhiteSpace(m_text[m_pos]))
            {
                m_pos++;
            }
        }

        private bool TryWord(string word)
        {
            SkipSpaces();
            if (string.Compare(m_text, m_pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return false;
            }
            int end = m_pos + word.Length;
            if (char.IsLetter(word[word.Length - 1]) && end < m_text.Length && (char.IsLetterOrDigit(m_text[end]) || m_text[end] == '_'))
            {
                return false;
            }
            m_pos = end;
            return true;
        }

        private void Expect(string token)
        {
            if (!TryWord(token))
            {
                throw Error("Expected '" + token + "'");
            }
        }

        private CriteriaOperator ParseOr()
        {
            List<CriteriaOperator> operands = new List<CriteriaOperator> { ParseAnd() };
            while (TryWord("||") || TryWord("Or"))
            {
                operands.Add(ParseAnd());
            }
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.Or, operands.ToArray());
        }

        private CriteriaOperator ParseAnd()
        {
            List<CriteriaOperator> operands = new List<CriteriaOperator> { ParseNot() };
            while (TryWord("&&") || TryWord("And"))
            {
                operands.Add(ParseNot());
            }
            return operands.Count == 1 ? operands[0] : new GroupOperator(GroupOperatorType.And, operands.ToArray());
        }

        private CriteriaOperator ParseNot()
        {
            if (TryWord("Not"))
            {
                return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
            }
            SkipSpaces();
            if (m_pos < m_text.Length && m_text[m_pos] == '!' && (m_pos + 1 >= m_text.Length || m_text[m_pos + 1] != '='))
            {
                m_pos++;
                return new UnaryOperator(UnaryOperatorType.Not, ParseNot());
            }
            return ParseComparison();
        }

        private CriteriaOperator ParseComparison()
        {
            CriteriaOperator left = ParseAdditive();
            if (TryWord("Is"))
            {
                bool not = TryWord("Not");
                Expect("Null");
                CriteriaOperator isNull = new UnaryOperator(UnaryOperatorType.IsNull, left);
                return not ? new UnaryOperator(UnaryOperatorType.Not, isNull) : isNull;
            }
            bool negate = false;
            int save = m_pos;
            if (TryWord("Not"))
            {
                negate = true;
            }
            if (TryWord("In"))
            {
                Expect("(");
                List<CriteriaOperator> values = new List<CriteriaOperator>();
                if (!TryWord(")"))
                {
                    do
                    {
                        values.Add(ParseAdditive());
                    }
                    while (TryWord(","));
                    Expect(")");
                }
                CriteriaOperator result = new InOperator(left, values);
                return negate ? new UnaryOperator(UnaryOperatorType.Not, result) : result;
            }
            if (TryWord("Between"))
            {
                Expect("(");
                CriteriaOperator begin = ParseAdditive();
                Expect(",");
                CriteriaOperator end = ParseAdditive();
                Expect(")");
                CriteriaOperator result = new BetweenOperator(left, begin, end);
                return negate ? new UnaryOperator(UnaryOperatorType.Not, result) : result;
            }
            if (TryWord("Like"))
            {
                CriteriaOperator result = new BinaryOperator(left, ParseAdditive(), BinaryOperatorType.Like);
                return negate ? new UnaryOperator(UnaryOperatorType.Not, result) : result;
            }
            if (negate)
            {
                m_pos = save;
            }
            foreach (string sign in new[] { "==", "!=", "<>", "<=", ">=", "=", "<", ">" })
            {
                if (TryWord(sign))
                {
                    BinaryOperatorType type = sign == "==" ? BinaryOperatorType.Equal : sign == "!=" ? BinaryOperatorType.NotEqual : Sign(sign);
                    return new BinaryOperator(left, ParseAdditive(), type);
                }
            }
            return left;
        }

        private static BinaryOperatorType Sign(string sign)
        {
            BinaryOperator.TryGetType(sign, out BinaryOperatorType type);
            return type;
        }

        private CriteriaOperator ParseAdditive()
        {
            CriteriaOperator left = ParseMultiplicative();
            while (true)
            {
                SkipSpaces();
                if (m_pos < m_text.Length && (m_text[m_pos] == '+' || m_text[m_pos] == '-'))
                {
                    BinaryOperatorType type = m_text[m_pos] == '+' ? BinaryOperatorType.Plus : BinaryOperatorType.Minus;
                    m_pos++;
                    left = new BinaryOperator(left, ParseMultiplicative(), type);
                }
                else
                {
                    return left;
                }
            }
        }

        private CriteriaOperator ParseMultiplicative()
        {
            CriteriaOperator left = ParsePrimary();
            while (true)
            {
                SkipSpaces();
                if (m_pos < m_text.Length && (m_text[m_pos] == '*' || m_text[m_pos] == '/' || m_text[m_pos] == '%'))
                {
                    char c = m_text[m_pos++];
                    left = new BinaryOperator(left, ParsePrimary(), c == '*' ? BinaryOperatorType.Multiply : c == '/' ? BinaryOperatorType.Divide : BinaryOperatorType.Modulo);
                }
                else
                {
                    return left;
                }
            }
        }

        private CriteriaOperator ParsePrimary()
        {
            SkipSpaces();
            if (m_pos >= m_text.Length)
            {
                throw Error("Unexpected end");
            }
            char c = m_text[m_pos];
            if (c == '(')
            {
                m_pos++;
                CriteriaOperator inner = ParseOr();
                Expect(")");
                return inner;
            }
            if (c == '[')
            {
                int end = m_text.IndexOf(']', m_pos + 1);
                if (end < 0)
                {
                    throw Error("Missing ']'");
                }
                OperandProperty property = new OperandProperty(m_text.Substring(m_pos + 1, end - m_pos - 1));
                m_pos = end + 1;
                if (m_pos < m_text.Length && m_text[m_pos] == '[')
                {
                    m_pos++;
                    CriteriaOperator condition = TryWord("]") ? null : ParseOr();
                    if (condition != null)
                    {
                        Expect("]");
                    }
                    return new ContainsOperator(property, condition);
                }
                return property;
            }
            if (c == '\'')
            {
                StringBuilder value = new StringBuilder();
                m_pos++;
                while (true)
                {
                    if (m_pos >= m_text.Length)
                    {
                        throw Error("Missing quote");
                    }
                    if (m_text[m_pos] == '\'')
                    {
                        if (m_pos + 1 < m_text.Length && m_text[m_pos + 1] == '\'')
                        {
                            value.Append('\'');
                            m_pos += 2;
                            continue;
                        }
                        m_pos++;
                        break;
                    }
                    value.Append(m_text[m_pos++]);
                }
                return new OperandValue(value.ToString());
            }
            if (c == '#')
            {
                int end = m_text.IndexOf('#', m_pos + 1);
                if (end < 0)
                {
                    throw Error("Missing '#'");
                }
                string date = m_text.Substring(m_pos + 1, end - m_pos - 1);
                m_pos = end + 1;
                return new OperandValue(DateTime.Parse(date, CultureInfo.InvariantCulture));
            }
            if (c == '?')
            {
                m_pos++;
                OperandValue parameter = new OperandValue();
                Parameters.Add(parameter);
                return parameter;
            }
            if (c == '-' || c == '+')
            {
                m_pos++;
                CriteriaOperator operand = ParsePrimary();
                if (operand is OperandValue number && number.Value is IConvertible && !(number.Value is string))
                {
                    return c == '-' ? new OperandValue(NegateNumber(number.Value)) : operand;
                }
                return new UnaryOperator(c == '-' ? UnaryOperatorType.Minus : UnaryOperatorType.Plus, operand);
            }
            if (char.IsDigit(c) || c == '.')
            {
                int start = m_pos;
                while (m_pos < m_text.Length && (char.IsDigit(m_text[m_pos]) || m_text[m_pos] == '.'))
                {
                    m_pos++;
                }
                string number = m_text.Substring(start, m_pos - start);
                if (m_pos < m_text.Length && char.IsLetter(m_text[m_pos]))
                {
                    m_pos++;
                }
                if (number.Contains("."))
                {
                    return new OperandValue(decimal.Parse(number, CultureInfo.InvariantCulture));
                }
                return long.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l) && l <= int.MaxValue
                    ? new OperandValue((int)l)
                    : new OperandValue(decimal.Parse(number, CultureInfo.InvariantCulture));
            }
            if (char.IsLetter(c) || c == '_')
            {
                int start = m_pos;
                while (m_pos < m_text.Length && (char.IsLetterOrDigit(m_text[m_pos]) || m_text[m_pos] == '_' || m_text[m_pos] == '.'))
                {
                    m_pos++;
                }
                string word = m_text.Substring(start, m_pos - start);
                if (string.Equals(word, "True", StringComparison.OrdinalIgnoreCase))
                {
                    return new OperandValue(true);
                }
                if (string.Equals(word, "False", StringComparison.OrdinalIgnoreCase))
                {
                    return new OperandValue(false);
                }
                if (string.Equals(word, "Null", StringComparison.OrdinalIgnoreCase))
                {
                    return new OperandValue(null);
                }
                SkipSpaces();
                if (m_pos < m_text.Length && m_text[m_pos] == '(')
                {
                    m_pos++;
                    List<CriteriaOperator> args = new List<CriteriaOperator>();
                    if (!TryWord(")"))
                    {
                        do
                        {
                            args.Add(ParseOr());
                        }
                        while (TryWord(","));
                        Expect(")");
                    }
                    if (Enum.TryParse(word, true, out FunctionOperatorType type) && type != FunctionOperatorType.Custom && type != FunctionOperatorType.None)
                    {
                        return new FunctionOperator(type, args.ToArray());
                    }
                    return new FunctionOperator(word, args.ToArray());
                }
                return new OperandProperty(word);
            }
            throw Error("Unexpected character '" + c + "'");
        }

        private static object NegateNumber(object value)
        {
            switch (value)
            {
                case int i:
                    return -i;
                case long l:
                    return -l;
                default:
                    return -Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>A criteria text that does not parse.</summary>
    public class CriteriaParserException : Exception
    {
        /// <summary>Creates the exception.</summary>
        public CriteriaParserException(string message) : base(message)
        {
        }
    }
}

namespace DevExpress.Data.Filtering.Helpers
{
    using DevExpress.Data.Filtering;
    using System.Data;

    /// <summary>Tests rows against a criteria.</summary>
    public class ExpressionEvaluator
    {
        private readonly PropertyDescriptorCollection m_properties;
        private readonly CriteriaOperator m_criteria;
        private readonly bool m_caseSensitive;

        /// <summary>Creates an evaluator of a criteria over rows with the given properties.</summary>
        public ExpressionEvaluator(PropertyDescriptorCollection properties, CriteriaOperator criteria, bool caseSensitive)
        {
            m_properties = properties;
            m_criteria = criteria;
            m_caseSensitive = caseSensitive;
        }

        /// <summary>Creates a case-insensitive evaluator.</summary>
        public ExpressionEvaluator(PropertyDescriptorCollection properties, CriteriaOperator criteria) : this(properties, criteria, false)
        {
        }

        /// <summary>Creates an evaluator of a criteria text.</summary>
        public ExpressionEvaluator(PropertyDescriptorCollection properties, string criteria, bool caseSensitive) : this(properties, CriteriaOperator.Parse(criteria), caseSensitive)
        {
        }

        /// <summary>Whether a row meets the criteria (a null criteria lets all rows through).</summary>
        public bool Fit(object row)
        {
            if (m_criteria == null)
            {
                return true;
            }
            return CriteriaOperator.IsTrue(m_criteria.Evaluate(name => GetRowValue(row, name), m_caseSensitive));
        }

        /// <summary>Evaluates the criteria for a row.</summary>
        public object Evaluate(object row)
        {
            return m_criteria?.Evaluate(name => GetRowValue(row, name), m_caseSensitive);
        }

        private object GetRowValue(object row, string name)
        {
            PropertyDescriptor property = m_properties?.Find(name, true);
            if (property != null)
            {
                object value = property.GetValue(row);
                return value is DBNull ? null : value;
            }
            return GetValue(row, name);
        }

        /// <summary>A named value of a row (a property, a DataRowView column, or a dictionary entry).</summary>
        internal static object GetValue(object row, string name)
        {
            if (row == null || string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (name == "This")
            {
                return row;
            }
            if (row is System.Data.DataRowView view)
            {
                return view.Row.Table.Columns.Contains(name) && !(view[name] is DBNull) ? view[name] : null;
            }
            if (row is System.Data.DataRow dataRow)
            {
                return dataRow.Table.Columns.Contains(name) && !(dataRow[name] is DBNull) ? dataRow[name] : null;
            }
            if (row is IDictionary dictionary)
            {
                return dictionary.Contains(name) ? dictionary[name] : null;
            }
            PropertyDescriptor property = TypeDescriptor.GetProperties(row).Find(name, true);
            return property?.GetValue(row);
        }
    }
}
