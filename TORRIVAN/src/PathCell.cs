/*
 * Draws a grid cell's text as a file path that is shortened in the middle to fit the cell, keeping
 * the last part of the path visible. Painting is split in two: the base cell draws everything
 * except its own text, then the path is drawn inside the cell's borders in the style's font and in
 * the normal or selection color.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TORRIVAN
{
    public class PathCell : DataGridViewTextBoxCell
    {
        public PathCell()
            : base()
        {
        }

        public override object Clone()
        {
            return base.Clone();
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds,
           int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue,
           string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
           DataGridViewPaintParts paintParts)
        {
            // When the grid does not ask for the foreground, the base paints the requested parts
            // unchanged and no path is drawn.
            if ((paintParts & DataGridViewPaintParts.ContentForeground) != 0)
            {
                // The base paints background, border and error icon, without its own text; the
                // path text is then drawn over it.
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

                // The cast requires a string formatted value; any other non-null type throws
                // InvalidCastException.
                string path = (string)formattedValue;

                // BorderWidths returns the left, top, right and bottom widths in X, Y, Width and
                // Height, so Right is left plus right and Bottom is top plus bottom; for borders
                // 1,0,1,1 on a 100x20 cell, the text area becomes 98x19 starting one pixel in.
                Rectangle borders = this.BorderWidths(advancedBorderStyle);
                Rectangle r = cellBounds;
                r.Offset(borders.X, borders.Y);
                r.Width -= borders.Right;
                r.Height -= borders.Bottom;

                bool cellSelected = (cellState & DataGridViewElementStates.Selected) != 0;
                Color textColor = cellSelected ? cellStyle.SelectionForeColor : cellStyle.ForeColor;
                // NoPrefix shows an ampersand literally instead of as a mnemonic underline, and
                // PathEllipsis replaces middle path segments with an ellipsis.
                TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.PathEllipsis | TextFormatFlags.VerticalCenter;

                TextRenderer.DrawText(graphics, path, cellStyle.Font, r, textColor, flags);
            }
            else
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                    cellStyle, advancedBorderStyle, paintParts);
        }
    }
}
