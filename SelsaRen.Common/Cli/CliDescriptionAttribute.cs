using System;
using System.Reflection;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// The help text of a member of an enum that a <see cref="CliEnumSwitch"/> takes, read from a string
    /// resource: the static property <see cref="ResourceName"/> of <see cref="ResourceType"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class CliDescriptionAttribute : Attribute
    {
        /// <summary>
        /// Creates the description.
        /// </summary>
        public CliDescriptionAttribute(string resourceName, Type resourceType)
        {
            ResourceName = resourceName;
            ResourceType = resourceType;
        }

        /// <summary>The name of the string resource.</summary>
        public string ResourceName { get; }

        /// <summary>The generated resource class that holds it.</summary>
        public Type ResourceType { get; }

        /// <summary>
        /// The text of the resource; the resource name when it can't be read.
        /// </summary>
        public string Description
        {
            get
            {
                PropertyInfo property = ResourceType == null ? null :
                    ResourceType.GetProperty(ResourceName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (property == null)
                {
                    return ResourceName;
                }
                try
                {
                    return property.GetValue(null, null) as string ?? ResourceName;
                }
                catch (TargetInvocationException)
                {
                    return ResourceName;
                }
            }
        }
    }
}
