using System;
using System.Collections.Generic;
using System.Xml;
using SelsaRen.Common.SsisLoader.Connections;
using SelsaRen.Common.SsisLoader.MetadataModels.SsisModel;
using SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel;

namespace SelsaRen.Common.SsisLoader.Loaders
{
    /// <summary>
    /// Reads Integration Services project files (.dtproj of the project deployment model): the
    /// packages that their manifest lists.
    /// </summary>
    public class SsisProjectMetadataLoader
    {
        /// <summary>
        /// Null until ConnectToFileSystem is called, and ReloadProjectMetadata needs it.
        /// </summary>
        private SsisProjectFileSystemConnection m_connection;

        /// <summary>
        /// Creates the loader with no projects.
        /// </summary>
        public SsisProjectMetadataLoader()
        {
            ProjectMetadataList = new List<SsisProjectMetadata>();
        }

        /// <summary>
        /// The projects read by the last <see cref="ReloadProjectMetadata"/>, in connection order.
        /// </summary>
        public List<SsisProjectMetadata> ProjectMetadataList { get; private set; }

        /// <summary>
        /// Uses the given project files.
        /// </summary>
        public void ConnectToFileSystem(SsisProjectFileSystemConnection connection)
        {
            m_connection = connection;
        }

        /// <summary>
        /// Reads each project file. A project that cannot be read throws, or with
        /// <paramref name="ignoreErrors"/> is logged and left out.
        /// </summary>
        public void ReloadProjectMetadata(bool ignoreErrors)
        {
            // Built in a new list and swapped in at the end, so a throw leaves the previous list
            // in place.
            List<SsisProjectMetadata> projects = new List<SsisProjectMetadata>();
            foreach (string path in m_connection.ProjectPaths)
            {
                try
                {
                    projects.Add(new SsisProjectMetadata(path, ReadContent(path)));
                }
                catch (Exception ex)
                {
                    // Any failure is wrapped with the project path, whether or not it is thrown.
                    SsisPackageComparisonEngineException error = new SsisPackageComparisonEngineException(ExceptionType.LOADING, ExceptionSeverity.MEDIUM,
                        string.Format("Error loading SSIS project '{0}'. Error details: {1}", path, ex.Message), ex);
                    if (!ignoreErrors)
                    {
                        throw error;
                    }

                    // With ignoreErrors the project is logged and left out, and the others are
                    // still read.
                    SelsaRen.Common.Logging.Logger.Exception(error);
                }
            }

            ProjectMetadataList = projects;
        }

        /// <summary>
        /// Project / DeploymentModelSpecificContent / Manifest / SSIS:Project / SSIS:Packages /
        /// SSIS:Package (SSIS:Name).
        /// </summary>
        private static DeploymentModelSpecificContent ReadContent(string path)
        {
            XmlDocument document = new XmlDocument();
            // No resolver, so external DTDs and entities are not fetched while loading.
            document.XmlResolver = null;
            document.Load(path);

            // Child passes null along, so a missing element at any level ends here as null.
            // Elements match by local name, so prefixes such as "SSIS:" are ignored.
            XmlElement project = Child(Child(Child(document.DocumentElement, "DeploymentModelSpecificContent"), "Manifest"), "Project");
            if (project == null)
            {
                throw new XmlException("The project file has no package manifest (DeploymentModelSpecificContent/Manifest/Project).");
            }

            ManifestProject manifestProject = new ManifestProject();
            XmlElement packages = Child(project, "Packages");
            // A manifest without a Packages element gives a project with no packages.
            if (packages != null)
            {
                foreach (XmlNode node in packages.ChildNodes)
                {
                    XmlElement package = node as XmlElement;
                    // Text, comments and other elements are skipped.
                    if (package != null && package.LocalName == "Package")
                    {
                        // A package with no Name attribute gets an empty name.
                        manifestProject.Packages.Add(new ManifestPackage(Attribute(package, "Name")));
                    }
                }
            }

            return new DeploymentModelSpecificContent(new Manifest(manifestProject));
        }

        private static XmlElement Child(XmlElement parent, string localName)
        {
            if (parent == null)
            {
                return null;
            }

            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                // Only the first matching child is used.
                if (element != null && element.LocalName == localName)
                {
                    return element;
                }
            }

            return null;
        }

        private static string Attribute(XmlElement element, string localName)
        {
            foreach (XmlAttribute attribute in element.Attributes)
            {
                // Matched by local name, so "SSIS:Name" matches "Name"; the first match wins.
                if (attribute.LocalName == localName)
                {
                    return attribute.Value;
                }
            }

            return string.Empty;
        }
    }
}
