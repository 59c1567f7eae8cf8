namespace SelsaRen.Diff
{
	using SelsaRen.Common.Sql;
	using SelsaRen.Common.Sql.ConnectionInfo;
	using SelsaRen.Common.Misc;
	using SelsaRen.Diff.DiffCommon;

	public partial class ProjectActions
	{
		public enum ActionTypes
		{
			New = 0,
			Edit = 1,
			Open = 2
		}

		/// <summary>
		/// Factory that provides appropriate ProjectAccessor to read DDM project depending on the version.
		/// </summary>
		public interface IProjectAccessorFactory
		{
			/// <summary>
			/// Returns the accessor for the project at filePath.
			/// </summary>
			ProjectAccessor GetProjectAccessor(string filePath);
		}

		/// <summary>
		/// Factory that provides appropriate ProjectAccessor to read DSM project depending on the version.
		/// </summary>
		public interface IProjectAccessorFactory2 : IProjectAccessorFactory
		{
			/// <summary>
			/// Display texts used in addition to the base factory.
			/// </summary>
			string ProcessedTitle { get; }
			string ProcessNowText { get; }
		}
	}

}
