using Janus.Windows.GridEX;
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;

using SelsaRen.Common.UI;

namespace SelsaRen.Diff.UI
{
    /// <summary>
    /// Class used for managing GridEX controls
    /// </summary>
    public class GridHelper
    {
        protected GridEX gridControl;
		private readonly bool isSpaceHandler;
		private bool lastKeyProcessed;

        private bool ignoreCtrlC;

        /// <summary>
        /// Value that determines whether control C key combination is processed internally
        /// </summary>
        public bool IgnoreCtrlC
        {
            get { return this.ignoreCtrlC; }
            set { this.ignoreCtrlC = value; }
        }

        private object savedDataRow;

        public delegate void RowCheckedStateChangedEventHandler(GridEXRow row);

        /// <summary>
		/// Occurs when checked state changes
		/// </summary>
		public event RowCheckedStateChangedEventHandler OnRowCheckedStateChanged;

		private readonly Hashtable selectedList = new Hashtable(1000);
        private readonly Hashtable checkedList = new Hashtable(1000);

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			lastKeyProcessed = false;
			switch (e.KeyCode)
			{
				case Keys.A:
				    if (e.Control)
				    {
				        SelectAll();
				        e.Handled = true;
				        return;
				    }
				    break;
				case Keys.C:
				    // When IgnoreCtrlC is set, C returns here before the Control check, so Ctrl+C
				    // is left to the grid.
				    if (IgnoreCtrlC)
				        return;

				    if (e.Control)
				    {
				        CopySelectedRowsToClipboard();
				        e.Handled = true;
				        return;
				    }
				    break;
				case Keys.Space:
					if (!isSpaceHandler)
						return;

					e.Handled = true;

					// With several rows selected, Space is handled here and the flag stops OnKeyUp
					// from toggling the current row again. With one row it is left to OnKeyUp.
					lastKeyProcessed = (GridControl.SelectedItems.Count > 1);
					if (lastKeyProcessed)
					{
						// All selected rows get the inverse of the first selected record's state.
						// With no record selected, currentValue stays false and every row is
						// checked.
						bool currentValue = false;
						foreach (GridEXSelectedItem sel in GridControl.SelectedItems)
						{
							GridEXRow row = sel.GetRow();
							if (row.RowType == RowType.Record)
							{
								currentValue = row.IsChecked;
								break;
							}
						}
						CheckSelected(!currentValue);
					}
					break;
			}
		}

		private void OnKeyUp(object sender, KeyEventArgs e)
		{
			GridEXRow row = GridControl.GetRow();
			if (row == null)
				return;

			if (lastKeyProcessed)
				return;

			switch (e.KeyCode)
			{
				case Keys.Space:
					if (!isSpaceHandler)
						return;

					e.Handled = true;

					// Space toggles a record only when no column is current or the current column
					// is neither the selector nor a button column.
					if (row.RowType == RowType.Record &&
						(row.GridEX.Col == -1 || !(row.GridEX.RootTable.Columns[row.GridEX.Col].ActAsSelector || row.GridEX.RootTable.Columns[row.GridEX.Col].EditType == EditType.Button)))
					{
						ReverseCheckCurrentRow();
					}
					else
						//moves to the next row if the space key was pressed when selection column or button symbol is non-selected
						GridControl.MoveNext();
					break;
			}
		}

	    /// <summary>
	    /// The event is raised only on a real change, so setting a row to its current state
	    /// notifies nobody.
	    /// </summary>
	    private void ChangeCheckedState(GridEXRow row, bool state)
		{
			if (row.IsChecked != state)
			{
				row.IsChecked = state;
				if (OnRowCheckedStateChanged != null)
					OnRowCheckedStateChanged(row);
			}
		}

		/// <summary>
		/// Function copies selected data into System.Text.StringBuilder object
		/// </summary>
        public void CopySelectedRowsToClipboard()
        {
            int countRows = gridControl.SelectedItems.Count;
            // With nothing selected the clipboard is left untouched.
            if (countRows > 0)
            {
                Clipboard.SetDataObject(this.SelectedRowsToString()); 
            }
        }

