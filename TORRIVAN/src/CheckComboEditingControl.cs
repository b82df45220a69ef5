/*
 * Pairs a text box and a drop button that both open a ToolStripDropDown hosting a check-box
 * TreeView. Whenever a node's check changes, the checked nodes at all depths are gathered in tree
 * order and their texts are joined into Text, which is also the formatted value given to a
 * DataGridView. When the control sits in a grid, each check change marks the current cell dirty.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// A combo box whose drop-down is a tree of check boxes. The text shows the checked items
    /// joined by ", ". Used as the editing control of CheckComboCell and on its own by SearchBar.
    /// </summary>
    public class CheckComboEditingControl : UserControl, IDataGridViewEditingControl
    {
        /// <summary>
        /// True by default, so one click picks an item and closes the list.
        /// </summary>
        private bool closeOnClick = true;

        public CheckComboEditingControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Whether a click on an item closes the drop-down. Off lets several items be checked in
        /// one go.
        /// </summary>
        public bool CloseOnClick
        {
            get { return this.closeOnClick; }
            set { this.closeOnClick = value; }
        }

        /// <summary>
        /// Whether the text can only change through the check boxes.
        /// </summary>
        public bool ReadOnly
        {
            get { return this.textValue.ReadOnly; }
            set { this.textValue.ReadOnly = value; }
        }

        public TreeView TreeDropDown
        {
            get { return this.treeDropDown; }
        }

        /// <summary>
        /// The checked nodes at every level, in tree order.
        /// </summary>
        public ArrayList CheckedItems
        {
            get
            {
                ArrayList list = new ArrayList();
                // A new list is built on every read, so UnCheckAll can uncheck nodes while looping
                // over it.
                AddChecked(this.treeDropDown.Nodes, list);
                return list;
            }
        }

        public override string Text
        {
            get { return this.textValue.Text; }
            set { this.textValue.Text = value; }
        }

        public void UnCheckAll()
        {
            // Each uncheck raises AfterCheck, which rebuilds Text, so Text is empty once the loop
            // ends. If nothing is checked, nothing happens.
            foreach (TreeNode node in CheckedItems)
            {
                node.Checked = false;
            }
        }

        private static void AddChecked(TreeNodeCollection nodes, ArrayList list)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                {
                    list.Add(node);
                }
                // Children are visited whether or not their parent is checked, so a checked child
                // under an unchecked parent is still listed.
                AddChecked(node.Nodes, list);
            }
        }

        private void ShowDropDown(object sender, EventArgs e)
        {
            // Width matches the control. Height is one row per node, counting nodes at every depth
            // including collapsed ones, plus 4, capped at 200. For example, 5 nodes with
            // ItemHeight 16 give 84, while 20 nodes would give 324, so 200 is used.
            this.treeDropDown.Size = new Size(this.Width, Math.Min(200, this.treeDropDown.GetNodeCount(true) * this.treeDropDown.ItemHeight + 4));
            this.dropDown.Show(this, 0, this.Height);
        }

        private void treeDropDown_AfterCheck(object sender, TreeViewEventArgs e)
        {
            string text = string.Empty;
            foreach (TreeNode node in CheckedItems)
            {
                // The separator goes only before the second and later items. One checked node "A"
                // gives "A", two give "A, B", and none gives an empty string.
                text += (text.Length > 0 ? ", " : string.Empty) + node.Text;
            }
            this.Text = text;
            this.EditingControlValueChanged = true;
            if (this.EditingControlDataGridView != null)
            {
                this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }
        }

        private void treeDropDown_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (this.closeOnClick)
            {
                this.dropDown.Close();
            }
        }

        #region IDataGridViewEditingControl

        public object EditingControlFormattedValue
        {
            get { return this.Text; }
            // This sets only the text and leaves the check boxes as they are, so a value loaded
            // from a cell is not reflected in the tree.
            set { this.Text = (string)value; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.Text;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.textValue.ForeColor = dataGridViewCellStyle.ForeColor;
            this.textValue.BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            return !dataGridViewWantsInputKey;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.Default; }
        }

        #endregion

        private TextBox textValue;
        private Button buttonDrop;
        private TreeView treeDropDown;
        private ToolStripDropDown dropDown;

        private void InitializeComponent()
        {
            this.textValue = new TextBox();
            this.buttonDrop = new Button();
            this.treeDropDown = new TreeView();
            this.dropDown = new ToolStripDropDown();
            this.SuspendLayout();
            // 
            // textValue
            // 
            this.textValue.Dock = DockStyle.Fill;
            this.textValue.Name = "textValue";
            this.textValue.TabIndex = 0;
            this.textValue.Click += new EventHandler(this.ShowDropDown);
            // 
            // buttonDrop
            // 
            this.buttonDrop.Dock = DockStyle.Right;
            this.buttonDrop.Name = "buttonDrop";
            this.buttonDrop.Size = new Size(18, 20);
            this.buttonDrop.TabIndex = 1;
            this.buttonDrop.Text = "\u25BC";
            this.buttonDrop.UseVisualStyleBackColor = true;
            this.buttonDrop.Click += new EventHandler(this.ShowDropDown);
            // 
            // treeDropDown
            // 
            this.treeDropDown.BorderStyle = BorderStyle.None;
            this.treeDropDown.CheckBoxes = true;
            this.treeDropDown.Name = "treeDropDown";
            this.treeDropDown.ShowLines = false;
            this.treeDropDown.AfterCheck += new TreeViewEventHandler(this.treeDropDown_AfterCheck);
            this.treeDropDown.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeDropDown_NodeMouseClick);
            // 
            // dropDown
            // 
            this.dropDown.Items.Add(new ToolStripControlHost(this.treeDropDown));
            this.dropDown.Padding = Padding.Empty;
            // 
            // CheckComboEditingControl
            // 
            this.Controls.Add(this.textValue);
            this.Controls.Add(this.buttonDrop);
            this.Name = "CheckComboEditingControl";
            this.Size = new Size(150, 20);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
