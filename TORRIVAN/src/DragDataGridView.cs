/*
 * Turns a press on the cell content of the column set in DragColumn into a drag start, raising
 * BeginDrag once the pointer leaves a system drag-size box around the press point. OnMouseDown
 * arms the dragging flag and records that box, OnMouseMove raises the event and disarms it, and
 * OnMouseUp disarms it. A press on empty grid space with neither Shift nor Control held clears the
 * row selection.
 */
#region Using Directives
using System;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace TORRIVAN
{
    public class DragDataGridView : DataGridView
    {
        private bool dragEnabled = false;
        /// <summary>
        /// Compared with the hit column index, so it defaults to the first column.
        /// </summary>
        private int dragColumn;
        private bool dragging = false;

        private Rectangle dragBox;
        /// <summary>
        /// Time after which a press no longer counts as the second click of a double-click; the
        /// default DateTime.MinValue lets the first press always arm a drag.
        /// </summary>
        private DateTime doubleClickTime;
        private Rectangle doubleClickBox;

        public DragDataGridView()
        {
        }

        public bool DragEnabled
        {
            get
            {
                return dragEnabled;
            }
            set
            {
                dragEnabled = value;
            }
        }

        public int DragColumn
        {
            get
            {
                return dragColumn;
            }
            set
            {
                dragColumn = value;
            }
        }

        private EventHandler beginDragHandler;
        public event EventHandler BeginDrag
        {
            add
            {
                beginDragHandler += (value);
            }
            remove
            {
                beginDragHandler -= (value);
            }
        }

        /// <summary>
        /// Passes the given sender and arguments straight to the subscribers; nothing is raised
        /// when there are none.
        /// </summary>
        protected void OnBeginDrag(object sender, EventArgs e)
        {
            if (beginDragHandler != null)
            {
                beginDragHandler(sender, e);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            DataGridView.HitTestInfo hit = HitTest(e.X, e.Y);
            if ((hit.Type == DataGridViewHitTestType.None) && ((Control.ModifierKeys & (Keys.Shift | Keys.Control)) == 0))
            {
                foreach (DataGridViewRow row in SelectedRows)
                    row.Selected = false;
            }
            else if ((hit.Type == DataGridViewHitTestType.Cell))
            {
                // Mono's grid selects the pressed row on a right press too, undoing the multi-row
                // selection the row menu acts on: a right press on a selected row only raises CellMouseDown.
                if (e.Button == MouseButtons.Right && Rows[hit.RowIndex].Selected)
                {
                    OnCellMouseDown(new DataGridViewCellMouseEventArgs(hit.ColumnIndex, hit.RowIndex, e.X - hit.ColumnX, e.Y - hit.RowY, e));
                    return;
                }
                if (hit.ColumnIndex == DragColumn)
                {
                    if (Rows[hit.RowIndex].Cells[hit.ColumnIndex].ContentBounds.Contains(e.X - hit.ColumnX, e.Y - hit.RowY))
                    {
                        // A second press that comes inside both the system double-click time and
                        // double-click area does not arm a drag, so a double-click on the content
                        // is not taken as a drag.
                        if ((DateTime.Now > doubleClickTime) || (!doubleClickBox.Contains(e.X, e.Y)))
                        {
                            Size dragSize = SystemInformation.DragSize;
                            dragBox = new Rectangle(new Point(e.X - dragSize.Width / 2,
                                                          e.Y - dragSize.Height / 2), dragSize);

                            dragging = true;
                        }

                        // Refreshed on every content press, armed or not, so each press starts a
                        // new double-click window.
                        doubleClickTime = DateTime.Now.AddMilliseconds(SystemInformation.DoubleClickTime);

                        Size doubleClickSize = SystemInformation.DoubleClickSize;
                        doubleClickBox = new Rectangle(new Point(e.X - doubleClickSize.Width / 2,
                                                          e.Y - doubleClickSize.Height / 2), doubleClickSize);

                        // Returning before base keeps a multi-row selection intact when a press
                        // that starts a drag lands on an already selected row; an unselected row
                        // goes to base so it becomes selected first.
                        if (dragging && Rows[hit.RowIndex].Selected)
                            return;
                    }
                }
            }
            base.OnMouseDown(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Clearing the flag before raising makes the event fire at most once per press; the
            // move that crosses the box edge is not passed to the base grid.
            if ((dragging) && (!dragBox.Contains(e.X, e.Y)))
            {
                dragging = false;
                OnBeginDrag(this, EventArgs.Empty);
            }
            else
                base.OnMouseMove(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A release without leaving the box disarms the drag, so later moves raise nothing.
            dragging = false;
            base.OnMouseUp(e);
        }


    }

}
