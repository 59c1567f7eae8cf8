using System;

namespace SelsaRen.Diff.Shared.Engine
{
    /// <summary>
    /// Defines operation to be performed on specified object;
    /// </summary>
    [Flags]
    enum TypeOfChange
    {
        /// <summary>
        /// Not assigned
        /// </summary>
        Unassigned      = 0x000,

        /// <summary>
        ///  Rename object
        /// </summary>
        Rename          = 0x001,

        /// <summary>
        /// Rename object twice owing to two objects are renamed each other
        /// </summary>
        RenameTwice     = 0x002,

        /// <summary>
        /// Alter object
        /// </summary>
        Alter           = 0x008,

        /// <summary>
        /// Drop object
        /// </summary>
        Drop            = 0x010,

        /// <summary>
        /// Create object
        /// </summary>
        Create          = 0x020,

        /// <summary>
        /// Computed type for index
        /// </summary>
        Computed        = 0x040,

        /// <summary>
        /// Rowguid type for index
        /// </summary>
        Rowguid         = 0x080,

        /// <summary>
        /// No change
        /// </summary>
        None             = 0x100,

        /// <summary>
        /// Drop rowguid type for index
        /// </summary>
        DropRowguid      = 0x200
    }
}
