using SelsaRen.Common.Db;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Properties;
using SelsaRen.Common.Scripting;
using System;

namespace SelsaRen.Diff.Engine.Datasources
{
    /// <summary>
    /// SnapshotDataSource class
    /// </summary>
    public class SnapshotDataSource : IDatasource
    {
        #region Fields (2)

        private Snapshot m_snapshot;
        private readonly string m_snapshotFile;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Constructs instance of SnapshotDataSource class
        /// </summary>
        /// <param name="fileName"> File name </param>
        public SnapshotDataSource(string fileName)
        {
            m_snapshotFile = fileName;
        }

        /// <summary>
        /// Constructs instance of SnapshotDataSource class
        /// </summary>
        /// <param name="s"> Snapshot object </param>
        public SnapshotDataSource(Snapshot s)
        {
            // A snapshot passed in is owned from now on: Free and Dispose dispose it.
            m_snapshotFile = s.FileName;
            m_snapshot = s;
        }

        #endregion Constructors

        #region Properties (1)

        /// <summary>
        /// Gets DiffDataSourceType 
        /// </summary>
        public DiffDataSourceType DatasourceType
        {
            get { return DiffDataSourceType.Snapshot; }
        }

        #endregion Properties

        #region Methods (3)

        // Public Methods (3)

        /// <summary>
        /// Load data from source and feed it into supplied Scripting object
        /// </summary>
        /// <param name="forceRefresh"> Should data in this datasource be 
        /// refreshed from underlying storage </param>
        /// <param name="scripting"> Scripting object to use </param>
        /// <exception cref="DatasourceException"> Thrown if load fails for whatever reason </exception>
        public void Load(bool forceRefresh, Scripting scripting)
        {
            if (forceRefresh)
            {
                // Forcing a refresh disposes the cached snapshot so the file is read again below.
                Free();
            }
            scripting.Free();

            try
            {
                if (m_snapshot == null)
                    m_snapshot = new Snapshot(m_snapshotFile);

                scripting.LoadSnapshot(m_snapshot.GetStream());
            }
            catch (System.FormatException ex)
            {
                System.Text.StringBuilder message = new System.Text.StringBuilder();
                message.AppendFormat(SelsaRen.Diff.Properties.strings.UnableToLoadSnapshot, m_snapshotFile);
                message.Append(SelsaRen.Diff.Properties.strings.InvalidFormatOfSnapshotFile);
                throw new DatasourceException(message.ToString(), ex);
            }
            catch (System.IO.IOException ex)
            {
                string message = String.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    SelsaRen.Diff.Properties.strings.UnableToLoadSnapshot, m_snapshotFile);
                throw new DatasourceException(message, ex);
            }
            catch (System.ApplicationException ex)
            {
                string message = String.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    SelsaRen.Diff.Properties.strings.UnableToLoadSnapshot, m_snapshotFile);
                throw new DatasourceException(message, ex);
            }
        }

        /// <summary>
        /// Free occupied resources
        /// </summary>
        public void Free()
        {
            if (m_snapshot != null)
            {
                m_snapshot.Dispose();
                m_snapshot = null;
            }
        }

        /// <summary>
        /// Dispose used resources
        /// </summary>
        public void Dispose()
        {
            // Unlike Free, the reference is kept after disposal, so a later Load would reuse a
            // disposed snapshot.
            if (m_snapshot != null)
            {
                m_snapshot.Dispose();
            }
        }

        #endregion Methods
    }
}
