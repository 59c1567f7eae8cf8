/*
 * Implements the project factory for diff projects. It reports fixed metadata such as the file
 * extension, the type name and the two data source labels, and it hands out DiffProject objects
 * either reset to defaults or filled from a project file. Each load path checks the file name
 * first, then loads the file, and turns any failure into a DiffApplicationException that carries
 * only the message.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using SelsaRen.Diff.Shared.Common;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.DiffCommon;
using SelsaRen.Diff.Shared.DiffCommon.ProjectActions;
using SelsaRen.Diff.Shared.UI.Options;
using SelsaRen.Common.UI;

namespace SelsaRen.Diff.Shared.UI
{
	/// <summary>
	/// Project file content manager
	/// </summary>
	public class ProjectFactory : IProjectFactory2
	{
        #region IProjectFactory2 Members

        public IProjectAccessorFactory ProjectAccessorFactory { get; set; }

        /// <summary>
        /// Reading this throws NotSupportedException; recent project files are exposed through
        /// RecentProjects instead.
        /// </summary>
        public ArrayList RecentFiles
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        public bool CanCreateProjectFromLastSaved
        {
            get
            {
                return true;
            }
        }

        public string DefaultProjectName
        {
            get
            {
                return "Project1";
            }
        }

        /// <summary>
        /// New is pinned to 0 and the other members follow implicitly as 1 to 4, so reordering the
        /// members changes their numeric values.
        /// </summary>
        public enum ActionTypes
        {
            New = 0,
            Temp,
            LastUsed,
            Open,
            Edit
        }

        public virtual string FileExtension
        {
            get
            {
                // Given without a leading dot.
                return "axds";
            }
        }

        public virtual string FileTypeName
        {
            get
            {
                return "SelsaRen Diff Project";
            }
        }

        public string DatasourceName1
        {
            get { return GuiStrings.Source; }
        }

        public string DatasourceName2
        {
            get { return GuiStrings.Destination; }
        }

        public bool HasTwoDataSources
        {
            get { return true; }
        }

        /// <summary>
        /// Returns list of recently used project files
        /// </summary>
        /// <value>List of recent project files</value>
        public RecentFileList RecentProjects
        {
            get { return GuiOptions.Instance.RecentProjects; }
        }

        #endregion

        #region IProjectFactory Members

		/// <summary>
		/// Creates new project from default edition settings
		/// </summary>
		/// <returns>Project object</returns>
		public virtual Project CreateNewProject()
		{
			// Resets the project exposed by Commons.RootDiffProject with New, rather than creating
			// one through Commons.CreateProject as OpenProjectFromFile does.
			DiffProject newProject = Commons.RootDiffProject;
			newProject.New();
			return newProject;
		}
	
		/// <summary>
		/// Creates new project as a copy of existing project file
		/// </summary>
		/// <param name="existingFile">Path to existing project file</param>
		/// <returns>Project object</returns>
		public virtual Project CreateNewProject(string existingFile)
		{
            DiffProject newProject = Commons.RootDiffProject;

            // A null or empty name and a missing file are each rejected with their own message
            // before any load is tried.
            if (string.IsNullOrEmpty(existingFile))
                throw new DiffApplicationException(GuiStrings.FileNameShouldBeSpecified);
            else if (!File.Exists(existingFile))
                throw new DiffApplicationException(GuiStrings.CannotLoadTemplateProject);

            try
            {
                // A false return is turned into an exception inside the try, so the catch below
                // wraps it again. Callers always receive a DiffApplicationException, whatever
                // failed, carrying the inner exception's message but not the exception itself.
                if(!newProject.LoadFromFile(existingFile))
                    throw new DiffApplicationException(GuiStrings.CannotLoadProject);
            }
            catch (Exception ex)
            {
                throw new DiffApplicationException(ex.Message);
            }

			return newProject;
		}
		
		/// <summary>
		/// Creates new project in place of the last saved one
		/// </summary>
        public virtual Project CreateNewProjectFromLastSaved()
		{	
            // Follows the same steps as the parameterless CreateNewProject: the root project is
            // reset with New and returned.
            DiffProject newProject = Commons.RootDiffProject;
			newProject.New();
			return newProject;
        }
     

		/// <summary>
		/// Loads file content from project file and creates Project object
		/// </summary>
		/// <param name="fileName">Project file path</param>
		/// <returns>Project object</returns>
		public virtual Project OpenProjectFromFile(string fileName)
		{
            // Unlike the create methods, this starts from Commons.CreateProject instead of
            // Commons.RootDiffProject.
            DiffProject newProject = Commons.CreateProject();
            string msg;

            if (string.IsNullOrEmpty(fileName))
                throw new DiffApplicationException(GuiStrings.FileNameShouldBeSpecified);
            else if(File.Exists(fileName) == false)
            {
                // GuiStrings.FileNotFound is used as a format string, with the path filled into
                // slot {0} under the invariant culture.
                msg = string.Format(CultureInfo.InvariantCulture, GuiStrings.FileNotFound, fileName);
                throw new DiffApplicationException(msg);
            }

            try
            {
                if (!newProject.LoadFromFile(fileName))
                {
                    throw new DiffApplicationException(GuiStrings.CannotLoadProject);
                }
            }
            catch (Exception ex)
            {
                throw new DiffApplicationException(ex.Message);
            }

			return newProject;
		}

		#endregion
	}
}