        internal string SelectedRowsToString()
        {
            // The first line holds the captions of visible non-selector columns, then one line per
            // selected item. Each value, including the last, ends with a tab, e.g. "Name\tType\t"
            // and a newline.
            StringBuilder builder = new StringBuilder();

            foreach (GridEXColumn col in this.gridControl.RootTable.Columns)
            {
                if (!col.ActAsSelector && col.Visible)
                {
                    builder.Append(col.Caption);
                    builder.Append("\t");
                }
            }

            builder.Append(Environment.NewLine);
            foreach (GridEXSelectedItem item in this.gridControl.SelectedItems)
            {
                GridEXRow row = item.GetRow();

                foreach (GridEXCell cell in row.Cells)
                {
                    if (!cell.Column.ActAsSelector && cell.Column.Visible)
                    {
                        builder.Append(cell.Text);
                        builder.Append("\t");
                    }
                }

                builder.Append(Environment.NewLine);
            }

            return builder.ToString();
        }
        
		/// <summary>
        /// Class is used wrapper class for GridEX.GridEX (See GridEX.GridEX)
        /// </summary>
        public GridHelper(GridEX gridEX)
        {
            this.gridControl = gridEX;

			this.gridControl.KeyDown += OnKeyDown;
			this.gridControl.KeyUp += OnKeyUp;

        	this.gridControl.TabKeyBehavior = TabKeyBehavior.ControlNavigation;

			ApplyUILanguage(this.gridControl);
        }

		/// <summary>
		/// This constructor initializes this instance and sets the SPACE key action to ReverseChecked.
		/// </summary>
		/// <param name="gridEX">The GridEX object which will be wrapped.</param>
		/// <param name="setSpaceHandler">Determines whether the SPACE handler is initialized in this instance.</param>
    	public GridHelper(GridEX gridEX, bool setSpaceHandler) : this(gridEX)
		{
			// Runs after the one-argument constructor has subscribed the key handlers. That
			// constructor alone leaves the Space handling off.
			this.isSpaceHandler = setSpaceHandler;
		}

        /// <summary>
        /// Destructor
        /// </summary>
        ~GridHelper()
        {
			this.gridControl.KeyDown -= OnKeyDown;
        	this.gridControl.KeyUp -= OnKeyUp;
		}

        /// <summary>
        /// Function copies boolean column values from dataset to the selection column of data grid
        /// </summary>
        /// <param name="boolColumnName">String that represent the name of datases boolean column</param>
        public void FieldToCheck(string boolColumnName)
        {
			FieldToCheck(boolColumnName, this.gridControl.GetRows());
        }

		/// <summary>
		/// Function copies boolean column values from dataset to the selection column of data grid
		/// </summary>
		/// <param name="boolColumnName">String that represent the name of datases boolean column</param>
		/// <param name="gexRows">The rows collection of database-related grid</param>
        public static void FieldToCheck(string boolColumnName, GridEXRow[] gexRows)
        {
            // foreach row in grid
            foreach (GridEXRow g in gexRows)
            {
                if (g.RowType == RowType.Record)
                {
                    // Records must be bound to a DataRowView and the column must hold a non-null
                    // bool, or the casts throw. Group rows are walked recursively.
                    DataRow dr = ((DataRowView)g.DataRow).Row;
                    g.IsChecked = (bool)dr[boolColumnName];
                }
                else
                {
					FieldToCheck(boolColumnName, g.GetChildRows());
                }
            }
        }

		/// <summary>
		/// Function copies boolean column values from dataset to the selection column of data grid
		/// </summary>
		/// <param name="boolColumnName">String that represent the name of datases boolean column</param>
		/// <param name="gridEX">The grid control</param>
        public static void FieldToCheck(string boolColumnName, GridEX gridEX)
        {
            foreach (GridEXRow g in gridEX.GetRows())
            {
                // Unlike the array overload, every top-level row is cast directly, so the grid
                // must be ungrouped and hold only bound records.
                DataRow dr = ((DataRowView)g.DataRow).Row;
                g.IsChecked = (bool)dr[boolColumnName];
            }
        }

