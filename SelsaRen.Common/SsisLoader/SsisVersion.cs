namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// The SQL Server version of an SSIS installation. Each version has two names: the SQLxxxx
    /// spelling of the command line and the Sqlxxxx spelling of the screens.
    /// </summary>
    public enum SsisVersion
    {
        /// <summary>SQL Server 2005 (9.0).</summary>
        SQL2005 = 9,
        /// <summary>SQL Server 2008 and 2008 R2 (10.x).</summary>
        SQL2008 = 10,
        /// <summary>SQL Server 2012 (11.0).</summary>
        SQL2012 = 11,
        /// <summary>SQL Server 2014 (12.0).</summary>
        SQL2014 = 12,
        /// <summary>SQL Server 2016 (13.0).</summary>
        SQL2016 = 13,
        /// <summary>SQL Server 2017 (14.0).</summary>
        SQL2017 = 14,
        /// <summary>SQL Server 2019 (15.0).</summary>
        SQL2019 = 15,

        /// <summary>SQL Server 2005.</summary>
        Sql2005 = SQL2005,
        /// <summary>SQL Server 2008.</summary>
        Sql2008 = SQL2008,
        /// <summary>SQL Server 2012.</summary>
        Sql2012 = SQL2012,
        /// <summary>SQL Server 2014.</summary>
        Sql2014 = SQL2014,
        /// <summary>SQL Server 2016.</summary>
        Sql2016 = SQL2016,
        /// <summary>SQL Server 2017.</summary>
        Sql2017 = SQL2017,
        /// <summary>SQL Server 2019.</summary>
        Sql2019 = SQL2019
    }
}
