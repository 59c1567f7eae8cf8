/*
 * Shows one database object kind as a row in an options list, and hands its include state, filter
 * state and kind to callers through IObjectType. Setting Type is the step that matters: it stores
 * the kind and rebuilds the label's icon and caption through lookups keyed on that kind.
 * CompatibilityLevel and IsAzureCompatible are worked out again from the stored kind on every
 * read, not cached. Changes to either checkbox, and clicks on the label, all end in the single
 * CheckedChanged delegate, so a caller handles one notification for the whole row.
 */
using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Shared.Engine.Helper;
using SelsaRen.Diff.Shared.Properties;
using DevExpress.Utils;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.Compare
{
    /// <summary>
    /// One options row: a left checkbox includes or excludes one object kind, a right checkbox
    /// toggles that kind's filter, and a label between them shows the kind's icon and name.
    /// </summary>
    internal class DbObjectType : UserControl, IObjectType
    {
        /// <summary>
        /// Raised by both checkboxes with the checkbox as sender, so a subscriber must compare the
        /// sender to tell including apart from filtering.
        /// </summary>
        public EventHandler CheckedChanged;

        /// <summary>
        /// Backing store for Type. It holds the enum's default value until Type is first set, and
        /// the compatibility, Azure and caption lookups all read it.
        /// </summary>
        private SqlObjClass m_type;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.CheckEdit chkTypeFilter;
        private DevExpress.XtraEditors.CheckEdit chkType;
        private Label lbl1;
        private DevExpress.XtraEditors.LabelControl lblObjectType;

        public DbObjectType()
        {
            // Must run before any property below is used, because each property reads or writes
            // the child controls created here.
            InitializeComponent();
        }

        public bool Checked
        {
            // Changing the value through this setter also reaches CheckedChanged through
            // chkType_CheckedChanged, just as a user click does. Assigning the value the box
            // already holds changes nothing.
            get => chkType.Checked;
            set => chkType.Checked = value;
        }

        public bool UseFilter
        {
            // A new row reports true here until a caller clears it, because the filter box is
            // created checked.
            get => chkTypeFilter.Checked;
            set => chkTypeFilter.Checked = value;
        }

        /// <summary>
        /// Only the filter checkbox can be disabled here; the include checkbox stays enabled.
        /// </summary>
        public bool UseFilterEnabled
        {
            // Disabling the box leaves its checked state alone, so UseFilter still returns the
            // last value while the box is disabled.
            get => chkTypeFilter.Enabled;
            set => chkTypeFilter.Enabled = value;
        }

        /// <summary>
        /// Cloud support is decided per kind by the helper and follows any later change of Type.
        /// </summary>
        public bool IsAzureCompatible => CompatibilityHelper.IsTypeAzureCompatible(Type);

        /// <summary>
        /// The lowest server level the kind exists on. Any kind with no case, including one added
        /// later, falls to the default and reports Sql80.
        /// </summary>
        public ScriptCompatibilityLevel CompatibilityLevel
        {
            get
            {
                // Each kind is looked up by value. For example, ClsSynonyms falls in the second
                // group and yields Sql90, ClsFullTextStoplist yields Sql105, and
                // ClsExternalFileFormats yields Sql130.
                switch (Type)
                {
                    case SqlObjClass.ClsFunction:
                    case SqlObjClass.ClsView:
                    case SqlObjClass.ClsTable:
                    case SqlObjClass.ClsProcedure:
                    case SqlObjClass.ClsRole:
                    case SqlObjClass.ClsDefault:
                    case SqlObjClass.ClsRule:
                    case SqlObjClass.ClsTrigger:
                    case SqlObjClass.ClsApplicationRole:
                    case SqlObjClass.ClsDataType:
                    case SqlObjClass.ClsUser:
                    case SqlObjClass.ClsFullTextCatalog:
                        // This group returns the same value as the default, so removing a kind
                        // from this list would not change what it reports.
                        return ScriptCompatibilityLevel.Sql80;
                    case SqlObjClass.ClsSchemas:
                    case SqlObjClass.ClsXMLNamespaces:
                    case SqlObjClass.ClsSynonyms:
                    case SqlObjClass.ClsDatabaseScopedCredential:
                    case SqlObjClass.ClsDDLTrigger:
                    case SqlObjClass.ClsPartitionFunctions:
                    case SqlObjClass.ClsPartitionSchemes:
                    case SqlObjClass.ClsServices:
                    case SqlObjClass.ClsRoutes:
                    case SqlObjClass.ClsQueues:
                    case SqlObjClass.ClsMessageTypes:
                    case SqlObjClass.ClsContracts:
                    case SqlObjClass.ClsAssemblies:
                    case SqlObjClass.ClsEventNotifications:
                    case SqlObjClass.ClsRemoteServiceBindings:
                        return ScriptCompatibilityLevel.Sql90;
                    case SqlObjClass.ClsFullTextStoplist:
                        return ScriptCompatibilityLevel.Sql105;
                    case SqlObjClass.ClsSequence:
                    case SqlObjClass.CLSSearchPropertyLists:
                        return ScriptCompatibilityLevel.Sql110;
                    case SqlObjClass.ClsExternalResource:
                    case SqlObjClass.ClsExternalFileFormats:
                        return ScriptCompatibilityLevel.Sql130;
                    default:
                        return ScriptCompatibilityLevel.Sql80;
                }
            }
        }

        public SqlObjClass Type
        {
            get => m_type;
            // Setting the kind refreshes icon and caption, so the row shows the designer text
            // "lbl" until Type is first set.
            set
            {
                // The field is stored before UpdateInterface runs because the image and caption
                // lookups read Type, not value.
                m_type = value;
                // There is no equality check, so assigning the same kind again still rebuilds the
                // icon and caption.
                UpdateInterface();
            }
        }

        void UpdateInterface()
        {
            // The checkbox carries no text because the name lives in the label, which handles its
            // own clicks.
            chkType.Text = string.Empty;
            // The icon takes two lookups: the kind becomes an image index through DiffGridHelper,
            // and that index selects an image through the shared ImageHelper indexer.
            lblObjectType.Appearance.Image = ImageHelper.Instance[DiffGridHelper.GetImageIndex(Type)];
            lblObjectType.Text = ObjectTypeCaption;
        }

        /// <summary>
        /// Roles and application roles share one caption. A kind with no case gets an empty
        /// caption, leaving the label with only its icon.
        /// </summary>
        private string ObjectTypeCaption
        {
            get
            {
                // Captions come from ControlStrings resources, and their names do not always
                // follow the kind's name. For example, ClsXMLNamespaces maps to
                // ObjectXmlSchemaCollections, ClsDatabaseScopedCredential to ObjectCredentials,
                // and ClsExternalResource to ObjectExternalDataSources.
                switch (Type)
                {
                    case SqlObjClass.ClsDataType:
                        return ControlStrings.ObjectDatatypes;
                    case SqlObjClass.ClsDefault:
                        return ControlStrings.ObjectDefaults;
                    case SqlObjClass.ClsFullTextCatalog:
                        return ControlStrings.ObjectFulltextCatalogs;
                    case SqlObjClass.ClsFunction:
                        return ControlStrings.ObjectFunctions;
                    case SqlObjClass.ClsProcedure:
                        return ControlStrings.ObjectProcedures;
                    case SqlObjClass.ClsRole:
                    case SqlObjClass.ClsApplicationRole:
                        return ControlStrings.ObjectRoles;
                    case SqlObjClass.ClsRule:
                        return ControlStrings.ObjectRules;
                    case SqlObjClass.ClsTable:
                        return ControlStrings.ObjectTables;
                    case SqlObjClass.ClsTrigger:
                        return ControlStrings.ObjectTriggers;
                    case SqlObjClass.ClsView:
                        return ControlStrings.ObjectViews;
                    case SqlObjClass.ClsUser:
                        return ControlStrings.ObjectUsers;
                    case SqlObjClass.ClsAssemblies:
                        return ControlStrings.ObjectAssemblies;
                    case SqlObjClass.ClsContracts:
                        return ControlStrings.ObjectContracts;
                    case SqlObjClass.ClsDatabaseScopedCredential:
                        return ControlStrings.ObjectCredentials;
                    case SqlObjClass.ClsDDLTrigger:
                        return ControlStrings.ObjectDDLTriggers;
                    case SqlObjClass.ClsEventNotifications:
                        return ControlStrings.ObjectEventNotification;
                    case SqlObjClass.ClsMessageTypes:
                        return ControlStrings.ObjectMessageTypes;
                    case SqlObjClass.ClsPartitionFunctions:
                        return ControlStrings.ObjectPartitionFunctions;
                    case SqlObjClass.ClsPartitionSchemes:
                        return ControlStrings.ObjectPartitionSchemes;
                    case SqlObjClass.ClsQueues:
                        return ControlStrings.ObjectQueues;
                    case SqlObjClass.ClsRemoteServiceBindings:
                        return ControlStrings.ObjectRemoteServiceBinding;
                    case SqlObjClass.ClsRoutes:
                        return ControlStrings.ObjectRoutes;
                    case SqlObjClass.ClsSchemas:
                        return ControlStrings.ObjectSchemas;
                    case SqlObjClass.ClsServices:
                        return ControlStrings.ObjectServices;
                    case SqlObjClass.ClsSynonyms:
                        return ControlStrings.ObjectSynonyms;
                    case SqlObjClass.ClsXMLNamespaces:
                        return ControlStrings.ObjectXmlSchemaCollections;
                    case SqlObjClass.ClsFullTextStoplist:
                        return ControlStrings.ObjectFulltextStoplists;
                    case SqlObjClass.CLSSearchPropertyLists:
                        return ControlStrings.ObjectSearchPropertyLists;
                    case SqlObjClass.ClsSequence:
                        return ControlStrings.ObjectSequences;
                    case SqlObjClass.ClsExternalResource:
                        return ControlStrings.ObjectExternalDataSources;
                    case SqlObjClass.ClsExternalFileFormats:
                        return ControlStrings.ObjectExternalFileFormats;
                }

                // Reached only when no case above matched the kind.
                return string.Empty;
            }
        }

        private void chkType_CheckedChanged(object sender, EventArgs e)
        {
            // With no subscriber, the null-conditional call does nothing. So a caller that sets
            // Checked before attaching to CheckedChanged gets no notification for that first
            // change.
            CheckedChanged?.Invoke(sender, e);
        }

        private void chkTypeFilter_CheckedChanged(object sender, EventArgs e)
        {
            // InitializeComponent sets the filter box's starting value before it attaches this
            // handler, so that initial check never raises CheckedChanged.
            CheckedChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Clicking the name toggles the include checkbox, which then raises CheckedChanged with
        /// that checkbox as sender, not the label.
        /// </summary>
        private void lblObjectType_MouseUp(object sender, MouseEventArgs e)
        {
            // The button in the event args is not checked, so a release of any mouse button over
            // the name, right-click included, flips inclusion.
            chkType.Checked = !chkType.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            // Only disposed when not null; InitializeComponent never creates components, so the
            // check is needed.
            if (disposing && components != null)
            {
                // Only components held in this container are disposed here. The child checkboxes
                // and labels live in Controls instead.
                components.Dispose();
            }
            // Runs in every case, so the base control still disposes its child controls and
            // releases its handle even when components is null.
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Fill label is added to Controls first because WinForms docks in reverse collection
        /// order, so it gets only the width the docked checkboxes and spacer leave. The filter
        /// checkbox starts checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkTypeFilter = new DevExpress.XtraEditors.CheckEdit();
            this.chkType = new DevExpress.XtraEditors.CheckEdit();
            this.lbl1 = new System.Windows.Forms.Label();
            this.lblObjectType = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.chkTypeFilter.Properties)).BeginInit();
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
            ((System.ComponentModel.ISupportInitialize)(this.chkTypeFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkType.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
