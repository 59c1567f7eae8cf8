using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Properties;

namespace SelsaRen.Diff.Shared.Common
{
    /// <summary>
    /// Writes the comparison results as XML: both data sources, then one element per object the
    /// report options accept, with its status, its differences and, if chosen, both scripts.
    /// </summary>
    public class XmlReporter
    {
        #region Fields
        private readonly StructureHtmlOptions m_options;
        #endregion

        #region Constructor
        public XmlReporter(StructureHtmlOptions options)
        {
            m_options = options;
        }
        #endregion

        #region Properties
        private static CoreProject CoreProject
        {
            get { return Core.StructureProject; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the report to the file (overwritten) in the given encoding.
        /// </summary>
        public void Write(string filePath, Encoding enc)
        {
            AppLog.Info(strings.GenerationXmlReport);
            CoreProject.StageStart(ProgressStage.GenerationXmlReport, -1);
            // Taken once: it stamps the Date attribute and times the whole run.
            DateTime started = DateTime.Now;

            // The full path gives relative paths a folder. Creating that folder keeps the writer
            // from failing on a missing directory. A root path yields null and is skipped.
            string folder = Path.GetDirectoryName(Path.GetFullPath(filePath));
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // A null encoding means UTF-8 without a byte order mark.
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = enc ?? new UTF8Encoding(false), Indent = true };
            using (XmlWriter xw = XmlWriter.Create(filePath, settings))
            {
                xw.WriteStartDocument();
                xw.WriteStartElement("SchemaComparison");
                // "s" is the sortable yyyy-MM-ddTHH:mm:ss pattern in local time without an offset.
                // The invariant culture keeps the output the same on every machine.
                xw.WriteAttributeString("Date", started.ToString("s", CultureInfo.InvariantCulture));
                WriteDataSource(xw, "Source", CoreProject.Database1.DatabaseInfo);
                WriteDataSource(xw, "Destination", CoreProject.Database2.DatabaseInfo);

                xw.WriteStartElement("Objects");
                foreach (CatalogObject obj in ReportedObjects(CoreProject, m_options))
                {
                    CoreProject.UpdateProgress(strings.GenerationXmlReportFor + " " + CoreProject.GetQualifiedName(obj));
                    xw.WriteStartElement("Object");
                    xw.WriteAttributeString("Type", Engine.Helper.SqlHelper.SqlObjClassFullName(obj.ObjectClass));
                    // Owner and Name are always written, as empty strings when null, so readers
                    // can rely on both attributes.
                    xw.WriteAttributeString("Owner", obj.Owner ?? string.Empty);
                    xw.WriteAttributeString("Name", obj.Name ?? string.Empty);
                    xw.WriteAttributeString("Status", Status(obj));
                    if (m_options.DifferencesByObject)
                    {
                        // DifferencesList holds the candidate codes. Only codes whose flag is set
                        // in Diff are written.
                        foreach (DiffCode code in obj.DifferencesList)
                        {
                            if (obj.Diff.Get(code))
                            {
                                xw.WriteElementString("Difference", DiffItem.GetDescription(code));
                            }
                        }
                    }
                    if (m_options.IncludeScripts)
                    {
                        // Both script elements are always written when scripts are included. The
                        // side the object is missing from is empty.
                        xw.WriteElementString("SourceScript", obj.InSource ? obj.DDL1 : string.Empty);
                        xw.WriteElementString("DestinationScript", obj.InDestination ? obj.DDL2 : string.Empty);
                    }
                    xw.WriteEndElement();
                }
                xw.WriteEndElement();
                // Closes SchemaComparison. The Object elements were already closed by the loop's
                // end calls.
                xw.WriteEndElement();
                xw.WriteEndDocument();
            }

            AppLog.Info(strings.GenerationXmlReportFinished);
            AppLog.Info(string.Format(CultureInfo.CurrentCulture, "Generation XML report:{0}ms", DateTime.Now.Subtract(started).TotalMilliseconds));
        }

        private static void WriteDataSource(XmlWriter xw, string element, DiffDatabaseInfo info)
        {
            xw.WriteStartElement(element);
            xw.WriteAttributeString("Type", info.DiffSourceType.ToString());
            xw.WriteAttributeString("Name", info.DatasourceDisplayName ?? string.Empty);
            xw.WriteEndElement();
        }

        /// <summary>
        /// The status of an object in the report's words: in source only, in destination only,
        /// different or equal.
        /// </summary>
        internal static string Status(IMatchedObject obj)
        {
            // Source-only and destination-only are checked before Different, so a one-sided object
            // never reports as different or equal.
            if (obj.InMasterOnly)
            {
                return HtmlReport.InSourceOnly;
            }
            if (obj.InTargetOnly)
            {
                return HtmlReport.InDestinationOnly;
            }
            return obj.Different ? HtmlReport.Different : HtmlReport.Equal;
        }

        /// <summary>
        /// The objects of the loaded classes that the report options accept, class by class in the
        /// report order and sorted by key within a class.
        /// </summary>
        internal static IEnumerable<CatalogObject> ReportedObjects(CoreProject project, StructureHtmlOptions options)
        {
            // The second column of SqlClasses is walked only for 2005-compatible projects. All of
            // column 0 comes before any of column 1.
            int columns = project.IsSql2005Compatible ? 2 : 1;
            for (int column = 0; column < columns; column++)
            {
                for (int i = 0; i < HtmlDatabaseBase.SqlClasses.GetLength(0); i++)
                {
                    SqlObjClass cls = HtmlDatabaseBase.SqlClasses[i, column];
                    // Skips empty cells of the class table and classes that were not loaded.
                    if (cls == default(SqlObjClass) || !project.Options.Load[cls])
                    {
                        continue;
                    }
                    IMatchedObjectsCollection col = project.Structure.CollectionByType(cls);
                    if (col == null || col.Count == 0)
                    {
                        continue;
                    }
                    IDictionary dict = col.AsIDictionary;
                    // Keys are copied and sorted with the default comparer. They must be mutually
                    // comparable, or Sort throws InvalidOperationException.
                    ArrayList keys = new ArrayList(dict.Keys);
                    keys.Sort();
                    foreach (object key in keys)
                    {
                        // Entries that are not CatalogObject are skipped.
                        CatalogObject obj = dict[key] as CatalogObject;
                        if (obj != null && HtmlBase.CheckAcceptingObjectForReporting(obj, options))
                        {
                            // The method is lazy, so objects are read only as Write walks the
                            // loop.
                            yield return obj;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
