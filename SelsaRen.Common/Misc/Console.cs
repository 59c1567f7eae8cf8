namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// The console output of a command-line run (see <see cref="ComConsole"/> for a windowed program).
    /// </summary>
    public static class Console
    {
        /// <summary>Writes text.</summary>
        public static void Write(string text)
        {
            System.Console.Out.Write(text);
            System.Console.Out.Flush();
        }

        /// <summary>Writes a line.</summary>
        public static void WriteLine(string text)
        {
            System.Console.Out.WriteLine(text);
            System.Console.Out.Flush();
        }

        /// <summary>Writes an empty line.</summary>
        public static void WriteLine()
        {
            WriteLine(string.Empty);
        }

        /// <summary>Writes a line to the error output.</summary>
        public static void WriteErrorLine(string text)
        {
            System.Console.Error.WriteLine(text);
            System.Console.Error.Flush();
        }
    }
}
