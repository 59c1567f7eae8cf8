using System;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.Editor;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Gives the connection and the file of the script that the editor test opens.
    /// </summary>
    public delegate void EditorRenderHandler(out BaseConnectionInfo databaseInfo, out string path);

    /// <summary>
    /// The options page of the script editor: which editor opens scripts, and the program and arguments
    /// of an editor the user names.
    /// </summary>
    public class BaseEditorOptions : UserControl
    {
        /// <summary>The arguments of an editor the user names: the script's file.</summary>
        public const string DefaultOtherEditorArgsString = "\"%file%\"";

        private readonly ComboBox m_editor = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox m_program = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox m_arguments = new TextBox { Dock = DockStyle.Top };

        /// <summary>
        /// Creates the page.
        /// </summary>
        public BaseEditorOptions()
        {
            foreach (EditorType type in new[] { EditorType.SELSAREN, EditorType.OTHER, EditorType.SSMS_2005, EditorType.SSMS_2008,
                EditorType.SSMS_2012, EditorType.SSMS_2014, EditorType.SSMS_2016, EditorType.SSMS_2017, EditorType.SSMS_2019 })
            {
                m_editor.Items.Add(type);
            }
            m_editor.SelectedIndexChanged += (s, e) => m_program.Enabled = m_arguments.Enabled = SelectedEditor == EditorType.OTHER;
            Button test = new Button { Text = "Test", Dock = DockStyle.Top };
            test.Click += (s, e) => TestEditor();
            Controls.Add(test);
            Controls.Add(m_arguments);
            Controls.Add(new Label { Text = "Arguments (%file% is the script):", Dock = DockStyle.Top });
            Controls.Add(m_program);
            Controls.Add(new Label { Text = "Program:", Dock = DockStyle.Top });
            Controls.Add(m_editor);
            Controls.Add(new Label { Text = "Open scripts in:", Dock = DockStyle.Top });
        }

        /// <summary>Asked for the connection and file of the script that the test opens.</summary>
        public event EditorRenderHandler OnEditorRender;

        /// <summary>The program of an editor the user names, when the options name none.</summary>
        public virtual string DefaultOtherEditorString
        {
            get { return "notepad.exe"; }
        }

        /// <summary>
        /// Shows the options.
        /// </summary>
        public void LoadOptions(IEditorOptions options)
        {
            m_editor.SelectedItem = options.CurrentEditorType;
            m_program.Text = string.IsNullOrEmpty(options.OtherEditorString) ? DefaultOtherEditorString : options.OtherEditorString;
            m_arguments.Text = string.IsNullOrEmpty(options.OtherEditorArguments) ? DefaultOtherEditorArgsString : options.OtherEditorArguments;
        }

        /// <summary>
        /// Puts the page's values into the options.
        /// </summary>
        public void SaveOptions(IEditorOptions options)
        {
            options.CurrentEditorType = SelectedEditor;
            options.OtherEditorString = m_program.Text;
            options.OtherEditorArguments = m_arguments.Text;
        }

        /// <summary>
        /// Opens a script in the chosen editor.
        /// </summary>
        protected virtual void OpenEditor(IEditorOptions options, BaseConnectionInfo databaseInfo, string path)
        {
        }

        private EditorType SelectedEditor
        {
            get { return m_editor.SelectedItem is EditorType type ? type : EditorType.SELSAREN; }
        }

        private void TestEditor()
        {
            if (OnEditorRender == null)
            {
                return;
            }
            BaseConnectionInfo databaseInfo;
            string path;
            OnEditorRender(out databaseInfo, out path);
            TestOptions options = new TestOptions();
            SaveOptions(options);
            OpenEditor(options, databaseInfo, path);
        }

        private sealed class TestOptions : IEditorOptions
        {
            public EditorType CurrentEditorType { get; set; }
            public string OtherEditorString { get; set; }
            public string OtherEditorArguments { get; set; }
        }
    }
}
