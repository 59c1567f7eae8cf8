using System.Globalization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Diff.Common
{
	/// <summary>
	/// Base class for diff projects. Every subclass saves with the axds extension, the matching
	/// file filter and the AlneTorProject root element.
	/// </summary>
	public abstract class DiffProjectBase : Project
	{
        /// <summary>
        /// Default file filter
        /// </summary>
        public static readonly string ProjectFilterData = string.Format(CultureInfo.InvariantCulture, "SelsaRen Diff project (*.{0})|*.{0}", DiffProjectExtension);

	    /// <summary>
		/// Constructor
		/// </summary>
		protected DiffProjectBase()
		{
		}

		/// <summary>
		/// Gets current extension of project
		/// </summary>
		public override string CurrentExt => DiffProjectExtension;

		/// <summary>
		/// Gets filter data for project
		/// </summary>
		public override string Filter => ProjectFilterData;

	    /// <summary>
		/// Diff project file extension
		/// </summary>
		public const string DiffProjectExtension = "axds";

		/// <summary>
		/// Shared project of diff engine
		/// </summary>
		protected virtual Engine.CoreProject TP => Engine.Core.TempProject;

		/// <summary>
		/// Gets root element name for diff project file 
		/// </summary>
		protected override string RootElementName => "AlneTorProject";

		/// <summary>
		/// Load data from another project
		/// </summary>
		/// <param name="anotherProject">Another project</param>
		public void LoadFromProject(DiffProjectBase anotherProject)
		{
			// Public callers always pass onlyExisting as true. The data of a project that does not
			// exist is therefore never copied, but its flags and file name still are.
			LoadFromProject(anotherProject, true);
		}

		/// <summary>
		/// Load data from another project
		/// </summary>
		/// <param name="anotherProject">Another project</param>
		/// <param name="onlyExisting">Only existing flag</param>
		internal void LoadFromProject(DiffProjectBase anotherProject, bool onlyExisting)
		{
			// With onlyExisting set to false, the XML is loaded even when the other project does
			// not exist.
			if (!onlyExisting || anotherProject.IsExists)
			{
				LoadFromXml(anotherProject.GetProjectAsXml());
            }

            // These are assigned after LoadFromXml, so they overwrite any flag changes made while
            // loading. They are copied even when no XML was loaded.
            IsExists = anotherProject.IsExists;
			IsNew = anotherProject.IsNew;
			IsDirty = anotherProject.IsDirty;
			FileName = anotherProject.FileName;
		}
	}
}
