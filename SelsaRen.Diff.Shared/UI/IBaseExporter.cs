/*
 * Base for the export types: each subclass implements Export. All subclasses share project
 * accessors that read through to Commons at call time rather than holding their own copy.
 * GenerateTelemetryData turns the HTML options into telemetry parameters.
 */
using System.Collections.Generic;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.UI
{
    #region Base exporter class
    internal abstract class IBaseExporter
    {
        #region Properties
        /// <summary>
        /// Get the root project
        /// </summary>
        internal static DiffProject RootDiffProject => Commons.RootDiffProject;

        /// <summary>
        /// Get the current project
        /// </summary>
        protected static CoreProject CurrentProject => Commons.CurrentProject;
        #endregion

        #region Methods
        internal abstract void Export();

        /// <summary>
        /// Generates dictionary of parameters for telemetry
        /// </summary>
        /// <param name="htmlOptions">htmlOptions</param>
        public Dictionary<string, string> GenerateTelemetryData(StructureHtmlOptions htmlOptions)
        {
            // A null options object gives null rather than an empty dictionary, so callers must
            // accept a missing telemetry payload. Otherwise each of the six option values is
            // stored as its ToString text under a resource-string key.
            if (htmlOptions != null)
            {
                return new()
                {
                    { strings.TelemetryIncDiff, htmlOptions.Different.ToString()},
                    { strings.TelemetryIncEqual, htmlOptions.Equal.ToString()},
                    { strings.TelemetryIncSource, htmlOptions.SourceOnly.ToString()},
                    { strings.TelemetryIncDest, htmlOptions.DestinationOnly.ToString()},
                    { strings.TelemetryIncChecked, htmlOptions.CheckedOnly.ToString()},
                    { strings.TelemetryIncScripts, htmlOptions.IncludeScripts.ToString()},
                    };
            }
            return null;
        }
        #endregion
    }
    #endregion
}