        /// <summary>
		/// Function copies selection column values from data grid to dataset
        /// </summary>
        /// <param name="boolColumnName">String that represent the name of datases boolean column</param>
		public void CheckToField(string boolColumnName)
        {
			CheckToField(boolColumnName, this.gridControl.GetRows());
		}

		/// <summary>
		/// Function copies selection column values from data grid to dataset
		/// </summary>
		/// <param name="boolColumnName">String that represent the name of datases boolean column</param>
		/// <param name="gexRows">The rows collection of database-related grid</param>
        public static void CheckToField(string boolColumnName, GridEXRow[] gexRows)
        {
            foreach (GridEXRow g in gexRows)
            {
                if (g.RowType == RowType.Record)
                {
                    DataRow dr = ((DataRowView) g.DataRow).Row;
                    // Each row is edited and committed separately.
                    dr.BeginEdit();
                    dr[boolColumnName] = g.IsChecked;
                    dr.EndEdit();
                }
                else
                {
					CheckToField(boolColumnName, g.GetChildRows());
				}
            }
        }

		/// <summary>
		/// Function copies selection column values from data grid to dataset
		/// </summary>
		/// <param name="boolColumnName">String that represent the name of datases boolean column</param>
		/// <param name="gridEX">The grid control</param>
		public static void CheckToField(string boolColumnName, GridEX gridEX)
        {
            CheckToField(boolColumnName, gridEX.GetRows());
        }

        /// <summary>
		/// Function clears all grouped fields in data grid
        /// </summary>
		public void ClearGroups()
        {
            gridControl.RootTable.Groups.Clear();
        }

        /// <summary>
		/// Function clears all sorted fields in date grid
        /// </summary>
		public void ClearSorts()
        {
            gridControl.RootTable.SortKeys.Clear();
        }

        /// <summary>
		/// Function expands all grouped fields in date grid
        /// </summary>
		public void ExpandAll()
        {
            gridControl.ExpandGroups();
        }

        /// <summary>
		/// Function collapses all grouped fields in date grid
        /// </summary>
		public void CollapseAll()
        {
            gridControl.CollapseGroups();
        }

        /// <summary>
		/// Function selects all rows
        /// </summary>
		public void SelectAll()
        {
			if (gridControl.SelectionMode == SelectionMode.None)
				return;

        	try
        	{
        		gridControl.Cursor = Cursors.WaitCursor;

        		for (int i = 0; i < gridControl.RowCount; i++)
        		{
        			GridEXRow row = gridControl.GetRow(i);
        			switch (row.RowType)
        			{
        				case RowType.Record:
							// Hidden records are not selected.
							if (!row.IsVisible)
								continue;

        					gridControl.SelectedItems.Add(i);
        					break;

        				// Collapsed group headers are selected in place of their hidden records.
        				// Expanded headers are skipped because their records are selected one by
        				// one.
        				case RowType.GroupHeader:
        					if (!row.Expanded)
        					{
								gridControl.SelectedItems.Add(i); 
        					}
        					break;
        			}
        		}
        	}
        	finally
        	{
        		// The cursor is restored even if selecting a row throws.
        		gridControl.Cursor = Cursors.Default;
        	}
        }

        /// <summary>
		/// Function unselects all rows
        /// </summary>
		public void UnSelectAll()
        {
            gridControl.SelectedItems.Clear();
        }

        /// <summary>
		/// Function checks all rows in data grid
        /// </summary>
		public void CheckAll(bool check)
        {
			CheckAll(gridControl.GetRows(), check);
        }

		/// <summary>
		/// Function checks the rows specified in the parameter
		/// </summary>
		/// <param name="gexRows">The rows to process</param>
		/// <param name="b">Whether to check or uncheck</param>
		private void CheckAll(GridEXRow[] gexRows, bool b)
		{
			foreach (GridEXRow g in gexRows)
			{
				if (g.RowType == RowType.Record)
				{
					this.ChangeCheckedState(g, b);
				}
				else
				{
					CheckAll(g.GetChildRows(), b);
				}
			}
		}

