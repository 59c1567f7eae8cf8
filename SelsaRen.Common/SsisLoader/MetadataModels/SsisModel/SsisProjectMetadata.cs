using SelsaRen.Common.SsisLoader.MetadataModels.SsisModel.DeploymentModel;

namespace SelsaRen.Common.SsisLoader.MetadataModels.SsisModel
{
    /// <summary>
    /// The metadata of an Integration Services project file.
    /// </summary>
    public class SsisProjectMetadata
    {
        /// <summary>
        /// Creates the metadata of the project file at the path.
        /// </summary>
        public SsisProjectMetadata(string path, DeploymentModelSpecificContent deploymentModelSpecificContent)
        {
            Path = path;
            DeploymentModelSpecificContent = deploymentModelSpecificContent;
        }

        /// <summary>
        /// The path of the project file.
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// The project's manifest part.
        /// </summary>
        public DeploymentModelSpecificContent DeploymentModelSpecificContent { get; private set; }
    }
}
