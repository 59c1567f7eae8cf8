using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Db
{
    /// <summary>
    /// The groups of database objects as the object lists show them; the values are those of the
    /// object classes they stand for.
    /// </summary>
    public enum DatabaseObjectType : ulong
    {
        /// <summary>The "Other" group, kept under the class of the constraints.</summary>
        Other = (ulong)SqlObjClass.Constraint,
    }
}
