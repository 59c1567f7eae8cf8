using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// One command-line switch: given as <c>/name</c> or <c>/name:value</c> (more values may follow as
    /// separate arguments), where the name is the short or the full one, in any case.
    /// </summary>
    public abstract class CliSwitch
    {
        private readonly List<string> m_values = new List<string>();

        /// <summary>
        /// Creates the switch.
        /// </summary>
        protected CliSwitch(string shortName, string fullName, string description)
        {
            ShortName = shortName;
            FullName = fullName;
            Description = description ?? string.Empty;
            Category = string.Empty;
        }

        #region Properties

        /// <summary>The short name, without the slash.</summary>
        public string ShortName { get; }

        /// <summary>The full name, without the slash.</summary>
        public string FullName { get; }

        /// <summary>The help text.</summary>
        public string Description { get; }

        /// <summary>The category the switch is listed under in the help; empty when it has none.</summary>
        public string Category { get; internal set; }

        /// <summary>A hidden switch is parsed but not listed in the help.</summary>
        public bool Hidden { get; set; }

        /// <summary>Whether the switch was given on the command line.</summary>
        public bool IsApplied { get; private set; }

        /// <summary>The name the switch was given under (short or full); the short name when it wasn't given.</summary>
        public string AppliedName
        {
            get { return m_appliedName ?? ShortName; }
        }
        private string m_appliedName;

        /// <summary>Both names, as error messages show them: <c>/short (/full)</c>.</summary>
        public string DisplayName
        {
            get { return string.Format(CultureInfo.InvariantCulture, "/{0} (/{1})", ShortName, FullName); }
        }

        /// <summary>Whether the switch takes a value.</summary>
        public virtual bool HasArguments
        {
            get { return true; }
        }

        /// <summary>The value of the switch: the parsed one when given, otherwise the default.</summary>
        public abstract object Value { get; }

        /// <summary>
        /// The width of the console that help text is wrapped to; 80 when there is no console.
        /// </summary>
        public static int ConsoleWidth
        {
            get
            {
                try
                {
                    if (!Console.IsOutputRedirected && Console.WindowWidth > 20)
                    {
                        return Console.WindowWidth;
                    }
                }
                catch (IOException)
                {
                }
                catch (InvalidOperationException)
                {
                }
                return 80;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Whether a command-line argument names this switch: <c>/name</c> or <c>/name:value</c> with
        /// either name, in any case.
        /// </summary>
        public bool HasNameAs(string arg)
        {
            string name;
            string value;
            return TrySplit(arg, out name, out value) && IsNamed(name);
        }

        /// <summary>
        /// Whether the switch has the given short or full name (without slash), in any case.
        /// </summary>
        internal bool IsNamed(string name)
        {
            return string.Equals(name, ShortName, StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(name, FullName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Splits <c>/name:value</c> into its name and value (null when there is no colon); false when the
        /// argument is not a switch.
        /// </summary>
        internal static bool TrySplit(string arg, out string name, out string value)
        {
            name = null;
            value = null;
            if (string.IsNullOrEmpty(arg) || arg.Length < 2 || arg[0] != '/')
            {
                return false;
            }
            int colon = arg.IndexOf(':');
            if (colon < 0)
            {
                name = arg.Substring(1);
            }
            else
            {
                name = arg.Substring(1, colon - 1);
                value = arg.Substring(colon + 1);
            }
            return name.Length > 0;
        }

        /// <summary>
        /// Marks the switch as given under <paramref name="name"/>, with its value after the colon (null when none).
        /// </summary>
        internal void Apply(string name, string value)
        {
            if (IsApplied && !AllowsRepetition)
            {
                throw new CliException(CliCodes.ILLEGAL_ARGUMENT, string.Format(CultureInfo.InvariantCulture,
                    "The switch /{0} is given more than once", name));
            }
            IsApplied = true;
            m_appliedName = name;
            if (value != null)
            {
                m_values.Add(value);
            }
        }

        /// <summary>
        /// Forgets what an earlier parse gave the switch.
        /// </summary>
        internal void Reset()
        {
            IsApplied = false;
            m_appliedName = null;
            m_values.Clear();
            OnReset();
        }

        /// <summary>
        /// Clears the parsed state of a derived switch.
        /// </summary>
        protected virtual void OnReset()
        {
        }

        /// <summary>
        /// Adds an argument that followed the switch on the command line as one more value.
        /// </summary>
        internal void AddArgument(string value)
        {
            m_values.Add(value);
        }

        /// <summary>
        /// Turns the given values into the switch's value; throws a <see cref="CliException"/> when they are wrong.
        /// </summary>
        internal void Complete()
        {
            if (IsApplied)
            {
                ParseValues(m_values);
            }
        }

        /// <summary>
        /// Whether the switch may be given more than once (its values then add up).
        /// </summary>
        protected virtual bool AllowsRepetition
        {
            get { return false; }
        }

        /// <summary>
        /// Parses the values given on the command line.
        /// </summary>
        protected abstract void ParseValues(IList<string> values);

        /// <summary>
        /// The error for a value that the switch can't take.
        /// </summary>
        protected CliException InvalidValue(string value)
        {
            return new CliException(CliCodes.INVALID_SWITCH_VALUE, string.Format(CultureInfo.InvariantCulture,
                "The switch /{0} has an invalid value '{1}'", AppliedName, value));
        }

        /// <summary>
        /// The error for a switch given with the wrong number of values.
        /// </summary>
        protected CliException WrongValueCount(string expected)
        {
            return new CliException(CliCodes.ILLEGAL_ARGUMENT, string.Format(CultureInfo.InvariantCulture,
                "The switch /{0} requires {1}", AppliedName, expected));
        }

        /// <summary>
        /// The lines of help that list the values the switch takes; none by default.
        /// </summary>
        protected virtual string[] GetHelpForArguments()
        {
            return new string[0];
        }

        /// <summary>
        /// The help of the switch: the first line names it, the next hold its description and the values
        /// it takes, each indented by <paramref name="indent"/> tab stops of four spaces.
        /// </summary>
        public virtual string[] HelpMessage(int indent)
        {
            string pad = new string(' ', 4 * Math.Max(indent, 0));
            string arg = HasArguments ? ":<value>" : string.Empty;
            List<string> lines = new List<string>();
            lines.Add(string.Format(CultureInfo.InvariantCulture, "{0}/{1}{3}, /{2}{3}", pad, ShortName, FullName, arg));
            int width = Math.Max(ConsoleWidth - pad.Length - 5, 20);
            foreach (string line in Wrap(Description, width))
            {
                lines.Add(pad + "    " + line);
            }
            foreach (string help in GetHelpForArguments())
            {
                foreach (string line in Wrap(help, width - 4))
                {
                    lines.Add(pad + "        " + line);
                }
            }
            return lines.ToArray();
        }

        /// <summary>
        /// Writes the parsed value of the switch, as the verbose output lists the options of a run.
        /// </summary>
        public virtual void ParsedOptionToString(TextWriter writer)
        {
            writer.WriteLine("{0}: {1}", FullName, ValueAsText);
        }

        /// <summary>
        /// The value as text for the run's option list and telemetry.
        /// </summary>
        protected virtual string ValueAsText
        {
            get
            {
                object value = Value;
                return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The name and value of the applied switch for the usage telemetry.
        /// </summary>
        public virtual Dictionary<string, string> GetTelemetryData()
        {
            return new Dictionary<string, string> { { FullName, ValueAsText } };
        }

        /// <summary>
        /// Splits text into lines of at most <paramref name="width"/> characters at spaces.
        /// </summary>
        internal static IEnumerable<string> Wrap(string text, int width)
        {
            if (string.IsNullOrEmpty(text))
            {
                yield break;
            }
            foreach (string paragraph in text.Replace("\r\n", "\n").Split('\n'))
            {
                StringBuilder line = new StringBuilder();
                foreach (string word in paragraph.Split(' '))
                {
                    if (line.Length > 0 && line.Length + 1 + word.Length > width)
                    {
                        yield return line.ToString();
                        line.Length = 0;
                    }
                    if (line.Length > 0)
                    {
                        line.Append(' ');
                    }
                    line.Append(word);
                }
                yield return line.ToString();
            }
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            return DisplayName;
        }

        #endregion
    }
}
