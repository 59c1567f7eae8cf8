using System.IO;
using SelsaRen.Common.Db;
using SelsaRen.Common.Editor;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.MsSQL.UI.Classes;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Common.MsSQL.UI.Controls
{
    /// <summary>
    /// The options page of the SQL script editor; its test opens a script on a SQL Server connection.
    /// </summary>
    public class MsSQLEditorOptions : BaseEditorOptions
    {
        /// <summary>
        /// Opens the test script (an empty one when it doesn't exist yet) in the chosen editor.
        /// </summary>
        protected override void OpenEditor(IEditorOptions options, BaseConnectionInfo databaseInfo, string path)
        {
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllText(path, string.Empty);
            }
            MsSQLConnectionInfo connectionInfo = new MsSQLConnectionInfo();
            if (databaseInfo != null)
            {
                connectionInfo.CopyFrom(databaseInfo);
            }
            MsSQLEditor.ShowEditor(this, options, path, new MsSQLEditorConnection(connectionInfo), Path.GetFileName(path));
        }
    }
}
