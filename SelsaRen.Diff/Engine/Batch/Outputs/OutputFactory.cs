namespace SelsaRen.Diff.Engine.Batch.Outputs
{
    /// <summary>
    /// Create an instance for the type of required output
    /// </summary>
    public class OutputFactory
    {
        /// <summary>
        /// Create an instance based on the tag name found inside the tag control
        /// </summary>
        /// <param name="selectedTag">Tag name as defined in the output type panel control</param>
        /// <returns>IOutputType object based on the Tag value</returns>
        internal static IOutputType CreateOutputType(string selectedTag)
        {
            // The match ignores case, so a tag such as "HTML" selects HtmlOutput. A null tag
            // throws here.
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
            }
            // An unknown tag gives null, so callers must check before use.
            return null;
        }
    }
}
