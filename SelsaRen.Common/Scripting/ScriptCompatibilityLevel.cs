namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// The server version a script is written for. The values are SQL Server's compatibility
    /// levels (80, 90, 100, ...), so the levels compare in version order and cast to the number
    /// that sysdatabases.cmptlevel holds. The other names are the spellings the callers use.
    /// </summary>
    public enum ScriptCompatibilityLevel
    {
        /// <summary>SQL Server 6.x.</summary>
        SqlServer6x = 65,
        /// <summary>SQL Server 7.0.</summary>
        SqlServer7 = 70,
        /// <summary>SQL Server 2000.</summary>
        Sql2000 = 80,
        /// <summary>SQL Server 2000, scripted in dependency order.</summary>
        Sql2000WithDependencies = 81,
        /// <summary>SQL Server 2005.</summary>
        Sql2005 = 90,
        /// <summary>SQL Server 2008.</summary>
        Sql2008 = 100,
        /// <summary>SQL Server 2008 R2.</summary>
        SqlServer2008r2 = 105,
        /// <summary>SQL Server 2012.</summary>
        Sql2012 = 110,
        /// <summary>SQL Server 2014.</summary>
        Sql2014 = 120,
        /// <summary>SQL Server 2016.</summary>
        Sql2016 = 130,
        /// <summary>SQL Server 2017.</summary>
        Sql2017 = 140,
        /// <summary>SQL Server 2019.</summary>
        Sql2019 = 150,
        /// <summary>Azure SQL Database.</summary>
        Sql2019Azure = 200,
        /// <summary>Azure SQL Database V12.</summary>
        Sql2022Azure = 210,
        /// <summary>Azure Synapse.</summary>
        Synapse = 220,

        Sql70 = SqlServer7, Sphinx = SqlServer7,
        Sql80 = Sql2000, SQL2000 = Sql2000, SqlServer2000 = Sql2000, SQLServer2000 = Sql2000, Shiloh = Sql2000, Version8 = Sql2000,
        Sql90 = Sql2005, SQL2005 = Sql2005, SqlServer2005 = Sql2005, SQLServer2005 = Sql2005, SS2005 = Sql2005, Yukon = Sql2005, Version9 = Sql2005,
        SQL2008 = Sql2008, SqlServer2008 = Sql2008, SQLServer2008 = Sql2008,
        Sql105 = SqlServer2008r2, SQLServer2008R2 = SqlServer2008r2,
        Sql110 = Sql2012, SQL2012 = Sql2012, SqlServer2012 = Sql2012, SQLServer2012 = Sql2012, SQL11 = Sql2012, Denali = Sql2012,
        Sql120 = Sql2014, SQL2014 = Sql2014, SqlServer2014 = Sql2014, SQLServer2014 = Sql2014, SQL12 = Sql2014,
        Sql130 = Sql2016, SQL2016 = Sql2016, SqlServer2016 = Sql2016, SQLServer2016 = Sql2016, SQL13 = Sql2016,
        Sql140 = Sql2017, SQL2017 = Sql2017, SqlServer2017 = Sql2017, SQLServer2017 = Sql2017, SQL14 = Sql2017, SQL140orLater = Sql2017, Version140 = Sql2017,
        Sql150 = Sql2019, SQL2019 = Sql2019, SqlServer2019 = Sql2019, SQLServer2019 = Sql2019, SQL15 = Sql2019,
        SqlAzure = Sql2019Azure, SQLAzure = Sql2019Azure, Azure = Sql2019Azure, SQL2008Azure = Sql2019Azure,
        SqlAzureV12 = Sql2022Azure, SQLAzureV12 = Sql2022Azure,
    }

    /// <summary>
    /// The version families of servers as compatibility levels; UNDEFINED before the server is
    /// known, INVALID for a version that cannot be read.
    /// </summary>
    public static class ServerCompatibilityLevel
    {
        /// <summary>Not known yet.</summary>
        public const ScriptCompatibilityLevel UNDEFINED = (ScriptCompatibilityLevel)0;
        /// <summary>A version the catalog cannot read.</summary>
        public const ScriptCompatibilityLevel INVALID = (ScriptCompatibilityLevel)1;
        /// <summary>SQL Server 2005.</summary>
        public const ScriptCompatibilityLevel SQL_2005 = ScriptCompatibilityLevel.Sql2005;
        /// <summary>SQL Server 2008.</summary>
        public const ScriptCompatibilityLevel SQL_2008 = ScriptCompatibilityLevel.Sql2008;
        /// <summary>SQL Server 2012.</summary>
        public const ScriptCompatibilityLevel SQL_2012 = ScriptCompatibilityLevel.Sql2012;
        /// <summary>SQL Server 2014.</summary>
        public const ScriptCompatibilityLevel SQL_2014 = ScriptCompatibilityLevel.Sql2014;
        /// <summary>SQL Server 2016 and later.</summary>
        public const ScriptCompatibilityLevel SQL_2016 = ScriptCompatibilityLevel.Sql2016;
    }
}
