using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// One named value of a package element; the value is a scalar or a list of scalars.
    /// </summary>
    public class Property
    {
        /// <summary>
        /// Creates a property; its type code is taken from the value (Empty for null).
        /// </summary>
        public Property(string name, object value)
        {
            Name = name;
            Value = value;
            Type = value == null ? TypeCode.Empty : System.Type.GetTypeCode(value.GetType());
        }

        /// <summary>
        /// The property name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The property value; null when the element holds no value for it.
        /// </summary>
        public object Value { get; private set; }

        /// <summary>
        /// The type code of the value.
        /// </summary>
        public TypeCode Type { get; private set; }
    }
}
