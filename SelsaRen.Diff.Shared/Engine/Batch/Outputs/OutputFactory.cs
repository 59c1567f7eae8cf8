/*
 * Turns a tag string into a new IOutputType object. The tag is matched after ToLower, so "HTML"
 * and "html" both give an HtmlOutput. Each call builds a fresh instance.
 */
namespace SelsaRen.Diff.Shared.Engine.Batch.Outputs
{
    public class OutputFactory
    {
        internal static IOutputType CreateOutputType(string selectedTag)
        {
            // A null tag throws at ToLower, so callers must pass a non-null string.
            switch (selectedTag.ToLower())
            {
                case "csharp":
                    return new CSharpOutput();
                case "excel":
                    return new ExcelOutput();
                case "exe":
                    return new ExecutableOutput();
                case "xml":
                    return new XmlOutput();
                case "html":
                    return new HtmlOutput();
                case "htmlsimple":
                    return new HtmlSimpleOutput();
                case "tsql":
                    return new TSqlOutput();
                case "htmlsource":
                    return new HtmlSourceOutput();
                case "htmldestination":
                    return new HtmlDestinationOutput();
                // An unrecognised tag gives null rather than an exception, so callers must check
                // the result before using it.
                default:
                    return null;
            }
        }
    }
}
