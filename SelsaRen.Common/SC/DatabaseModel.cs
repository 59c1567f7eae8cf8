namespace SelsaRen.Common.SC
{
    /// <summary>
    /// How the scripts of a database are kept in a script folder or repository.
    /// </summary>
    public enum DatabaseModel
    {
        /// <summary>SQL scripts of one database.</summary>
        SQL = 0,
        /// <summary>Scripts of a relational database.</summary>
        Relational = 1,
        /// <summary>Scripts shared by several databases.</summary>
        Shared = 2,
        /// <summary>Scripts of a SQL Server database.</summary>
        SQLServer = 3,
        /// <summary>Scripts dedicated to one database.</summary>
        Dedicated = 4
    }
}
