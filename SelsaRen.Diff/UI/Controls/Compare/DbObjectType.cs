/*
 * Shows one SQL object type as a row: a check box on the left that selects the type, an icon and
 * caption for the type, and a second check box on the right for a filter flag. Setting Type
 * redraws the icon and the localized caption. Checked, UseFilter and UseFilterEnabled pass
 * straight through to the two check boxes. A change to either box is forwarded to the one shared
 * CheckedChanged delegate, and releasing the mouse on the caption toggles the main box.
 * CompatibilityLevel and IsAzureCompatible are worked out from Type alone each time they are read.
 */
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Helper;
using IContainer = System.ComponentModel.IContainer;

namespace SelsaRen.Diff.UI.Controls.Compare
{
    /// <summary>
    /// Implements IObjectType so that a group can hold and query its rows through that interface
    /// instead of this concrete control.
    /// </summary>
    internal class DbObjectType : UserControl, IObjectType
    {
        #region Fields

        /// <summary>
        /// Set only through the Type property, so that a change to it always redraws the icon and
        /// caption.
        /// </summary>
        private SqlObjClass m_type;
        /// <summary>
        /// This is a public delegate field, not an event, so an owner replaces the handler by
        /// assigning it. Both check boxes forward to it, and the sender passed on is the inner
        /// CheckEdit, not this control.
        /// </summary>
        public System.EventHandler CheckedChanged;
        private IContainer components;
        private DevExpress.XtraEditors.CheckEdit chkTypeFilter;
        private DevExpress.XtraEditors.CheckEdit chkType;
        /// <summary>
        /// Acts as a 3-pixel spacer docked at the far left, ahead of the main check box.
        /// </summary>
        private System.Windows.Forms.Label lbl1;
        private DevExpress.XtraEditors.LabelControl lblObjectType;

        #endregion

        public DbObjectType()
        {
            InitializeComponent();
        }

        #region Properties

        public bool Checked
        {
            get { return chkType.Checked; }
            set { chkType.Checked = value; }
        }

        public bool UseFilter
        {
            get { return chkTypeFilter.Checked; }
            set { chkTypeFilter.Checked = value; }
        }

        /// <summary>
        /// Turns only the filter box on or off. Its checked value is left as it is, and it starts
        /// checked because InitializeComponent sets EditValue to true.
        /// </summary>
        public bool UseFilterEnabled
        {
            get { return chkTypeFilter.Enabled; }
            set { chkTypeFilter.Enabled = value; }
        }

        /// <summary>
        /// Evaluated again on every read, using whatever Type is set at that moment.
        /// </summary>
        public bool IsAzureCompatible
        {
            get
            {
                return CompatibilityHelper.IsTypeAzureCompatible(Type);
            }
        }

        /// <summary>
        /// Gives the lowest script compatibility level that can hold the current type. For example,
        /// SO_SEQUENCES gives SqlServer110 and SO_EXTERNALDATASOURCES gives SqlServer130. Any type
        /// not listed falls to the default, SqlServer80, which is the same result as the first
        /// group.
        /// </summary>
        public ScriptCompatibilityLevel CompatibilityLevel
        {
            get
            {
                switch (Type)
                {
                    case SqlObjClass.SO_FUNCTION:
                    case SqlObjClass.SO_VIEW:
                    case SqlObjClass.SO_TABLE:
                    case SqlObjClass.SO_PROC:
                    case SqlObjClass.SO_ROLE:
                    case SqlObjClass.SO_DEFAULT:
                    case SqlObjClass.SO_RULE:
                    case SqlObjClass.SO_TRIGGER:
                    case SqlObjClass.SO_APPS:
                    case SqlObjClass.SO_DATATYPE:
                    case SqlObjClass.SO_USER:
                    case SqlObjClass.SO_FULLTEXTCAT:
                        {
                            return ScriptCompatibilityLevel.SqlServer80;
                        }
                    case SqlObjClass.SO_SCHEMAS:
                    case SqlObjClass.SO_XMLSCHEMAS:
                    case SqlObjClass.SO_SYNONYM:
                    case SqlObjClass.SO_CREDENTIALS:
                    case SqlObjClass.SO_DDLTRIGGERS:
                    case SqlObjClass.SO_PARTITION_FUNCTION:
                    case SqlObjClass.SO_PARTITION_SCHEME:
                    case SqlObjClass.SO_SERVICES:
                    case SqlObjClass.SO_ROUTES:
                    case SqlObjClass.SO_QUEUES:
                    case SqlObjClass.SO_MSGTYPES:
                    case SqlObjClass.SO_CONTRACTS:
                    case SqlObjClass.SO_ASSEMBLY:
                    case SqlObjClass.SO_EVENT:
                    case SqlObjClass.SO_SERVICEBINDINGS:
                        {
                            return ScriptCompatibilityLevel.SqlServer90;
                        }
                    case SqlObjClass.SO_FTS_STOPLISTS:
                        {
                            return ScriptCompatibilityLevel.SqlServer105;
                        }
                    case SqlObjClass.SO_SEQUENCES:
                    case SqlObjClass.SO_SEARCH_PROP_LISTS:
                        {
                            return ScriptCompatibilityLevel.SqlServer110;
                        }
                    case SqlObjClass.SO_EXTERNALDATASOURCES:
                    case SqlObjClass.SO_EXTERNALFILEFORMATS:
                        {
                            return ScriptCompatibilityLevel.SqlServer130;
                        }
                    default:
                        return ScriptCompatibilityLevel.SqlServer80;
                }
            }
        }

