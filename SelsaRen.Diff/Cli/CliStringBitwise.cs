/*
 * Prints a numeric command-line option as the names of the SqlObjClass flags whose bits it sets,
 * both to the console and to the given writer, beside the option's full name and value.
 */
using System;
using System.Text;
using System.Collections.Generic;

using SelsaRen.Common.Cli;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Cli
{
    class CliStringBitwise : CliStringSwitch
    {
        public CliStringBitwise(string shortName, string fullName, string description)
            : base(shortName, fullName, description)
        { }

        public override void ParsedOptionToString(System.IO.TextWriter writer)
        {
            StringBuilder strValues = new StringBuilder();
            // StringValue must hold an integer, and invariant culture keeps the parse independent
            // of the user's locale.
            long value = long.Parse(StringValue, System.Globalization.CultureInfo.InvariantCulture);

            if (value > 0)
            {
                foreach (SqlObjClass o in Enum.GetValues(typeof(SqlObjClass)))
                {
                    // A member matches when any of its bits overlap the value, so composite
                    // members are listed too.
                    if ((value & (long)o) > 0)
                    {
                        strValues.Append(o.ToString());
                        strValues.Append(", ");
                    }
                }

                // Drops the separator that follows the last name.
                strValues.Remove(strValues.Length - 2, 2);

                SelsaRen.Common.Misc.Console.WriteLine(strValues.ToString());
            }

            writer.WriteLine("{0}: {1} ({2})", FullName, Value, strValues);
        }
    }
}
