using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// A switch that takes a member of an enum, by its name or its <see cref="CliAliasAttribute"/>, in
    /// any case, or by its number. For a [Flags] enum several members may be given, separated by
    /// spaces or commas (<c>/name:a b</c>), and they are combined.
    /// </summary>
    public class CliEnumSwitch : CliSwitch
    {
        private readonly object m_default;
        private object m_value;

        /// <summary>
        /// Creates the switch; <paramref name="defaultValue"/> (null for none) is its value when not given.
        /// </summary>
        public CliEnumSwitch(string shortName, string fullName, string description, Type enumType, object defaultValue)
            : base(shortName, fullName, description)
        {
            if (enumType == null || !enumType.IsEnum)
            {
                throw new ArgumentException("An enum type is expected", "enumType");
            }
            EnumType = enumType;
            m_default = defaultValue;
        }

        /// <summary>The enum the switch takes.</summary>
        public Type EnumType { get; }

        /// <summary>Whether several members may be combined.</summary>
        public bool IsFlags
        {
            get { return EnumType.IsDefined(typeof(FlagsAttribute), false); }
        }

        /// <summary>The member given (boxed, of <see cref="EnumType"/>), or the default when not given.</summary>
        public override object Value
        {
            get { return IsApplied ? m_value : m_default; }
        }

        /// <summary>
        /// Whether the value has <paramref name="member"/>: for a [Flags] enum, all its bits are set (a
        /// zero member matches only a zero value); otherwise the value equals it.
        /// </summary>
        public bool HasValueOf(object member)
        {
            object value = Value;
            if (value == null || member == null)
            {
                return false;
            }
            long current = ToLong(value);
            long wanted = ToLong(member);
            if (!IsFlags)
            {
                return current == wanted;
            }
            return wanted == 0 ? current == 0 : (current & wanted) == wanted;
        }

        private static long ToLong(object value)
        {
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        /// <inheritdoc/>
        protected override void ParseValues(IList<string> values)
        {
            string[] tokens = values.SelectMany(v => v.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            if (tokens.Length == 0)
            {
                throw WrongValueCount("a value");
            }
            if (tokens.Length > 1 && !IsFlags)
            {
                throw WrongValueCount("only one value");
            }
            long result = 0;
            foreach (string token in tokens)
            {
                result |= ParseMember(token);
            }
            m_value = Enum.ToObject(EnumType, result);
        }

        private long ParseMember(string token)
        {
            foreach (FieldInfo field in EnumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                CliAliasAttribute alias = (CliAliasAttribute)Attribute.GetCustomAttribute(field, typeof(CliAliasAttribute));
                if (string.Equals(field.Name, token, StringComparison.OrdinalIgnoreCase) ||
                    (alias != null && string.Equals(alias.Alias, token, StringComparison.OrdinalIgnoreCase)))
                {
                    return ToLong(field.GetValue(null));
                }
            }
            long number;
            if (token.StartsWith("0x", StringComparison.OrdinalIgnoreCase) &&
                long.TryParse(token.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            if (long.TryParse(token, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            throw InvalidValue(token);
        }

        /// <inheritdoc/>
        protected override string ValueAsText
        {
            get
            {
                object value = Value;
                return value == null ? string.Empty : value.ToString();
            }
        }

        /// <summary>
        /// One line per member: its name, its alias in brackets, and its description.
        /// </summary>
        protected override string[] GetHelpForArguments()
        {
            List<string> lines = new List<string>();
            foreach (FieldInfo field in EnumType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                CliAliasAttribute alias = (CliAliasAttribute)Attribute.GetCustomAttribute(field, typeof(CliAliasAttribute));
                CliDescriptionAttribute description = (CliDescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(CliDescriptionAttribute));
                System.ComponentModel.DescriptionAttribute plain =
                    (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute));
                string line = alias != null ? string.Format(CultureInfo.InvariantCulture, "{0} [{1}]", field.Name, alias.Alias) : field.Name;
                if (description != null)
                {
                    line += " - " + description.Description;
                }
                else if (plain != null && plain.Description != field.Name)
                {
                    line += " - " + plain.Description;
                }
                if (description == null && Equals(field.GetValue(null), m_default))
                {
                    line += " (default)";
                }
                lines.Add(line);
            }
            return lines.ToArray();
        }
    }
}
