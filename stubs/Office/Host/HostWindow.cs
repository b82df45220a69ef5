// An Office window of the host example: shows its command bars as a menu and toolbars of real buttons, which
// raise the controls' Click, and follows the controls' Enabled and the bars' Visible as the add-in sets them.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace OfficeHost
{
	/// <summary>
	/// Shows the command bars in a WinForms window: non-menu bars become toolbars and the menu bar
	/// a menu, popups turn into drop-downs, and other controls call Execute on click. A 250 ms
	/// timer copies each control's Enabled and each bar's Visible onto its item.
	/// </summary>
	public class HostWindow : Form
	{
		readonly Dictionary<ToolStripItem, CommandBarControl> items = new Dictionary<ToolStripItem, CommandBarControl>();
		readonly Dictionary<ToolStrip, CommandBar> strips = new Dictionary<ToolStrip, CommandBar>();
		readonly Timer timer = new Timer();

		public HostWindow(string title, CommandBars bars)
		{
			this.Text = title;
			this.Size = new Size(640, 400);
			this.Content = new TextBox { Multiline = true, Dock = DockStyle.Fill };
			this.Controls.Add(this.Content);
			foreach (CommandBar bar in bars)
			{
				if (bar.Type == MsoBarType.msoBarTypeMenuBar)
					continue;
				ToolStrip strip = new ToolStrip();
				strip.Items.Add(new ToolStripLabel(bar.Name + ":"));
				foreach (CommandBarControl control in bar.Controls)
					strip.Items.Add(this.Item(control, new ToolStripButton()));
				this.strips.Add(strip, bar);
				this.Controls.Add(strip);
			}
			MenuStrip menu = new MenuStrip();
			foreach (CommandBarControl control in bars.ActiveMenuBar.Controls)
				menu.Items.Add(this.Item(control, new ToolStripMenuItem()));
			this.Controls.Add(menu);
			this.MainMenuStrip = menu;

			this.timer.Interval = 250;
			this.timer.Tick += delegate { this.Follow(); };
			this.timer.Start();
			this.Follow();
		}

		public TextBox Content { get; private set; }

		ToolStripItem Item(CommandBarControl control, ToolStripItem item)
		{
			item.Text = control.Caption;
			CommandBarPopup popup = control as CommandBarPopup;
			if (popup != null)
			{
				foreach (CommandBarControl child in popup.Controls)
					((ToolStripMenuItem)item).DropDownItems.Add(this.Item(child, new ToolStripMenuItem()));
			}
			else
				item.Click += delegate { control.Execute(); };
			this.items.Add(item, control);
			return item;
		}

		void Follow()
		{
			foreach (KeyValuePair<ToolStripItem, CommandBarControl> pair in this.items)
				pair.Key.Enabled = pair.Value.Enabled;
			foreach (KeyValuePair<ToolStrip, CommandBar> pair in this.strips)
				pair.Key.Visible = pair.Value.Visible;
		}
	}
}
