using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// Icon column cell (favourite, flag, status icons). The value is the server's code for the
    /// icon; there is no art for the codes, so each shows one blank image.
    /// </summary>
    public class ImageCell : DataGridViewImageCell, IFieldCell
    {
        private static Image blank = new Bitmap(16, 16);

        protected DocumentFinderService.FieldDefinition fieldDefinition;
        protected bool highlightMissing;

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

        /// <summary>
        /// An icon is never filled in by the user.
        /// </summary>
        public bool IsValueNeeded
        {
            get { return false; }
        }

        public override object Clone()
        {
            ImageCell cell = (ImageCell)base.Clone();
            cell.fieldDefinition = fieldDefinition;
            cell.highlightMissing = highlightMissing;
            return cell;
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            return value as Image ?? blank;
        }
    }
}
