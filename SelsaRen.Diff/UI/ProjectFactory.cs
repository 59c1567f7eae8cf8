using System;
using System.Collections;
using System.Globalization;
using System.IO;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Common;
using SelsaRen.Diff.Properties;
using SelsaRen.Diff.Resources;

namespace SelsaRen.Diff.UI
{
    /// <summary>
    /// Implementation of project factory interface 
    /// </summary>
    internal class ProjectFactory : IProjectFactory2
    {
        /// <summary>
        /// Kinds of project action; values are not referenced within this class.
        /// </summary>
        public enum ActionTypes
        {
            New,
            Temp,
            LastUsed,
            Open,
            Edit
        }

        private ProjectActions.IProjectAccessorFactory m_projectaccessfactory;

        public ProjectActions.IProjectAccessorFactory ProjectAccessorFactory
        {
            get { return m_projectaccessfactory; }
            set { m_projectaccessfactory = value; }
        }

        /// <summary>
        /// Array list of recently used projects
        /// </summary>
        public ArrayList RecentFiles
        {
            // Recent files come from RecentProjects instead; this member always throws.
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// If rule for "Create from last saved" is overloaded in derived class retruns true, otherwise returns false
        /// </summary>
        public bool CanCreateProjectFromLastSaved
        {
            get { return true; }
        }

        /// <summary>
        /// Default project name
        /// </summary>
        public string DefaultProjectName
        {
            get { return "Project1"; }
        }

        /// <summary>
        /// Project file extension
        /// </summary>
        public string FileExtension
        {
            // Given without a leading dot.
            get { return "axds"; }
        }

        /// <summary>
        /// Short type name used to describe project files
        /// e.g Word for Windows Document or Text Document
        /// in Windows Explorer
        /// </summary>
        public string FileTypeName
        {
            get { return "SelsaRen Diff Project"; }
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

        public RecentFileList RecentProjects
        {
            get { return GuiOptions.Instance.RecentProjects; }
        }

        /// <summary>
        /// Returns a new project from the project factory
        /// </summary>
        /// <returns></returns>
        public Project CreateNewProject()
        {
            // Both parameterless creators reset and return the shared root project rather than
            // building a new one.
            DiffProject project;

            project = Commons.RootDiffProject;
            project.New();

            return project;
        }

        /// <summary>
        /// Returns a new project from the project factory from project template
        /// </summary>
        /// <param name="existingFile">Template file to be used as base</param>
        /// <returns></returns>
        public Project CreateNewProject(string existingFile)
        {
            DiffProject project;

            // The shared root project is taken before the checks, so a failed load may leave it
            // partly changed.
            project = Commons.RootDiffProject;

            if (string.IsNullOrEmpty(existingFile))
            {
                throw new DiffApplicationException(GuiStrings.FileNameShouldBeSpecified);
            }

            if (!File.Exists(existingFile))
            {
                throw new DiffApplicationException(GuiStrings.CannotLoadTemplateProject);
            }

            try
            {
                if (!project.LoadFromFile(existingFile))
                {
                    throw new DiffApplicationException(GuiStrings.CannotLoadProject);
                }
            }
            catch (Exception ex)
            {
                // Rewraps every failure, including the one thrown just above, keeping only the
                // message and losing the inner exception and stack.
                throw new DiffApplicationException(ex.Message);
            }

            return project;
        }

        /// <summary>
        /// Returns a new project from the project factory from temporary file
        /// </summary>
        /// <returns></returns>
        public Project CreateNewProjectFromLastSaved()
        {
            DiffProject project;

            project = Commons.RootDiffProject;
            project.New();
            
            return project;
        }

        /// <summary>
        /// Returns a new project from the project factory and initializes it with datasource from parameter
        /// </summary>
        /// <returns></returns>
        public Project OpenProjectFromFile(string fileName)
        {
            DiffProject project;

            // Unlike the other creators, opening a file builds a separate project, leaving the
            // root project untouched.
            project = Commons.CreateProject();

            if (string.IsNullOrEmpty(fileName))
            {
                throw new DiffApplicationException(GuiStrings.FileNameShouldBeSpecified);
            }

            if (!File.Exists(fileName))
            {
                // InvariantCulture formats the message independently of user locale.
                string message = string.Format(CultureInfo.InvariantCulture, 
                    GuiStrings.FileNotFound, fileName);
                throw new DiffApplicationException(message);
            }

            try
            {
                if (!project.LoadFromFile(fileName))
                {
                    throw new DiffApplicationException(GuiStrings.CannotLoadProject);
                }
            }
            catch (Exception ex)
            {
                throw new DiffApplicationException(ex.Message);
            }

            return project;
        }
    }
}
