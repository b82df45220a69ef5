/*
 * Provides a grid link cell whose link appearance depends on its value. A null value shows a blue,
 * underlined prompt chosen by the field's system type. A non-null value shows as plain text in the
 * style's colors. GetFormattedValue resets the link style on every formatting pass, so the look
 * follows the current value, and Paint draws GoingTo values that contain a backslash itself,
 * trimming them with a path ellipsis. fieldDefinition must be set before the cell is formatted or
 * painted, because both paths read its SystemFieldId.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Drawing = System.Drawing;
using SyvaZo.TelneTia.DataObjects;
using System.Drawing;

namespace TORRIVAN
{
    public class LinkCell : DataGridViewLinkCell, IFieldCell
    {
        protected DocumentFinderService.FieldDefinition fieldDefinition;
        protected bool highlightMissing = false;

		public LinkCell()
			: base()
		{
			// With visited state off, a clicked prompt keeps the LinkColor set in
			// GetFormattedValue instead of switching to the visited color.
			TrackVisitedState = false;
		}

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
            // This cell type always reports that it needs no value.
            get { return false; }
        }

        public override object Clone()
        {
            // base.Clone does not know this subclass's fields, so they are copied by hand; the
            // field definition reference is shared, not duplicated.
            LinkCell newCell = (LinkCell)base.Clone();
            newCell.fieldDefinition = this.fieldDefinition;
            newCell.highlightMissing = this.highlightMissing;
            return newCell;
        }

        private bool IsPathEllipsis
        {
            get
            {
                // True only for a GoingTo field whose value contains a backslash. For example,
                // "C:\Docs\a.pdf" is painted by the custom path below, while "Docs" or a null
                // value uses the base painting.
                if (fieldDefinition.SystemFieldId == (int)SystemFieldType.GoingTo)
                {
                    object value = this.Value;
                    if (value != null && ((string)value).Contains(@"\"))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (value == null)
            {
                // Display the "missing" version of the value, with underline and blue color.
                this.LinkBehavior = LinkBehavior.AlwaysUnderline;
                this.LinkColor = Drawing.Color.Blue;

                // A null GoingTo value becomes "Set Destination" and a null Metadata value becomes
                // "Set Metadata"; any other field type falls through to an empty link.
                switch ((SystemFieldType)fieldDefinition.SystemFieldId)
                {
                    case SystemFieldType.GoingTo:
                        return "Set Destination";

                    case SystemFieldType.Metadata:
                        return "Set Metadata";
                }

                return string.Empty;
            }
			else
			{
				// Display normal version of value, not highlighted.
				this.LinkBehavior = LinkBehavior.NeverUnderline;
				// Using the style's own colors makes a filled cell look like ordinary text, and
				// selected rows get the selection color.
				this.LinkColor = Selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor;

				return value.ToString();
			}
        }

        protected override void Paint(Drawing.Graphics graphics, Drawing.Rectangle clipBounds, Drawing.Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // The base cell paints everything except the text, and the custom code then draws the
            // text.
            if ((paintParts & DataGridViewPaintParts.ContentForeground) != 0 && IsPathEllipsis)
            {
                //Let System.Windows.Forms.DataGridViewCell.Paint do its painting, except for text content
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

                //Paint your own way
                string path = (String)formattedValue;

                // The text area starts inside the left and top borders and is trimmed by the right
                // and bottom border widths.
                Rectangle borderWidths = BorderWidths(advancedBorderStyle);
                Rectangle TextBounds = cellBounds;
                TextBounds.Offset(borderWidths.X, borderWidths.Y);
                TextBounds.Width -= borderWidths.Right;
                TextBounds.Height -= borderWidths.Bottom;

                // This reads selection from the paint state passed in, not from the cell's
                // Selected property.
                bool Selected = (cellState & DataGridViewElementStates.Selected) != 0;

                Color ForeColor = Selected ? cellStyle.SelectionForeColor : cellStyle.ForeColor;
                // PathEllipsis shortens the middle of a long path so the end still fits. NoPrefix
                // keeps "&" literal.
                TextFormatFlags Flags = TextFormatFlags.NoPrefix | TextFormatFlags.PathEllipsis | TextFormatFlags.VerticalCenter;
                TextRenderer.DrawText(graphics, path, cellStyle.Font, TextBounds, ForeColor, Flags);
            }
            else
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            }
        }

        /// <summary>
        /// Skipping the base handler for a filled cell removes the link hover behavior.
        /// </summary>
        protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
        {
            // Only a cell without value acts as a link.
            if(this.Value == null)
                base.OnMouseMove(e);
        }

        /// <summary>
        /// The base press handling runs only for an empty cell, so only the prompt behaves as a
        /// link when pressed.
        /// </summary>
        protected override void OnMouseDown(DataGridViewCellMouseEventArgs e)
        {
            // Only a cell without value acts as a link.
            if(this.Value == null)
                base.OnMouseDown(e);
        }
    }
}
