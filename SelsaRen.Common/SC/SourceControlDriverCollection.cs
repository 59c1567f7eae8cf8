using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.Common.SC
{
    /// <summary>
    /// The source-control drivers installed as plug-ins: every public class with a parameterless
    /// constructor that implements <see cref="ISourceControlImplementor"/> in an assembly under the
    /// Addins folder beside the program. Its unique name is its [Description], or its class name.
    /// </summary>
    public class SourceControlDriverCollection : IEnumerable<SourceControlDriver>
    {
        private static SourceControlDriverCollection s_instance;
        private static readonly object s_lock = new object();
        private readonly List<SourceControlDriver> m_drivers = new List<SourceControlDriver>();

        /// <summary>
        /// Creates the collection of the drivers found under <paramref name="addinsFolder"/>.
        /// </summary>
        public SourceControlDriverCollection(string addinsFolder)
        {
            Load(addinsFolder);
        }

        /// <summary>
        /// The drivers of the program's Addins folder, found on first use.
        /// </summary>
        public static SourceControlDriverCollection Instance
        {
            get
            {
                lock (s_lock)
                {
                    if (s_instance == null)
                    {
                        s_instance = new SourceControlDriverCollection(AddinsFolder);
                    }
                    return s_instance;
                }
            }
        }

        /// <summary>
        /// The Addins folder beside the program: beside this library, which is installed with it,
        /// also where another process hosts the program (an add-in, a test run that shadow-copies).
        /// </summary>
        public static string AddinsFolder
        {
            get { return Path.Combine(Path.GetDirectoryName(new Uri(typeof(SourceControlDriverCollection).Assembly.CodeBase).LocalPath) ?? string.Empty, "Addins"); }
        }

        /// <summary>The number of drivers.</summary>
        public int Count
        {
            get { return m_drivers.Count; }
        }

        /// <summary>
        /// Finds the driver of a unique name (in any case); false when there is none.
        /// </summary>
        public bool TryGetValue(string uniqueName, out SourceControlDriver driver)
        {
            driver = m_drivers.FirstOrDefault(d => string.Equals(d.Descriptor.UniqueName, uniqueName, StringComparison.OrdinalIgnoreCase));
            return driver != null;
        }

        private void Load(string addinsFolder)
        {
            if (string.IsNullOrEmpty(addinsFolder) || !Directory.Exists(addinsFolder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(addinsFolder, "*.dll", SearchOption.AllDirectories))
            {
                foreach (Type type in GetDriverTypes(file))
                {
                    DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(type, typeof(DescriptionAttribute));
                    string name = description != null && !string.IsNullOrEmpty(description.Description) ? description.Description : type.Name;
                    SourceControlDriver existing;
                    if (TryGetValue(name, out existing))
                    {
                        Logger.Warning("Source control driver {0} in {1} is ignored: {2} has the same name", name, file, existing.Descriptor.AssemblyPath);
                        continue;
                    }
                    m_drivers.Add(new SourceControlDriver(new SourceControlDriverDescriptor(name, file, type.FullName), type));
                }
            }
        }

        private static IEnumerable<Type> GetDriverTypes(string file)
        {
            Type[] types;
            try
            {
                types = Assembly.LoadFrom(file).GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types.Where(t => t != null).ToArray();
            }
            catch (Exception ex) when (ex is BadImageFormatException || ex is FileLoadException || ex is FileNotFoundException)
            {
                // Native libraries and assemblies of another platform sit beside the drivers.
                return new Type[0];
            }
            return types.Where(t => t.IsClass && t.IsPublic && !t.IsAbstract &&
                                    typeof(ISourceControlImplementor).IsAssignableFrom(t) &&
                                    t.GetConstructor(Type.EmptyTypes) != null);
        }

        /// <inheritdoc/>
        public IEnumerator<SourceControlDriver> GetEnumerator()
        {
            return m_drivers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
