/*
 * Fixes the file extension, the open/save dialog filter and the XML root element name for diff
 * projects. It also copies another project's XML content and state flags into this one. It builds
 * on the loading and flag handling inherited from Project.
 */
using System.Globalization;


namespace SelsaRen.Diff.Shared.Common
{
    public abstract class DiffProjectBase : Project
    {
        /// <summary>
        /// Gives "SelsaRen Diff project (*.axds)|*.axds"; the const it reads is a compile-time
        /// constant, so field order does not matter.
        /// </summary>
        public static readonly string ProjectFilterData = string.Format(CultureInfo.InvariantCulture,
            "SelsaRen Diff project (*.{0})|*.{0}", DiffProjectExtension);

        public const string DiffProjectExtension = "axds";

        protected DiffProjectBase()
        {
        }

        public override string CurrentExt
        {
            get { return DiffProjectExtension; }
        }

        public override string Filter
        {
            get { return ProjectFilterData; }
        }

        protected virtual Engine.CoreProject TP
        {
            get { return Engine.Core.TempProject; }
        }

        /// <summary>
        /// Unlike the base class, this name is fixed and does not depend on ProductName, so every
        /// diff project reads and writes the same root element.
        /// </summary>
        protected override string RootElementName
        {
            get { return "AlneTorProject"; }
        }

        public void LoadFromProject(DiffProjectBase anotherProject)
        {
            LoadFromProject(anotherProject, true);
        }

        /// <summary>
        /// The source's GetProjectAsXml runs its FillProjectDocument and stamps Version and AppName
        /// before returning the XML. When onlyExisting is true and the source has never been loaded
        /// or saved, no XML is copied, but the four state values still are. They are assigned after
        /// LoadFromXml because that call sets IsNew, IsDirty and IsExists to loaded values.
        /// </summary>
        internal void LoadFromProject(DiffProjectBase anotherProject, bool onlyExisting)
        {
            if (!onlyExisting || anotherProject.IsExists)
                LoadFromXml(anotherProject.GetProjectAsXml());

            IsExists = anotherProject.IsExists;
            IsNew = anotherProject.IsNew;
            IsDirty = anotherProject.IsDirty;
            FileName = anotherProject.FileName;            

        }

    }
}
