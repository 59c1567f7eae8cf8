/*
 * Turns the structure comparison options on Cp.Options into command-line switches: column
 * association with its degree of similarity, general ignore codes and table-attribute ignore
 * codes. Both ignore switches follow one pattern: each enabled option appends a short code and a
 * space, a bare prefix receives n, and the trailing space is trimmed. GetBatchContent joins the
 * association switch, which may be empty, with the two ignore switches, which are always present.
 */
using System.Text;

namespace SelsaRen.Diff.Engine.Batch.Translators
{
    /// <summary>
    /// Class used to translate structure comparison options
    /// </summary>
    public class StructureComparisonCliTranslator : CliTranslator
    {
        #region Overrides of CliTranslator

        /// <summary>
        /// Gets Batch content
        /// </summary>
        internal override string BatchContent => GetBatchContent();

        #endregion

        /// <summary>
        /// Gets AssociateColumns part of Batch content
        /// </summary>
        private string AssociateColumns
        {
            get
            {
                // Written only when similar columns are associated, e.g. ' /associate_columns:80'
                // when DegreeOfSimilarity formats as 80.
                return !Cp.Options.AssociateSimilar ? string.Empty : $@" /associate_columns:{Cp.Options.DegreeOfSimilarity}";
            }
        }

        /// <summary>
        /// Gets IgnoreGeneral part of Batch content
        /// </summary>
        private string IgnoreGeneral
        {
            get
            {
                // Codes are separated by spaces with none after the colon; permissions and case
                // enabled give ' /ignore_general:ip ic' after the final trim.
                StringBuilder sb = new StringBuilder(" /ignore_general:");
                if (Cp.Options.IgnorePermissions)
                {
                    sb.Append("ip ");
                }
                if (Cp.Options.IgnoreANSIOptions)
                {
                    sb.Append("iao ");
                }
                if (Cp.Options.IgnoreCaseInNames)
                {
                    sb.Append("icin ");
                }
                if (Cp.Options.IgnoreExtendedProperties)
                {
                    sb.Append("iep ");
                }
                // One code covers bound defaults and bound rules together, so ibrd is written only
                // when both are ignored; ignoring just one adds nothing.
                if (Cp.Options.IgnoreBoundDefaults && Cp.Options.IgnoreBoundRules)
                {
                    sb.Append("ibrd ");
                }
                if (Cp.Options.IgnoreComments)
                {
                    sb.Append("icm ");
                }
                if (Cp.Options.IgnoreSpace)
                {
                    sb.Append("iws ");
                }
                if (Cp.Options.IgnoreCase)
                {
                    sb.Append("ic ");
                }
                if (Cp.Options.IgnoreSystemObjects)
                {
                    sb.Append("iso ");
                }
                if (Cp.Options.IgnoreReplicationTriggers)
                {
                    sb.Append("irt ");
                }
                if (Cp.Options.IgnoreDmlTriggersOrder)
                {
                    sb.Append("ito ");
                }
                if (Cp.Options.IgnoreServerAndDatabaseInSynonyms)
                {
                    sb.Append("isds ");
                }
                if (Cp.Options.IgnoreDatabaseProperties)
                {
                    sb.Append("idep ");
                }
                if (Cp.Options.IgnoreAuthorization)
                {
                    sb.Append("iau ");
                }
                if (Cp.Options.IgnoreWithEncryption)
                {
                    sb.Append("iwe ");
                }
                if (Cp.Options.IgnoreNewObjects)
                {
                    sb.Append("ino ");
                }
                if (Cp.Options.IgnoreInvalidObjects)
                {
                    sb.Append("iio ");
                }

                // An unchanged builder means no option matched, and n marks the empty set so the
                // switch still has a value.
                if (sb.ToString().CompareTo(" /ignore_general:") == 0)
                {
                    sb.Append("n");
                }

                // TrimEnd drops the space left after the last code; the n case has none.
                return sb.ToString().TrimEnd(' ');
            }
        }

