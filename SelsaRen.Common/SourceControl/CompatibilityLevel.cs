namespace SelsaRen.Common.SourceControl
{
    /// <summary>
    /// The SQL Server versions a source-control script folder can be read as; the values are the
    /// compatibility levels.
    /// </summary>
    public enum CompatibilityLevel
    {
        /// <summary>SQL Server 2005.</summary>
        SQL_Server_2005 = 90,
        /// <summary>SQL Server 2008 R2.</summary>
        SQL_Server_2008R2 = 105,
        /// <summary>SQL Server 2012.</summary>
        SQL_Server_2012 = 110,
        /// <summary>SQL Server 2014.</summary>
        SQL_Server_2014 = 120,
        /// <summary>SQL Server 2016.</summary>
        SQL_Server_2016 = 130,
        /// <summary>SQL Server 2017.</summary>
        SQL_Server_2017 = 140,
        /// <summary>SQL Server 2019.</summary>
        SQL_Server_2019 = 150
    }
}