		/// <summary>
		/// Function shows or hides groups
		/// </summary>
		public void SetGroupState(bool showGroups)
		{
			// Grouping is treated as on when any group exists, and nothing is done if the grid is
			// already in the requested state.
			if (showGroups == (gridControl.RootTable.Groups.Count > 0))
				return;

			if (!showGroups)
			{
				ClearGroups();
				ClearSorts();
				// Ungrouping replaces all sort keys with an ascending sort on "Type". Without a
				// "Type" column no sort or group is added.
				AddSort("Type", SortOrder.Ascending);
			}
			else
			{
				AddGroup("Type");
			}
		}

        /// <summary>
		/// Function checks or unchecks selected rows
        /// </summary>
        /// <param name="check">Boolean value that determines whether selected will be checked or unchecked</param>
        public void CheckSelected(bool check)
        {
            //Explicitely add my own waiting indicator because of a weird bug with force cheching and unchecking of selected items
            //This patch fixes the part that user is checking and unchecking items and waiting meanwhile.
            using (var wo = new WaitingOperation(gridControl.TopLevelControl)) 
            {
                foreach (GridEXSelectedItem si in gridControl.SelectedItems)
                {
                    GridEXRow row = si.GetRow();
                    switch (row.RowType)
                    {
                        case RowType.Record:
                            this.ChangeCheckedState(row, check);

                            break;

                        // Expanded groups are skipped because their records are selected and
                        // handled on their own. A collapsed group checks all its children.
                        case RowType.GroupHeader:
                            if (!row.Expanded)
                                CheckAll(row.GetChildRows(), check);
                            break;
                    }
                }
            }
        }

		/// <summary>
		/// Function checks or unchecks visible rows
		/// </summary>
		/// <param name="check">Boolean value that determines whether selected will be checked or unchecked</param>
		public void CheckVisible(bool check)
		{
			//Explicitely add my own waiting indicator because of a weird bug with force cheching and unchecking of selected items
			//This patch fixes the part that user is checking and unchecking items and waiting meanwhile.
			using (var wo = new WaitingOperation(gridControl.TopLevelControl))
			{
				for (int i = 0; i < gridControl.RowCount; i++)
				{
					GridEXRow row = gridControl.GetRow(i);
					if (row.IsVisible == false)
						continue;

					if (row.RowType == RowType.GroupHeader)
					{
						// Records of expanded groups are visited as their own rows, so only
						// collapsed groups are walked here.
						if (!row.Expanded)
						{
							// Unlike CheckSelected, this writes the "Checked" cell directly, so
							// OnRowCheckedStateChanged is not raised. The grid must have a
							// "Checked" column.
							foreach (GridEXRow gridRow in row.GetChildRecords())
							{
								if (gridRow.RowType == RowType.Record)
								{
									gridRow.BeginEdit();
									((GridEXRow)gridRow).Cells["Checked"].Value = check;
									gridRow.EndEdit();
								}
							}
						}
					}
					else if (row.RowType == RowType.Record)
					{
						row.BeginEdit();
						row.Cells["Checked"].Value = check;
						row.EndEdit();
					}
				}
			}
		}

        /// <summary>
		/// Function adds sorted field
        /// </summary>
        /// <param name="columnName">String that represents the name of sorted column</param>
        public void AddSort(string columnName, SortOrder sort)
        {
            GridEXColumn gxCol = GetColumn(columnName);
            // An unknown column name is ignored without error.
            if (gxCol != null)
                gridControl.RootTable.SortKeys.Add(new GridEXSortKey(gxCol, sort));
        }

		public void AddSortAsc(string[] columnNames)
		{
			gridControl.RootTable.SortKeys.Clear();
			foreach (string s in columnNames)
			{
				AddSort(s, SortOrder.Ascending);
			}
		}

		public void AddSortAsc(string columnName)
		{
			gridControl.RootTable.SortKeys.Clear();
			AddSort(columnName, SortOrder.Ascending);
		}

        /// <summary>
		/// Function adds grouped field
        /// </summary>
        /// <param name="columnName">String that represents the name of grouped column</param>
        public void AddGroup(string columnName)
        {
            // Only one group level is kept; any existing groups are removed first.
            ClearGroups();
            // add column to collapse by
            GridEXColumn column = GetColumn(columnName);
            if (column != null)
                gridControl.RootTable.Groups.Add(new GridEXGroup(column));
        }

