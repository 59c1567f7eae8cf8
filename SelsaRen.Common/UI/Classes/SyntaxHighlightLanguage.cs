namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// The languages whose syntax the script panes highlight.
    /// </summary>
    public enum SyntaxHighlightLanguage
    {
        /// <summary>SQL Server's Transact-SQL.</summary>
        MsSqlServer,
        /// <summary>Transact-SQL (highlighted as <see cref="MsSqlServer"/>).</summary>
        TSQL,
        /// <summary>SQL (highlighted as <see cref="MsSqlServer"/>).</summary>
        SQL,
        /// <summary>SQL (highlighted as <see cref="MsSqlServer"/>).</summary>
        Sql,
        /// <summary>MySQL.</summary>
        MySql,
        /// <summary>XML.</summary>
        XML,
        /// <summary>Plain text: nothing is highlighted.</summary>
        Text
    }
}
