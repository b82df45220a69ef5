/*
 * Starts the client with chosen command-line arguments and drives its main window from inside the
 * client through Call. The lambdas passed to Call are static, so they take any data as arguments
 * and return a value for the assertion. Private controls are reached by name through Ui.Get. Raise
 * uses reflection to fire mouse events on controls that have no public click method.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using TORRIVAN;
using Xunit;

namespace Tests.Client
{
	public class StartTests
	{
		static NotifyIcon Tray => Ui.Get<NotifyIcon>(Ui.Main, "trayIcon");

		// What the user sees of the main window and the tray icon.
		static string Look() => string.Join("|", Ui.Main.Visible, Ui.Get<ToolStripStatusLabel>(Ui.Main, "statusLabelConnection").Text,
			Tray.Visible, Tray.Text, Tray.Icon != null, Ui.Get<Panel>(Ui.Main, "panelFolder").Visible,
			Ui.Get<DataGridView>(Ui.Get<DocumentsGrid>(Ui.Main, "documentsGrid"), "grid").Columns.Count);

		// The user's click on a control that has no click method of its own.
		static void Raise(object target, string method, MouseButtons button) =>
			target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { new MouseEventArgs(button, 1, 0, 0, 0) });

		/// <summary>
		/// Only the case with lower-case "/tray" as its sole argument starts hidden. "/TRAY" and
		/// "/tray" followed by another argument both leave the window shown. Every case shows the
		/// tray icon, no connection and an empty grid with no columns.
		/// </summary>
		[Theory]
		[InlineData(true)]
		[InlineData(true, "/TRAY")]
		[InlineData(true, "/tray", "x")]
		[InlineData(false, "/tray")]
		public void StartsNotConnectedWithTrayIconAndEmptyViewHiddenOnlyForTray(bool shown, params string[] args)
		{
			using (ClientApp client = ClientApp.Start(null, args))
				Assert.Equal(shown + "|Not Connected|True|Not Connected to TelneTia|True|False|0", client.Call(static () => Look()));
		}

		[Fact]
		public void ClosingHidesToTrayWhichBringsTheWindowBack()
		{
			using (ClientApp client = ClientApp.Start())
			{
				Assert.Equal("False|True|False|True", client.Call(static () =>
				{
					// Close hides the window instead of ending the client. A left mouse-down on
					// the tray icon shows it again, and after a second close the Open Desktop item
					// does the same.
					Ui.Main.Close();
					bool hidden = Ui.Main.Visible;
					Raise(Tray, "OnMouseDown", MouseButtons.Left);
					bool shown = Ui.Main.Visible;
					Ui.Main.Close();
					bool hiddenAgain = Ui.Main.Visible;
					Ui.Click(Ui.Main, "itemOpenDesktop");
					return string.Join("|", hidden, shown, hiddenAgain, Ui.Main.Visible);
				}));
				Assert.False(client.Ended(0));
			}
		}

		[Fact]
		public void FileExitEndsTheClientAndDropsItsFocServiceEntry()
		{
			using (ClientApp client = ClientApp.Start())
			{
				// OpenSubKey returns null when the key is missing, and GetValue would then throw.
				// So the key must outlive the client, and only its value is removed at exit.
				Func<string> focService = static () => (string)Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\TelneTia\TORRIVAN").GetValue("FocService");
				Assert.StartsWith("tcp://127.0.0.1:", client.Call(focService));
				client.Call(static () => { Ui.Click(Ui.Main, "itemExit"); return 0; });
				Assert.True(client.Ended());
				Assert.Null(client.Call(focService));
			}
		}

		[Fact]
		public void AboutShowsProductAndVersion()
		{
			using (ClientApp client = ClientApp.Start())
				Assert.StartsWith("About|TORRIVAN|Version 1.0.0", client.Call(static () =>
				{
					string seen = null;
					// The answer is registered before the click because the form opens inside that
					// click, so the handler must already be waiting.
					Ui.Answer<AboutForm>(f =>
					{
						seen = string.Join("|", f.Text, Ui.Get<Label>(f, "labelProduct").Text, Ui.Get<Label>(f, "labelVersion").Text);
						Ui.Click(f, "buttonOK");
					});
					Ui.Click(Ui.Main, "itemAbout");
					return seen;
				}));
		}

		[Fact]
		public void StatusLabelRightClickOffersLogonWhichAsksForTheServerUrl()
		{
			using (ClientApp client = ClientApp.Start())
				Assert.Equal("True|True|Warning: The TelneTia server URL is not configured yet. Do you want to set it now?", client.Call(static () =>
				{
					// A right mouse-up on the status label opens the logon menu and not the logoff
					// one, since the client has no connection.
					Raise(Ui.Get<ToolStripStatusLabel>(Ui.Main, "statusLabelConnection"), "OnMouseUp", MouseButtons.Right);
					ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(Ui.Main, "menuLogon");
					bool shown = menu.Visible && !Ui.Get<ContextMenuStrip>(Ui.Main, "menuLogoff").Visible;
					bool logon = Ui.Get<ToolStripMenuItem>(Ui.Main, "itemLogon2").Text.StartsWith("Logon to TelneTia Server as ");
					Reply reply = Ui.AnswerMessageBox(DialogResult.Cancel);
					Ui.Click(Ui.Main, "itemLogon2");
					return string.Join("|", shown, logon, reply);
				}));
		}
	}
}