        /// <summary>
        /// Gets IgnoreTableAttribites part of Batch content
        /// </summary>
        private string IgnoreTableAttributes
        {
            get
            {
                // Same scheme as IgnoreGeneral with one code per flag; collations and foreign keys
                // give ' /ignore_table_attributes:iclt ifk'.
                StringBuilder sb = new StringBuilder(" /ignore_table_attributes:");
                if (Cp.Options.IgnoreCollations)
                {
                    sb.Append("iclt ");
                }
                if (Cp.Options.IgnoreColumnOrders)
                {
                    sb.Append("ico ");
                }
                if (Cp.Options.IgnoreChecks)
                {
                    sb.Append("icdc ");
                }
                if (Cp.Options.IgnoreConstraintNames)
                {
                    sb.Append("icn ");
                }
                if (Cp.Options.IgnoreFileGroups)
                {
                    sb.Append("ids ");
                }
                if (Cp.Options.IgnoreDataCompression)
                {
                    sb.Append("idc ");
                }
                if (Cp.Options.IgnoreForeignKeys)
                {
                    sb.Append("ifk ");
                }
                if (Cp.Options.IgnoreFullTextIndexes)
                {
                    sb.Append("ifti ");
                }
                if (Cp.Options.IgnoreIndexesName)
                {
                    sb.Append("iin ");
                }
                if (Cp.Options.IgnoreIndexes)
                {
                    sb.Append("ii ");
                }
                if (Cp.Options.IgnorePrimaryKeys)
                {
                    sb.Append("ipk ");
                }
                if (Cp.Options.IgnoreSecondaryAttributes)
                {
                    sb.Append("iaic ");
                }
                if (Cp.Options.IgnoreStatistics)
                {
                    sb.Append("is ");
                }
                if (Cp.Options.IgnoreUniques)
                {
                    sb.Append("iuc ");
                }
                if (Cp.Options.IgnoreUserDefinedDataTypes)
                {
                    sb.Append("iut ");
                }
                if (Cp.Options.IgnoreWithNoCheck)
                {
                    sb.Append("iwnc ");
                }
                if (Cp.Options.IgnoreFillfactor)
                {
                    sb.Append("ifc ");
                }
                if (Cp.Options.IgnoreNotForReplication)
                {
                    sb.Append("infr ");
                }
                if (Cp.Options.IgnoreIndexLock)
                {
                    sb.Append("ipl ");
                }
                if (Cp.Options.IgnoreIndexSortOrder)
                {
                    sb.Append("iiso ");
                }
                if (Cp.Options.IgnoreForeignKeysActions)
                {
                    sb.Append("ifka ");
                }
                if (Cp.Options.IgnoreIdentity)
                {
                    sb.Append("iid ");
                }
                // Identity and identity seed-and-increment are independent codes, so enabling only
                // the second writes iisi without iid.
                if (Cp.Options.IgnoreIdentitySeedAndIncrement)
                {
                    sb.Append("iisi ");
                }
                if (Cp.Options.IgnoreChangeTracking)
                {
                    sb.Append("ict ");
                }
                if (Cp.Options.IgnoreNextFileGroups)
                {
                    sb.Append("infg ");
                }

                // A bare prefix means nothing was ignored, so n is appended.
                if (sb.ToString().CompareTo(" /ignore_table_attributes:") == 0)
                {
                    sb.Append("n");
                }

                return sb.ToString().TrimEnd(' ');
            }
        }

        /// <summary>
        /// Gets Batch content
        /// </summary>
        /// <returns>Batch content</returns>
        private string GetBatchContent()
        {
            // AssociateColumns is empty when disabled, so the result begins with either '
            // /associate_columns:' or ' /ignore_general:'; each fragment carries its own leading
            // space.
            StringBuilder retVal = new StringBuilder();

            retVal.Append(AssociateColumns);
            retVal.Append(IgnoreGeneral);
            retVal.Append(IgnoreTableAttributes);

            return retVal.ToString();
        }
    }
}
