/*
 * Declares how projects are created and opened: a new empty project, a new one from an existing
 * file, one from the last saved state, or one opened by file name. It also exposes file metadata
 * and recent files. IProjectFactory2 adds two datasource names and a flag for whether there are
 * two.
 */
using System.Collections;
using SelsaRen.Diff.Shared.Common;

namespace SelsaRen.Diff.Shared.DiffCommon
{
    using ProjectActions;
    public interface IProjectFactory
    {
        string FileTypeName { get; }
        string DefaultProjectName { get; }
        string FileExtension { get; }
        bool CanCreateProjectFromLastSaved { get; }
        IProjectAccessorFactory ProjectAccessorFactory { get; }
        /// <summary>
        /// RecentFiles is an untyped ArrayList; the derived interface's RecentProjects exposes a
        /// dedicated RecentFileList type instead.
        /// </summary>
        ArrayList RecentFiles { get; }

        Project CreateNewProject();
        Project CreateNewProject(string existingFile);
        Project CreateNewProjectFromLastSaved();
        Project OpenProjectFromFile(string fileName);
    }

    public interface IProjectFactory2:IProjectFactory
    {
        string DatasourceName1 { get; }
        string DatasourceName2 { get; }
        bool HasTwoDataSources { get; }

        SelsaRen.Common.UI.RecentFileList RecentProjects { get; }
    }
}
