/*
 * Shows a view's columns as rows and turns clicks on their link cells into events. OpenView keeps
 * the caller's editable indexes, and IsEditable checks each row number against them to choose
 * which links to write. The click handler reads a cell's value to tell whether a link is there, so
 * the links written by OpenView are the only thing that limits which moves and removals can be
 * raised.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORRIVAN.UserPreferencesService;

namespace TORRIVAN
{
    /// <summary>
    /// The columns of a view, one row each, in view order. Rows whose column may change order
    /// have Move Up, Move Down and Remove links; the grid only raises events, and the owner
    /// changes its list and opens the view again.
    /// </summary>
    public class GlobalViewGrid : UserControl
    {
        public class DeleteColumnEventArgs : EventArgs
        {
            public DeleteColumnEventArgs(int columnIndex)
            {
                this.ColumnIndex = columnIndex;
            }

            public int ColumnIndex { get; private set; }
        }

        public class MoveColumnEventArgs : EventArgs
        {
            public MoveColumnEventArgs(int oldIndex, int newIndex)
            {
                this.OldIndex = oldIndex;
                this.NewIndex = newIndex;
            }

            public int OldIndex { get; private set; }
            public int NewIndex { get; private set; }
        }

        public event EventHandler<DeleteColumnEventArgs> DeleteColumn;
        public event EventHandler<MoveColumnEventArgs> MoveColumn;

        /// <summary>
        /// Starts empty so that IsEditable is false for every row until OpenView supplies the
        /// indexes.
        /// </summary>
        private int[] editableColumnIndexes = new int[0];

        public GlobalViewGrid()
        {
            InitializeComponent();
        }

        public void Clear()
        {
            this.grid.Rows.Clear();
            // Reset together with the rows so that old indexes cannot mark rows of the next view
            // as editable.
            this.editableColumnIndexes = new int[0];
        }

        /// <summary>
        /// Shows the columns. A row can move only next to another editable row.
        /// </summary>
        public void OpenView(ViewColumn[] columns, int[] editableColumnIndexes)
        {
            Clear();
            // The caller's array is kept as given, and IsEditable reads it on each call.
            this.editableColumnIndexes = editableColumnIndexes;
            for (int i = 0; i < columns.Length; i++)
            {
                // Example with editable indexes {2, 3}: row 2 gets Move Down and Remove but no
                // Move Up, because row 1 is not editable; row 3 gets Move Up and Remove but no
                // Move Down, unless row 4 is also editable.
                bool editable = IsEditable(i);
                this.grid.Rows.Add(columns[i].HeaderText,
                    editable && IsEditable(i - 1) ? "Move Up" : null,
                    editable && IsEditable(i + 1) ? "Move Down" : null,
                    editable ? "Remove" : null);
            }
        }

        private bool IsEditable(int index)
        {
            return Array.IndexOf(this.editableColumnIndexes, index) >= 0;
        }

        private void grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for the header row, and a null value means OpenView put no link in
            // that cell, so both kinds of click are ignored.
            if (e.RowIndex < 0 || this.grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null)
            {
                return;
            }
            if (e.ColumnIndex == this.columnRemove.Index)
            {
                if (DeleteColumn != null)
                {
                    DeleteColumn(this, new DeleteColumnEventArgs(e.RowIndex));
                }
            }
            else if (MoveColumn != null && (e.ColumnIndex == this.columnUp.Index || e.ColumnIndex == this.columnDown.Index))
            {
                // The target is the next row up or down; Move Up on row 3 raises (3, 2). That row
                // is always editable, since OpenView writes the link only when the neighbouring
                // row is editable.
                MoveColumn(this, new MoveColumnEventArgs(e.RowIndex, e.RowIndex + (e.ColumnIndex == this.columnUp.Index ? -1 : 1)));
            }
        }

        private DataGridView grid;
        private DataGridViewTextBoxColumn columnHeader;
        private DataGridViewLinkColumn columnUp;
        private DataGridViewLinkColumn columnDown;
        private DataGridViewLinkColumn columnRemove;

        private void InitializeComponent()
        {
            this.grid = new DataGridView();
            this.columnHeader = new DataGridViewTextBoxColumn();
            this.columnUp = new DataGridViewLinkColumn();
            this.columnDown = new DataGridViewLinkColumn();
            this.columnRemove = new DataGridViewLinkColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // columnHeader
            // 
            this.columnHeader.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.columnHeader.HeaderText = "Field (Column)";
            this.columnHeader.Name = "columnHeader";
            // 
            // columnUp
            // 
            this.columnUp.HeaderText = "";
            this.columnUp.Name = "columnUp";
            this.columnUp.Width = 80;
            // 
            // columnDown
            // 
            this.columnDown.HeaderText = "";
            this.columnDown.Name = "columnDown";
            this.columnDown.Width = 80;
            // 
            // columnRemove
            // 
            this.columnRemove.HeaderText = "";
            this.columnRemove.Name = "columnRemove";
            this.columnRemove.Width = 80;
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.BackgroundColor = Color.White;
            this.grid.BorderStyle = BorderStyle.None;
            this.grid.Columns.AddRange(new DataGridViewColumn[] { this.columnHeader, this.columnUp, this.columnDown, this.columnRemove });
            this.grid.Dock = DockStyle.Fill;
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowHeadersVisible = false;
            this.grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grid.TabIndex = 0;
            this.grid.CellContentClick += new DataGridViewCellEventHandler(this.grid_CellContentClick);
            // 
            // GlobalViewGrid
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Name = "GlobalViewGrid";
            this.Size = new Size(520, 246);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
