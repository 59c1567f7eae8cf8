using System;
using System.IO;
using SelsaRen.Common.Cli;
using Xunit;

namespace SelsaRen.Tests.Common
{
    /// <summary>
    /// The command-line framework: parsing the switch forms, the help, and the exit codes of
    /// unknown switches and missing or wrong values.
    /// </summary>
    public class CliProcessorTests
    {
        /// <summary>
        /// Default is IgnoreCase plus IgnoreComments (0x1 + 0x4 = 0x5). A run without /ig therefore
        /// has IgnoreComments set and IgnoreWhiteSpace clear, which the second run of the first
        /// test checks.
        /// </summary>
        [Flags]
        private enum Options
        {
            [CliAlias("n")]
            None = 0x0,
            [CliAlias("ic")]
            IgnoreCase = 0x1,
            [CliAlias("iws")]
            IgnoreWhiteSpace = 0x2,
            [CliAlias("icm")]
            IgnoreComments = 0x4,
            [CliAlias("dft")]
            Default = 0x1 + 0x4
        }

        private enum Format
        {
            [CliAlias("s")]
            sql,
            [CliAlias("h")]
            html
        }

        /// <summary>
        /// A program with one switch of each kind; its run records what it saw. The boolean
        /// switch is static, as the program's logging and trace switches are.
        /// </summary>
        private sealed class TestProcessor : CliProcessor
        {
            /// <summary>
            /// A static switch is shared by every processor. Its value from one run must not carry
            /// into the next, and the second run of the first test checks this.
            /// </summary>
            internal static readonly CliBooleanSwitch Sync = new CliBooleanSwitch("sync", "synchronize", "Runs the script");
            internal readonly CliStringSwitch Server = new CliStringSwitch("s1", "server1", "Source server", "(local)");
            internal readonly CliStringSwitch Password = new CliStringSwitch("p1", "password1", "Source password", "", true);
            internal readonly CliEnumSwitch Ignore = new CliEnumSwitch("ig", "ignore_general", "Ignore options", typeof(Options), Options.Default);
            internal readonly CliEnumSwitch OutType = new CliEnumSwitch("ot", "output_type", "Output format", typeof(Format), Format.sql);
            internal readonly CliMultiStringSwitch Backups = new CliMultiStringSwitch("b1", "backup1", "Backup files");
            /// <summary>
            /// Hidden keeps the switch out of the help, so the help test expects its long name to
            /// be absent.
            /// </summary>
            internal readonly CliStringSwitch Hidden = new CliStringSwitch("o", "object_types", "Hidden object types") { Hidden = true };
            internal bool Ran;

            protected override CliSwitchCollection CreateSwitches()
            {
                CliSwitchCollection csc = new CliSwitchCollection();
                csc.AddCategory("Connection", "Connection options").AddRange(new CliSwitch[] { Server, Password, Backups });
                csc.AddCategory("Output", "Output options").AddRange(new CliSwitch[] { Sync, Ignore, OutType, Hidden });
                return csc;
            }

            protected override int Process()
            {
                Ran = true;
                // ForceOverwrite is not among the switches added above, so /f comes from the
                // framework's own switches. Returning 42 lets the test see that /f reached the
                // run.
                return Switches.ForceOverwrite ? 42 : 0;
            }
        }

        /// <summary>
        /// The console writers are swapped only for the run. They are restored in finally, even
        /// when Process throws, so later tests do not write into these StringWriters.
        /// </summary>
        private static int Run(TestProcessor processor, out string output, out string error, params string[] args)
        {
            TextWriter oldOut = Console.Out;
            TextWriter oldError = Console.Error;
            StringWriter outWriter = new StringWriter();
            StringWriter errorWriter = new StringWriter();
            Console.SetOut(outWriter);
            Console.SetError(errorWriter);
            try
            {
                return processor.Process(args);
            }
            finally
            {
                Console.SetOut(oldOut);
                Console.SetError(oldError);
                output = outWriter.ToString();
                error = errorWriter.ToString();
            }
        }

