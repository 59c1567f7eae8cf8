using System;
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Cli
{
    /// <summary>
    /// Shows the string for ConsiderObjectClass parameter
    /// Ex. Option: Objects considered for compare: 7167 (Table, Procedure, Trigger, Plan guide, Index, Key, Constraint)
    /// This string also shows available values for ConsiderObjectClass parameter
    /// </summary>
    internal class CliStringBitwise : CliStringSwitch
    {
        /// <summary>
        /// See <see cref="CliStringBitwise"/>
        /// </summary>
        public CliStringBitwise(string shortName, string fullName, string description)
            : base(shortName, fullName, description)
        {
        }

        public override void ParsedOptionToString(TextWriter writer)
        {
            StringBuilder builder = new StringBuilder();
            // StringValue must hold an invariant-culture integer; any other text makes long.Parse
            // throw before anything is written.
            long val = long.Parse(StringValue, CultureInfo.InvariantCulture);

            if (val > 0)
            {
                // Each enum member whose bits overlap the value is listed, so a member that
                // combines several bits also appears whenever any one of its bits is set.
                foreach (SqlObjClass obj in Enum.GetValues(typeof(SqlObjClass)))
                {
                    if ((val & (long) obj) > 0)
                    {
                        builder.Append(obj.ToString());
                        builder.Append(", ");
                    }
                }

                // Drops the trailing ", " left by the last item. If no member matched, the builder
                // is empty and Remove throws, so the value must share at least one bit with the
                // enum.
                builder.Remove(builder.Length - 2, 2);

                SelsaRen.Common.Misc.Console.WriteLine(builder.ToString());
            }

            // When val is zero or negative the parentheses stay empty, for example "Name: 0 ()".
            writer.WriteLine("{0}: {1} ({2})", FullName, Value, builder);
        }
    }
}
