/*
 * Prints the root-table rows of a Janus GridEX as a bordered table, scaled to fit the page's
 * margin width. OnBeginPrint resets the paging state and adds up the widths of the printable
 * columns. OnPrintPage is called once per page. On the first page it works out the column
 * positions and draws a title, the print date and a grey caption row. On every page it draws rows
 * starting where the previous page stopped. The next row index, the column positions and the row
 * height carry over between pages. If the GridEX property is unset, nothing is drawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Janus.Windows.GridEX;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Diff.UI
{
    internal class JanusGridPrintDocument : PrintDocument
    {
        private StringFormat strFormat;
        /// <summary>
        /// Index into arrColumnLefts and arrColumnWidths while walking the printable columns in
        /// order.
        /// </summary>
        private int iCount = 0;
        private int iTotalWidth = 0;
        private bool bFirstPage = true;
        /// <summary>
        /// Left x of each printed column, filled once on the first page and reused by later pages.
        /// </summary>
        private List<int> arrColumnLefts = new List<int>();
        private List<int> arrColumnWidths = new List<int>();
        private GridEX m_gridEX;
        private Font m_rowFont;
        /// <summary>
        /// Next grid row to print, carried across pages so each page resumes where the last one
        /// broke.
        /// </summary>
        private int iRow = 0;
        /// <summary>
        /// Tallest caption height plus 11; it is also used as the height of every record row.
        /// </summary>
        private int iHeaderHeight = 0;

        public JanusGridPrintDocument() : base()
        {
            //Default
            m_rowFont = new Font("Segoe UI", 8.25f);
        }

        public GridEX GridEX
        {
            get { return m_gridEX; }
            set { m_gridEX = value; }
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);

            if (m_gridEX == null)
                return;
            //Calculate
            strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Near;
            strFormat.LineAlignment = StringAlignment.Center;
            strFormat.Trimming = StringTrimming.EllipsisCharacter;

            // Clearing here lets the same document be printed or previewed again from the first
            // row.
            arrColumnLefts.Clear();
            arrColumnWidths.Clear();
            iRow = 0;
            iCount = 0;
            bFirstPage = true;
            iTotalWidth = 0;

            foreach (GridEXColumn iCol in GridEX.RootTable.Columns)
            {
                // This uses the same filter as OnPrintPage, so the total matches the columns that
                // are laid out.
                if (!IgnoreColumn(iCol))
                {
                    iTotalWidth += iCol.Width;
                }
            }
        }


        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);

            if (m_gridEX == null)
                return;

            try
            {
                int x = e.MarginBounds.Left;
                int y = e.MarginBounds.Top;
                bool bMorePagesToPrint = false;
                int iTmpWidth = 0;
                string title = "SelsaRen Diff report";

                if (bFirstPage)
                {
                    iHeaderHeight = 0;
                    foreach (GridEXColumn gridExColumn in GridEX.RootTable.Columns)
                    {
                        if (!IgnoreColumn(gridExColumn))
                        {
                            // The ratio times iTotalWidth gives back the column width, which is
                            // then scaled to the margin. With widths 100 and 300 (total 400) and a
                            // margin width of 800, the columns get 200 and 600.
                            double gridColWidth = ((double)gridExColumn.Width / (double)iTotalWidth) * iTotalWidth;
                            iTmpWidth = (int)Math.Floor(gridColWidth * ((double)e.MarginBounds.Width / (double)iTotalWidth));

                            //Save width and height of headres
                            iHeaderHeight = Math.Max(iHeaderHeight, (int)(e.Graphics.MeasureString(gridExColumn.Caption, m_rowFont, iTmpWidth).Height) + 11);

                            //Save left coordinates of columns and columnwidths
                            arrColumnLefts.Add(x);
                            // Columns are placed side by side from the left margin, so x ends at
                            // the left margin plus the sum of the floored widths.
                            arrColumnWidths.Add(iTmpWidth);
                            x += iTmpWidth;
                        }
                    }

                    //title and print time
                    e.Graphics.DrawString(title, new Font(m_rowFont, FontStyle.Bold),
                         Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Top - e.Graphics.MeasureString(title, new Font(m_rowFont, FontStyle.Bold), e.MarginBounds.Width).Height - 13);
                    // The date is right-aligned to the right margin and placed at the same height
                    // as the title, above the top margin.
                    var print_time = DateTime.Now.ToShortDateString();
                    e.Graphics.DrawString(print_time, new Font(m_rowFont, FontStyle.Bold),
                         Brushes.Black, e.MarginBounds.Left + (e.MarginBounds.Width - e.Graphics.MeasureString(print_time, new Font(m_rowFont, FontStyle.Bold), e.MarginBounds.Width).Width),
                         e.MarginBounds.Top - e.Graphics.MeasureString(title, new Font(new Font(m_rowFont, FontStyle.Bold), FontStyle.Bold), e.MarginBounds.Width).Height - 13);

                    y = e.MarginBounds.Top;
                    iCount = 0;
                    //Print Group Header
                    foreach (GridEXColumn column in GridEX.RootTable.Columns)
                    {
                        if (!IgnoreColumn(column))
                        {
                            // iCount advances only for printable columns, so it matches the order
                            // in which the lists were filled.
                            e.Graphics.FillRectangle(new SolidBrush(Color.LightGray), new Rectangle((int)arrColumnLefts[iCount], y, (int)arrColumnWidths[iCount], iHeaderHeight));
                            e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)arrColumnLefts[iCount], y, (int)arrColumnWidths[iCount], iHeaderHeight));
                            e.Graphics.DrawString(column.Caption, m_rowFont, new SolidBrush(Color.Black), new RectangleF((int)arrColumnLefts[iCount], y, (int)arrColumnWidths[iCount], iHeaderHeight), strFormat);

                            iCount++;
                        }
                    }
                    // Records start directly below the caption row.
                    y += iHeaderHeight;

                }

                int iHeight = 0;
                //Print Records
                iHeight = iHeaderHeight;
                while (iRow < GridEX.RowCount)
                {
                    GridEXRow gridExRow = GridEX.GetRow(iRow);
                    iCount = 0;

                    //Height of row
                    if (y + iHeight >= e.MarginBounds.Height + e.MarginBounds.Top)
                    {
                        // The row would cross the bottom margin, so this page ends without it.
                        // iRow stays on that row, and later pages skip the layout and caption row
                        // and start at the top margin.
                        bFirstPage = false;
                        bMorePagesToPrint = true;
                        break;
                    }

                    // A group header row is drawn as one cell spanning all printed columns,
                    // starting at the first column's left edge and showing its GroupCaption.
                    if (gridExRow.RowType == RowType.GroupHeader)
                    {
                        int width = arrColumnWidths.Sum();
                        e.Graphics.DrawString(gridExRow.GroupCaption, m_rowFont, new SolidBrush(Color.Black), new RectangleF((int)arrColumnLefts[0], y, width, (int)iHeight), strFormat);
                        e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)arrColumnLefts[0], y, width, (int)iHeight));
                    }
                    else
                    {
                        iCount = 0;
                        foreach (GridEXColumn gridExColumn in GridEX.RootTable.Columns)
                        {
                            if (!IgnoreColumn(gridExColumn))
                            {
                                // Cell text is trimmed with an ellipsis to the column width and
                                // centred vertically within the row height.
                                e.Graphics.DrawString(gridExRow.Cells[gridExColumn].Text, m_rowFont, new SolidBrush(Color.Black), new RectangleF((int)arrColumnLefts[iCount], y, (int)arrColumnWidths[iCount], (int)iHeight), strFormat);
                                e.Graphics.DrawRectangle(Pens.Black, new Rectangle((int)arrColumnLefts[iCount], y, (int)arrColumnWidths[iCount], (int)iHeight));
                                iCount++;
                            }
                        }
                    }
                    y += (int)iHeight;
                    iRow++;

                }
                // HasMorePages tells the print system whether to call OnPrintPage again for
                // another page.
                if (bMorePagesToPrint)
                    e.HasMorePages = true;
                else
                    e.HasMorePages = false;
            }
            catch (Exception ex)
            {
                // Errors while drawing a page are shown in a message box rather than passed up to
                // the print system.
                MetroMessage.Exception(ex);
            }
        }

        private bool IgnoreColumn(GridEXColumn column)
        {
            // Selector columns, the column keyed "Checked", hidden columns and image columns are
            // left out of every width, position and drawing pass.
            return (column.ActAsSelector || column.Key == "Checked"|| !column.Visible
                || column.ColumnType == ColumnType.Image);
        }
    }
}
