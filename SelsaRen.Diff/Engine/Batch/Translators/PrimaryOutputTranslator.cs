namespace SelsaRen.Diff.Engine.Batch.Translators
{
    /// <summary>
    /// Class used to translate primary output settings
    /// </summary>
    public class PrimaryOutputTranslator
    {
        /// <summary>
        /// Gets and sets Batch content
        /// </summary>
        internal string BatchContent { get; set; }
    }
}
