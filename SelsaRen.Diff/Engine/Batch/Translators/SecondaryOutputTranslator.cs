namespace SelsaRen.Diff.Engine.Batch.Translators
{
    /// <summary>
    /// Class used to translate secondary output settings
    /// </summary>
    public class SecondaryOutputTranslator
    {
        /// <summary>
        /// Gets and sets Batch content
        /// </summary>
        public string BatchContent { get; set; }
    }
}
