/*
 * Compares SSIS packages between a master and a target connection. ReloadAndCompare runs the
 * stages in a fixed order: it checks that Integration Services is present, reloads metadata for
 * both sides, pairs the checked packages into ComparedPackages, and then runs the compare engine
 * on each pair, storing the result on the pair. Mapping needs the reload first, because Guid is
 * set only from a loaded version. Each stage announces its item count through OnStageStart, and
 * each step within it raises OnUpdateProgress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SsisCompareEngine;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Engine.Options;
using SelsaRen.Diff.Shared.Engine.SSIS;

namespace SelsaRen.Diff.Shared.Engine.SSIS
{
    /// <summary>
    /// Loads both sides, pairs checked packages and compares each pair, raising progress events
    /// stage by stage.
    /// </summary>
    public class PackageProject : IDisposable
    {
        /// <summary>
        /// Holds the pairs built by Map. It is cleared at the start of every Map and on Dispose, so
        /// it holds only the latest run.
        /// </summary>
        private List<PackageComparisonResult> m_comparedPackages = new List<PackageComparisonResult>();

        /// <summary>
        /// Both sides start as file connections; callers replace them through the setters to
        /// compare other source types.
        /// </summary>
        public PackageProject()
        {
            this.ConnectionMaster = new FileSSISConnection();
            this.ConnectionTarget = new FileSSISConnection();
        }

        public List<PackageComparisonResult> ComparedPackages
        {
            get
            {
                return m_comparedPackages;
            }
        }
        public SSISConnection ConnectionMaster { get; set; }
        public SSISConnection ConnectionTarget { get; set; }

        /// <summary>
        /// Both events stay null until something subscribes, so StageStart and UpdateProgress check
        /// for null before raising them.
        /// </summary>
        internal event CoreProject.DelegateOnStageStart OnStageStart;
        internal event CoreProject.DelegateOnUpdateProgress OnUpdateProgress;

        /// <summary>
        /// File connections reload each checked package on its own; other sources load once through
        /// the first package and share that compare object among all of them, so the first entry
        /// must be present even if unchecked.
        /// </summary>
        private void ReloadMetadataConnection(SSISConnection conn, SSISOptions options)
        {
            string ReloadMessage = "Reloading package metadata for: {0}";
            string message;
            switch (conn.PackageType)
            {
                case SSISType.Package:
                    #region Package
                    // Each checked file package gets its own compare object, because Reload on a
                    // file connection connects only to that package's own path.
                    foreach (Package p in conn.Packages)
                    {
                        if (!p.Checked)
                        {
                            continue;
                        }

                        message = string.Format(ReloadMessage, p.Path);
                        AppLog.Info(message);
                        UpdateProgress(message);

                        p.Reload(options);

                        p.InitPackageVersion(p.PackageCompare);
                    }
                    #endregion
                    break;

                case SSISType.SQLServerPackage:
                    #region SQL Server
                    // The as-cast yields null when the connection class does not match its
                    // PackageType; the side is then left without loading anything.
                    SQLServerSSISConnection actualConnSQL = conn as SQLServerSSISConnection;
                    if (actualConnSQL != null)
                    {
                        message = string.Format(ReloadMessage, actualConnSQL.SqlServer.ServerName);
                        AppLog.Info(message);
                        UpdateProgress(message);

                        // With no package entries nothing is loaded, and Map later finds nothing
                        // to pair on this side.
                        if (conn.Packages.Count > 0)
                        {
                            conn.Packages[0].Reload(options);

                            foreach (Package p in conn.Packages)
                            {
                                // Every entry, checked or not, looks itself up in the shared list.
                                // An entry whose path is not in that list keeps whatever version
                                // it had before.
                                p.InitPackageVersion(conn.Packages[0].PackageCompare);
                            }
                        }
                    }
                    #endregion
                    break;

                case SSISType.SSISDBCatalog:
                    #region DB Catalog
                    SSISDBCatalogSSISConnection actualConnSSIS = conn as SSISDBCatalogSSISConnection;
                    if (actualConnSSIS != null)
                    {
                        message = string.Format(ReloadMessage, actualConnSSIS.SqlServer.ServerName);
                        AppLog.Info(message);
                        UpdateProgress(message);

                        if (conn.Packages.Count > 0)
                        {
                            // For a catalog with some entries unchecked, Reload asks only for the
                            // checked paths, so unchecked entries usually find no match in the
                            // shared list.
                            conn.Packages[0].Reload(options);

                            foreach (Package p in conn.Packages)
                            {
                                p.InitPackageVersion(conn.Packages[0].PackageCompare);
                            }
                        }
                    }
                    #endregion
                    break;

                case SSISType.SSISProjectFile:
                    #region Project File

                    SSISProjectConnection actualProject = conn as SSISProjectConnection;
                    if (actualProject != null)
                    {
                        message = string.Format(ReloadMessage, actualProject.ProjectFile);
                        AppLog.Info(message);
                        UpdateProgress(message);

                        if (conn.Packages.Count > 0)
                        {
                            // For a project file, Reload loads every package named in the project
                            // manifest, resolved against the project file's folder, and the
                            // entries then pick their versions out of that list.
                            conn.Packages[0].Reload(options);

                            foreach (Package p in conn.Packages)
                            {
                                p.InitPackageVersion(conn.Packages[0].PackageCompare);
                            }
                        }
                    }
                    #endregion
                    break;

                case SSISType.SSIS:
                    #region SSIS Service
                    SSISServerSSISConnection actualSSIS = conn as SSISServerSSISConnection;

                    if (actualSSIS != null)
                    {
                        message = string.Format(ReloadMessage, actualSSIS.Server);
                        AppLog.Info(message);
                        UpdateProgress(message);

                        if (conn.Packages.Count > 0)
                        {
                            // The whole service is loaded through the first entry, and the other
                            // entries look up their versions in its list.
                            conn.Packages[0].Reload(options);

                            foreach (Package p in conn.Packages)
                            {
                                p.InitPackageVersion(conn.Packages[0].PackageCompare);
                            }
                        }
                    }
                    #endregion
                    break;
            }
        }

        public void ReloadMetadata(SSISOptions options)
        {
            AppLog.Info("Reloading package metadata");

            // The total counts one step per checked file package, or one step per non-file
            // connection, matching the progress updates raised while reloading.
            StageStart(ProgressStage.Reloading, ProgressBarCountForReloading(ConnectionMaster) + ProgressBarCountForReloading(ConnectionTarget));

            // The master side is loaded completely before the target side, so progress messages
            // run through master first.
            ReloadMetadataConnection(ConnectionMaster, options);

            ReloadMetadataConnection(ConnectionTarget, options);
        }

        public void Map(SSISOptions option)
        {
            string mapMessage = "Matching package: {0}";

            AppLog.Info("Matching packages");

            // The total counts all master packages, but only checked ones raise progress, and a
            // single pair raises just one update. For example, five master packages with two
            // checked give a total of 5 and at most two steps.
            StageStart(ProgressStage.Matching, ConnectionMaster.Packages.Count);

            this.m_comparedPackages.Clear();

            // Serves as a set of target packages already taken. Package does not override
            // equality, so keys compare by reference, not by path.
            Dictionary<Package, Package> hash = new Dictionary<Package, Package>();

            List<Package> checkedIn1 = new List<Package>();
            List<Package> checkedIn2 = new List<Package>();

            foreach (Package p in ConnectionMaster.Packages)
            {
                if (!p.Checked)
                {
                    continue;
                }
                
                checkedIn1.Add(p);
            }

            foreach (Package p in ConnectionTarget.Packages)
            {
                if (!p.Checked)
                {
                    continue;
                }

                checkedIn2.Add(p);
            }

            // With exactly one checked package per side, the two are paired even when names or
            // identifiers differ.
            if (checkedIn1.Count == 1 && checkedIn2.Count == 1)
            {
                string message = string.Format(mapMessage, checkedIn1[0].Path);
                AppLog.Info(message);
                UpdateProgress(message);

                m_comparedPackages.Add(new PackageComparisonResult(checkedIn1[0], checkedIn2[0]));
            }
            else
            {
                // Pairs by first free match. For example, masters x and x against targets x and y:
                // the first x takes target x, the second x finds x taken and y not matching, and
                // stays unpaired. Unpaired packages on either side are dropped without a message.
                foreach (Package p in checkedIn1)
                {
                    string message = string.Format(mapMessage, p.Path);
                    AppLog.Info(message);
                    UpdateProgress(message);

                    foreach (Package p2 in checkedIn2)
                    {
                        // Each target package is paired at most once, and each master package
                        // takes the first free match in target order.
                        if (IsMapped(p, p2, option) && !hash.ContainsKey(p2))
                        {
                            this.m_comparedPackages.Add(new PackageComparisonResult(p, p2));
                            hash.Add(p2, p2);
                            break;
                        }
                    }
                }
            }

            // An empty pairing is an error, so the compare stage never runs with nothing to
            // compare.
            if (this.m_comparedPackages.Count == 0)
            {
                throw new SsisPackageComparisonEngineException(ExceptionType.NoMappedPackages, ExceptionSeverity.ComparisonError, Properties.GuiStrings.NoPackagesHaveBeenMapped);
            }
        }

        /// <summary>
        /// Must be called after both connections and their package lists are set. Any stage can
        /// throw and stop the run, leaving ComparedPackages as far as it got.
        /// </summary>
        public void ReloadAndCompare(SSISOptions options)
        {
            LogHelper.LogSSIS();

            // This check comes before any loading, so a missing service fails fast without
            // touching either connection.
            if (!SelsaRen.Diff.Shared.Engine.SSIS.SSISConnection.CheckIntegrationServiceInstalled())
            {
               throw new SsisPackageComparisonEngineException(ExceptionType.IncompatibleIntegrationService, ExceptionSeverity.Critical, "Integration service not installed.\r\n\r\nInstall integration service in order to use it for the comparison");
            }
                        
            // Reload must come before Map, since mapping by identifier reads Guid, which only the
            // loaded versions set.
            ReloadMetadata(options);

            Map(options);

            string mapMessage = "Comparing packages: {0}-{1}";

            AppLog.Info("Comparing packages");

            StageStart(ProgressStage.Comparing, this.m_comparedPackages.Count);

            // One engine instance is reused for every pair.
            PackageCompareEngine engine = new PackageCompareEngine();

            foreach (PackageComparisonResult l in this.m_comparedPackages)
            {
                string message = string.Format(mapMessage, l.Package1.Name, l.Package2.Name);
                AppLog.Info(message);
                UpdateProgress(message);

                // The level counter and the comparison flags are static, so they are set again for
                // every pair.
                PackageElementComparisonResult.MaxLevel = 0;

                SelsaRen.Common.SsisCompareEngine.ComparisonOperator.IgnoreCase = options.IgnoreCase;
                SelsaRen.Common.SsisCompareEngine.ComparisonOperator.IgnoreLeadingTrailingSpaces = options.IgnoreLeadingTrailingSpaces;
                SelsaRen.Common.SsisCompareEngine.ComparisonOperator.IgnoreWhiteSpaces = options.IgnoreWhiteSpaces;

                // The location property is removed from both sides before comparing, so differing
                // storage locations are not reported as differences.
                string locationProperty = "PackageLocation";
                // A mapped package that failed to load stops the comparison with its loading error.
                if (l.Package1.LoadingException != null || l.Package2.LoadingException != null)
                {
                    throw l.Package1.LoadingException ?? l.Package2.LoadingException;
                }

                // Both sides need a loaded PackageVersion from InitPackageVersion. The removal
                // changes the loaded version object itself, so the property stays gone for any
                // later use of that version.
                if (l.Package1.PackageVersion.Properties.ContainsKey(locationProperty))
                {
                    l.Package1.PackageVersion.Properties.Remove(locationProperty);
                }

                if (l.Package2.PackageVersion.Properties.ContainsKey(locationProperty))
                {
                    l.Package2.PackageVersion.Properties.Remove(locationProperty);
                }

                // Assigning the result builds the child tree at level 1 and raises MaxLevel to the
                // deepest level of this pair.
                l.ComparisonResult = engine.ComparisonResults(l.Package1.PackageVersion, l.Package2.PackageVersion);
            }
        }

        public void Dispose()
        {
            // Finalization is suppressed because all cleanup happens in this call.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal void UpdateProgress(string text)
        {
            if (OnUpdateProgress != null)
            {
                OnUpdateProgress(text);
            }
        }

        internal void StageStart(ProgressStage stage, Int64 countItems)
        {
            if (OnStageStart != null)
            {
                OnStageStart(stage, countItems);
            }
        }

        /// <summary>
        /// Only the managed list is cleared. With disposing false, which nothing here passes, the
        /// call does nothing.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.m_comparedPackages.Clear();
            }
        }

        /// <summary>
        /// Decides whether two packages form a pair under the mapping option. By name, the
        /// comparison ignores case only when IgnoreCaseInNamesMapping is set; for example,
        /// Load.dtsx and load.dtsx match only with that option on.
        /// </summary>
        private bool IsMapped(Package p1, Package p2, SSISOptions option)
        {
            // With identifier mapping a name match does not count, and two missing identifiers
            // count as equal.
            if (option.MapByGUID)
            {
                if (string.Equals(p1.Guid, p2.Guid, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            else if (string.Equals(p1.Name, p2.Name, option.IgnoreCaseInNamesMapping ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Predicts how many progress steps reloading one side will raise. For example, a file
        /// connection with three packages, two checked, gives 2; any other type gives 1, even with
        /// no packages, although then no step is raised.
        /// </summary>
        private int ProgressBarCountForReloading(SSISConnection conn)
        {
            int count = 0;
            if (conn.PackageType == SSISType.Package)
            {
                foreach (Package p in conn.Packages)
                {
                    if (p.Checked)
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
    }
}
