using System;
using System.IO;
using SelsaRen.Diff.Shared.Engine.Db;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Shared.Engine.Datasources
{
    /// <summary>
    /// Snapshot based datasource for comparison engine
    /// </summary>
    public class SnapshotDataSource : IDatasource
    {
        private Snapshot m_snapshot;
        private readonly string m_snapshotFile;
        /// <summary>
        /// Construct a snapshot datasource
        /// </summary>
        /// <param name="fileName">Metadata snapshot file</param>
        public SnapshotDataSource(string fileName)
        {
            m_snapshotFile = fileName;
        }
        /// <summary>
        /// Construct a snapshot datasource
        /// </summary>
        /// <param name="s">Initialize metadata from snapshot</param>
        public SnapshotDataSource(Snapshot s)
        {
            // A supplied snapshot is reused as is by Load; it is disposed when Free or Dispose
            // runs.
            m_snapshotFile = s.FileName;
            m_snapshot = s;
        }

        /// <summary>
        /// Datasource type
        /// </summary>
        public DiffDataSourceType DatasourceType
        {
            get { return DiffDataSourceType.Snapshot; }
        }
        /// <summary>
        /// Loads metadata from snapshot into comparison engine instance
        /// </summary>
        /// <remarks>Forced refresh closes the file to facilitate overwriting</remarks>
        public void Load(bool forceRefresh, Scripting scripting)
        {
            // Forcing a refresh disposes the snapshot so its file is closed and can be
            // overwritten; the next load reopens it from m_snapshotFile.
            if (forceRefresh)
                Free();

            scripting.Free();
            try
            {
                // The snapshot is opened lazily and kept open between loads unless a refresh is
                // forced.
                if (m_snapshot == null)
                    m_snapshot = new Snapshot(m_snapshotFile);
                scripting.LoadSnapshot(m_snapshot.GetStream());
            }
            catch (FormatException ex)
            {
                var sb = new System.Text.StringBuilder();
                // The format case appends a second message and formats with the current culture,
                // unlike the other two handlers.
                sb.AppendFormat(strings.UnableToLoadSnapshot, m_snapshotFile);
                sb.Append(strings.InvalidFormatOfSnapshotFile);
                throw new DatasourceException(sb.ToString(), ex);
            }
            catch (IOException ex)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, strings.UnableToLoadSnapshot, m_snapshotFile);
                throw new DatasourceException(message, ex);
            }
            catch (System.ApplicationException ex)
            {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, strings.UnableToLoadSnapshot, m_snapshotFile);
                throw new DatasourceException(message, ex);
            }
        }
        /// <summary>
        /// Clears all comparison engine instance metadata
        /// </summary>
        public void Free()
        {
            if (m_snapshot != null)
            {
                m_snapshot.Dispose();
                m_snapshot = null;
            }
        }

        public void Dispose()
        {
            if (m_snapshot != null)
            {
                m_snapshot.Dispose();
            }
        }
    }
}