        [Fact]
        public void ParsesEachSwitchFormAndForgetsAnEarlierRun()
        {
            TestProcessor first = new TestProcessor();
            string output, error;
            // The arguments cover a long name typed in upper case and a value that holds a colon,
            // where only the first colon splits. They also cover an enum list continued by a bare
            // argument, and a multi-string switch filled from its short name, a bare argument and
            // its long name.
            int code = Run(first, out output, out error,
                "/SERVER1:srv:1433", "/sync", "/ig:ic", "iws", "/ot:h", "/b1:a.bak", "b.bak", "/backup1:c.bak", "/f");

            Assert.Equal(42, code);
            Assert.True(first.Ran);
            Assert.Equal("srv:1433", first.Server.StringValue);
            // AppliedName is the name as typed, not the declared long name.
            Assert.Equal("SERVER1", first.Server.AppliedName);
            Assert.True(TestProcessor.Sync.BooleanValue);
            Assert.True(first.Ignore.HasValueOf(Options.IgnoreCase));
            Assert.True(first.Ignore.HasValueOf(Options.IgnoreWhiteSpace));
            Assert.False(first.Ignore.HasValueOf(Options.IgnoreComments));
            Assert.False(first.Ignore.HasValueOf(Options.None));
            Assert.Equal(Format.html, (Format)first.OutType.Value);
            Assert.Equal(new[] { "a.bak", "b.bak", "c.bak" }, first.Backups.StringArray);
            Assert.Equal(string.Empty, error);

            // Switches not given keep their defaults, and the static switch no longer counts as given.
            TestProcessor second = new TestProcessor();
            Assert.Equal(0, Run(second, out output, out error, "/p1:secret"));
            Assert.False(TestProcessor.Sync.IsApplied);
            Assert.False(TestProcessor.Sync.BooleanValue);
            Assert.Equal("(local)", second.Server.StringValue);
            Assert.True(second.Ignore.HasValueOf(Options.IgnoreComments));
            Assert.False(second.Ignore.HasValueOf(Options.IgnoreWhiteSpace));
            // A multi-string switch that is not given yields an empty array, not null.
            Assert.Equal(new string[0], second.Backups.StringArray);
            Assert.Equal("secret", second.Password.StringValue);
        }

        /// <summary>
        /// Each case lists the exit code, a text the error output must contain, and the arguments.
        /// A bare argument is unknown unless it follows a switch that takes a value list. A switch
        /// without its value, a second value after a single-valued enum, and one switch given by
        /// both of its names are illegal. A value that is not an alias is invalid.
        /// </summary>
        [Theory]
        [InlineData(CliCodes.UNKNOWN_SWITCH, "/database9", "/database9:x")]
        [InlineData(CliCodes.UNKNOWN_SWITCH, "stray", "stray")]
        [InlineData(CliCodes.UNKNOWN_SWITCH, "loose", "/sync", "loose")]
        [InlineData(CliCodes.ILLEGAL_ARGUMENT, "/s1", "/s1")]
        [InlineData(CliCodes.ILLEGAL_ARGUMENT, "/ot", "/ot:s", "h")]
        [InlineData(CliCodes.ILLEGAL_ARGUMENT, "/server1", "/s1:a", "/server1:b")]
        [InlineData(CliCodes.INVALID_SWITCH_VALUE, "xyz", "/ig:ic", "xyz")]
        public void ReportsABadCommandLineWithItsExitCodeAndDoesNotRun(int expectedCode, string named, params string[] args)
        {
            TestProcessor processor = new TestProcessor();
            string output, error;

            int code = Run(processor, out output, out error, args);

            Assert.Equal(expectedCode, code);
            Assert.False(processor.Ran);
            Assert.Contains(named, error);
        }

        [Fact]
        public void ReportsAnErrorOfTheRunWithItsExitCode()
        {
            // A CliException thrown from the run becomes the exit code, and its message is written
            // to the error output.
            CliException ex = new CliException(CliCodes.MISSING_SWITCH, "Switch /sync is missing");
            FailingProcessor processor = new FailingProcessor(ex);
            TextWriter oldError = Console.Error;
            StringWriter error = new StringWriter();
            Console.SetError(error);
            try
            {
                Assert.Equal(CliCodes.MISSING_SWITCH, processor.Process(new[] { "/x" }));
            }
            finally
            {
                Console.SetError(oldError);
            }
            Assert.Contains("Switch /sync is missing", error.ToString());
        }

        private sealed class FailingProcessor : CliProcessor
        {
            private readonly Exception m_error;

            internal FailingProcessor(Exception error)
            {
                m_error = error;
            }

            protected override CliSwitchCollection CreateSwitches()
            {
                CliSwitchCollection csc = new CliSwitchCollection();
                csc.Add(new CliBooleanSwitch("x", "xx", "X"));
                return csc;
            }

            protected override int Process()
            {
                throw m_error;
            }
        }

        [Fact]
        public void HelpListsTheVisibleSwitchesAndTheReturnCodesWithoutRunning()
        {
            TestProcessor processor = new TestProcessor();
            string output, error;

            int code = Run(processor, out output, out error, "/?");

            Assert.Equal(0, code);
            Assert.False(processor.Ran);
            Assert.Contains("/s1:<value>, /server1:<value>", output);
            // Enum switches list each value with its alias in brackets.
            Assert.Contains("IgnoreWhiteSpace [iws]", output);
            Assert.Contains("/f, /force", output);
            Assert.DoesNotContain("object_types", output);
            Assert.Contains("Return codes:", output);
            // Categories are listed in the order they were added, and the framework's own switches
            // follow under "Additional:".
            Assert.True(output.IndexOf("Output options:", StringComparison.Ordinal) < output.IndexOf("Additional:", StringComparison.Ordinal));
        }
    }
}
