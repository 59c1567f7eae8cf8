/*
 * Binds the package options to a panel with a Visual Studio version list, a "default database"
 * check box and a database name box, and turns those options into command-line switches.
 * LoadOptions keeps the options object, fills the controls from it and sets a loading flag so the
 * name box's change handler can tell program edits from user edits. SaveOptions writes the
 * controls back, and BatchContent builds its switch text from the stored options rather than the
 * controls, so LoadOptions must run before BatchContent is read.
 */
using SelsaRen.Diff.Shared.Engine.Options;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace SelsaRen.Diff.Shared.UI.Controls.Synchronize
{
	internal partial class AxPackDatabaseProperties : axOption
	{
		public AxPackDatabaseProperties()
		{
			InitializeComponent();
			// The list order sets each year's item position, which SaveOptions and the change
			// handler cast straight to the enum.
			this.cmbVSVersion.Properties.DataSource = new List<string> { "2005", "2008", "2010", "2012", "2013", "2015", "2017", "2019" };
			this.cmbVSVersion.Properties.PopupWidth = 79;//88 - 9
			// Keeps the name box enabled only while the check box is ticked.
			this.chkDefaultDB.CheckedChanged += new EventHandler(InterfaceChanged);
			this.axInfoTipDefaultDatabase.CreateSuperTip(Properties.GuiStrings.IndicateDefaultDatabase, Properties.GuiStrings.IndicateDefaultDatabaseDescription);
		}
		protected override void ApplyUILanguage()
		{
			base.ApplyUILanguage ();		
		}
		internal void LoadOptions(Engine.Options.Options options)
		{
			try
			{
				// Raised during loading, the name box's TextChanged handler skips marking the name
				// as user-set; the finally block clears the flag even if a read throws.
				this.m_loadingState = true;
				this.m_options = options;
				this.cmbVSVersion.EditValue = this.ReturnVSVersion(this.m_options.Package.VSVersion);
                this.chkDefaultDB.Checked = this.m_options.Package.PackIsDefaultDb;
                this.txtDefaultDB.Text = this.m_options.Package.PackDefaultDb;
            }
			finally
			{				
				this.m_loadingState = false;
			}			
		}

		public string ReturnVSVersion(VisualStudioVersion version)
		{
			// Turns the enum into the matching list entry; any value outside these cases shows
			// "2019", the same as the designer's initial value.
			switch (version)
			{
				case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2005:
					return "2005";
                case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2008:
                    return "2008";
                case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2010:
                    return "2010";
                case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2012:
                    return "2012";
                case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2013:
                    return "2013";
                case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2015:
                    return "2015";
                case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2017:
                    return "2017";
                case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2019:
                    return "2019";
                default:
					return "2019";					
            }
        }
        internal void SaveOptions(Engine.Options.Options options)
		{
			// The list position is cast to the enum, e.g. position 2 ("2010") becomes value 2, so
			// the enum's numbers must follow the list order.
			options.Package.VSVersion = (SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion)this.cmbVSVersion.ItemIndex;
            options.Package.PackIsDefaultDb = this.chkDefaultDB.Checked;
            options.Package.PackDefaultDb = this.txtDefaultDB.Text;
        }
		/// <summary>
		/// Shared by the check box and the name box so the box's enabled state follows the check
		/// box.
		/// </summary>
		protected void InterfaceChanged(object sender, EventArgs e)
		{
            this.txtDefaultDB.Enabled = this.chkDefaultDB.Checked;
        }

		private void txtDefaultDB_TextChanged(object sender, EventArgs e)
		{
			InterfaceChanged(sender, e);
			// Only edits made after loading mark the default database name as set.
			if (!this.m_loadingState)
			{
				this.m_options.DefaultDatabaseNameInited = true;
			}
		}

		private void cmbVSVersion_EditValueChanged(object sender, EventArgs e)
		{
            // Skips the update until LoadOptions has supplied an options object.
            if (this.m_options != null)
            {
                this.m_options.Package.VSVersion = (SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion)this.cmbVSVersion.ItemIndex;
            }
        }
        internal string BatchContent
        {
            get
            {
                // For 2017 with name My"Db and the check box ticked, this gives ` /vs_ver:vs2017
                // /indicate_default_db:"My""Db"`; embedded quotes are doubled.
                StringBuilder builder = new StringBuilder();
				builder.Append(VisualStudioVersionSwitch);
                if (IsIndicateDefaultDatabaseApplied)
                {
                    builder.Append(" /indicate_default_db:\""	+ this.m_options.Package.PackDefaultDb.Replace("\"", "\"\"") + 
						"\"");
                }
                return builder.ToString();
            }
        }

        private bool IsIndicateDefaultDatabaseApplied
        {
            get
            {
                // The switch is added only when the name is non-empty and the flag is set; a
                // ticked box with a blank name adds nothing.
                return !String.IsNullOrEmpty(this.m_options.Package.PackDefaultDb) &&
                    this.m_options.Package.PackIsDefaultDb;
            }
        }
        private string VisualStudioVersionSwitch
        {
            get
            {
				string result = " /vs_ver:vs";
                switch (this.m_options.Package.VSVersion)
                {
					case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2005:
						return result + "2005";
					case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2008:
						return result + "2008";
                    case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2010:
                        return result + "2010";
                    case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2012:
                        return result + "2012";
                    case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2013:
                        return result + "2013";
                    case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2015:
                        return result + "2015";
                    case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2017:
                        return result + "2017";
                    case SelsaRen.Diff.Shared.Engine.Options.VisualStudioVersion.VisualStudio2019:
                        return result + "2019";
                    // Unknown values fall back to vs2019, matching ReturnVSVersion.
                    default:
						return result + "2019";
                }
            }
        }
        protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose call, not from a
			// finalizer.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
