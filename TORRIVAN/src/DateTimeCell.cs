/*
 * Lets a grid column show and edit dates. DateTimeCell formats a DateTime value as text with the
 * field's date format, parses such text back, and hands editing to DateTimeEditingControl, a date
 * picker wired into the grid's editing-control contract. When editing starts, the cell sets the
 * picker's format, checkbox and initial value. As the user changes the picker, the control marks
 * the grid's current cell dirty, and its text later comes back through ParseFormattedValue. An
 * unchecked picker yields null, which the cell turns into an empty value.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace TORRIVAN
{
    class DateTimeCell : ComboBoxCell
    {
        public DateTimeCell()
            : base()
        {

        }

        /// <summary>
        /// Shows a fixed prompt while IsValueNeeded is true, a DateTime as text in the escaped
        /// format, and an empty string for null or any value that is not a DateTime.
        /// </summary>
        protected override object GetFormattedValue(
            object value,
            int rowIndex,
            ref DataGridViewCellStyle cellStyle,
            TypeConverter valueTypeConverter,
            TypeConverter formattedValueTypeConverter,
            DataGridViewDataErrorContexts context)
        {
            if (this.IsValueNeeded)
            {
                return "Value Needed";
            }
            if (value is DateTime)
            {
                return ((DateTime)value).ToString(GetEscapedFormat());
            }
            return string.Empty;
        }

        /// <summary>
        /// With the fallback format, "MM/dd/yyyy" becomes "MM\/dd\/yyyy", so the slashes print as
        /// slashes even where the culture's date separator is "." or "-". Digits, spaces and
        /// punctuation are all escaped the same way; only letters stay as format specifiers.
        /// </summary>
        private string GetEscapedFormat()
        {
            // Escape all characters in the format that are not date/time characters such as /
            // otherwise the date format will think they are actually directives.
            string format = this.fieldDefinition.DisplayFormat.DateOrNegativeFormat;
            if (string.IsNullOrEmpty(format))
            {
                format = "MM/dd/yyyy";
            }
            string escaped = string.Empty;
            foreach (char c in format)
            {
                if (char.IsLetter(c))
                {
                    escaped = escaped + c;
                }
                else
                {
                    escaped = escaped + '\\';
                    escaped = escaped + c;
                }
            }

            return escaped;
        }

        /// <summary>
        /// Uses the same escaped format as GetFormattedValue with the current culture (null
        /// provider), so text that does not match exactly makes ParseExact throw FormatException. A
        /// null or empty string clears the value.
        /// </summary>
        public override object ParseFormattedValue(
            object formattedValue,
            DataGridViewCellStyle cellStyle,
            System.ComponentModel.TypeConverter formattedValueTypeConverter,
            System.ComponentModel.TypeConverter valueTypeConverter)
        {
            if (string.IsNullOrEmpty((string)formattedValue))
            {
                return null;
            }
            return DateTime.ParseExact((string)formattedValue, GetEscapedFormat(), null);
        }

        public override System.Type EditType
        {
            get
            {
                // Return the type of the editing control that DataGridViewCell uses.
                return typeof(DateTimeEditingControl);
            }
        }

        /// <summary>
        /// ShowCheckBox lets the user clear the date. The check state starts from whether the cell
        /// has a value, and an unchecked picker makes GetEditingControlFormattedValue return null.
        /// A non-null cell value must be a DateTime, because it is cast directly.
        /// </summary>
        public override void InitializeEditingControl(int rowIndex,
            object initialFormattedValue,
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Set the value of the editing control to the current cell value.
            base.InitializeEditingControl(rowIndex,
                initialFormattedValue, dataGridViewCellStyle);
            DateTimeEditingControl ctl =
                this.DataGridView.EditingControl as DateTimeEditingControl;
            if (ctl != null)
            {
                ctl.Format = DateTimePickerFormat.Custom;
                // The picker uses the unescaped format, with the same fallback as the parsing. In
                // DateTimePicker custom formats, separators such as "/" are shown as typed.
                string format = this.FieldDefinition.DisplayFormat.DateOrNegativeFormat;
                ctl.CustomFormat = string.IsNullOrEmpty(format) ? "MM/dd/yyyy" : format;
                ctl.ShowCheckBox = true;
                if (this.Value != null)
                {
                    ctl.Value = (DateTime)this.Value;
                    ctl.Checked = true;
                }
                else
                {
                    ctl.Checked = false;
                }
            }
        }
    }

    // Define the date time type editing control
    internal class DateTimeEditingControl :
        DateTimePicker, IDataGridViewEditingControl
    {
        /// <summary>
        /// The grid assigns the row and grid through the interface properties below. valueChanged
        /// is set on each picker change and is exposed to the grid through
        /// EditingControlValueChanged.
        /// </summary>
        protected int rowIndex;
        protected DataGridView dataGridView;
        protected bool valueChanged;

        public DateTimeEditingControl()
        {

        }

        /// <summary>
        /// Every value change, whether from the user or from code such as InitializeEditingControl
        /// setting Value, is reported to the grid.
        /// </summary>
        protected override void OnValueChanged(
            System.EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            NotifyDataGridViewOfValueChange();
        }

        /// <summary>
        /// dataGridView stays null until the grid sets EditingControlDataGridView, so changes
        /// before then only set the flag.
        /// </summary>
        protected virtual void NotifyDataGridViewOfValueChange()
        {
            this.valueChanged = true;
            if (this.dataGridView != null)
            {
                this.dataGridView.NotifyCurrentCellDirty(true);
            }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.Default; }
        }

        public DataGridView EditingControlDataGridView
        {
            get { return this.dataGridView; }
            set { this.dataGridView = value; }
        }

        /// <summary>
        /// The getter returns the picker's text only while the box is checked. That text follows
        /// the unescaped custom format, and ParseFormattedValue parses it with the escaped version
        /// of the same format.
        /// </summary>
        public object EditingControlFormattedValue
        {
            get { return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Display); }
            set
            {
                this.Text = (string)value;
                this.NotifyDataGridViewOfValueChange();
            }
        }

        public object GetEditingControlFormattedValue(
            DataGridViewDataErrorContexts context)
        {
            if (this.Checked)
            {
                return this.Text;
            }
            return null;
        }

        /// <summary>
        /// Keys the grid wants to handle stay with the grid, and every other key goes to the
        /// picker.
        /// </summary>
        public bool EditingControlWantsInputKey(
            Keys keyData, bool dataGridViewWantsInputKey)
        {
            return !dataGridViewWantsInputKey;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {

        }

        /// <summary>
        /// The control keeps its position and size when its value changes.
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public int EditingControlRowIndex
        {
            get { return this.rowIndex; }
            set { this.rowIndex = value; }
        }

        public void ApplyCellStyleToEditingControl(
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
        }

        /// <summary>
        /// Exposes the flag set by NotifyDataGridViewOfValueChange; the setter lets the grid clear
        /// it.
        /// </summary>
        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

    }

}
