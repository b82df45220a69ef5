/*
 * Shows a file transfer's progress in a grid cell, reading a long array of total, transferred,
 * speed, status and the date as a binary value. While a transfer is sending or receiving, the
 * formatted text is the time remaining, painted right-aligned with a progress bar drawn to its
 * left, and a tooltip gives the percent, sizes and speed. Completed or failed transfers show the
 * date, and any other status shows nothing. The field definition and highlight flag from
 * IFieldCell are carried over when the grid clones the cell.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace TORRIVAN
{
    class ProgressCell : DataGridViewTextBoxCell, IFieldCell
    {
        protected DocumentFinderService.FieldDefinition fieldDefinition;
        protected bool highlightMissing;

        public ProgressCell()
            : base() { }

        public DocumentFinderService.FieldDefinition FieldDefinition
        {
            get { return fieldDefinition; }
            set { fieldDefinition = value; }
        }

        public bool HighlightMissing
        {
            get { return highlightMissing; }
            set { highlightMissing = value; }
        }

        public bool IsValueNeeded
        {
            // This cell never asks for a value to be supplied.
            get { return false; }
        }


        public override object Clone()
        {
            // The base clone copies only base cell properties, so this class's fields are copied
            // below or a cloned cell would lose them.
            ProgressCell cell = (ProgressCell)base.Clone();
            cell.fieldDefinition = fieldDefinition;
            cell.highlightMissing = highlightMissing;
            return cell;
        }

        protected override object GetFormattedValue(object value, int rowIndex,
            ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter,
            TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // The value must be a long array of at least five items in this order; a null value or
            // a shorter array throws.
            long[] info = (long[])value;
            long total = info[0];
            long transferred = info[1];
            long speed = info[2];
            TransferStatus status = (TransferStatus)info[3];
            DateTime dt = DateTime.FromBinary(info[4]);

            if (status == TransferStatus.Sending ||
                status == TransferStatus.Receiving)
            {
                if (speed != 0)
                {
                    // kilobyte / (kilobyte per second) = second
                    int seconds = (int)((double)(total - transferred) / (double)speed);

                    return string.Format("{0} remaining", new TimeSpan(0, 0, seconds));
                }
                else
                    return "--:--:-- remaining";
            }
            else if (status == TransferStatus.Completed ||
                status == TransferStatus.Failed)
                return dt.ToString("g");
            else
                return string.Empty;
        }

        protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle,
            int rowIndex, Size constraintSize)
        {
            Size size = base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize);

            // it seems GetPreferredSize() isn't used to determine size for bound cells
            size.Width = 250;

            return size;
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds,
            int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue,
            string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            long[] info = (long[])value;
            long total = info[0];
            long transferred = info[1];
            long speed = info[2];
            TransferStatus status = (TransferStatus)info[3];

            // move datetime to the right
            if (status == TransferStatus.Sending ||
                status == TransferStatus.Receiving)
                cellStyle = new DataGridViewCellStyle(cellStyle)
                            { Alignment = DataGridViewContentAlignment.MiddleRight };

            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState,
                       value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

            if (status == TransferStatus.Sending ||
                status == TransferStatus.Receiving)
            {
                Rectangle textRect = GetContentBounds(graphics, cellStyle, rowIndex);

                // The bar fills the width the text does not use: for a cell 250 wide at x 0 and
                // text 120 wide, the rectangle is (2, 3, 123, height minus 7).
                Rectangle rect = new Rectangle(cellBounds.Left + 2, cellBounds.Top + 3,
                    cellBounds.Width - textRect.Width - 7, cellBounds.Height - 7);

                Pen blackPen = new Pen(Color.Black);
                Pen grayPen = new Pen(Color.Gray);
                Brush whiteBrush = new SolidBrush(Color.White);
                Brush grayBrush = new SolidBrush(Color.Gray);

                graphics.DrawRectangle(blackPen, rect);
                // This draws a black outline with a gray line inside it, then moves in past the
                // gray line and fills the inside white.
                rect.Inflate(-1, -1);
                graphics.DrawRectangle(grayPen, rect);
                rect.Offset(1, 1);
                rect.Width -= 1;
                rect.Height -= 1;
                graphics.FillRectangle(whiteBrush, rect);

                // A zero total leaves the bar empty and avoids a division by zero.
                if (total != 0)
                {
                    rect.Inflate(-1, -1);
                    // The filled width is rounded: an inner width of 118 at 4096 of 10240 is 47.2
                    // plus 0.5, which truncates to 47.
                    rect.Width = (int)(transferred * rect.Width / (double)total + .5);
                    graphics.FillRectangle(grayBrush, rect);
                }

                blackPen.Dispose();
                grayPen.Dispose();
                whiteBrush.Dispose();
                grayBrush.Dispose();
            }

            // show additional info as tool tip, if there's enough room
            if ((status == TransferStatus.Sending || status == TransferStatus.Receiving) && total != 0)
                ToolTipText = string.Format("{0}% Complete - {1}Kb of {2}Kb {3} at {4}Kb/s",
                    (int)(transferred * 100.0 / total + .5), transferred / 1024, total / 1024,
                    (status == TransferStatus.Sending ? "sent" : "received"), speed / 1024);
            else
                ToolTipText = string.Empty;
        }
    }
}
