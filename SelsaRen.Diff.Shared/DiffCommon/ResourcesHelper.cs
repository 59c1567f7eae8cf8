/*
 * Opens manifest resource streams either from the assembly that calls GetEmbeddedResource or from
 * the assembly that defines this class; a resource name that is not found yields null.
 */
using System;
using System.IO;
using System.Reflection;

namespace SelsaRen.Diff.Shared.DiffCommon
{
	public class ResourcesHelper
	{
        private ResourcesHelper() { }

        public static Stream GetEmbeddedResource(String resource)
        {
            return Assembly.GetCallingAssembly().GetManifestResourceStream(resource);
        }

        public static Stream GetCommonEmbeddedResource(String resource)
        {
            return Assembly.GetAssembly(typeof(ResourcesHelper)).GetManifestResourceStream(resource);
        } 
	}
}
