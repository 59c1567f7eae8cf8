using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Engine;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI;

namespace SelsaRen.Diff.Shared.Cli
{
    /// <summary>
    /// The comparison summary: per loaded object type, the number of objects only in the source,
    /// only in the destination, different and equal, with the totals. It is printed (command line)
    /// and/or written to a file.
    /// </summary>
    internal class CliComparisonSummary
    {
        #region Fields
        private const string RowFormat = "{0,-35} {1,12} {2,17} {3,10} {4,8}";

        private readonly bool m_writeToFile;
        private readonly string m_fileName;
        #endregion

        #region Constructor
        /// <param name="writeToFile">True to write the summary to the file.</param>
        /// <param name="fileName">The file the summary is written to.</param>
        internal CliComparisonSummary(bool writeToFile, string fileName)
        {
            m_writeToFile = writeToFile;
            m_fileName = fileName;
        }
        #endregion

        #region Events
        /// <summary>
        /// Receives each printed line of the summary.
        /// </summary>
        internal event DelegateOnConsoleWriteLine OnMessagePrint;
        #endregion

        #region Methods
        /// <summary>
        /// Builds the summary of the current project's comparison; prints it when print is true and
        /// writes it to the file when that was asked for.
        /// </summary>
        internal void CreateComparisonSummary(bool print)
        {
            CoreProject project = Commons.CurrentProject;
            List<string> lines = new List<string>();
            lines.Add(CliStrings.ComparisonSummary_Header);
            lines.Add(string.Format(CultureInfo.InvariantCulture, RowFormat, CliStrings.ComparisonSummary_ObjectTypeHeader,
                HtmlReport.InSourceOnly, HtmlReport.InDestinationOnly, HtmlReport.Different, HtmlReport.Equal));

            int sourceOnly = 0, destinationOnly = 0, different = 0, equal = 0;
            int columns = project.IsSql2005Compatible ? 2 : 1;
            for (int column = 0; column < columns; column++)
            {
                for (int i = 0; i < HtmlDatabaseBase.SqlClasses.GetLength(0); i++)
                {
                    SqlObjClass cls = HtmlDatabaseBase.SqlClasses[i, column];
                    if (cls == default(SqlObjClass) || !project.Options.Load[cls])
                    {
                        continue;
                    }
                    IMatchedObjectsCollection col = project.Catalog[cls];
                    if (col == null)
                    {
                        continue;
                    }
                    lines.Add(string.Format(CultureInfo.InvariantCulture, RowFormat, col.Caption,
                        col.CountMasterOnly, col.CountTargetOnly, col.CountNotEqual, col.CountEqual));
                    sourceOnly += col.CountMasterOnly;
                    destinationOnly += col.CountTargetOnly;
                    different += col.CountNotEqual;
                    equal += col.CountEqual;
                }
            }
            lines.Add(string.Format(CultureInfo.InvariantCulture, RowFormat, CliStrings.ComparisonSummary_ObjectTypeTotal,
                sourceOnly, destinationOnly, different, equal));

            if (print && OnMessagePrint != null)
            {
                foreach (string line in lines)
                {
                    OnMessagePrint(line);
                }
            }
            if (m_writeToFile && !string.IsNullOrEmpty(m_fileName))
            {
                string folder = Path.GetDirectoryName(Path.GetFullPath(m_fileName));
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                File.WriteAllLines(m_fileName, lines, Encoding.UTF8);
            }
        }
        #endregion
    }
}
