/*
 * Shows a borderless, read-only two-column grid of bold labels and wrapping values. Callers Clear
 * it, call AddRow for each property, then call UpdateSize so the control grows to the rows' total
 * height instead of scrolling.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// Read-only list of label and value rows, used for the summary properties of the details
    /// panel. Long values wrap, and UpdateSize fits the height to the rows.
    /// </summary>
    public class PropertiesGrid : UserControl
    {
        public PropertiesGrid()
        {
            InitializeComponent();
        }

        public void Clear()
        {
            this.grid.Rows.Clear();
        }

        public void AddRow(string label, string value)
        {
            this.grid.Rows.Add(label, value);
        }

        /// <summary>
        /// Sets the height to that of all rows, so the panel shows them without scrolling.
        /// </summary>
        public void UpdateSize()
        {
            this.grid.AutoResizeColumn(0);
            this.grid.AutoResizeRows();
            // Must follow AutoResizeRows so that wrapped rows count at their new height. Only
            // visible rows are summed.
            this.Height = this.grid.Rows.GetRowsHeight(DataGridViewElementStates.Visible) + 2;
        }

        private DataGridView grid;

        private void InitializeComponent()
        {
            DataGridViewCellStyle labelCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsCellStyle = new DataGridViewCellStyle();
            DataGridViewTextBoxColumn columnLabel = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn columnValue = new DataGridViewTextBoxColumn();
            this.grid = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // columnLabel
            // 
            labelCellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            columnLabel.DefaultCellStyle = labelCellStyle;
            columnLabel.Name = "columnLabel";
            // 
            // columnValue
            // 
            columnValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            columnValue.Name = "columnValue";
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeColumns = false;
            this.grid.AllowUserToResizeRows = false;
            this.grid.BackgroundColor = SystemColors.ControlLight;
            this.grid.BorderStyle = BorderStyle.None;
            this.grid.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.grid.ColumnHeadersVisible = false;
            this.grid.Columns.AddRange(new DataGridViewColumn[] { columnLabel, columnValue });
            this.grid.Dock = DockStyle.Fill;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowHeadersVisible = false;
            rowsCellStyle.BackColor = SystemColors.ControlLight;
            rowsCellStyle.ForeColor = Color.FromArgb(76, 76, 76);
            rowsCellStyle.SelectionBackColor = SystemColors.ControlLight;
            rowsCellStyle.SelectionForeColor = Color.FromArgb(76, 76, 76);
            rowsCellStyle.WrapMode = DataGridViewTriState.True;
            this.grid.RowsDefaultCellStyle = rowsCellStyle;
            this.grid.ScrollBars = ScrollBars.None;
            this.grid.TabIndex = 0;
            // 
            // PropertiesGrid
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Name = "PropertiesGrid";
            this.Size = new Size(394, 50);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
