namespace SelsaRen.Diff
{
	using System.IO;
	using System.Reflection;

	/// <summary>
	/// Provides methods to get embedded resources.
	/// </summary>
	public class ResourcesHelper
	{
		/// <summary>
		/// Returns embedded resource stream or null if resource e.g. stream not found.
		/// </summary>
		/// <param name="resource">Resource name i.e. resource URL. e.g; "embeddedresources.Data.Scripts.script_to_create_objects.sql"</param>
		/// <returns>Resource stream</returns>
		public static Stream GetEmbeddedResource(string resource)
		{
			// Looks up the resource in the assembly that called this method. A call through
			// another helper assembly searches that assembly instead. The name is case-sensitive
			// and includes the default namespace.
			return Assembly.GetCallingAssembly().GetManifestResourceStream(resource);
		}

		/// <summary>
		/// Returns embedded resource stream or null if resource e.g. stream not found. Resource is located in the assembly that contains this class.
		/// </summary>
		/// <param name="resource">Resource name i.e. resource URL. e.g; "embeddedresources.Data.Scripts.script_to_create_objects.sql"</param>
		/// <returns>Resource stream</returns>
		public static Stream GetCommonEmbeddedResource(string resource)
		{
			// Always searches this class's assembly, whoever the caller is.
			return Assembly.GetAssembly(typeof(ResourcesHelper)).GetManifestResourceStream(resource);
		}

		#region Constructor
		/// <summary>
		/// Private constructor static class
		/// </summary>
		private ResourcesHelper()
		{
		}
		#endregion

	}
}
