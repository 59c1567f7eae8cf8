namespace SelsaRen.Diff.Shared.DiffCommon
{
    /// <summary>
    /// Contract for a control that shows the details of one comparison data source; every member is
    /// a display field, not connection state.
    /// </summary>
    public interface IDataSourceDetails
    {
        #region Properties

        /// <summary>
        /// Image select
        /// </summary>
        System.Drawing.Image DatasourceImage { set; }
        /// <summary>
        /// Datasource details first
        /// </summary>
        string HeaderText { get; set; }

        /// <summary>
        /// Datasource details second
        /// </summary>
        string FooterText { get; set; }

        /// <summary>
        /// Extra header lines shown beside HeaderText; they carry no meaning beyond what the
        /// implementing control gives them.
        /// </summary>
        string HeaderText1 { get; set; }
        string HeaderText2 { get; set; }
        string HeaderText3 { get; set; }

        /// <summary>
        /// Datasource database description info
        /// </summary>
        string Description1 { get; set; }
        /// <summary>
        /// Datasource sql description info
        /// </summary>
        string Description2 { get; set; }
        /// <summary>
        /// Datasource sql description info
        /// </summary>
        string Description3 { get; set; }

        #endregion

        #region Functions

        /// <summary>
        /// Function sets information of datasource.
        /// </summary>
        /// <param name="dbi">Connection info</param>
        void SetDatasource(SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo dbi);

        /// <summary>
        /// Clear ctrl.
        /// </summary>
        void Clear();

        #endregion
    }
}