        /// <summary>
		/// Function return reference to GridEXColumn on success, otherwise it returns null
        /// </summary>
		public GridEXColumn GetColumn(string columnName)
        {
            if (gridControl.RootTable.Columns.Contains(columnName))
                return gridControl.RootTable.Columns[columnName];
            return null;
        }

        /// <summary>
		/// Function saves state for selected rows
        /// </summary>
		public void SaveSelectedList()
        {
			this.selectedList.Clear();
			if (gridControl.SelectedItems.Count > 0)
			{
				foreach (GridEXSelectedItem item in gridControl.SelectedItems)
				{
					GridEXRow row = item.GetRow();
					if (row.RowType == RowType.Record)
						this.selectedList[row.Cells["Name"].Text] = row.Cells["Type"].Text;
				}
			}
        }

        /// <summary>
		/// Function restores state for selected rows
        /// </summary>
		public void RestoreSelectedList()
        {
            // if there are selected rows
            if (selectedList.Count > 0 && gridControl.RowCount > 0)
            {
                // unselect all rows
                gridControl.SelectedItems.Clear();
                // for every row in the grid
                for (int i = 0; i < gridControl.RowCount; i++)
                {
                    // chech if the row is a record
                    GridEXRow row = gridControl.GetRow(i);
                    // A row matches when its Name is a saved key and its Type equals any saved
                    // value, not necessarily the one stored with that Name.
                    if (row.RowType == RowType.Record && selectedList.ContainsKey(row.Cells["Name"].Text)
                        && selectedList.ContainsValue(row.Cells["Type"].Text))
                    {
                        // mark the row as selected
                        gridControl.SelectedItems.Add(i);
                    }
                }
            }
        }

        /// <summary>
        /// Function returns true if one or more rows are checked, otherwise it returns false
        /// </summary>
        public bool HasCheckedRows()
        {
            // for every row in the grid
            for (int i = 0; i < gridControl.RowCount; i++)
            {
                GridEXRow row = gridControl.GetRow(i);
                if (row.RowType == RowType.GroupHeader)
                {
                    // check if group is expanded
                    if (!row.Expanded)
                    {
                        // find children of the row group
						foreach (GridEXRow g in row.GetChildRecords())
						{
							// The "Checked" cell must hold a bool; a null or DBNull value makes
							// the cast throw.
							if (g.RowType == RowType.Record && (bool)g.Cells["Checked"].Value)
								return true;
						}
                    }
                }
				else if (row.RowType == RowType.Record && (bool)row.Cells["Checked"].Value)
				{
					return true;
				}
            }
            return false;
        }

        /// <summary>
		/// Function toggles checked state for current data grid row
        /// </summary>
		public void ReverseCheckCurrentRow()
        {
			GridEXRow row = gridControl.GetRow();
			if (row == null)
				return;

			if (row.RowType == RowType.Record)
			{
				ChangeCheckedState(row, !row.IsChecked);
			}

			//moves to the next row
			gridControl.MoveNext();
        }

        /// <summary>
        /// Function returns instance of a wrapped GridEX.GridEX
        /// </summary>
        /// <returns>instance of GridEX.GridEX</returns>
        public GridEX GridControl
        {
            get { return gridControl; }
            set { gridControl = value; }
        }

		public enum ResizeType
		{
			/// <summary>
			/// Resize every column on view to fit data
			/// </summary>
			Auto,
			/// <summary>
			/// Resize every column on view to fit headers
			/// </summary>
			BestFit,
			/// <summary>
			/// Resize every column on view to fit both data and headers
			/// after that resizes one column to fit 
			/// </summary>
			Hybrid,
			/// <summary>
			/// Resize every column equal 
			/// </summary>
			Equal
		}

		/// <summary>
		/// Auto resizes columns in grid to fit both data and column headers.
		/// This function calls Resize function with Hybrid paramter.
		/// </summary>
		public void Resize(ResizeType resizeType)
		{
			Resize(resizeType, gridControl.RootTable);
		}

