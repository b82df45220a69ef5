/*
 * Lets a grid cell be edited with a three-state check box, mapping its state to and from "True",
 * "False" and the empty string. Setting EditingControlFormattedValue sets the state. Each state
 * change rewrites the text, flags the value as changed and marks the owning grid's current cell
 * dirty so the grid picks up the new string.
 */
using System;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// Editing control of CheckBoxCell. The formatted value is "True", "False" or empty for no
    /// value, shown as checked, unchecked and indeterminate.
    /// </summary>
    internal class CheckBoxEditingControl : CheckBox, IDataGridViewEditingControl
    {

        public CheckBoxEditingControl()
        {
            // With three states a click can cycle back to Indeterminate, which formats as empty.
            this.ThreeState = true;
        }

        protected override void OnCheckStateChanged(EventArgs e)
        {
            base.OnCheckStateChanged(e);
            // Text follows the state so the label matches the formatted value. The grid is checked
            // for null because the control may not be attached to one yet.
            this.Text = (string)GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Display);
            this.EditingControlValueChanged = true;
            if (this.EditingControlDataGridView != null)
            {
                this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
            }
        }

        public object EditingControlFormattedValue
        {
            get { return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Display); }
            set
            {
                string text = value as string;
                // Any value other than exactly "True" or "False", including null or a non-string,
                // becomes Indeterminate. When the state differs from the current one, setting
                // CheckState runs OnCheckStateChanged, so loading a value also flags a change.
                this.CheckState = text == "True" ? CheckState.Checked : text == "False" ? CheckState.Unchecked : CheckState.Indeterminate;
                this.Text = text;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            switch (this.CheckState)
            {
                case CheckState.Checked:
                    return "True";
                case CheckState.Unchecked:
                    return "False";
                default:
                    return string.Empty;
            }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Keys reach the check box only when the grid does not claim them.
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
    }
}
