/*
 * Produces the structure synchronization switches: owner handling, sync option codes and an
 * objects part that yields an empty string. ManageOwners is omitted entirely when owner management
 * is off, while StructSyncOptions is always present and follows the code-list pattern with n when
 * no option is set.
 */
using System.Text;

namespace SelsaRen.Diff.Engine.Batch.Translators
{
    /// <summary>
    /// Class used to translate structure synchronization options
    /// </summary>
    public class StructureSyncCliTranslator : CliTranslator
    {
        #region Overrides of CliTranslator

        /// <summary>
        /// Gets Batch content
        /// </summary>
        internal override string BatchContent => GetBatchContent();

        #endregion

        /// <summary>
        /// Gets ManageOwners part of Batch content
        /// </summary>
        private string ManageOwners
        {
            get
            {
                // Off means no switch at all, not ' /manage_owners:n'.
                if (!Cp.Options.ManageOwners)
                {
                    return string.Empty;
                }

                var retVal = new StringBuilder(" /manage_owners:");
                // Each listed IncludingOwners value returns its code at once;
                // ExcludeIfDifferentFromDbo gives ' /manage_owners:endo'.
                switch (Cp.Options.OwnersIncludingType)
                {
                    case IncludingOwners.Include:
                        return retVal.Append("i").ToString();
                    case IncludingOwners.ExcludeAlways:
                        return retVal.Append("ea").ToString();
                    case IncludingOwners.ExcludeIfDifferentFromConnected:
                        return retVal.Append("encu").ToString();
                    case IncludingOwners.ExcludeIfDifferentFromDbo:
                        return retVal.Append("endo").ToString();
                }

                // Reached only for a value not listed above, which is written as n.
                return retVal.Append("n").ToString();
            }
        }

        /// <summary>
        /// Gets ObjectsToSynchronize part of Batch content
        /// </summary>
        private string ObjectsToSynchronize => string.Empty;

        /// <summary>
        /// Gets StructSyncOptions part of Batch content
        /// </summary>
        private string StructSyncOptions
        {
            get
            {
                // Flags from Cp.Options and its StructureSynchronization and CommonGeneral groups
                // each add a code and a space; AddWithValues with UseDropCreateInsteadOfAlter
                // gives ' /struct_sync_options:awv udc' after trimming.
                StringBuilder retVal = new StringBuilder(" /struct_sync_options:");

                if (Cp.Options.AddWithEncryption)
                {
                    retVal.Append("awe ");
                }
                if (Cp.Options.AddWithValues)
                {
                    retVal.Append("awv ");
                }
                if (Cp.Options.CheckForExistence)
                {
                    retVal.Append("cfoe ");
                }
                if (Cp.Options.StructureSynchronization.DisableDdlTriggers)
                {
                    retVal.Append("ddt ");
                }
                if (Cp.Options.IncludeDependentObjects)
                {
                    retVal.Append("iddo ");
                }
                if (Cp.Options.CommonGeneral.IncludeError)
                {
                    retVal.Append("ith ");
                }
                if (Cp.Options.StructureSynchronization.ScriptUseForDatabase)
                {
                    retVal.Append("sud ");
                }
                if (Cp.Options.UseDropCreateInsteadOfAlter)
                {
                    retVal.Append("udc ");
                }
                if (Cp.Options.UseDropCreateInsteadOfAlterTables)
                {
                    retVal.Append("udct ");
                }

                // An unchanged prefix means no code was added, so n is written instead.
                if (retVal.ToString().CompareTo(" /struct_sync_options:") == 0)
                {
                    retVal.Append("n");
                }

                return retVal.ToString().TrimEnd(' ');
            }
        }

        /// <summary>
        /// Gets Batch content
        /// </summary>
        /// <returns>Batch content</returns>
        private string GetBatchContent()
        {
            StringBuilder retVal = new StringBuilder();

            retVal.Append(ManageOwners);
            retVal.Append(StructSyncOptions);
            // ObjectsToSynchronize is always empty, so this append leaves the result unchanged.
            retVal.Append(ObjectsToSynchronize);

            return retVal.ToString();
        }
    }
}