		public static void Resize(ResizeType resizeType, GridEXTable table)
		{
			GridEXColumn resizeColumn = null;

			if (resizeType == ResizeType.Hybrid)
			{
				// The last visible, sizable column wins, so Hybrid widens the rightmost such
				// column.
				foreach (GridEXColumn column in table.Columns)
				{
					if (column.Visible && column.AllowSize)
						resizeColumn = column;
				}
			}

			Resize(resizeType, resizeColumn, table);
		}

		/// <summary>
		/// Enables autoresizing of columns in data grid and restores it
		/// to the grids original configuration
		/// </summary>
		public void Resize(ResizeType resizeType, GridEXColumn resizeColumn)
		{
			Resize(resizeType, resizeColumn, gridControl.RootTable);
		}

		public static void Resize(ResizeType resizeType, GridEXColumn resizeColumn, GridEXTable table)
		{
			//size columns to equal width
			switch (resizeType)
			{
				case ResizeType.Equal:
					// Width left for the columns is the grid width less 20. Only the first
					// selector column is subtracted. Example: grid 620, selector 20, five columns
					// gives (600 - 20) / 4 = 145 each, with any remainder from the division left
					// unused.
					int countWidth = table.GridEX.Width - 20;
					int countColumns = table.Columns.Count;

					foreach (GridEXColumn col in table.Columns)
					{
						if (col.ActAsSelector)
						{
							countWidth -= col.Width;
							countColumns--;
							break;
						}
					}

					foreach (GridEXColumn col in table.Columns)
					{
						if (!col.ActAsSelector)
						{
							col.Width = countWidth / countColumns;
						}
					}
					break;

				case ResizeType.BestFit:
					//size columns to more preciese column widths
					table.GridEX.ColumnAutoResize = false;

					if (table == null || table.Columns.Count == 0)
						return;

					// Autosizing is switched off so the widths set by AutoSizeColumns are kept.
					table.GridEX.ColumnAutoResize = false;
					table.GridEX.AutoSizeColumns(table);
					break;

				case ResizeType.Auto:
					// After autosizing, selector columns are locked and ColumnAutoResize is turned
					// on so the grid stretches the other columns to fill its width.
					table.GridEX.ColumnAutoResize = false;
					table.GridEX.AutoSizeColumns(table);

					for (int i = 0; i < table.Columns.Count; i++)
					{
						GridEXColumn col = table.Columns.GetColumnInPosition(i);
						col.AllowSize = !col.ActAsSelector;

						table.GridEX.ColumnAutoResize = true;
					}
					break;

				case ResizeType.Hybrid:
					//first, size columns to more preciese column widths
					Resize(ResizeType.BestFit, table);

					int countColWidth = 0;
					int checkboxColAddWidth = 20;

					foreach (GridEXColumn col in table.Columns)
					{
						if (col.Visible)
						{
							if (col.AllowSize)
							{
								// Each sizable visible column gets 20 extra pixels on top of its
								// best-fit width.
								col.Width = col.Width + checkboxColAddWidth;
							}

							countColWidth += col.Width;
						}
					}

					//if column widths are still smaller than grid width,
					//extend given column to fit all grid width, if given
					if (countColWidth < table.GridEX.ClientRectangle.Width && resizeColumn != null && resizeColumn.Visible)
					{
						// The chosen column takes the free space, with its padding removed.
						// Example: client 800, total 650, column 120 gives 800 - 650 + 120 - 20 =
						// 250.
						int newWidth = table.GridEX.ClientRectangle.Width - countColWidth + resizeColumn.Width - checkboxColAddWidth;
						resizeColumn.Width = newWidth;
					}

					break;
			}
		}

		public void SaveChecked(string columnName)
		{
			SaveChecked(columnName, string.Empty);
		}

        public void SaveChecked(string columnName1, string columnName2)
        {
            checkedList.Clear();
			GridEXRow[] rows = this.gridControl.GetCheckedRows();
			bool secondColumn = !string.IsNullOrEmpty(columnName2);
			foreach (GridEXRow row in rows)
            {
				// The key is the first column's text, or "first/second" when a second column is
				// given, e.g. "Orders/Table". Duplicate keys overwrite each other without error.
				string key = row.Cells[columnName1].Text;
                if (secondColumn)
                {
                    key += "/" + row.Cells[columnName2].Text;
                }
            	this.checkedList[key] = true;
            }
        }

