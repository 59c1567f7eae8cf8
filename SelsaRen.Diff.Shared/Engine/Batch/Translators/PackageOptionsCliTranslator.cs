/*
 * Builds the package-related command-line switches from the current project's package options,
 * through one lazily created shared instance. A text switch is emitted only when its Use flag is
 * set and its value is non-empty. Values are quoted as they are given, and GetBatchContent joins
 * the fragments in a fixed order.
 */
using System;
using System.Text;

namespace SelsaRen.Diff.Shared.Engine.Batch.Translators
{
    public class PackageOptionsCliTranslator : CliTranslator
    {
		/// <summary>
		/// Lazy creates the instance on first access, and in its default mode that creation is
		/// thread-safe.
		/// </summary>
		private static readonly Lazy<PackageOptionsCliTranslator> s_instance = 
		    new Lazy<PackageOptionsCliTranslator>(() => new PackageOptionsCliTranslator());

        public static PackageOptionsCliTranslator Instance => s_instance.Value;

        internal override string BatchContent => GetBatchContent();

        private string PackageAppName
		{
			get
			{
				// Writes the package app name into the shared TagsHelper instance before GetName
				// is called. The write happens even when the switch is then omitted, so the helper
				// keeps this template afterwards.
				UI.TagsHelper.Instance.Template = Cp.Options.Package.PackageAppName;
				string tagsReplacedText = UI.TagsHelper.Instance.GetName();
				// Tag replacement runs before the check, so a name whose replaced text comes out
				// empty is omitted as well.
				if (!Cp.Options.Package.UsePackageAppName || string.IsNullOrEmpty(tagsReplacedText))
					return string.Empty;
				
				return string.Format(" /package_name:\"{0}\"", tagsReplacedText);
			}
		}
        private string Author
        {
            get
            {
				string author = Cp.Options.Package.Author;
				if (!Cp.Options.Package.UseAuthor || string.IsNullOrEmpty(author))
					return string.Empty;
				
				return string.Format(" /package_author:\"{0}\"", author);
            }
        }

        private string Comments
        {
			get
			{
				string comments = Cp.Options.Package.Comments;
                if (!Cp.Options.Package.UseComments || string.IsNullOrEmpty(comments))
					return string.Empty;
				
				return string.Format(" /package_comments:\"{0}\"", comments);
			}
        }

        private string Company
        {
			get
			{
				string company = Cp.Options.Package.Company;
                if (!Cp.Options.Package.UseCompany || string.IsNullOrEmpty(company))
					return string.Empty;
				
				return string.Format(" /package_company:\"{0}\"", company);
			}
        }
		
		private string ErrorHandling
		{
			get
			{
				// AskForConfirm emits no switch; Abort, for example, gives /package_error:"abort".
				if (Cp.Options.Package.PackTransaction == Options.ErrorHandling.AskForConfirm)
					return string.Empty;
				
				return string.Format(" /package_error:\"{0}\"", ErrorHandlingValue);
			}
		}
		
		private string ErrorHandlingValue
		{
			get
			{
			    switch(Cp.Options.Package.PackTransaction)
			    {
			        case Options.ErrorHandling.Abort:
			        return "abort";
			        
			        case Options.ErrorHandling.Ignore:
			        return "ignore";

			        // Reached only for values other than Abort, Ignore and AskForConfirm, since
			        // ErrorHandling returns early for AskForConfirm.
			        default:
			        return "ask";
			    }
			}
		}
        
        private string Legal
        {
			get
			{
				string legal = Cp.Options.Package.Legal;
                if (!Cp.Options.Package.UseLegal || string.IsNullOrEmpty(legal))
					return string.Empty;
				
				return string.Format(" /package_legal:\"{0}\"", legal);
			}

        }

		private string PackageCompression
		{
			get
			{
                if(!Cp.Options.Package.NetCompression)
				    return string.Empty;
				
				return " /package_compression";
			}
		}
		
		private string GetBatchContent()
		{
			var content = new StringBuilder();
			content.Append(Author);
			content.Append(Comments);
			content.Append(Legal);
			content.Append(Company);
			content.Append(PackageCompression);
			content.Append(ErrorHandling);
			content.Append(PackageAppName);
			return content.ToString();
		}
    }
}
