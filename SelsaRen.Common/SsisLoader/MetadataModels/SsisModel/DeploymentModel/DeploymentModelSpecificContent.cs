using System.Collections.Generic;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel
{
    /// <summary>
    /// The DeploymentModelSpecificContent part of an Integration Services project file: the
    /// manifest of a project of the project deployment model.
    /// </summary>
    public class DeploymentModelSpecificContent
    {
        /// <summary>
        /// Creates the content with its manifest.
        /// </summary>
        public DeploymentModelSpecificContent(Manifest manifest)
        {
            Manifest = manifest;
        }

        /// <summary>
        /// The project manifest.
        /// </summary>
        public Manifest Manifest { get; private set; }
    }

    /// <summary>
    /// The Manifest part of a project file.
    /// </summary>
    public class Manifest
    {
        /// <summary>
        /// Creates the manifest of the project.
        /// </summary>
        public Manifest(ManifestProject project)
        {
            Project = project;
        }

        /// <summary>
        /// The SSIS:Project of the manifest.
        /// </summary>
        public ManifestProject Project { get; private set; }
    }

    /// <summary>
    /// The SSIS:Project of a manifest: the packages of the project.
    /// </summary>
    public class ManifestProject
    {
        private readonly List<ManifestPackage> m_packages = new List<ManifestPackage>();

        /// <summary>
        /// The packages of the project, in manifest order.
        /// </summary>
        public List<ManifestPackage> Packages
        {
            get { return m_packages; }
        }
    }

    /// <summary>
    /// One SSIS:Package entry of a manifest.
    /// </summary>
    public class ManifestPackage
    {
        /// <summary>
        /// Creates the entry of the package file of the given name.
        /// </summary>
        public ManifestPackage(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The package file name, relative to the project folder (e.g. "Load.dtsx").
        /// </summary>
        public string Name { get; private set; }
    }
}
