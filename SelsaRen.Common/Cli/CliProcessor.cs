using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// The base of a command-line program: <see cref="Process(string[])"/> parses the arguments
    /// against the switches of <see cref="CreateSwitches"/>, shows the help for /? (or no
    /// argument), then runs <see cref="Process()"/>. A <see cref="CliException"/> ends the run with
    /// its exit code.
    /// </summary>
    public abstract class CliProcessor
    {
        private CliSwitchCollection m_switches = new CliSwitchCollection();

        #region Properties

        /// <summary>
        /// The switches of the run, once <see cref="Process(string[])"/> has created them.
        /// </summary>
        protected CliSwitchCollection Switches
        {
            get { return m_switches; }
        }

        /// <summary>
        /// Whether the run writes its progress (/v).
        /// </summary>
        public bool Verbose
        {
            get { return m_switches.Verbose; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Parses the arguments and runs the program; returns the exit code.
        /// </summary>
        public int Process(string[] args)
        {
            args = args ?? new string[0];
            try
            {
                m_switches = CreateSwitches() ?? new CliSwitchCollection();
                Parse(args);
                if (args.Length == 0 || m_switches.Help)
                {
                    WriteHelp();
                    return CliCodes.SUCCESS;
                }
                InitializeAndValidateOptions(m_switches);
                if (m_switches.Verbose)
                {
                    WriteOptions();
                }
                return Process();
            }
            catch (CliException ex)
            {
                Logger.Error("Command line run ended with code {0}: {1}", ex.ExitCode, ex.Message);
                if (ex.InnerException != null)
                {
                    Logger.Exception(ex.InnerException);
                }
                WriteError(ex.Message);
                return ex.ExitCode;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                WriteError(ex.Message);
                return CliCodes.GENERAL_ERROR;
            }
        }

        /// <summary>
        /// Reads the arguments into the switches: an argument starting with a slash names a switch
        /// (<c>/name</c> or <c>/name:value</c>); an argument without one is one more value of the
        /// switch before it.
        /// </summary>
        private void Parse(string[] args)
        {
            foreach (CliSwitch item in m_switches)
            {
                item.Reset();
            }
            CliSwitch current = null;
            foreach (string arg in args)
            {
                string name;
                string value;
                if (CliSwitch.TrySplit(arg, out name, out value))
                {
                    current = m_switches[name];
                    if (current == null)
                    {
                        throw new CliException(CliCodes.UNKNOWN_SWITCH, string.Format(CultureInfo.InvariantCulture,
                            "Unknown switch /{0}. Type /? for help", name));
                    }
                    current.Apply(name, value);
                }
                else if (current != null && current.HasArguments)
                {
                    current.AddArgument(arg);
                }
                else
                {
                    throw new CliException(CliCodes.UNKNOWN_SWITCH, string.Format(CultureInfo.InvariantCulture,
                        "Unknown argument '{0}'. Type /? for help", arg));
                }
            }
            foreach (CliSwitch item in m_switches)
            {
                item.Complete();
            }
        }

        /// <summary>
        /// Creates the switches the program knows.
        /// </summary>
        protected abstract CliSwitchCollection CreateSwitches();

        /// <summary>
        /// Checks the parsed switches before the run; throws a <see cref="CliException"/> when they don't fit.
        /// </summary>
        protected virtual void InitializeAndValidateOptions(CliSwitchCollection switches)
        {
        }

        /// <summary>
        /// Runs the program with the parsed switches; returns the exit code.
        /// </summary>
        protected abstract int Process();

        /// <summary>
        /// Writes text to the console.
        /// </summary>
        public void Write(string text)
        {
            SelsaRen.Common.Misc.Console.Write(text);
        }

        /// <summary>
        /// Writes a line to the console.
        /// </summary>
        public void WriteLine(string text)
        {
            SelsaRen.Common.Misc.Console.WriteLine(text);
        }

        /// <summary>
        /// Writes a line to the console when the run is verbose (/v).
        /// </summary>
        public void WriteVerboseLine(string text)
        {
            if (m_switches.Verbose)
            {
                WriteLine(text);
            }
        }

        /// <summary>
        /// Writes the message of an error that ends the run.
        /// </summary>
        protected virtual void WriteError(string message)
        {
            SelsaRen.Common.Misc.Console.WriteErrorLine(message);
        }

        /// <summary>
        /// Lists the switches given, with their values (verbose runs).
        /// </summary>
        private void WriteOptions()
        {
            WriteLine("Options:");
            using (StringWriter writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                foreach (CliSwitch item in m_switches.Where(s => s.IsApplied && !s.Hidden))
                {
                    writer.Write("\t");
                    item.ParsedOptionToString(writer);
                }
                Write(writer.ToString());
            }
        }

        /// <summary>
        /// Writes the help: the product, the usage, the switches by category (the standard ones
        /// last), then the exit codes.
        /// </summary>
        protected virtual void WriteHelp()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            string exe = entry == null ? "program" : Path.GetFileName(entry.Location);
            WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1}", ProductInfo.Instance.ProductName, ProductInfo.Instance.FormatVersion));
            WriteLine(string.Format(CultureInfo.InvariantCulture, "Usage: {0} /switch[:value] [/switch[:value] ...]", exe));
            var categories = m_switches.Categories.Where(c => c.Name != CliSwitchCollection.AdditionalCategory)
                .Concat(m_switches.Categories.Where(c => c.Name == CliSwitchCollection.AdditionalCategory));
            foreach (CliCategory category in categories)
            {
                CliSwitch[] shown = category.Where(s => !s.Hidden).ToArray();
                if (shown.Length == 0)
                {
                    continue;
                }
                WriteLine(string.Empty);
                WriteLine(category.Description + ":");
                foreach (CliSwitch item in shown)
                {
                    foreach (string line in item.HelpMessage(1))
                    {
                        WriteLine(line);
                    }
                }
            }
            CliSwitch[] loose = m_switches.Where(s => s.Category.Length == 0 && !s.Hidden).ToArray();
            if (loose.Length > 0)
            {
                WriteLine(string.Empty);
                foreach (string line in loose.SelectMany(s => s.HelpMessage(1)))
                {
                    WriteLine(line);
                }
            }
            WriteLine(string.Empty);
            WriteLine("Return codes:");
            OnWriteReturnCodes();
        }

        /// <summary>
        /// Writes the exit codes of the framework; a program adds its own after them.
        /// </summary>
        protected virtual void OnWriteReturnCodes()
        {
            foreach (CliSwitchCollection.ReturnCode code in m_switches.ExtractReturnCodes())
            {
                string head = string.Format(CultureInfo.InvariantCulture, "{0,3} - {1}", code.Code, code.Name);
                WriteLine(head.PadRight(33) + ": " + code.Description);
            }
        }

        #endregion
    }
}
