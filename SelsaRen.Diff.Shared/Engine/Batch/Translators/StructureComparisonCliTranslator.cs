/*
 * Builds the structure comparison switches for column association, general ignores and
 * table-attribute ignores, in that order. Each ignore switch lists one space-separated code per
 * enabled option. Both ignore switches are always emitted, using n when no option is enabled.
 */
using System.Text;

namespace SelsaRen.Diff.Shared.Engine.Batch.Translators
{
    public class StructureComparisonCliTranslator : CliTranslator
    {
        internal override string BatchContent => GetBatchContent();

        private string AssociateColumns
        {
			get
			{
				// Omitted when similar-column association is off. Otherwise the degree is passed
				// as it is, so a degree of 80 gives " /associate_columns:80".
				if(!Cp.Options.AssociateSimilar)
					return string.Empty;
				
				return string.Format(" /associate_columns:{0}", 
				    Cp.Options.DegreeOfSimilarity);
			}
        }

		private string IgnoreGeneral
        {
			get
			{
				// Each code is appended with a trailing space, and the final TrimEnd removes the
				// last one. IgnorePermissions plus IgnoreCase, for example, gives "
				// /ignore_general:ip ic".
				StringBuilder content = new StringBuilder(" /ignore_general:");
		
				if (Cp.Options.IgnorePermissions)				
					content.Append("ip ");
				
				if (Cp.Options.IgnoreANSIOptions)				
					content.Append("iao ");

				if (Cp.Options.IgnoreCaseInNames)
					content.Append("icin ");

				if (Cp.Options.IgnoreExtendedProperties)
					content.Append("iep ");

				// The single ibrd code covers both options, so it is added only when bound
				// defaults and bound rules are both ignored; either one alone adds nothing.
				if (Cp.Options.IgnoreBoundDefaults && Cp.Options.IgnoreBoundRules)
					content.Append("ibrd ");

				if (Cp.Options.IgnoreComments)
					content.Append("icm ");

				if (Cp.Options.IgnoreSpace)
					content.Append("iws ");

				if (Cp.Options.IgnoreCase)
					content.Append("ic ");

				if (Cp.Options.IgnoreSystemObjects)
					content.Append("iso ");

				if (Cp.Options.IgnoreReplicationTriggers)
					content.Append("irt ");

				if (Cp.Options.IgnoreDmlTriggersOrder)
					content.Append("ito ");

				if (Cp.Options.IgnoreServerAndDatabaseInSynonyms)
					content.Append("isds ");

				if (Cp.Options.IgnoreDatabaseProperties)
					content.Append("idep ");

				if (Cp.Options.IgnoreAuthorization)
					content.Append("iau ");

				if (Cp.Options.IgnoreWithEncryption)
					content.Append("iwe ");

				if (Cp.Options.IgnoreNewObjects)
					content.Append("ino ");

				if (Cp.Options.IgnoreInvalidObjects)
					content.Append("iio ");

				// An unchanged builder means no option was set, and n marks that explicitly
				// instead of leaving the list empty.
				if (content.ToString().CompareTo(" /ignore_general:") == 0)
					content.Append("n");
		
				return content.ToString().TrimEnd(' ');				
			}
        }

		private string IgnoreTableAttributes
        {
			get
			{
				// Follows the same scheme as IgnoreGeneral: codes with trailing spaces, n when
				// there are none, then the trailing space is trimmed.
				StringBuilder content = new StringBuilder(" /ignore_table_attributes:");
		
				if (Cp.Options.IgnoreCollations)				
					content.Append("iclt ");
				
				if (Cp.Options.IgnoreColumnOrders)				
					content.Append("ico ");

				if (Cp.Options.IgnoreChecks)				
					content.Append("icdc ");

				if (Cp.Options.IgnoreConstraintNames)				
					content.Append("icn ");

				if (Cp.Options.IgnoreFileGroups)				
					content.Append("ids ");

				if (Cp.Options.IgnoreDataCompression)				
					content.Append("idc ");

				if (Cp.Options.IgnoreForeignKeys)				
					content.Append("ifk ");

				if (Cp.Options.IgnoreFullTextIndexes)				
					content.Append("ifti ");

				if (Cp.Options.IgnoreIndexesName)				
					content.Append("iin ");

				if (Cp.Options.IgnoreIndexes)				
					content.Append("ii ");

				if (Cp.Options.IgnorePrimaryKeys)				
					content.Append("ipk ");

				if (Cp.Options.IgnoreSecondaryAttributes)				
					content.Append("iaic ");

				if (Cp.Options.IgnoreStatistics)				
					content.Append("is ");

				if (Cp.Options.IgnoreUniques)				
					content.Append("iuc ");

				if (Cp.Options.IgnoreUserDefinedDataTypes)				
					content.Append("iut ");

				if (Cp.Options.IgnoreWithNoCheck)				
					content.Append("iwnc ");
				
				if (Cp.Options.IgnoreFillfactor)				
					content.Append("ifc ");

				if (Cp.Options.IgnoreNotForReplication)				
					content.Append("infr ");

				if (Cp.Options.IgnoreIndexLock)				
					content.Append("ipl ");

				if (Cp.Options.IgnoreIndexSortOrder)				
					content.Append("iiso ");

				if (Cp.Options.IgnoreForeignKeysActions)				
					content.Append("ifka ");

				if (Cp.Options.IgnoreIdentity)				
					content.Append("iid ");

				if (Cp.Options.IgnoreIdentitySeedAndIncrement)				
					content.Append("iisi ");

				if (Cp.Options.IgnoreChangeTracking)				
					content.Append("ict ");

				if (Cp.Options.IgnoreNextFileGroups)				
					content.Append("infg ");

				if (content.ToString().CompareTo(" /ignore_table_attributes:") == 0)
					content.Append("n");
				
				return content.ToString().TrimEnd(' ');	
			}
        }
		
		/// <summary>
		/// This order fixes the switch order in the output; only the association fragment can be
		/// empty.
		/// </summary>
		private string GetBatchContent()
		{
			var content = new StringBuilder();
			content.Append(AssociateColumns);
			content.Append(IgnoreGeneral);
			content.Append(IgnoreTableAttributes);
			return content.ToString();
		}
    }
}
