// The Office host example: plays Word, Excel, PowerPoint or Outlook (first argument) for the add-in FOC.Connect,
// created and called as Office does, and runs the desktop client, TORRIVAN.exe's Program.Main with the remaining
// arguments, in a second AppDomain of this process, so that the two share its named mutex as on Windows.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace OfficeHost
{
	public static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			string name = args.Length > 0 ? args[0] : "Word";

			OfficeApplication app = new OfficeApplication(name == "Outlook" ? name : "Microsoft " + name);
			HostWindow window = null;
			// Office's own File items are there before the add-in starts.
			if (name == "Outlook")
				Command(app.CommandBars, "New Mail Message", () => OpenItem(app, new MailItem { Subject = "Message " + (app.Inspectors.Cast<object>().Count() + 1) }));
			else
			{
				Command(app.CommandBars, "New", () => Show(window, app, new Document(null, name == "PowerPoint")));
				Command(app.CommandBars, "Open...", () =>
				{
					OpenFileDialog dialog = new OpenFileDialog();
					if (dialog.ShowDialog() == DialogResult.OK)
						Show(window, app, new Document(dialog.FileName, name == "PowerPoint"));
				});
				Command(app.CommandBars, "Save", () => app.Document?.Save());
				Command(app.CommandBars, "Close", () => Show(window, app, null));
				if (name == "Word")
				{
					app.CommandBars.Add("Envelope");
					Command(app.CommandBars, "Mail Recipient", () => app.CommandBars["Envelope"].Visible ^= true);
				}
			}
			Command(app.CommandBars, "Exit", () => window.Close());

			IDTExtensibility2 addIn = (IDTExtensibility2)Activator.CreateInstance(Type.GetType("FOC.Connect, FOC", true));
			Array custom = new object[0];
			addIn.OnConnection(app, ext_ConnectMode.ext_cm_Startup, addIn, ref custom);
			addIn.OnAddInsUpdate(ref custom);
			addIn.OnStartupComplete(ref custom);

			window = new HostWindow(name, app.CommandBars);
			// The client starts once this window is created: two domains setting up Mono's native toolkit at once can crash.
			window.Load += delegate { StartClient(args.Skip(1).ToArray()); };
			if (name == "Outlook")
			{
				window.Content.Text = "File > New Mail Message opens an item window.";
				window.Content.ReadOnly = true;
			}
			else
			{
				window.Content.TextChanged += delegate
				{
					if (app.Document != null && app.Document.Text != window.Content.Text)
						app.Document.Edit(window.Content.Text);
				};
				Show(window, app, new Document(null, name == "PowerPoint"));
			}
			System.Windows.Forms.Application.Run(window);
			addIn.OnBeginShutdown(ref custom);
			addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
		}

		// Word's document carries the mail envelope it shows under the Envelope bar.
		static void Show(HostWindow window, OfficeApplication app, Document document)
		{
			if (document != null && app.Name == "Microsoft Word")
				document.MailEnvelope = new MailEnvelope { Item = new MailItem { Subject = Path.GetFileName(document.FullName) } };
			app.Document = document;
			window.Text = app.Name + (document == null ? "" : " - " + (document.FullName == "" ? "(new document)" : document.FullName));
			window.Content.Enabled = document != null;
			window.Content.Text = document == null ? "" : document.Text;
		}

		// Opens an item window, as Outlook does: the add-in sets up its bars on NewInspector. The first line is
		// the item's subject, the rest its body.
		static void OpenItem(OfficeApplication app, MailItem item)
		{
			Inspector inspector = app.Inspectors.Add(item);
			HostWindow window = null;
			Command(inspector.CommandBars, "Close", () => window.Close());
			window = new HostWindow(item.Subject, inspector.CommandBars);
			window.Content.Text = item.Subject + "\r\n";
			window.Content.TextChanged += delegate
			{
				string[] lines = window.Content.Text.Split(new[] { '\n' }, 2);
				item.Subject = lines[0].TrimEnd('\r');
				item.Body = lines.Length > 1 ? lines[1] : "";
			};
			window.Activated += delegate { app.Inspector = inspector; };
			window.FormClosed += delegate
			{
				if (app.Inspector == inspector)
					app.Inspector = null;
			};
			// As in Outlook, the item window just opened is the active one (without a window manager Activated never comes).
			app.Inspector = inspector;
			window.Show();
		}

		public static AppDomain StartClient(params string[] args)
		{
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TORRIVAN.exe");
			AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = exe + ".config" };
			AppDomain domain = AppDomain.CreateDomain("TORRIVAN", null, setup);
			Thread thread = new Thread(() => domain.ExecuteAssembly(exe, args)) { IsBackground = true };
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			return domain;
		}

		static void Command(CommandBars bars, string caption, Action action)
		{
			CommandBarButton button = (CommandBarButton)((CommandBarPopup)bars.ActiveMenuBar.Controls["File"]).Controls.Add(MsoControlType.msoControlButton);
			button.Caption = caption;
			button.Click += delegate { action(); };
		}
	}
}
