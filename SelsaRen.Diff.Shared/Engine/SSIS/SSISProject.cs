/*
 * Defines two SSIS connection kinds. The first loads a project file, reads its manifest's package
 * list and connects the package comparer to those package files. The second works on packages
 * chosen directly and does nothing when connecting. Each kind writes and reads its own settings
 * through the XML property-string hooks and creates fresh instances of itself through
 * GetNewSSISConnection.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Common.SsisLoader.Loaders;
using SelsaRen.Common.SsisLoader.MetadataModels.SsisModel;
using SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel;
using SelsaRen.Diff.Shared.Engine.Helper;

namespace SelsaRen.Diff.Shared.Engine.SSIS
{
    internal class SSISProjectConnection : SSISConnection
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SSISProjectConnection() : base()
        {
            this.PackageType = SSISType.SSISProjectFile;
        }

        /// <summary>
        /// Project File
        /// </summary>
        public string ProjectFile { get; set; }

        public override string ShortConnectionTypeDescription => "SSIS project";
        public override string ShortConnectionDatasourceDescription => Path.GetFileName(ProjectFile);

        /// <summary>
        /// Returns true whenever Connect and the metadata reload finish without throwing.
        /// </summary>
        public override bool CheckConnect()
        {
            Connect();

            m_packageCompare.ReloadPackageMetadata();

            return true;
        }

        public override bool Connect()
        {
            InitPackageCompare();
            // The project file is loaded on its own, and only the first entry of the loaded
            // metadata list is used.
            SsisProjectFileSystemConnection projectFileSystemConnection = new SsisProjectFileSystemConnection(new[] { ProjectFile });
            SsisProjectMetadataLoader projectMetadataLoader = new SsisProjectMetadataLoader();
            projectMetadataLoader.ConnectToFileSystem(projectFileSystemConnection);

            projectMetadataLoader.ReloadProjectMetadata(false);
            SsisProjectMetadata projectMetadata = projectMetadataLoader.ProjectMetadataList[0];

            // Each manifest package name is joined to the project file's directory; for example, a
            // package "Load.dtsx" in a project under folder P becomes P combined with "Load.dtsx".
            SsisFileSystemConnection packageFileSystemConnection = new SsisFileSystemConnection(
                projectMetadata.DeploymentModelSpecificContent.Manifest.Project.Packages.Select(x => System.IO.Path.Combine(System.IO.Path.GetDirectoryName(projectMetadata.Path), x.Name)).ToArray());

            m_packageCompare.ConnectToFileSystem(packageFileSystemConnection);

            return true;
        }

        #region Cloneable
        /// <summary>
        /// ProjectFile is copied only when the base clone is an SSISProjectConnection; otherwise
        /// the cast gives null and null is returned.
        /// </summary>
        public override object Clone()
        {
            var myClone = (base.Clone() as SSISProjectConnection);
            if (myClone != null)
                myClone.ProjectFile = this.ProjectFile;
            return myClone;
        }
        #endregion
        #region XmlSerializable

        protected override string GetPropertyString()
        {
            // The path is XML-encoded because it sits inside a quoted attribute value;
            // ParsePropertyString reads the same ProjectPath attribute back.
            return String.Format("ProjectPath=\"{0}\"", XmlHelper.XmlEncode(this.ProjectFile));
        }

        protected override void ParsePropertyString(XmlElement props)
        {
            // A missing attribute leaves ProjectFile unchanged.
            if (props.HasAttribute("ProjectPath"))
                this.ProjectFile = props.GetAttribute("ProjectPath");
        }

        protected override SSISConnection GetNewSSISConnection()
        {
            return new SSISProjectConnection();
        }
        #endregion
    }

    internal class FileSSISConnection : SSISConnection
    {
        public FileSSISConnection() : base()
        {
            this.PackageType = SSISType.Package;
        }

        public override string ShortConnectionTypeDescription => "Package files";
        /// <summary>
        /// Counts the checked packages and shows that count unless exactly one is checked, for
        /// example "3 packages" or "0 packages"; with exactly one it shows that package's name.
        /// </summary>
        public override string ShortConnectionDatasourceDescription => !Packages.Where(x => x.Checked).Count().Equals(1) ? $"{Packages.Where(x => x.Checked).Count()} packages" : Packages.Where(x => x.Checked).ElementAt(0).Name;

        public override bool CheckConnect()
        {
            return true;
        }

        /// <summary>
        /// No setup is done here; both connect calls report success immediately.
        /// </summary>
        public override bool Connect()
        {
            return true;
        }

        #region XmlSerializable

        /// <summary>
        /// Nothing beyond the base settings is stored, so parsing does nothing.
        /// </summary>
        protected override string GetPropertyString()
        {
            return string.Empty;
        }

        protected override void ParsePropertyString(XmlElement props)
        {
            return;
        }

        protected override SSISConnection GetNewSSISConnection()
        {
            return new FileSSISConnection();
        }
        #endregion
    }
}
