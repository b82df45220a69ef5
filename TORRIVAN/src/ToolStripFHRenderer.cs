/*
 * Draws a selected tool strip button with a flat light gray fill and dark gray text. Everything
 * else is left to the professional renderer.
 */
using System.Windows.Forms;
using System.Drawing;

namespace TORRIVAN
{
	public class ToolStripFHRenderer : ToolStripProfessionalRenderer
	{
		public ToolStripFHRenderer() : base()
		{}

		protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
		{
			if (e.Item.Selected)
			{
				using (Brush b = new SolidBrush(Color.FromArgb(239, 239, 239)))
				{
					// The fill is inset one pixel on each side, so a 24-pixel-wide button gets a
					// 22-pixel fill starting at x=1.
					e.Graphics.FillRectangle(b, 1, 1, e.Item.Width - 2, e.Item.Height - 2);
				}
			}
			else
			{
				base.OnRenderButtonBackground(e);
			}
		} 

		protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
		{
			if (e.Item is ToolStripButton && e.Item.Selected)
			{
				e.TextColor = Color.FromArgb(79, 79, 79);
			}
			base.OnRenderItemText (e);
		}
	}
}
