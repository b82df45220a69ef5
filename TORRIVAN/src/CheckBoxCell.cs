/*
 * Shows a boolean cell value as the text "True" or "False" and edits it through a
 * CheckBoxEditingControl hosted by the grid. Formatting and parsing are inverse text mappings, so
 * text made by GetFormattedValue parses back to the same bool, while any other text, including
 * "Value Needed", parses to null. When editing starts, InitializeEditingControl hands the
 * formatted text to the control. PositionEditingControl then places the control inside the panel
 * the grid laid out, inset from the left and centred vertically at the control's preferred height.
 */
namespace TORRIVAN
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    #endregion

    public class CheckBoxCell : TextBoxCell
    {
        #region Public Constructors

        public CheckBoxCell()
        {
        }

        #endregion

        #region Public Methods

        public override DataGridViewAdvancedBorderStyle AdjustCellBorderStyle(
            DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStyleInput,
            DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStylePlaceholder,
            bool singleVerticalBorderAdded,
            bool singleHorizontalBorderAdded,
            bool isFirstDisplayedColumn,
            bool isFirstDisplayedRow)
        {
            base.AdjustCellBorderStyle(dataGridViewAdvancedBorderStyleInput, dataGridViewAdvancedBorderStylePlaceholder, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
            
            // The base call's return value is not used, so the border comes only from this test.
            // An editable cell in a real row gets an inset border on every side. A read-only cell,
            // or one with RowIndex -1 (a shared or template cell), gets none.
            if (!ReadOnly && RowIndex != -1) {
                dataGridViewAdvancedBorderStylePlaceholder.All = DataGridViewAdvancedCellBorderStyle.Inset;
            }
            else {
                dataGridViewAdvancedBorderStylePlaceholder.All = DataGridViewAdvancedCellBorderStyle.None;
            }
            
            return dataGridViewAdvancedBorderStylePlaceholder;
        }

        #endregion

        #region Protected Methods

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            object result;

            if (IsValueNeeded)
            {
                result = "Value Needed";
            }
            else if (value is bool)
            {
                // A boxed bool maps to "True" or "False"; null or any other type falls through to
                // the empty string below.
                result = (!((bool) value)) ? "False" : "True";
            }
            else
            {
                result = string.Empty;
            }

            return result;
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            object result;

            // The cast requires formattedValue to be a string or null. Matching is exact and
            // case-sensitive, so "true" or "Value Needed" give null, the same result as empty
            // text.
            if (string.IsNullOrEmpty((string) formattedValue))
            {
                result = null;
            }
            else if ((string)formattedValue == "True")
            {
                result = true;
            }
            else if ((string)formattedValue == "False")
            {
                result = false;
            }
            else
            {
                result = null;
            }

            return result;
        }

        public override Type EditType
        {
            get
            {
                return typeof(CheckBoxEditingControl);
            }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The control is read from the grid after the base call. If it is some other type,
            // nothing more is set.
            CheckBoxEditingControl ctl = this.DataGridView.EditingControl as CheckBoxEditingControl;
            if( ctl!=null )
            {
                ctl.EditingControlFormattedValue = initialFormattedValue;
                ctl.TextAlign = ContentAlignment.MiddleLeft;
            }
        }

        public override void PositionEditingControl(bool setLocation, bool setSize, Rectangle cellBounds, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            // First, have the base class position the editing panel.
            Rectangle editingControlBounds = this.PositionEditingPanel(cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
            
            // The panel bounds are narrowed to fit the control, and the result is then applied as
            // the location and size of the grid's editing control.
            editingControlBounds = GetAdjustedEditingControlBounds(editingControlBounds, cellStyle);
            this.DataGridView.EditingControl.Location = new Point(editingControlBounds.X, editingControlBounds.Y);
            this.DataGridView.EditingControl.Size = new Size(editingControlBounds.Width, editingControlBounds.Height);
        }

        #endregion

        #region Private Methods

        private Rectangle GetAdjustedEditingControlBounds(Rectangle bounds, DataGridViewCellStyle cellStyle)
        {
            CheckBoxEditingControl ctl = this.DataGridView.EditingControl as CheckBoxEditingControl;
            // Any other editing control type keeps the panel bounds unchanged.
            if (ctl != null)
            {
                // Example: a panel at X=10, Y=20, 100 wide and 22 high, with preferred height 17,
                // gives X=13, width 96, Y=20+(22-17+4)/2=24 by integer division, and height 17.
                // The width is clamped at 0 for panels narrower than 4 pixels.
                bounds.X += 3;
                bounds.Width = Math.Max(0, bounds.Width - 4);

                bounds.Y = bounds.Y + (bounds.Height - ctl.PreferredSize.Height + 4) / 2;
                bounds.Height = ctl.PreferredSize.Height;
            }

            return bounds;
        }

        #endregion
    }
}