    	public void RestoreChecked(string columnName)
    	{
    		RestoreChecked(columnName, string.Empty);
    	}

    	public void RestoreChecked(string columnName1, string columnName2)
        {
            bool secondColumn = !string.IsNullOrEmpty(columnName2);
            // Every record is unchecked first, so rows not in the saved list end up unchecked.
            this.gridControl.UnCheckAllRecords();
            GridEXRow[] rows = this.gridControl.GetUncheckedRows();
            foreach (GridEXRow row in rows)
            {
	            if (row.RowType != RowType.Record)
		            continue;

            	string key = row.Cells[columnName1].Text;
                if (secondColumn)
                {
                    key += "/" + row.Cells[columnName2].Text;
                }
                // The Hashtable indexer returns null for a missing key, so only rows whose key was
                // saved are checked.
                bool check = this.checkedList[key] != null;
                row.IsChecked = check;
                // The key is removed once used, so when several rows build the same key only the
                // first one found is checked again.
                if (check)
                {
                    this.checkedList.Remove(key);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether grid is enabled
        /// </summary>
        /// <value><c>true</c> if grid is enabled; otherwise, <c>false</c>.</value>
        public bool Enabled
        {
            get { return gridControl.Enabled; }
            set { gridControl.Enabled = value; }
        }

		/// <summary>
		/// Clears all column filters
		/// </summary>
		public void ClearColumnFilters()
		{
			gridControl.Row = -2;
			foreach (GridEXCell cell in gridControl.FilterRow.Cells)
			{
				if (((int)cell.Column.SelectableCells & 4) != 0)
					gridControl.SetValue(cell.Column, null);
			}
		}

		public void ClearColumnValueLists()
		{
			foreach (GridEXColumn col in gridControl.RootTable.Columns)
			{
				if (col.ValueList != null)
					col.ValueList.Clear();

				col.HasValueList = false;
			}
		}

		public class ValueItem
		{
			private readonly int ii;

			private readonly object val;
			private readonly string txt;

			public ValueItem(object value, string text, int imageIndex)
			{
				val = value;
				txt = text;
				ii = imageIndex;
			}
			/// <summary>
			/// Without an image, the index is -1.
			/// </summary>
			public ValueItem(object value, string text) : this(value, text, -1)
			{
			}

			public object Value
			{
				get { return val; }
			}
			public string Text
			{
				get { return txt; }
			}
			public int ImageIndex
			{
				get { return ii; }
			}
		}

		public void SetColumnValueList(string columnKey, ValueItem[] avi)
		{
			GridEXColumn col = gridControl.RootTable.Columns[columnKey];
			// A null array turns the value list off and clears it. The edit and filter types
			// change only when items are added.
			col.HasValueList = avi != null;
			GridEXValueListItemCollection valueList = col.ValueList;
			if (valueList != null)
				valueList.Clear();

			if (avi == null || valueList == null)
				return;

			foreach (ValueItem val in avi)
			{
				valueList.Add(new GridEXValueListItem(val.Value, val.Text, val.ImageIndex));
			}
			col.EditType = EditType.DropDownList;
			col.FilterEditType = FilterEditType.SortedDropDown;
		}

		public static void ApplyUILanguage(GridEX gex)
		{
		}

		#region savePosition, restorePosition

		public void SavePosition()
		{
			var row = gridControl.GetRow();

			if (row == null)
				savedDataRow = null;
			else
			{
				// The bound data object is kept instead of the index, so the position can be found
				// again after sorting or grouping.
				savedDataRow = row.DataRow;
			}
		}

		public void RestorePosition()
		{
			if (savedDataRow == null)
				return;

			var row = gridControl.GetRow(savedDataRow);
			// If the saved data object is no longer in the grid, the current row is left
			// unchanged.
			if (row != null)
				gridControl.Row = row.Position;
		}
		#endregion
	}
}
