/*
 * Creates and opens projects of one file type, exposing the type name, default project name,
 * extension, accessor factory and recent files. Projects can be new, based on an existing file,
 * taken from the last saved project, or opened from a file. IProjectFactory2 adds two data source
 * names, a flag for having two sources, and a RecentFileList.
 */
using SelsaRen.Common.Misc;
using System.Collections;
using SelsaRen.Common.UI;
using SelsaRen.Diff.Engine.Db;

namespace SelsaRen.Diff
{
	public interface IProjectFactory
	{
		string FileTypeName
		{
			get;
		}

		string DefaultProjectName
		{
			get;
		}

		string FileExtension
		{
			get;
		}

		bool CanCreateProjectFromLastSaved
		{
			get;
		}

		ProjectActions.IProjectAccessorFactory ProjectAccessorFactory
		{
			get;
		}

		ArrayList RecentFiles
		{
			get;
		}

		Project CreateNewProject();

		Project CreateNewProject(string existingFile);

		Project CreateNewProjectFromLastSaved();

		Project OpenProjectFromFile(string fileName);
	}

	public interface IProjectFactory2 : IProjectFactory
	{
		string DatasourceName1
		{
			get;
		}

		string DatasourceName2
		{
			get;
		}

		bool HasTwoDataSources
		{
			get;
		}

		RecentFileList RecentProjects
		{
			get;
		}
	}
}
