/*
 * Presents one project file for display. Each constructor asks the factory once for a
 * ProjectAccessor, and most properties pass straight through to that cached accessor. Created and
 * Updated instead read file system timestamps on every call. Description reads through a fresh
 * accessor each time, and setting it reloads the cached accessor, changes its Comments and saves
 * the file. Pinned works only when the object was built from a RecentFile.
 */
using System;
using System.Drawing;

using static SelsaRen.Diff.ProjectActions;
using SelsaRen.Diff.Engine.Helper;
using IO = System.IO;

namespace SelsaRen.Common.UI
{
	internal class ProjectInfo
	{
		#region Private Variables

		/// <summary>
		/// Not readonly because the Description setter replaces it with a newly loaded accessor.
		/// </summary>
		private ProjectAccessor m_onlyForReadPA;
		private readonly string r_fileName;
		private readonly IProjectAccessorFactory r_factoryPA;
		/// <summary>
		/// Null when built from a plain path; then Pinned reads false and assignments to it are
		/// ignored.
		/// </summary>
		private readonly RecentFile r_recentFile;

		#endregion

		#region Constructor

		public ProjectInfo(string fileName, IProjectAccessorFactory factory)
		{
			r_fileName = fileName;
			r_factoryPA = factory;
			m_onlyForReadPA = r_factoryPA.GetProjectAccessor(fileName);
			r_recentFile = null;
		}

		/// <summary>
		/// file must not be null, since its FilePath is read before anything else.
		/// </summary>
		public ProjectInfo(RecentFile file, IProjectAccessorFactory factory)
		{
			r_fileName = file.FilePath;
			r_factoryPA = factory;
			m_onlyForReadPA = r_factoryPA.GetProjectAccessor(r_fileName);
			r_recentFile = file;
		}

		#endregion

		public string FileName
		{
			get { return r_fileName; }
		}

		public DateTime Processed
		{
			get
			{
				return m_onlyForReadPA.DateProcessed;
			}
		}

		public DateTime Created
		{
			get
			{
				return IO.File.GetCreationTime(r_fileName);
			}
		}

		public DateTime Updated
		{
			get
			{
				return IO.File.GetLastWriteTime(r_fileName);
			}
		}

		public string Name1
		{
			get
			{
				return m_onlyForReadPA.Database;
			}
		}

		public string Name2
		{
			get
			{
				return m_onlyForReadPA.Database2;
			}
		}
		public virtual string DatasourceType1
		{
			get
			{
				return m_onlyForReadPA.DatasourceType1;
			}
		}
		public virtual string DatasourceType2
		{
			get
			{
				return m_onlyForReadPA.DatasourceType2;
			}
		}
		public Image DatasourceImage1
		{
			get
			{
				return m_onlyForReadPA.DatasourceImage;
			}
		}
		public Image DatasourceImage2
		{
			get
			{
				return m_onlyForReadPA.Datasource2Image;
			}
		}
		public int DirectionImageIndex
		{
			get
			{
				return m_onlyForReadPA.DirectionImageIndex;
			}
		}
		public int DatasourceImageIndex1
		{
			get
			{
				return m_onlyForReadPA.DatasourceImageIndex1;
			}
		}
		public int DatasourceImageIndex2
		{
			get
			{
				return m_onlyForReadPA.DatasourceImageIndex2;
			}
		}
		public int DatasourceLargeImageIndex1
		{
			get
			{
				return m_onlyForReadPA.DatasourceLargeImageIndex1;
			}
		}
		public int DatasourceLargeImageIndex2
		{
			get
			{
				return m_onlyForReadPA.DatasourceLargeImageIndex2;
			}
		}
		
		public string Description
		{
			get
			{
				// Uses a new accessor instead of the cached one, so it reflects the file as it is
				// now on disk.
				return r_factoryPA.GetProjectAccessor(r_fileName).Comments;
			}
			set
			{
				// Reloading first means the cached accessor matches the saved file, so Processed,
				// Name1 and the other properties also show the reloaded data afterwards.
				m_onlyForReadPA = r_factoryPA.GetProjectAccessor(r_fileName);
				m_onlyForReadPA.Comments = value;
				m_onlyForReadPA.Save(r_fileName);
			}
		}

		public bool Pinned
		{
			get { return r_recentFile != null && r_recentFile.Pinned; }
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
