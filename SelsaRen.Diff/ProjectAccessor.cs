/*
 * Gives a base for project-reading handlers that inherit from Project, where only Database and
 * Database2 must be supplied by each subclass. Every other member has a neutral default: null for
 * strings and images, -1 for image indexes, DateTime.MinValue for the processed date, false for
 * two data sources, and no work for the fill methods. A subclass overrides only what its project
 * format can provide.
 */
namespace SelsaRen.Diff
{
	using System;
	using System.Drawing;

	using SelsaRen.Diff.DiffCommon;
    using SelsaRen.Common.Misc;

	public partial class ProjectActions
	{
		/// <summary>
		/// Provides access to specific handlers for .NET classes to read project files.
		/// </summary>
		public abstract class ProjectAccessor : Project
		{
			public abstract string Database { get; }

			public abstract string Database2 { get; }

			#region Stubs 
			public override string Filter
			{
				get
				{
					return null;
				}
			}

			public override string CurrentExt
			{
				get
				{
					return null;
				}
			}

			public virtual string DatasourceType1
			{
				get
				{
					return null;
				}
			}

			public virtual string DatasourceType2
			{
				get
				{
					return null;
				}
			}

			public virtual Image DatasourceImage
			{
				get
				{
					return null;
				}
			}

			public virtual Image Datasource2Image
			{
				get
				{
					return null;
				}
			}

			/// <summary>
			/// All image index defaults are -1 rather than 0, so a subclass that does not override
			/// them never points at the first image of a list.
			/// </summary>
			public virtual int DatasourceImageIndex1
			{
				get
				{
					return -1;
				}
			}

			public virtual int DatasourceImageIndex2
			{
				get
				{
					return -1;
				}
			}

			public virtual int DirectionImageIndex
			{
				get
				{
					return -1;
				}
			}

			public virtual int DatasourceLargeImageIndex1
			{
				get
				{
					return -1;
				}
			}

			public virtual int DatasourceLargeImageIndex2
			{
				get
				{
					return -1;
				}
			}

			public override void FillProjectDocument()
			{
			}

			/// <summary>
			/// Returns true without reading anything, so callers see the read as successful.
			/// </summary>
			public override bool ReadProjectDocument(bool firstTime)
			{
				return true;
			}
			public virtual DateTime DateProcessed
			{
				get
				{
					return DateTime.MinValue;
				}
			}

			public virtual bool HasTwoDataSources
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// Leaves dd unchanged unless a subclass overrides this.
			/// </summary>
			public virtual void FillDataSourceDetails(
				bool secondDataSource, 
				IDataSourceDetails dd)
			{
			}
			#endregion
		}
	}

}
