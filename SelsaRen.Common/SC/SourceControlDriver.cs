using System;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.Common.SC
{
    /// <summary>
    /// A source-control driver found in the Addins folder; its implementor is created on first use.
    /// </summary>
    public class SourceControlDriver
    {
        private readonly Type m_type;
        private ISourceControlImplementor m_implementor;

        /// <summary>
        /// Creates the driver of a class that implements <see cref="ISourceControlImplementor"/>.
        /// </summary>
        public SourceControlDriver(SourceControlDriverDescriptor descriptor, Type implementorType)
        {
            Descriptor = descriptor;
            m_type = implementorType;
        }

        /// <summary>What the driver is.</summary>
        public SourceControlDriverDescriptor Descriptor { get; }

        /// <summary>
        /// The driver's implementor, created on first use; a failing constructor throws
        /// <see cref="System.Reflection.TargetInvocationException"/>.
        /// </summary>
        public ISourceControlImplementor Implementor
        {
            get
            {
                if (m_implementor == null)
                {
                    m_implementor = (ISourceControlImplementor)Activator.CreateInstance(m_type);
                }
                return m_implementor;
            }
        }
    }
}
