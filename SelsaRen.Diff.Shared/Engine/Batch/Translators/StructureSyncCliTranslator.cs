/*
 * Builds the structure synchronization switches from project options: owner handling first, then
 * the space-separated struct sync option codes.
 */
using System.Text;

namespace SelsaRen.Diff.Shared.Engine.Batch.Translators
{
    public class StructureSyncCliTranslator : CliTranslator
    {
		internal override string BatchContent => GetBatchContent();

        private string ManageOwners
        {
			get
			{
				// There is no switch at all when owner management is off. Otherwise each owner
				// mode maps to one code, and any other value gives n.
				if(!Cp.Options.ManageOwners)
					return string.Empty;
			
				StringBuilder content = new StringBuilder(" /manage_owners:");
			
				switch(Cp.Options.OwnersIncludingType)
				{
					case IncludingOwners.Include:
						return content.Append("i").ToString();
						
					case IncludingOwners.ExcludeAlways:
						return content.Append("ea").ToString();
			
					case IncludingOwners.ExcludeIfDifferentFromConnected:
						return content.Append("encu").ToString();
						
					case IncludingOwners.ExcludeIfDifferentFromDbo:
						return content.Append("endo").ToString();
			
					default:
						return content.Append("n").ToString();
				}
			}
		}
		
		private string ObjectsToSynchronize
        {
			get
			{
				return string.Empty;
			}
		}

		private string StructSyncOptions
        {
			get
			{
				// Codes are space-separated, with n when none is enabled. CheckForExistence plus
				// UseDropCreateInsteadOfAlter gives " /struct_sync_options:cfoe udc" once the
				// trailing space is trimmed.
				StringBuilder content = new StringBuilder(" /struct_sync_options:");

				if (Cp.Options.AddWithEncryption)
					content.Append("awe ");

				if (Cp.Options.AddWithValues)
					content.Append("awv ");

				if (Cp.Options.CheckForExistence)
					content.Append("cfoe ");

				if (Cp.Options.StructureSynchronization.DisableDdlTriggers)
					content.Append("ddt ");

				if (Cp.Options.IncludeDependentObjects)
					content.Append("iddo ");

				if (Cp.Options.CommonGeneral.IncludeError)
					content.Append("ith ");

				if (Cp.Options.StructureSynchronization.ScriptUseForDatabase)
					content.Append("sud ");

				if (Cp.Options.UseDropCreateInsteadOfAlter)
					content.Append("udc ");

				if (Cp.Options.UseDropCreateInsteadOfAlterTables)
					content.Append("udct ");

				if(content.ToString().CompareTo(" /struct_sync_options:") == 0)
					content.Append("n");
				
				return content.ToString().TrimEnd(' ');		
			}
		}
		
		/// <summary>
		/// This order fixes the order of the switches in the output.
		/// </summary>
		private string GetBatchContent()
		{
			var content = new StringBuilder();
			content.Append(ManageOwners);
			content.Append(StructSyncOptions);
			content.Append(ObjectsToSynchronize);
			return content.ToString();
		}
    }
}
