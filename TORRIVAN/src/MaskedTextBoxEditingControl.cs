/*
 * Acts as a DataGridView cell editor: a TextBox that accepts only a signed decimal number with at
 * most DecimalPlaces fractional digits. OnKeyPress builds the text each typed character would
 * produce and rejects the key unless a cached regex from Pattern matches it. Any text change runs
 * through OnTextChanged to NotifyDataGridViewOfValueChange, which sets the valueChanged flag and
 * marks the host grid's current cell dirty. DecimalValue reads and writes the text with the
 * invariant culture, so '.' is the decimal separator both ways.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Text.RegularExpressions;

namespace TORRIVAN
{
    /// <summary>
    /// The only state it shares with the host grid is dataGridView, rowIndex and valueChanged. The
    /// number is always taken from Text.
    /// </summary>
    class MaskedTextBoxEditingControl : TextBox, IDataGridViewEditingControl
    {
        public MaskedTextBoxEditingControl()
        {
        }

        // Implements the IDataGridViewEditingControl.EditingControlFormattedValue 
        // property.
        public object EditingControlFormattedValue
        {
            get
            {
                return Text;
            }
            set
            {
                // Assigning Text raises OnTextChanged only when the text actually differs. The
                // explicit notification after it also marks the cell dirty when the same text is
                // assigned again.
                Text = value.ToString();
                NotifyDataGridViewOfValueChange();
            }
        }

        protected virtual void NotifyDataGridViewOfValueChange()
        {
            // The host reads this flag through EditingControlValueChanged, and that property's
            // setter lets the host clear it.
            valueChanged = true;
            // Until EditingControlDataGridView has been assigned, a change only sets the flag.
            if (dataGridView != null)
            {
                dataGridView.NotifyCurrentCellDirty(true);
            }
        }

        private int decimalPlaces;

        public int DecimalPlaces
        {
            get
            {
                return decimalPlaces;
            }
            set
            {
                if (decimalPlaces != value)
                {
                    decimalPlaces = value;
                    // Clearing the cache makes Pattern rebuild the regex with the new limit on its
                    // next use. Assigning the same value keeps the cached regex.
                    regex = null;
                }
            }
        }

        private Regex regex;

        private Regex Pattern
        {
            get
            {
                if (regex == null)
                {
                    // With DecimalPlaces 2 this gives ^-?\d*(\.\d{0,2})?$, which accepts "", "-",
                    // "12." and "-3.45" but rejects "1.234" and "--1". With zero or a negative
                    // value no '.' is allowed.
                    string pattern = @"^-?\d*";
                    if (decimalPlaces > 0)
                    {
                        pattern += @"(\.\d{0," + decimalPlaces + "})?";
                    }
                    pattern += "$";
                    regex = new Regex(pattern);
                }
                return regex;
            }
        }

        public decimal? DecimalValue
        {
            get
            {
                decimal value;
                // Partial entries such as "-" or empty text fail to parse, so they yield null
                // rather than throwing.
                if (decimal.TryParse(Text, NumberStyles.Number, 
                    CultureInfo.InvariantCulture, out value))
                {
                    return value;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (value.HasValue)
                {
                    // With DecimalPlaces 2 the format is "#0.00", so 3.5 becomes "3.50" and 0.5
                    // becomes "0.50". The leading 0 keeps a digit before the point.
                    string format = "#0";
                    if (DecimalPlaces > 0)
                    {
                        format += ".";
                        for (int i = 0; i < DecimalPlaces; i++)
                        {
                            format += "0";
                        }
                    }
                    // The invariant culture writes '.' regardless of the user's locale, so the
                    // text matches what Pattern and the DecimalValue getter expect.
                    Text = value.Value.ToString(format, CultureInfo.InvariantCulture);
                }
                else
                {
                    Text = string.Empty;
                }
            }
        }

        // Implements the IDataGridViewEditingControl.EditingControlDataGridView property.
        public DataGridView EditingControlDataGridView
        {
            get
            {
                return dataGridView;
            }
            set
            {
                dataGridView = value;
            }
        }

        /// <summary>
        /// Returns the raw text whatever the context, the same as the EditingControlFormattedValue
        /// getter.
        /// </summary>
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return Text;
        }

        // Implements the
        // IDataGridViewEditingControl.EditingControlWantsInputKey method.
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Let the text box handle the keys listed.
            switch (keyData & Keys.KeyCode)
            {
                // The key code is masked off the modifiers, so Shift+Left or Ctrl+End is also kept
                // by the text box for moving the caret or selection.
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                case Keys.Delete:
                    // Let the text box handle the keys listed above.
                    return true;
                default:
                    // Any other key stays with the text box only when the grid does not claim it.
                    return !dataGridViewWantsInputKey;
            }
        }

        // Implements the IDataGridViewEditingControl.PrepareEditingControlForEdit method.
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // When selectAll is false, the caret is placed at the end so that typing appends to
            // the existing value.
            if (selectAll)
            {
                SelectAll();
            }
            else
            {
                // Do not select all the text.
                SelectionStart = Text.Length;
            }
        }

        // Implements the IDataGridViewEditingControl.RepositionEditingControlOnValueChange property.
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                // A value change never asks the grid to move or resize the editor.
                return false;
            }
        }

        // Implements the IDataGridViewEditingControl.EditingControlRowIndex property.
        protected int rowIndex;
        public int EditingControlRowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
            }
        }

        // Implements the IDataGridViewEditingControl.EditingPanelCursor property.
        public Cursor EditingPanelCursor
        {
            get
            {
                return Cursors.IBeam;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Let the DataGridView know about the value change
            base.OnTextChanged(e);
            // Calling the base first raises the TextChanged event before the grid is notified.
            // Typing and property assignments both reach the grid through this path.
            NotifyDataGridViewOfValueChange();
        }

        protected DataGridView dataGridView;
        protected bool valueChanged;

        // Implements the
        // IDataGridViewEditingControl.ApplyCellStyleToEditingControl method.
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
            TextAlign = TranslateAlignment(dataGridViewCellStyle.Alignment);

            // Without a border, the editor sits flush inside the cell it covers.
            BorderStyle = System.Windows.Forms.BorderStyle.None;
        }

        // Implements the IDataGridViewEditingControl.EditingControlValueChanged property.
        public bool EditingControlValueChanged
        {
            get
            {
                return valueChanged;
            }
            set
            {
                valueChanged = value;
            }
        }

        private static HorizontalAlignment TranslateAlignment(
                DataGridViewContentAlignment alignment)
        {
            // Each left, center or right variant maps the same way regardless of its vertical
            // part. Any other value, such as NotSet, throws ArgumentException.
            switch (alignment)
            {
                case DataGridViewContentAlignment.TopLeft:
                case DataGridViewContentAlignment.MiddleLeft:
                case DataGridViewContentAlignment.BottomLeft:
                    return HorizontalAlignment.Left;
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.BottomCenter:
                    return HorizontalAlignment.Center;
                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    return HorizontalAlignment.Right;
                default:
                    throw new ArgumentException("Invalid alignment");
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Characters that are not digits, '.', '-' or control characters stay invalid and are
            // swallowed.
            bool valid = false;
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == '.' || e.KeyChar == '-')
            {
                // Validate
                string fullNewValue = Text;
                if (SelectionLength > 0)
                {
                    // A typed character replaces the selection, so the selected text is removed
                    // before the insertion to mirror what the text box will do.
                    fullNewValue = fullNewValue.Remove(SelectionStart, SelectionLength);
                }
                fullNewValue = fullNewValue.Insert(SelectionStart, e.KeyChar.ToString());
                // Example: with DecimalPlaces 1, Text "12.3" and the caret at the end, pressing
                // '4' gives "12.34", which fails, so the key is dropped. Typing '-' between digits
                // gives "1-2", which also fails.
                valid = Pattern.IsMatch(fullNewValue);
            }
            else if (char.IsControl(e.KeyChar))
            {
                // Backspace only shortens the text, so it is always let through. Any result is a
                // prefix-free deletion that the pattern still accepts or leaves empty. The other
                // control characters, such as Ctrl+C, Ctrl+V, Ctrl+X, Ctrl+A and Ctrl+Z, are the
                // text box's own clipboard, select-all and undo commands, and pass too.
                valid = true;
            }
            if (valid)
            {
                base.OnKeyPress(e);
            } else
            {
                // Marking the event handled keeps the base TextBox from inserting the rejected
                // character.
                e.Handled = true;
            }
        }

    }
}
