/*
 * Dialog for building a DevExpress filter over either a grid-row source or a DataTable, returning
 * the result as a filter string or criteria tree. The object-source constructor titles the form
 * from the type name and keeps only one name-like and one schema-like column. When a data type is
 * given, it also fills each value editor with distinct names or owners taken from the source rows.
 * The caller reads FilterString or FilterCriteria afterwards, or calls Apply, and can pass the
 * criteria to Extract to flatten it into FilterItem rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using SelsaRen.Diff.Shared.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Shared.Properties;
using SelsaRen.Diff.Shared.UI.Controls.MainGrid;
using SelsaRen.Common.Scripting;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraEditors.Repository;

namespace SelsaRen.Diff.Shared.UI.Forms
{
	public class FilterEditorForm : XtraForm
	{
		/// <summary>
		/// Object class the value lists are limited to; SqlObjClass.None offers values from rows of
		/// every type, and null means the value-editor hook is never attached.
		/// </summary>
		private SqlObjClass? m_dataType;
		/// <summary>
		/// Wheel delta gathered since the last scroll step; it is reset to 0 each time a step is
		/// taken, so small deltas add up until they reach a full notch.
		/// </summary>
		private int m_wheelPos;
		/// <summary>
		/// One notch of a standard Windows mouse wheel reports a delta of 120.
		/// </summary>
		private const int WHEEL_DELTA = 120;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraFilterEditor.FilterEditorControl filterEditorControl1;
		private SimpleButton btnOK;
		private SimpleButton btnCancel;
		private SimpleButton btnReset;
		private BarManager barManager1;

		public FilterEditorForm(object dataSource, string filterExpression, string type, SqlObjClass? inDataType = null)
		{
			InitializeComponent();

			//Attach key preview and key press event for F1 key.
			KeyPreview = true;
			KeyUp += OnKeyUp;
			filterEditorControl1.MouseWheel += filterEditorControl1_MouseWheel;
			if (inDataType != null)
			{
				// Attached only when a data type is supplied, so the handler never runs with
				// m_dataType null; the field is set on the next line, before any editor can be
				// shown.
				filterEditorControl1.BeforeShowValueEditor += FilterEditorControl1_BeforeShowValueEditor;
			}
			m_dataType = inDataType;
			// "Alls" gets a fixed title; any other type is lower-cased with the XML and DDL
			// prefixes restored, e.g. "XML Schema Collections" becomes "XML schema collections".
			if (type.Equals("Alls", StringComparison.CurrentCultureIgnoreCase))
			{
				Text = ControlStrings.FilterEditorFor + "all objects";
			}
			else
			{
				Text = ControlStrings.FilterEditorFor + type.ToLower().Replace("xml ", "XML ").Replace("ddl ", "DDL ");
			}

			// An empty expression leaves the editor's default filter in place.
			if (!string.IsNullOrEmpty(filterExpression))
			{
				filterEditorControl1.FilterString = filterExpression;
			}

			filterEditorControl1.SourceControl = dataSource;
			// The columns are copied into a separate collection because the loop below removes
			// entries from FilterColumns, which cannot be done while enumerating that same
			// collection.
			var filterColumnCollection = new FilterColumnCollection();
			foreach (FilterColumn filterColumn in filterEditorControl1.FilterColumns)
			{
				filterColumnCollection.Add(filterColumn);
			}

			// Only the first name-like and the first schema-like column survive, each captioned
			// plainly; e.g. Name1, SourceObject, SourceSchema, DestinationSchema, Status leaves
			// Name1 as "Name" and SourceSchema as "Schema" and removes the other three.
			bool nameFlag = false;
			bool schemaFlag = false;

			foreach (FilterColumn filterColumn in filterColumnCollection)
			{
				if ((filterColumn.FieldName == "Name1" || filterColumn.FieldName == "SourceObject" || filterColumn.FieldName == "Name") && nameFlag == false)
				{
					filterEditorControl1.FilterColumns[filterColumn.FieldName].SetColumnCaption("Name");
					nameFlag = true;
				}
				else if ((filterColumn.FieldName == "SourceSchema" || filterColumn.FieldName == "Schema"
				          || filterColumn.FieldName == "DestinationSchema") && schemaFlag == false)
				{
					filterEditorControl1.FilterColumns[filterColumn.FieldName].SetColumnCaption("Schema");
					schemaFlag = true;
				}
				else
				{
					filterEditorControl1.FilterColumns.Remove(filterColumn);
				}
			}
		}

		/// <summary>
		/// Scrolls the editor's vertical bar one SmallChange per full notch: a positive total
		/// scrolls up, clamped at Minimum, and a negative one scrolls down, clamped at Maximum -
		/// LargeChange + 1, the largest value a scroll bar can reach by user action. Two deltas of
		/// +60 therefore scroll once, on the second event.
		/// </summary>
		private void filterEditorControl1_MouseWheel(object sender, MouseEventArgs e)
		{
			// The scroll bar is expected as the first child of the editor's third child control;
			// if that slot holds something else, the wheel is ignored.
			if (!(filterEditorControl1.Controls[2].Controls[0] is DevExpress.XtraEditors.VScrollBar control))
			{
				return;
			}

			m_wheelPos += e.Delta;
			if (m_wheelPos >= WHEEL_DELTA)
			{
				control.Value = Math.Max(control.Minimum, Math.Min(control.Value, control.Value - control.SmallChange));
				m_wheelPos = 0;
			}

			if (m_wheelPos <= -WHEEL_DELTA)
			{
				control.Value = Math.Max(control.Minimum,
											   Math.Min(control.Maximum - control.LargeChange + 1,
														control.Value + control.SmallChange));
				m_wheelPos = 0;
			}

			// Repaints the form so the new scroll position is drawn at once.
			Refresh();
		}

		/// <summary>
		/// Each time a value editor opens, it is replaced with a combo box without autocomplete.
		/// The field being edited is read as the text that ExportHelper.GetCharsBetween takes
		/// between '[' and ']' from the whole current criteria string. The matching name or owner
		/// values are then gathered from the source, skipping duplicates and, for owners, empty
		/// strings.
		/// </summary>
		private void FilterEditorControl1_BeforeShowValueEditor(object sender, ShowValueEditorEventArgs e)
		{
			RepositoryItemComboBox combo = new RepositoryItemComboBox();
			combo.AutoComplete = false;
			e.CustomRepositoryItem = combo;

			var testHelper = CriteriaOperator.ToBasicStyleString(filterEditorControl1.FilterCriteria);
			testHelper = ExportHelper.GetCharsBetween(testHelper, "[", "]");

            // Grid sources use the SourceObject/Category and Owner/SourceSchema field names;
            // ComparedObject arrays use Name1 and Owner/Schema. Any other source leaves the combo
            // with no items.
            if (filterEditorControl1.SourceControl is BindingList<GridRowObjectBase> sourceObjects)
            {
                if (testHelper.Equals("SourceObject") || testHelper.Equals("Category"))
                {
                    foreach (GridRowObjectBase rowObject in sourceObjects)
                    {
                        // Only GridRowObject rows contribute values; other GridRowObjectBase
                        // subclasses are skipped.
                        if (rowObject is GridRowObject)
                        {
                            GridRowObject temp = rowObject as GridRowObject;
                            // A row is taken when its ObjectType equals the name of the chosen
                            // class, or when the class is None; the Contains checks keep a value
                            // from being added twice if both tests pass.
                            if (temp.ObjectType == m_dataType.ToString() &&
                                !combo.Items.Contains(temp.Object.Name))
                            {
                                combo.Items.Add(temp.Object.Name);
                            }

                            if (m_dataType == SqlObjClass.None && !combo.Items.Contains(temp.Object.Name))
                            {
                                combo.Items.Add(temp.Object.Name);
                            }
                        }
                    }
                }
                else if (testHelper.Equals("Owner") || testHelper.Equals("SourceSchema"))
                {
                    foreach (GridRowObjectBase rowObject in sourceObjects)
                    {
                        if (rowObject is GridRowObject)
                        {
                            GridRowObject temp = rowObject as GridRowObject;
                            if (temp.ObjectType == m_dataType.ToString() &&
                                !combo.Items.Contains(temp.Object.Owner) && !string.IsNullOrEmpty(temp.Object.Owner))
                            {
                                combo.Items.Add(temp.Object.Owner);
                            }

                            if (m_dataType == SqlObjClass.None && !combo.Items.Contains(temp.Object.Owner) && !string.IsNullOrEmpty(temp.Object.Owner))
                            {
                                combo.Items.Add(temp.Object.Owner);
                            }
                        }
                    }
                }
            }
            else
            {
                // Any source that is neither a grid list nor a ComparedObject array leaves the
                // combo empty.
                if (!(filterEditorControl1.SourceControl is ComparedObject[] sourceObjects2)) return;
                if (testHelper.Equals("Name1"))
                {
                    foreach (ComparedObject rowObject in sourceObjects2)
                    {
                        if (rowObject.ObjectType == m_dataType.ToString() &&
                            !combo.Items.Contains(rowObject.Name))
                        {
                            combo.Items.Add(rowObject.Name);
                        }

                        if (m_dataType == SqlObjClass.None && !combo.Items.Contains(rowObject.Name))
                        {
                            combo.Items.Add(rowObject.Name);
                        }
                    }
                }
                else if (testHelper.Equals("Owner") || testHelper.Equals("Schema"))
                {
                    foreach (ComparedObject rowObject in sourceObjects2)
                    {
                        if (rowObject.ObjectType == m_dataType.ToString() &&
                            !combo.Items.Contains(rowObject.Owner) && !string.IsNullOrEmpty(rowObject.Owner))
                        {
                            combo.Items.Add(rowObject.Owner);
                        }

                        if (m_dataType == SqlObjClass.None && !combo.Items.Contains(rowObject.Owner) && !string.IsNullOrEmpty(rowObject.Owner))
                        {
                            combo.Items.Add(rowObject.Owner);
                        }
                    }
                }
            }
        }

		private void OnKeyUp(Object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			{
				Commons.GoToHelpPage();
			}
		}

		/// <summary>
		/// DataTable variant: it does no column trimming and has no wheel, F1 or value-list
		/// handlers. Its title maps "all" or "all objects" to "all objects", "elements" to "package
		/// elements" and "properties" to "package properties", and uses any other name as given.
		/// </summary>
		public FilterEditorForm(DataTable dataSource, string filterExpression, string name)
		{
			InitializeComponent();

            if (!string.IsNullOrEmpty(filterExpression))
            {
                filterEditorControl1.FilterString = filterExpression;
            }

            filterEditorControl1.SourceControl = dataSource;
            Text = ControlStrings.FilterEditorFor + name;

			if (name.Equals("all objects", StringComparison.CurrentCultureIgnoreCase) || name.Equals("all", StringComparison.CurrentCultureIgnoreCase))
			{
				Text = ControlStrings.FilterEditorFor + "all objects";
			}
			else if (name.Equals("elements", StringComparison.CurrentCultureIgnoreCase))
			{
				Text = ControlStrings.FilterEditorFor + "package elements";
			}
			else if (name.Equals("properties", StringComparison.CurrentCultureIgnoreCase))
			{
				Text = ControlStrings.FilterEditorFor + "package properties";
			}
		}

		/// <summary>
		/// Read live from the editor control, so it reflects whatever the user has built so far,
		/// even after Cancel.
		/// </summary>
		public CriteriaOperator FilterCriteria
		{
			get { return filterEditorControl1.FilterCriteria; }
		}

		public string FilterString
		{
			get { return filterEditorControl1.FilterString; }
		}

		/// <summary>
		/// WS_EX_COMPOSITED makes Windows paint the form and all its children double-buffered,
		/// which reduces flicker while the filter tree redraws.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				cp.ExStyle |= 0x02000000; // Turn on WS_EX_COMPOSITED
				return cp;
			}
		}

		/// <summary>
		/// Pushes the current filter onto the editor's SourceControl.
		/// </summary>
		public void Apply()
		{
			filterEditorControl1.ApplyFilter();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Clears the filter by deleting the model's root node, which removes every condition built
		/// so far.
		/// </summary>
		private void btnReset_Click(object sender, EventArgs e)
		{
			filterEditorControl1.FilterControl.Model.RootNode.DeleteElement();
		}

		/// <summary>
		/// Only Save sets DialogResult.OK; closing a modal form any other way reports Cancel.
		/// </summary>
		private void btnOK_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// One flattened condition: ObjType holds the property text, FieldValue the value's
		/// criteria text, and FieldValue2 the upper bound, used only by Between.
		/// </summary>
		public struct FilterItem
		{
			public string ObjType { get; set; }
			public string FieldValue { get; set; }
			public string FieldValue2 { get; set; }
		}

		/// <summary>
		/// Flattens a criteria tree one level deep: each operand of a top-level And/Or group goes
		/// through ExtractOne, and a unary wrapper is unwrapped and re-extracted. Anything else is
		/// treated as a single condition. A group nested inside a group is not a case ExtractOne
		/// handles, so it adds nothing; e.g. "[Name] = 'A' Or [Schema] = 'dbo'" gives two items.
		/// </summary>
		public List<FilterItem> Extract(CriteriaOperator inOperator)
		{
			var filterItems = new List<FilterItem>();
			if (inOperator is GroupOperator groupOperator)
			{
				if (groupOperator.OperatorType == GroupOperatorType.And || groupOperator.OperatorType == GroupOperatorType.Or)
				{
					foreach (var op in groupOperator.Operands)
					{
						ExtractOne(filterItems, op);
					}
				}
			}
			else if (inOperator is UnaryOperator uOperator)
			{
				var op = uOperator.Operand;
				filterItems = Extract(op);
			}
			else
			{
				ExtractOne(filterItems, inOperator);
			}

			return filterItems;
		}

		/// <summary>
		/// Inside a unary wrapper such as Not, only Between, Contains, In and function operands are
		/// recognised. At the top level, binary, Between, In and function operators are handled,
		/// and Contains is recognised only when wrapped.
		/// </summary>
		private static void ExtractOne(List<FilterItem> list, CriteriaOperator operatorInput)
		{
			if (operatorInput is UnaryOperator uOperator)
			{
				var op = uOperator.Operand;
				if (op is BetweenOperator inBetween)
				{
					ExtractBetween(list, inBetween);
				}

				if (op is ContainsOperator inContains)
				{
					ExtractContains(list, inContains);
				}

				if (op is InOperator inIn)
				{
					ExtractIn(list, inIn);
				}

				if (op is FunctionOperator inFunction)
				{
					ExtractFunctional(list, inFunction);
				}

				return;
			}

			if (operatorInput is BinaryOperator bOperator)
			{
				ExtractBinary(list, bOperator);
			}
			else
			{
				if (operatorInput is BetweenOperator inBetween)
				{
					ExtractBetween(list, inBetween);
				}

				if (operatorInput is InOperator inIn)
				{
					ExtractIn(list, inIn);
				}

				if (operatorInput is FunctionOperator inFunction)
				{
					ExtractFunctional(list, inFunction);
				}
			}
		}

		/// <summary>
		/// ObjType keeps the left operand's full criteria text, brackets included, unlike the other
		/// extractors, which trim them.
		/// </summary>
		private static void ExtractBinary(List<FilterItem> list, BinaryOperator operatorBinary)
		{
			if (operatorBinary == null)
				return;
			FilterItem item = new FilterItem()
			{
				ObjType = operatorBinary.LeftOperand.ToString(),
				FieldValue = operatorBinary.RightOperand.ToString(),
				FieldValue2 = ""
			};
			list.Add(item);
		}

		/// <summary>
		/// With three operands the property is at index 1 and the value at index 2; otherwise the
		/// property is at index 0 and the value at index 1, and a single operand gives an empty
		/// value. E.g. StartsWith([Name], 'ab') yields ObjType "Name" and FieldValue "'ab'", since
		/// the value is the operand's criteria text, quotes included.
		/// </summary>
		private static void ExtractFunctional(List<FilterItem> list, FunctionOperator operatorFunction)
		{
			if (operatorFunction == null)
				return;
			var objname = new OperandProperty(operatorFunction.Operands.Count == 3
				? operatorFunction.Operands[1].ToString()
				: operatorFunction.Operands[0].ToString());
			OperandValue val = operatorFunction.Operands.Count > 1
				? new OperandValue(operatorFunction.Operands.Count == 3
					? operatorFunction.Operands[2].ToString()
					: operatorFunction.Operands[1].ToString())
				: new OperandValue();
			string value = val.Value != null ? val.Value.ToString() : string.Empty;

			FilterItem item = new FilterItem()
			{
				ObjType = objname.PropertyName.Trim(new char[] { '[', ']' }),
				FieldValue = value,
				FieldValue2 = ""
			};
			list.Add(item);
		}

		/// <summary>
		/// Records the collection property name and the text of the expression applied to it.
		/// </summary>
		private static void ExtractContains(List<FilterItem> list, ContainsOperator operatorFunction)
		{
			if (operatorFunction == null)
				return;
			OperandProperty objname = new OperandProperty(operatorFunction.CollectionProperty.PropertyName);
			FilterItem item = new FilterItem()
			{
				ObjType = objname.PropertyName.Trim(new char[] { '[', ']' }),
				FieldValue = operatorFunction.AggregatedExpression.ToString(),
				FieldValue2 = ""
			};
			list.Add(item);
		}

		/// <summary>
		/// Only the first listed value is kept; e.g. [Schema] In ('dbo', 'sales') yields FieldValue
		/// "'dbo'".
		/// </summary>
		private static void ExtractIn(List<FilterItem> list, InOperator operatorFunction)
		{
			if (operatorFunction == null)
				return;
			var val = operatorFunction.Operands[0];
			FilterItem item = new FilterItem()
			{
				ObjType = operatorFunction.LeftOperand.ToString().Trim(new char[] { '[', ']' }),
				FieldValue = val.ToString(),
				FieldValue2 = ""
			};
			list.Add(item);
		}

		/// <summary>
		/// Keeps both bounds as criteria text, begin in FieldValue and end in FieldValue2.
		/// </summary>
		private static void ExtractBetween(List<FilterItem> list, BetweenOperator operatorBetween)
		{
			if (operatorBetween == null)
				return;
			FilterItem item = new FilterItem()
			{
				ObjType = operatorBetween.TestExpression.ToString().Trim(new char[] { '[', ']' }),
				FieldValue = operatorBetween.BeginExpression.ToString(),
				FieldValue2 = operatorBetween.EndExpression.ToString()
			};
			list.Add(item);
		}

		protected override void Dispose(bool disposing)
		{
			// Disposing the container also disposes the BarManager registered in it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Metoda InitializeComponent.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.filterEditorControl1 = new DevExpress.XtraFilterEditor.FilterEditorControl();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnReset = new DevExpress.XtraEditors.SimpleButton();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// filterEditorControl1
			// 
			this.filterEditorControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.filterEditorControl1.AppearanceEmptyValueColor = System.Drawing.Color.Empty;
			this.filterEditorControl1.AppearanceFieldNameColor = System.Drawing.Color.Empty;
			this.filterEditorControl1.AppearanceGroupOperatorColor = System.Drawing.Color.Empty;
			this.filterEditorControl1.AppearanceOperatorColor = System.Drawing.Color.Empty;
			this.filterEditorControl1.AppearanceValueColor = System.Drawing.Color.Empty;
			this.filterEditorControl1.Location = new System.Drawing.Point(6, 7);
			this.filterEditorControl1.Name = "filterEditorControl1";
			this.filterEditorControl1.Size = new System.Drawing.Size(467, 193);
			this.filterEditorControl1.TabIndex = 0;
			this.filterEditorControl1.Text = "filterEditor";
			this.filterEditorControl1.UseMenuForOperandsAndOperators = false;
			this.filterEditorControl1.ViewMode = DevExpress.XtraEditors.FilterEditorViewMode.VisualAndText;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Location = new System.Drawing.Point(317, 206);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "Save";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Location = new System.Drawing.Point(398, 206);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnReset
			// 
			this.btnReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnReset.Location = new System.Drawing.Point(6, 206);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(75, 25);
			this.btnReset.TabIndex = 3;
			this.btnReset.Text = "Reset";
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// barManager1
			// 
			this.barManager1.Form = this;
			// 
			// FilterEditorForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(479, 237);
			this.Controls.Add(this.filterEditorControl1);
			this.Controls.Add(this.btnReset);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(495, 276);
			this.Name = "FilterEditorForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Filter editor";
			this.CancelButton = this.btnCancel;
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

	}
}
