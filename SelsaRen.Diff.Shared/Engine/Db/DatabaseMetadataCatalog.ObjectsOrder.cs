using System;
using System.Collections.Generic;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Db
{
    /// <summary>
    /// Ordering of the parsed objects by their dependencies.
    /// </summary>
    public partial class DatabaseMetadataCatalog
    {
        /// <summary>
        /// Keeps the parsed objects that have no scripting object for the lookup by name, and
        /// gives every scripted object its Order: a number of its own on either side (the sync
        /// script sorts by it, and a source object may take its destination's), above the Orders of
        /// what it depends on (a circular reference is not followed again), so
        /// objects are created after what they use.
        /// </summary>
        private void InvestigateObjectsOrder()
        {
            foreach (ParsedObject parsed in Parser.GetAllParsedObjects())
            {
                if (parsed.ScripterSqlObject == null)
                {
                    parsedObjectsWithoutDependentSqlObject.Add(new DiffParsedObject(parsed));
                }
            }

            Dictionary<string, long> orders = new Dictionary<string, long>(StringComparer.Ordinal);
            HashSet<string> visiting = new HashSet<string>(StringComparer.Ordinal);
            foreach (DiffParsedObject dp in parsedObjects.Values)
            {
                OrderOf(dp.ParserObject, orders, visiting);
            }
        }

        /// <summary>The last Order given, counted over both sides, so no two objects share one.</summary>
        private static long s_lastOrder;

        private long OrderOf(ParsedObject parsed, Dictionary<string, long> orders, HashSet<string> visiting)
        {
            string key = parsed.ScripterSqlObject.Key;
            long order;
            if (orders.TryGetValue(key, out order))
            {
                return order;
            }
            if (!visiting.Add(key))
            {
                return 0;
            }

            if (parsed.Dependencies != null)
            {
                foreach (Dependency dependency in parsed.Dependencies)
                {
                    DiffParsedObject used;
                    if (dependency.ScripterSqlObject != null && dependency.ScripterSqlObject.Key != key &&
                        parsedObjects.TryGetValue(dependency.ScripterSqlObject.Key, out used))
                    {
                        OrderOf(used.ParserObject, orders, visiting);
                    }
                }
            }
            visiting.Remove(key);
            order = System.Threading.Interlocked.Increment(ref s_lastOrder);
            orders[key] = order;

            SqlObject sqlObject = parsed.ScripterSqlObject as SqlObject;
            if (sqlObject != null)
            {
                sqlObject.Order = order;
            }
            return order;
        }
    }
}
