namespace SelsaRen.Diff.Shared.UI
{
    using SelsaRen.Diff.Shared.DiffCommon.ProjectActions;
    using SelsaRen.Common.UI;
    using System;
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// Provides information about a project.
    /// </summary>
    internal class ProjectInfo
    {
        /// <summary>
        /// Read once when this object is built and used by the read-only properties. It is replaced
        /// only when Description is set, so those values show the file as it was then or at the
        /// last save.
        /// </summary>
        private ProjectAccessor m_onlyForReadPA;
        private readonly string r_fileName;
        private readonly IProjectAccessorFactory r_factoryPA;
        private readonly RecentFile r_recentFile;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectInfo"/> class from the specified file name.
        /// </summary>
        /// <param name="fileName">The full path with project file name, including the file extension.</param>
        /// <param name="factory">Project accessor factory.</param>
        public ProjectInfo(string fileName, IProjectAccessorFactory factory)
        {
            r_fileName = fileName;
            r_factoryPA = factory;
            
            // The accessor is built from the path here, so the factory must be able to read the
            // project file when this object is created.
            m_onlyForReadPA = r_factoryPA.GetProjectAccessor(fileName);

            // With no recent-file entry, Pinned always reads false and ignores writes.
            r_recentFile = null;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ProjectInfo"/> from RecentFile.
        /// </summary>
        /// <param name="file">Recent file that will be taken into consideration.</param>
        /// <param name="factory">Project accessor factory.</param>
        public ProjectInfo(RecentFile file, IProjectAccessorFactory factory)
        {
            r_fileName = file.FilePath;
            r_factoryPA = factory;

            m_onlyForReadPA = r_factoryPA.GetProjectAccessor(r_fileName);

            // Kept so that Pinned reads and writes through the recent-file entry.
            r_recentFile = file;
        }

        /// <summary>
        /// Gets project file name.
        /// </summary>
        public string FileName => r_fileName;

        /// <summary>
        /// Gets the last date the project is processed.
        /// </summary>
        public DateTime Processed
        {
            get { return m_onlyForReadPA.DateProcessed; }
        }

        /// <summary>
        /// Gets the time stamp of the last creation date.
        /// </summary>
        public DateTime Created
        {
            // Read from the file system on each call, not from the project contents, so copying or
            // touching the file changes it.
            get { return File.GetCreationTime(FileName); }
        }

        /// <summary>
        /// Gets the time stamp of the last update date.
        /// </summary>
        public DateTime Updated
        {
            get { return File.GetLastWriteTime(FileName); }
        }

        /// <summary>
        /// Gets the name of the first database used in the project.
        /// </summary>
        public string Name1
        {
            get { return m_onlyForReadPA.Database; }
        }

        /// <summary>
        /// Gets the name of the second database used in the project.
        /// </summary>
        public string Name2
        {
            get { return m_onlyForReadPA.Database2; }
        }
        /// <summary>
        /// Gets type of data source of first database used in the project.
        /// </summary>
        public virtual string DatasourceType1 => m_onlyForReadPA.DatasourceType1;

        /// <summary>
        /// Gets type of data source of second database used in the project.
        /// </summary>
        public virtual string DatasourceType2 => m_onlyForReadPA.DatasourceType2;

        

        /// <summary>
        /// Gets the type of data source image of first database used in the project.
        /// </summary>
        public Image DatasourceImage1 => m_onlyForReadPA.DatasourceImage;
        

        /// <summary>
        /// Gets the type of data source image of second database used in the project.
        /// </summary>
        public Image DatasourceImage2 => m_onlyForReadPA.Datasource2Image;

        /// <summary>
        /// Gets a direction arrow image index used for sorting projects in collections.
        /// </summary>
        public int DirectionImageIndex => m_onlyForReadPA.DirectionImageIndex;

        /// <summary>
        /// Gets an image index used for sorting projects in collections based on the data source of the first database.
        /// </summary>
        public int DatasourceImageIndex1 => m_onlyForReadPA.DatasourceImageIndex1;

        /// <summary>
        /// Gets an image index used for sorting projects in collections based on the data source of the second database.
        /// </summary>
        public int DatasourceImageIndex2 => m_onlyForReadPA.DatasourceImageIndex2;
       

        /// <summary>
        /// Gets an image index used for sorting projects in collections based on the large images of the data source of the first database.
        /// </summary>
        public int DatasourceLargeImageIndex1 => m_onlyForReadPA.DatasourceLargeImageIndex1;

        /// <summary>
        /// Gets an image index used for sorting projects in collections based on the large images of the data source of the second database.
        /// </summary>
        public int DatasourceLargeImageIndex2 => m_onlyForReadPA.DatasourceLargeImageIndex2;

        /// <summary>
        /// Gets or sets project description.
        /// </summary>
        public string Description
        {
            // Gets a fresh accessor on every read, so the value comes from the file on disk rather
            // than the cached accessor.
            get { return r_factoryPA.GetProjectAccessor(FileName).Comments; }
            set
            {
                // Reload before editing so the save writes the current file contents plus the new
                // comment, and the cached accessor then holds the saved state.
                m_onlyForReadPA = r_factoryPA.GetProjectAccessor(FileName);

                m_onlyForReadPA.Comments = value;
                // Saving rewrites the project file, which also moves Updated forward.
                m_onlyForReadPA.Save(FileName);
            }
        }

        /// <summary>
        /// Gets or sets if the recent file loaded in the application is pinned/unpinned.
        /// </summary>
        public bool Pinned 
        {
            get
            {
                // A project with no recent-file entry counts as unpinned.
                return r_recentFile != null && r_recentFile.Pinned;
            }
            set
            {
                if (r_recentFile != null)
                {
                    r_recentFile.Pinned = value;
                }
            }
        }
    }
}
