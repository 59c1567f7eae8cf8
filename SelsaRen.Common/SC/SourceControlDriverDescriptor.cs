namespace SelsaRen.Common.SC
{
    /// <summary>
    /// What a source-control driver is: its unique name, and the plug-in assembly and class it is
    /// made from.
    /// </summary>
    public class SourceControlDriverDescriptor
    {
        /// <summary>
        /// Creates the descriptor.
        /// </summary>
        public SourceControlDriverDescriptor(string uniqueName, string assemblyPath, string typeName)
        {
            UniqueName = uniqueName;
            AssemblyPath = assemblyPath;
            TypeName = typeName;
        }

        /// <summary>The unique name of the driver (e.g. "Git"), as connections name it.</summary>
        public string UniqueName { get; }

        /// <summary>The plug-in assembly file.</summary>
        public string AssemblyPath { get; }

        /// <summary>The full name of the driver's class.</summary>
        public string TypeName { get; }
    }
}
