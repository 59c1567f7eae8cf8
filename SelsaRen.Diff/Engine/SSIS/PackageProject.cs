/*
 * Compares SSIS packages between a master and a target connection. It reloads each side's package
 * metadata, pairs master packages with target packages, then runs a PackageCompareEngine on each
 * pair and stores the result on that pair. ReloadAndCompare runs the steps in a fixed order: the
 * integration-services check, ReloadMetadata, Map, then the comparison loop. The pair list is
 * shared state that Map rebuilds and Dispose clears. Progress goes out through two events:
 * StageStart announces a stage and its item count, and UpdateProgress sends one text per item;
 * both are skipped when no handler is attached.
 */
namespace SelsaRen.Diff.Engine.SSIS
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using SelsaRen.Diff.Properties;
    using SelsaRen.Diff.Engine.Options;
    using SelsaRen.Common.SsisLoader;
    using SelsaRen.Common.SsisCompareEngine;

    public class PackageProject : IDisposable
    {
        #region constructor/destructor

        /// <summary>
        /// Both sides start as file-based connections; because the connection properties have
        /// public setters, callers can swap in any other SSISConnection before reloading.
        /// </summary>
        public PackageProject()
        {
            ConnectionMaster = new FileSSISConnection();
            ConnectionTarget = new FileSSISConnection();
        }

        #endregion

        #region Events

        /// <summary>
        /// On stage start event
        /// </summary>
        internal event CoreProject.DelegateOnStageStart OnStageStart;

        /// <summary>
        /// Update progress event
        /// </summary>
        internal event CoreProject.DelegateOnUpdateProgress OnUpdateProgress;

        #endregion

        #region Fields

        /// <summary>
        /// List of compared packages
        /// </summary>
        private List<PackageComparisonResult> m_comparedPackages = new List<PackageComparisonResult>();

        #endregion

        #region Properties

        /// <summary>
        /// List of compared packages
        /// </summary>
        public List<PackageComparisonResult> ComparedPackages
        {
            // Returns the live list rather than a copy, so callers see pairs added by Map, results
            // filled in by ReloadAndCompare, and the clearing done by Dispose.
            get { return m_comparedPackages; }
        }

        /// <summary>
        /// Master connection
        /// </summary>
        public SSISConnection ConnectionMaster
        {
            get; set;
        }

        /// <summary>
        /// Target connection
        /// </summary>
        public SSISConnection ConnectionTarget
        {
            get; set;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Reload the packages metadata
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="options"></param>
        private void ReloadMetadataConnection(SSISConnection conn, SelsaRen.Diff.Engine.Options.SSISOptions options)
        {
            string textFormat = "Reloading package metadata for: {0}";
            string text;

            // Only the file-based case reloads packages one by one. The other cases reload just
            // the first package and share its PackageCompare with every package. A PackageType not
            // listed here falls through with no reload and no message.
            switch (conn.PackageType)
            {
                case SSISType.Package: // File-based
                    {
                        foreach (Package pkg in conn.Packages)
                        {
                            // Unchecked packages are skipped, which keeps the message count equal
                            // to the file-based count from ProgressBarCountForReloading.
                            if (pkg.Checked)
                            {
                                text = String.Format(textFormat, pkg.Path);
                                AppLog.Info(text);
                                UpdateProgress(text);
                                pkg.Reload(options);
                                // Each file package builds its version from its own freshly
                                // reloaded PackageCompare.
                                pkg.InitPackageVersion(pkg.PackageCompare);
                            }
                        }
                        break;
                    }
                case SSISType.SQLServerPackage: // MSDB
                    {
                        // If the connection object is not of the expected class, nothing is
                        // logged, reported or reloaded for it.
                        SQLServerSSISConnection sqlConn = conn as SQLServerSSISConnection;
                        if (sqlConn != null)
                        {
                            text = string.Format(textFormat, sqlConn.SqlServer.ServerName);
                            AppLog.Info(text);
                            UpdateProgress(text);
                            // With an empty package list the progress message is still sent, but
                            // nothing is reloaded.
                            if (conn.Packages.Count > 0)
                            {
                                // Only the first package is reloaded. Every package in the list,
                                // checked or not, then takes its version from that first package's
                                // PackageCompare, giving one progress message per connection.
                                conn.Packages[0].Reload(options);
                                foreach (Package t in conn.Packages)
                                {
                                    t.InitPackageVersion(conn.Packages[0].PackageCompare);
                                }
                            }
                        }

                        break;
                    }
                case SSISType.SSISDBCatalog: // SSIS catalog
                    {
                        SSISDBCatalogSSISConnection conSSISCatalog = conn as SSISDBCatalogSSISConnection;
                        if (conSSISCatalog != null)
                        {
                            text = String.Format(textFormat, conSSISCatalog.SqlServer.ServerName);
                            AppLog.Info(text);
                            UpdateProgress(text);
                            if (conn.Packages.Count > 0)
                            {
                                conn.Packages[0].Reload(options);
                                foreach (Package t in conn.Packages)
                                {
                                    t.InitPackageVersion(conn.Packages[0].PackageCompare);
                                }
                            }
                        }
                        break;
                    }
                case SSISType.SSISProjectFile: // SSIS project file
                    {
                        var conSSISProjectFile = conn as SSISProjectConnection;
                        if (conSSISProjectFile != null)
                        {
                            text = string.Format(textFormat, conSSISProjectFile.ProjectFile);
                            AppLog.Info(text);
                            UpdateProgress(text);
                            if (conn.Packages.Count > 0)
                            {
                                conn.Packages[0].Reload(options);
                                foreach (Package t in conn.Packages)
                                {
                                    t.InitPackageVersion(conn.Packages[0].PackageCompare);
                                }
                            }
                        }
                        break;
                    }
                case SSISType.SSIS: // SSIS
                    {
                        var srv = conn as SSISServerSSISConnection;
                        if (srv != null)
                        {
                            text = string.Format(textFormat, srv.Server);
                            AppLog.Info(text);
                            UpdateProgress(text);
                            if (conn.Packages.Count > 0)
                            {
                                conn.Packages[0].Reload(options);
                                foreach (Package t in conn.Packages)
                                {
                                    t.InitPackageVersion(conn.Packages[0].PackageCompare);
                                }
                            }
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Map the packages of both connections
        /// </summary>
        /// <param name="option"></param>
        public void Map(SelsaRen.Diff.Engine.Options.SSISOptions option)
        {
            string textFormat = "Matching package: {0}";

            AppLog.Info("Matching packages");
            // The stage count is the number of all master packages, checked or not.
            StageStart(ProgressStage.Matching, ConnectionMaster.Packages.Count);

            // Each call rebuilds the pairs from scratch, so calling Map again drops any results
            // from an earlier comparison.
            m_comparedPackages.Clear();

            // Used only as a set of targets already taken, so each target joins at most one pair.
            Dictionary<Package, Package> mapped = new Dictionary<Package, Package>();

            List<Package> masterPackages = new List<Package>();
            List<Package> targetPackages = new List<Package>();

            foreach (var masterPkg in ConnectionMaster.Packages)
            {
                if (masterPkg.Checked)
                {
                    masterPackages.Add(masterPkg);
                }
            }

            foreach (var targetPkg in ConnectionTarget.Packages)
            {
                if (targetPkg.Checked)
                {
                    targetPackages.Add(targetPkg);
                }
            }

            // With exactly one checked package on each side, the two are paired without IsMapped.
            // For example, master "Load" and target "Load_v2" are still compared even though their
            // names and GUIDs differ.
            if (masterPackages.Count == 1 && targetPackages.Count == 1)
            {
                string text = String.Format(textFormat, masterPackages[0].Path);
                AppLog.Info(text);
                UpdateProgress(text);
                m_comparedPackages.Add(new PackageComparisonResult(masterPackages[0], targetPackages[0]));
                return;
            }

            // Greedy pairing: each master takes the first untaken matching target, in list order,
            // and a master with no match is silently dropped. Example: masters X, X and targets X,
            // X give X1–X1 and X2–X2.
            foreach (var master in masterPackages)
            {
                string text = String.Format(textFormat, master.Path);
                AppLog.Info(text);
                UpdateProgress(text);
                foreach (Package target in targetPackages)
                {
                    if (this.IsMapped(master, target, option) && !mapped.ContainsKey(target))
                    {
                        m_comparedPackages.Add(new PackageComparisonResult(master, target));
                        mapped.Add(target, target);
                        break;
                    }
                }
            }

            // Also reached when no package is checked on either side, or when one side has a
            // single checked package and the other has none. The informational exception then
            // stops ReloadAndCompare before the comparison stage.
            if (m_comparedPackages.Count == 0)
            {
                throw new SsisPackageComparisonEngineException(
                    ExceptionType.Normal,
                    ExceptionSeverity.Informational,
                    GuiStrings.NoPackagesHaveBeenMapped);
            }
        }

        /// <summary>
        /// Is the packages mapped
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="option"></param>
        /// <returns></returns>
        private bool IsMapped(Package p1, Package p2, SelsaRen.Diff.Engine.Options.SSISOptions option)
        {
            // When MapByGUID is set, names are ignored entirely, and GUIDs always match
            // case-insensitively whatever IgnoreCaseInNamesMapping says.
            if (option.MapByGUID)
            {
                if (string.Equals(p1.Guid, p2.Guid, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            else
            {
                // Names compare with the invariant culture, so "Load" and "LOAD" match only when
                // IgnoreCaseInNamesMapping is set.
                if (string.Equals(p1.Name, p2.Name,
                    option.IgnoreCaseInNamesMapping ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Count of progress bar for reloading
        /// </summary>
        /// <param name="conn"></param>
        /// <returns></returns>
        private int ProgressBarCountForReloading(SSISConnection conn)
        {
            int count = 0;

            // Mirrors the message count of ReloadMetadataConnection: one per checked package for
            // file connections, and a flat 1 for every other type, even when the package list is
            // empty.
            if (conn.PackageType == SSISType.Package)
            {
                foreach (Package pkg in conn.Packages)
                {
                    if (pkg.Checked)
                    {
                        count++;
                    }
                }
            }
            else
            {
                count = 1;
            }

            return count;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reload the metadata
        /// </summary>
        /// <param name="options"></param>
        public void ReloadMetadata(SelsaRen.Diff.Engine.Options.SSISOptions options)
        {
            AppLog.Info("Reloading package metadata");
            // The stage total is the sum of both sides. For example, a file master with 3 of 5
            // packages checked plus a catalog target gives 3 + 1 = 4.
            StageStart(ProgressStage.Reloading, ProgressBarCountForReloading(ConnectionMaster) + ProgressBarCountForReloading(ConnectionTarget));
            // The master is reloaded before the target, so progress messages arrive in that order.
            ReloadMetadataConnection(ConnectionMaster, options);
            ReloadMetadataConnection(ConnectionTarget, options);
        }

        /// <summary>
        /// Reload the packages metadata and do comparision
        /// </summary>
        /// <param name="options"></param>
        public void ReloadAndCompare(SelsaRen.Diff.Engine.Options.SSISOptions options)
        {
            LogHelper.LogSSIS();
            // Checked before any reload, so nothing is touched when integration services are
            // absent. This failure uses Exception severity, unlike the informational no-pairs
            // case.
            if (!SSISConnection.CheckIntegrationServiceInstalled())
            {
                throw new SsisPackageComparisonEngineException(
                        ExceptionType.IntegrationServiceNotInstalled,
                        ExceptionSeverity.Exception,
                        "Integration service not installed. Please install integration services");
            }

            // Map throws when nothing pairs, so the comparison loop below runs only with at least
            // one pair. The PackageVersion objects compared later are the ones built during this
            // reload.
            this.ReloadMetadata(options);
            this.Map(options);

            string textFormat = "Comparing packages: {0}-{1}";

            AppLog.Info("Comparing packages");
            StageStart(ProgressStage.Comparing, m_comparedPackages.Count);

            PackageCompareEngine comparer = new PackageCompareEngine();
            foreach (PackageComparisonResult map in m_comparedPackages)
            {
                string text = String.Format(textFormat, map.Package1.Name, map.Package2.Name);
                AppLog.Info(text);
                UpdateProgress(text);
                // These are static settings, so they apply process-wide and are set again before
                // each pair from the current options.
                PackageElementComparisonResult.MaxLevel = 0;
                ComparisonOperator.IgnoreCase = options.IgnoreCase;
                ComparisonOperator.IgnoreLeadingTrailingSpaces = options.IgnoreLeadingTrailingSpaces;
                ComparisonOperator.IgnoreWhiteSpaces = options.IgnoreWhiteSpaces;

                // Removing the location from both versions keeps it out of the comparison. The
                // removal changes the stored versions and lasts until the next reload rebuilds
                // them.
                string key = "PackageLocation";
                if (map.Package1.PackageVersion.Properties.ContainsKey(key))
                {
                    map.Package1.PackageVersion.Properties.Remove(key);
                }
                if (map.Package2.PackageVersion.Properties.ContainsKey(key))
                {
                    map.Package2.PackageVersion.Properties.Remove(key);
                }

                // The result is stored on the pair itself and is read back through
                // ComparedPackages.
                map.ComparisonResult = comparer.ComparisonResults(map.Package1.PackageVersion, map.Package2.PackageVersion);
            }
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Disposal only clears the pair list; the master and target connections are left as they
        /// are.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal void UpdateProgress(string text)
        {
            // With no subscriber the event field is null, so this check avoids a
            // NullReferenceException and progress reporting becomes optional.
            if (this.OnUpdateProgress != null)
            {
                this.OnUpdateProgress(text);
            }
        }

        internal void StageStart(ProgressStage stage, long countItems)
        {
            if (this.OnStageStart != null)
            {
                this.OnStageStart(stage, countItems);
            }
        }

        /// <summary>
        /// A call with disposing set to false does nothing, since the only work is clearing the
        /// managed list.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_comparedPackages.Clear();
            }
        }

        #endregion
    }
}
