/*
 * Makes a grid text cell behave like a link. The grid's cursor becomes a hand while the pointer is
 * over the cell's content, and the saved cursor comes back when the pointer moves off or leaves.
 */
using System;
using System.Windows.Forms;

namespace TORRIVAN
{
	public class TextLinkCell : DataGridViewTextBoxCell
	{
		private bool hover;
		private Cursor oldCursor;

		public TextLinkCell() : base()
		{
		}

		public override object Clone()
		{
			return base.Clone();
		}

		/// <summary>
		/// Rows can share one cell instance, so the row is unshared only when the hover state is
		/// about to flip. OnMouseMove then works on this cell's own hover and oldCursor.
		/// </summary>
		protected override bool MouseMoveUnsharesRow(DataGridViewCellMouseEventArgs e)
		{
			if (GetContentBounds(e.RowIndex).Contains(e.X, e.Y))
			{
				if (!hover)
					return true;
			}
			else if (hover)
				return true;
			return false;
		}

		protected override bool MouseLeaveUnsharesRow(int rowIndex)
		{
			if (hover)
				return true;
			return false;
		}

		protected override void OnMouseMove(DataGridViewCellMouseEventArgs e)
		{
			if (GetContentBounds(e.RowIndex).Contains(e.X, e.Y))
			{
				if (!hover)
				{
					hover = true;
					oldCursor = DataGridView.Cursor;
					DataGridView.Cursor = Cursors.Hand;
				}
			}
			else if (hover)
			{
				hover = false;
				DataGridView.Cursor = oldCursor;
			}
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeave(int rowIndex)
		{
			if (hover)
			{
				hover = false;
				DataGridView.Cursor = oldCursor;
			}
			base.OnMouseLeave (rowIndex);
		}
	}
}
