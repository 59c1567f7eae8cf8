using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Helper
{
    /// <summary>
    /// Handles all compatibility releated operations.
    /// </summary>
    public static class CompatibilityHelper
    {
        /// <summary>
        /// Determines whether the specified SQL object class is type Azure compatible.
        /// </summary>
        /// <param name="objClass">The SQL object class.</param>
        /// <returns>
        /// <c>true</c> if the specified SQL object class is azure compatible; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsTypeAzureCompatible(SqlObjClass objClass)
        {
            // Classes not listed here are treated as not scriptable for an Azure target;
            // DDLDBTrigger, Rule, Default and Sequence are only accepted by the V12 check below.
            return objClass == SqlObjClass.Table || objClass == SqlObjClass.View || objClass == SqlObjClass.Function ||
                   objClass == SqlObjClass.StoredProc || objClass == SqlObjClass.Index ||
                   objClass == SqlObjClass.Trigger || objClass == SqlObjClass.UserDefinedType ||
                   objClass == SqlObjClass.DDLTrigger || objClass == SqlObjClass.UserStatistic ||
                   objClass == SqlObjClass.Schema || objClass == SqlObjClass.Synonym;
        }

        /// <summary>
        /// Determines whether the specified SQL object class is type Azure V12 compatible.
        /// </summary>
        /// <param name="objClass">The SQL object class.</param>
        /// <returns>
        /// <c>true</c> if the specified SQL object class is type Azure V12 compatible; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsTypeAzureV12Compatible(SqlObjClass objClass)
        {
            // Superset of the plain Azure list; a new object class is rejected for V12 targets
            // until it is added here.
            return objClass == SqlObjClass.Table ||
                   objClass == SqlObjClass.View || objClass == SqlObjClass.Function ||
                   objClass == SqlObjClass.StoredProc || objClass == SqlObjClass.Index ||
                   objClass == SqlObjClass.Trigger || objClass == SqlObjClass.UserDefinedType ||
                   objClass == SqlObjClass.DDLTrigger || objClass == SqlObjClass.DDLDBTrigger ||
                   objClass == SqlObjClass.UserStatistic ||
                   objClass == SqlObjClass.Schema || objClass == SqlObjClass.Synonym ||
                   objClass == SqlObjClass.Rule || objClass == SqlObjClass.Default ||
                   objClass == SqlObjClass.UserTableType || objClass == SqlObjClass.PartitionFunction ||
                   objClass == SqlObjClass.PartitionScheme || objClass == SqlObjClass.FileTable ||
                   objClass == SqlObjClass.SecurityPolicy || objClass == SqlObjClass.PlanGuide ||
                   objClass == SqlObjClass.ExternalTable || objClass == SqlObjClass.FullTextIndex ||
                   objClass == SqlObjClass.ExternalStream || objClass == SqlObjClass.ExternalResourcePool ||
                   objClass == SqlObjClass.ExternalDataSource || objClass == SqlObjClass.ExternalFileFormat ||
                   objClass == SqlObjClass.ExternalLibrary || objClass == SqlObjClass.Sequence;
        }

        /// <summary>
        /// Determines whether [is event type compatible] [the specified event type].
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="scl">The SCL.</param>
        public static bool IsEventTypeCompatible(Sql2005EventType eventType, ScriptCompatibilityLevel scl)
        {
            // Relies on ScriptCompatibilityLevel values rising with server version, so every level
            // below SqlServer2012 also fails the 2014 check further down.
            if (((int)scl) < (int)ScriptCompatibilityLevel.SqlServer2012)
                if (string.Compare(eventType.Name, "CREATE_SEARCH_PROPERTY_LIST") == 0
                || (string.Compare(eventType.Name, "ALTER_SEARCH_PROPERTY_LIST") == 0)
                || (string.Compare(eventType.Name, "DROP_SEARCH_PROPERTY_LIST") == 0)
                || (string.Compare(eventType.Name, "CREATE_SEQUENCE") == 0)
                || (string.Compare(eventType.Name, "ALTER_SEQUENCE") == 0)
                || (string.Compare(eventType.Name, "DROP_SEQUENCE") == 0))
                    return false;

            // Audit events are only allowed from SqlServer2014 on; names are compared
            // case-sensitively, so a differently cased name passes through as compatible.
            if (((int)scl) < (int)ScriptCompatibilityLevel.SqlServer2014)
                if (string.Compare(eventType.Name, "CREATE_AUDIT") == 0
                || (string.Compare(eventType.Name, "DROP_AUDIT") == 0)
                || (string.Compare(eventType.Name, "ALTER_AUDIT") == 0))
                    return false;

            // Any event not named above is accepted at every compatibility level.
            return true;
        }
    }
}