        public SqlObjClass Type
        {
            get { return m_type; }
            // Redraws on every assignment, even when the value is unchanged. Set this after
            // construction, because until then the caption still shows the designer text "lbl".
            set
            {
                m_type = value;
                UpdateInterface();
            }
        }

        bool IObjectType.Visible
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Clears the check box text so that only the label beside it shows a caption. The label's
        /// image comes from the shared ImageHelper list, at the index that
        /// DiffGridHelper.GetImageIndex gives for the type.
        /// </summary>
        private void UpdateInterface()
        {
            chkType.Text = "";
            lblObjectType.Appearance.Image = ImageHelper.Instance[DiffGridHelper.GetImageIndex(Type)];
            lblObjectType.Text = ObjectTypeCaption;
        }
        #endregion

        #region Private properties
        /// <summary>
        /// Maps each type to its localized plural caption. SO_ROLE and SO_APPS share the roles
        /// caption, and any type not listed gets an empty caption.
        /// </summary>
        private string ObjectTypeCaption
        {
            get
            {
                switch (Type)
                {
                    case SqlObjClass.SO_DATATYPE:
                        return Properties.ControlStrings.ObjectDatatypes;

                    case SqlObjClass.SO_DDLTRIGGERS:
                        return Properties.ControlStrings.ObjectDDLTriggers;

                    case SqlObjClass.SO_CREDENTIALS:
                        return Properties.ControlStrings.ObjectCredentials;

                    case SqlObjClass.SO_DEFAULT:
                        return Properties.ControlStrings.ObjectDefaults;

                    case SqlObjClass.SO_FULLTEXTCAT:
                        return Properties.ControlStrings.ObjectFulltextCatalogs;

                    case SqlObjClass.SO_FTS_STOPLISTS:
                        return Properties.ControlStrings.ObjectFulltextStoplists;

                    case SqlObjClass.SO_FUNCTION:
                        return Properties.ControlStrings.ObjectFunctions;

                    case SqlObjClass.SO_PROC:
                        return Properties.ControlStrings.ObjectProcedures;

                    case SqlObjClass.SO_ROLE:
                    case SqlObjClass.SO_APPS:
                        return Properties.ControlStrings.ObjectRoles;

                    case SqlObjClass.SO_RULE:
                        return Properties.ControlStrings.ObjectRules;

                    case SqlObjClass.SO_TABLE:
                        return Properties.ControlStrings.ObjectTables;

                    case SqlObjClass.SO_TRIGGER:
                        return Properties.ControlStrings.ObjectTriggers;

                    case SqlObjClass.SO_VIEW:
                        return Properties.ControlStrings.ObjectViews;

                    case SqlObjClass.SO_USER:
                        return Properties.ControlStrings.ObjectUsers;

                    case SqlObjClass.SO_ASSEMBLY:
                        return Properties.ControlStrings.ObjectAssemblies;

                    case SqlObjClass.SO_EVENT:
                        return Properties.ControlStrings.ObjectEventNotification;

                    case SqlObjClass.SO_SEARCH_PROP_LISTS:
                        return Properties.ControlStrings.ObjectSearchPropertyLists;

                    case SqlObjClass.SO_XMLSCHEMAS:
                        return Properties.ControlStrings.ObjectXmlSchemaCollections;

                    case SqlObjClass.SO_CONTRACTS:
                        return Properties.ControlStrings.ObjectContracts;

                    case SqlObjClass.SO_MSGTYPES:
                        return Properties.ControlStrings.ObjectMessageTypes;

                    case SqlObjClass.SO_SCHEMAS:
                        return Properties.ControlStrings.ObjectSchemas;

                    case SqlObjClass.SO_SERVICEBINDINGS:
                        return Properties.ControlStrings.ObjectRemoteServiceBinding;

                    case SqlObjClass.SO_SERVICES:
                        return Properties.ControlStrings.ObjectServices;

                    case SqlObjClass.SO_ROUTES:
                        return Properties.ControlStrings.ObjectRoutes;

                    case SqlObjClass.SO_QUEUES:
                        return Properties.ControlStrings.ObjectQueues;

                    case SqlObjClass.SO_PARTITION_FUNCTION:
                        return Properties.ControlStrings.ObjectPartitionFunctions;

                    case SqlObjClass.SO_PARTITION_SCHEME:
                        return Properties.ControlStrings.ObjectPartitionSchemes;

                    case SqlObjClass.SO_SYNONYM:
                        return Properties.ControlStrings.ObjectSynonyms;

                    case SqlObjClass.SO_SEQUENCES:
                        return Properties.ControlStrings.ObjectSequences;

                    case SqlObjClass.SO_EXTERNALDATASOURCES:
                        return Properties.ControlStrings.ObjectExternalDataSources;

                    case SqlObjClass.SO_EXTERNALFILEFORMATS:
                        return Properties.ControlStrings.ObjectExternalFileFormats;

                    default:
                        return string.Empty;
                }
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer container if one exists, then lets the base class dispose the
        /// control and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The order of adds matters, because WinForms docks controls in reverse of the order they
        /// were added. chkTypeFilter takes the right edge first, then lbl1 (x=0) and chkType (x=3)
        /// stack on the left, and lblObjectType fills the rest (x=18). This is why the caption sits
        /// between the two boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkTypeFilter = new DevExpress.XtraEditors.CheckEdit();
            this.chkType = new DevExpress.XtraEditors.CheckEdit();
            this.lbl1 = new System.Windows.Forms.Label();
            this.lblObjectType = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)
            (this.chkTypeFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkType.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // chkTypeFilter
            //
            this.chkTypeFilter.Dock = System.Windows.Forms.DockStyle.Right;
            this.chkTypeFilter.EditValue = true;
            this.chkTypeFilter.Location = new System.Drawing.Point(464, 0);
            this.chkTypeFilter.Margin = new System.Windows.Forms.Padding(4);
            this.chkTypeFilter.Name = "chkTypeFilter";
            this.chkTypeFilter.Properties.Appearance.ForeColor = System.Drawing.Color.Navy;
            this.chkTypeFilter.Properties.Appearance.Options.UseForeColor = true;
            this.chkTypeFilter.Properties.Caption = "";
            this.chkTypeFilter.Size = new System.Drawing.Size(24, 22);
            this.chkTypeFilter.TabIndex = 72;
            this.chkTypeFilter.Tag = "2000";
            this.chkTypeFilter.CheckedChanged += new System.EventHandler(this.chkTypeFilter_CheckedChanged);
            //
            // chkType
            //
            this.chkType.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkType.Location = new System.Drawing.Point(3, 0);
            this.chkType.Margin = new System.Windows.Forms.Padding(4, 4, 0, 4);
            this.chkType.Name = "chkType";
            this.chkType.Properties.Appearance.ForeColor = System.Drawing.Color.Navy;
            this.chkType.Properties.Appearance.Options.UseForeColor = true;
            this.chkType.Properties.Caption = "";
            this.chkType.Size = new System.Drawing.Size(15, 22);
            this.chkType.TabIndex = 71;
            this.chkType.Tag = "2000";
            this.chkType.CheckedChanged += new System.EventHandler(this.chkType_CheckedChanged);
            //
            // lbl1
            //
            this.lbl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.lbl1.Location = new System.Drawing.Point(0, 0);
            this.lbl1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new System.Drawing.Size(3, 22);
            this.lbl1.TabIndex = 74;
            //
            // lblObjectType
            //
            this.lblObjectType.Appearance.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblObjectType.Appearance.Options.UseImage = true;
            this.lblObjectType.Appearance.Options.UseImageAlign = true;
            this.lblObjectType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblObjectType.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.lblObjectType.Location = new System.Drawing.Point(18, 0);
            this.lblObjectType.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.lblObjectType.Name = "lblObjectType";
            this.lblObjectType.Size = new System.Drawing.Size(10, 13);
            this.lblObjectType.TabIndex = 75;
            this.lblObjectType.Text = "lbl";
            this.lblObjectType.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblObjectType_MouseUp);
            //
            // DbObjectType
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lblObjectType);
            this.Controls.Add(this.chkType);
            this.Controls.Add(this.lbl1);
            this.Controls.Add(this.chkTypeFilter);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "DbObjectType";
            this.Size = new System.Drawing.Size(488, 22);
            ((System.ComponentModel.ISupportInitialize)
            (this.chkTypeFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkType.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Event handlers

        /// <summary>
        /// Passes on the original sender and arguments, so a handler can read the check box's own
        /// state.
        /// </summary>
        private void chkType_CheckedChanged(object sender, System.EventArgs e)
        {
            if (CheckedChanged != null)
                CheckedChanged(sender, e);
        }

        /// <summary>
        /// Uses the same delegate as the main box, so a handler can tell the two boxes apart only
        /// by the sender.
        /// </summary>
        private void chkTypeFilter_CheckedChanged(object sender, System.EventArgs e)
        {
            if (CheckedChanged != null)
                CheckedChanged(sender, e);
        }

        /// <summary>
        /// Toggles the main box on any mouse button, so clicking the caption acts like clicking the
        /// box. Right-clicking the caption toggles it too.
        /// </summary>
        private void lblObjectType_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            chkType.Checked = !chkType.Checked;
        }
        #endregion

    }
}
