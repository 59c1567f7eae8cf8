/*
 * Builds the package part of the command line from Cp.Options.Package through one shared Instance.
 * Each text option becomes a quoted switch only when its Use flag is on and its value is
 * non-empty, compression becomes a bare flag, and error handling is written only when it differs
 * from asking for confirmation. GetBatchContent joins the fragments in a fixed order: author,
 * comments, legal, company, compression, error handling, package name.
 */
using System.Text;

namespace SelsaRen.Diff.Engine.Batch.Translators
{
    /// <summary>
    /// Class used to translate package options
    /// </summary>
    public class PackageOptionsCliTranslator : CliTranslator
    {
        /// <summary>
        /// Gets an instance of <see cref="PackageOptionsCliTranslator"/>
        /// </summary>
        public static PackageOptionsCliTranslator Instance => s_instance.Value;
        /// <summary>
        /// Lazy in its default mode creates the single instance on first access in a thread-safe
        /// way.
        /// </summary>
        private static readonly System.Lazy<PackageOptionsCliTranslator> s_instance = new System.Lazy<PackageOptionsCliTranslator>(() => new PackageOptionsCliTranslator());

        #region Overrides of CliTranslator

        /// <summary>
        /// Gets Batch content
        /// </summary>
        internal override string BatchContent => GetBatchContent();

        #endregion

        /// <summary>
        /// Gets PackageAppName Batch content
        /// </summary>
        private string PackageAppName
        {
            get
            {
                // The package name is a template: it is assigned to the shared TagsHelper and
                // expanded by GetName, so reading this property changes that helper's Template
                // even when the name option is off.
                UI.TagsHelper.Instance.Template = Cp.Options.Package.PackageAppName;
                var packageAppName = UI.TagsHelper.Instance.GetName();
                // The switch is dropped when the name option is off or the expanded name is empty.
                return !Cp.Options.Package.UsePackageAppName || string.IsNullOrEmpty(packageAppName) ? string.Empty
                    : $@" /package_name:""{packageAppName}""";
            }
        }

        /// <summary>
        /// Gets Author Batch content
        /// </summary>
        private string Author
        {
            get
            {
                string packageAppAuthor = Cp.Options.Package.Author;
                return !Cp.Options.Package.UseAuthor || string.IsNullOrEmpty(packageAppAuthor) ? string.Empty
                    : $@" /package_author:""{packageAppAuthor}""";
            }
        }

        /// <summary>
        /// Gets Comments Batch content
        /// </summary>
        private string Comments
        {
            get
            {
                string packageAppComments = Cp.Options.Package.Comments;
                return !Cp.Options.Package.UseComments || string.IsNullOrEmpty(packageAppComments) ? string.Empty
                       : $@" /package_comments:""{packageAppComments}""";
            }
        }

        /// <summary>
        /// Gets Company Batch content
        /// </summary>
        private string Company
        {
            get
            {
                string packageAppCompany = Cp.Options.Package.Company;
                return !Cp.Options.Package.UseCompany || string.IsNullOrEmpty(packageAppCompany) ? string.Empty
                       : $@" /package_company:""{packageAppCompany}""";
            }
        }

        /// <summary>
        /// Gets ErrorHandling Batch content
        /// </summary>
        private string ErrorHandling => Cp.Options.Package.PackTransaction == Options.ErrorHandling.AskForConfirm
            ? string.Empty : $@" /package_error:""{ErrorHandlingValue}""";

        /// <summary>
        /// Gets ErrorHandlingValue Batch content
        /// </summary>
        private string ErrorHandlingValue
        {
            get
            {
                // Abort and Ignore map to their words; any other value falls to "ask", although
                // ErrorHandling omits the switch for AskForConfirm.
                switch (Cp.Options.Package.PackTransaction)
                {
                    case Options.ErrorHandling.Abort:
                        return "abort";
                    case Options.ErrorHandling.Ignore:
                        return "ignore";
                    default:
                        return "ask";
                }
            }
        }

        /// <summary>
        /// Gets Legal Batch content
        /// </summary>
        private string Legal
        {
            get
            {
                string legal = Cp.Options.Package.Legal;
                return !Cp.Options.Package.UseLegal || string.IsNullOrEmpty(legal) ? string.Empty
                    : $@" /package_legal:""{legal}""";
            }
        }

        /// <summary>
        /// Gets PackageCompression Batch content
        /// </summary>
        private string PackageCompression => !Cp.Options.Package.NetCompression ? string.Empty : " /package_compression";

        /// <summary>
        /// Gets Batch content
        /// </summary>
        /// <returns>Batch content</returns>
        private string GetBatchContent()
        {
            // Every fragment is empty or starts with a space, so plain appending keeps switches
            // apart; with only compression on the result is ' /package_compression'.
            StringBuilder retVal = new StringBuilder();

            retVal.Append(Author);
            retVal.Append(Comments);
            retVal.Append(Legal);
            retVal.Append(Company);
            retVal.Append(PackageCompression);
            retVal.Append(ErrorHandling);
            retVal.Append(PackageAppName);

            return retVal.ToString();
        }
    }
}
