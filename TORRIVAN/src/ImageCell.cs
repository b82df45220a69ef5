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

        public DocumentFinderService.FieldDefinition FieldDefinition { get; set; }

        public bool HighlightMissing { get; set; }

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
            cell.FieldDefinition = FieldDefinition;
            cell.HighlightMissing = HighlightMissing;
            return cell;
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            return value as Image ?? blank;
        }
    }
}
