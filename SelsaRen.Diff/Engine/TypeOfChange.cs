/*
 * Flags combine by OR, so Rename | Alter gives 9; Unassigned is 0, which means no flag is set.
 */
using System;

namespace SelsaRen.Diff.Engine
{
    [Flags]
    internal enum TypeOfChange
    {
        Unassigned = 0,
        Rename = 1,
        RenameTwice = 2,
        Alter = 8,
        Drop = 16,
        Create = 32,
        Computed = 64,
        Rowguid = 128,
        None = 256,
        DropRowguid = 512
    }
}
