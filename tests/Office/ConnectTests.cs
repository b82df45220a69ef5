/*
 * Drives the add-in through its connection lifecycle against simulated host application objects,
 * then clicks its menu and toolbar items and reads back the message boxes they raise. Start calls
 * OnConnection and then OnStartupComplete on the one shared Connect, so every test attaches the
 * same add-in to a fresh application object. Click runs a form timer that closes each box as it
 * appears with the next queued answer, and it collects the box texts in order. The last test
 * starts the client in its own AppDomain and uses ClientProbe across that boundary to answer the
 * client's boxes. It calls Tick to run the add-in's timer handler at once, so the button states it
 * sets can be checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Extensibility;
using FOC;
using Microsoft.Office.Core;
using Microsoft.Win32;
using OfficeHost;
using TORRIVAN;
using Xunit;

namespace Tests.Office
{
	// The add-in as an Office host drives it (OfficeHost's application objects), with no client, and with the
	// client running unconnected in a second AppDomain. Connect registers a TCP channel, so there is one.
	public class ConnectTests
	{
		/// <summary>
		/// Text of the box shown when the add-in finds no client; tests expect it as the last box
		/// of a send that got past the document checks.
		/// </summary>
		const string NotRunning = "TelneTia Desktop Application is not running.";
		/// <summary>
		/// Every Start, in every test and in other test classes through internal access, connects
		/// this same instance to a new application object.
		/// </summary>
		internal static readonly Connect addIn = new Connect();
		/// <summary>
		/// Toolbar captions in the order the startup test expects; Controls also looks the buttons
		/// up by these captions.
		/// </summary>
		static readonly string[] toolbar = { "Browse TelneTia", "Add to TelneTia", "Check-In to TelneTia" };

		internal static OfficeApplication Start(string name, Document document = null)
		{
			return Start(new OfficeApplication(name) { Document = document });
		}

		internal static OfficeApplication Start(OfficeApplication app)
		{
			// OnConnection and OnStartupComplete take this array by ref; nothing here reads it
			// back.
			Array custom = null;
			// The two calls come in the order a host makes them at startup.
			addIn.OnConnection(app, ext_ConnectMode.ext_cm_Startup, addIn, ref custom);
			addIn.OnStartupComplete(ref custom);
			return app;
		}

		internal static void Tick()
		{
			// timer_Tick is private, so it is found by name through reflection and invoked with a
			// null sender; the test does not wait for the add-in's own timer.
			typeof(Connect).GetMethod("timer_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(addIn, new object[] { null, EventArgs.Empty });
		}

		static CommandBarPopup Popup(CommandBarControls controls, string caption)
		{
			return (CommandBarPopup)controls[caption];
		}

		// The File menu's Browse, Send to and its two items, then the toolbar's three buttons.
		internal static CommandBarControl[] Controls(CommandBars bars)
		{
			// Both popups are reached through the menu bar's File menu, so this path must match
			// where the add-in puts them.
			CommandBarPopup file = Popup(bars["Menu Bar"].Controls, "File"), send = Popup(file.Controls, "Send to TelneTia");
			// The order is fixed: Browse, the Send to popup, its two items, then the toolbar
			// buttons. Click takes the first caption match, so "Browse TelneTia" finds the menu
			// item and not the toolbar button.
			return new[] { file.Controls["Browse TelneTia"], send, send.Controls["Add Document"], send.Controls["Check In Document"] }
				.Concat(toolbar.Select(caption => bars["TelneTia"].Controls[caption])).ToArray();
		}

		// Clicks a TelneTia item (Browse: the menu's) and answers the add-in's boxes in turn; returns their texts.
		internal static List<string> Click(CommandBars bars, string caption, params DialogResult[] answers)
		{
			List<string> texts = new List<string>();
			// A Windows Forms timer fires only on this thread's message loop, which keeps running
			// while a modal box is shown, so a tick can close the box that is open.
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
			{
				// Each tick answers with the entry whose index equals the number of texts seen so
				// far, and uses OK once the answers run out. For example, with answers {Cancel},
				// the first box gets Cancel and any later box gets OK. A tick with no open box
				// adds nothing.
				timer.Tick += delegate { texts.AddRange(ClientProbe.Boxes(answers.Length > texts.Count ? answers[texts.Count] : DialogResult.OK)); };
				timer.Start();
				// The texts are read after this call, so the asserts rely on Execute returning
				// only once the handler and all its boxes are done.
				Controls(bars).First(c => c.Caption == caption).Execute();
			}
			return texts;
		}

		internal static List<string> Click(OfficeApplication app, string caption, params DialogResult[] answers)
		{
			return Click(app.CommandBars, caption, answers);
		}

		internal static void Until(Func<bool> condition)
		{
			// Polls up to 200 times at 50 ms, about ten seconds, and stops early once the
			// condition holds.
			for (int i = 0; i < 200 && !condition(); i++)
				Thread.Sleep(50);
			// The condition is checked once more, so a timeout fails the test instead of passing
			// silently.
			Assert.True(condition());
		}

		// The client's endpoint as it publishes it; the key is closed so that Mono reads it again next time.
		static object Published()
		{
			// GetValue returns null when the value is absent. The key itself must exist, which the
			// last test makes sure of by creating it first.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\TelneTia\TORRIVAN"))
				return key.GetValue("FocService");
		}

		static bool Free()
		{
			// Opens the client's named mutex without owning it. A zero-length wait that succeeds
			// means no one else holds it.
			using (Mutex mutex = new Mutex(false, "TORRIVAN-D6B31DBC-6BDF-4ED5-9493-5BDC8C61EA13"))
			{
				if (!mutex.WaitOne(0, false))
					return false;
				// It is released at once, so this check never keeps the mutex from the client.
				mutex.ReleaseMutex();
				return true;
			}
		}

		internal static Document Saved(string text)
		{
			// GetTempFileName creates an empty file with a unique name, which then gets the text,
			// so the document has a real file behind it.
			string path = Path.GetTempFileName();
			File.WriteAllText(path, text);
			return new Document(path, false);
		}

		[Fact]
		public void StartupAddsTheMenuAndToolbarOnceBeforeOfficesOwnItems()
		{
			OfficeApplication app = new OfficeApplication("Microsoft Excel");
			// An existing Exit item is added before startup, so the asserts can show the add-in's
			// items go ahead of it.
			CommandBarButton exit = (CommandBarButton)Popup(app.CommandBars["Menu Bar"].Controls, "File").Controls.Add(MsoControlType.msoControlButton);
			exit.Caption = "Exit";
			Start(app);
			// The second Start on the same application must not add the controls again; the
			// asserts count them.
			Start(app);

			Assert.Equal(new[] { "Browse TelneTia", "Send to TelneTia", "Exit" }, Popup(app.CommandBars["Menu Bar"].Controls, "File").Controls.Cast<CommandBarControl>().Select(c => c.Caption));
			Assert.Equal(new[] { "Add Document", "Check In Document" }, Popup(Popup(app.CommandBars["Menu Bar"].Controls, "File").Controls, "Send to TelneTia").Controls.Cast<CommandBarControl>().Select(c => c.Caption));
			Assert.Equal(toolbar, app.CommandBars["TelneTia"].Controls.Cast<CommandBarControl>().Select(c => c.Caption));
			Assert.True(app.CommandBars["TelneTia"].Visible);
			// Right after startup, before any Tick, every item is enabled.
			Assert.All(Controls(app.CommandBars), c => Assert.True(c.Enabled));
		}

		[Fact]
		public void AddAndCheckInSendOnlyASavedOpenDocument()
		{
			Assert.Equal(new[] { "There is no opened document that can be sent to TelneTia." }, Click(Start("Microsoft Word"), "Add to TelneTia"));
			Assert.Equal(new[] { "There is no opened document that can be sent to TelneTia." }, Click(Start("Microsoft Word"), "Check In Document"));
			// A document with a null path stops at the not-yet-saved box.
			Assert.Equal(new[] { "Current document wasn't saved yet. You have to save it before sending it to TelneTia." }, Click(Start("Microsoft Word", new Document(null, false)), "Add Document"));

			const string modified = "Current document was modifed. Would you like to save it before sending it to TelneTia?";
			Document document = Saved("v1");
			// Edit changes only the in-memory content; the file still holds v1 until the add-in
			// saves it.
			document.Edit("v2");
			// Cancel at the save prompt stops the send: only one box is shown and the file is
			// unchanged.
			Assert.Equal(new[] { modified }, Click(Start("Microsoft Word", document), "Check-In to TelneTia", DialogResult.Cancel));
			Assert.Equal("v1", File.ReadAllText(document.FullName));
			// OK saves the document, and the send goes on to look for the client, which fails with
			// NotRunning because no client runs here.
			Assert.Equal(new[] { modified, NotRunning }, Click(Start("Microsoft Word", document), "Check-In to TelneTia", DialogResult.OK));
			Assert.Equal("v2", File.ReadAllText(document.FullName));

			File.Delete(document.FullName);
			// With the file deleted, making the temporary copy fails, and that is reported before
			// the client is ever looked for.
			Assert.Equal(new[] { "Failed to create a temporary copy of the file to send." }, Click(Start("Microsoft Word", document), "Add to TelneTia"));
			// PowerPoint answers Saved as -1 (MsoTriState true).
			Assert.Equal(new[] { NotRunning }, Click(Start("Microsoft PowerPoint", new Document(Saved("slides").FullName, true)), "Add to TelneTia"));
		}

		[Fact]
		public void WordSendsTheMailItemWhileTheEnvelopeIsShown()
		{
			// The document itself is unsaved but carries a mail envelope with an item.
			Document document = new Document(null, false) { MailEnvelope = new MailEnvelope { Item = new MailItem { Subject = "Report" } } };
			OfficeApplication word = Start("Microsoft Word", document);
			word.CommandBars.Add("Envelope");
			// While the Envelope bar is not visible, the click works on the unsaved document.
			Assert.Equal(new[] { "Current document wasn't saved yet. You have to save it before sending it to TelneTia." }, Click(word, "Add to TelneTia"));
			word.CommandBars["Envelope"].Visible = true;
			// Once the bar is shown, the mail item passes the checks and only the missing client
			// remains.
			Assert.Equal(new[] { NotRunning }, Click(word, "Add to TelneTia"));
		}

		[Fact]
		public void OutlookAddsTheBarsToEachItemWindowAndSendsTheActiveItem()
		{
			OfficeApplication outlook = Start("Outlook");
			// Outlook's application object gets no TelneTia bar, so the lookup throws; the bars go
			// on the item windows.
			Assert.Throws<ArgumentException>(() => outlook.CommandBars["TelneTia"]);
			Microsoft.Office.Interop.Outlook.Inspector inspector = outlook.Inspectors.Add(new MailItem { Subject = "Minutes" });
			// A window added after startup still gets every item, enabled.
			Assert.All(Controls(inspector.CommandBars), c => Assert.True(c.Enabled));

			// The window is not yet the active inspector, so there is no document to send.
			Assert.Equal(new[] { "There is no opened document that can be sent to TelneTia." }, Click(inspector.CommandBars, "Add to TelneTia"));
			outlook.Inspector = inspector;
			Assert.Equal(new[] { NotRunning }, Click(inspector.CommandBars, "Check In Document"));

			// An item that fails to save is not sent.
			outlook.Inspector = outlook.Inspectors.Add(new UnsavableItem { Subject = "Locked" });
			// The failed SaveAs ends the send without any box, so no texts come back.
			Assert.Empty(Click(outlook.Inspector.CommandBars, "Add to TelneTia"));
		}

		/// <summary>
		/// An item with a Subject and a SaveAs that always throws IOException, used for the
		/// failed-save case.
		/// </summary>
		public class UnsavableItem
		{
			public string Subject { get; set; }

			public void SaveAs(string Path, object Type)
			{
				throw new IOException("The item can't be saved.");
			}
		}

		[Fact]
		public void ButtonsFollowTheClientWhoseServiceDropsRequestsWhileADialogIsOpen()
		{
			// Removes a leftover endpoint value, so the wait below sees the client publish a new
			// one. Passing false keeps DeleteValue from throwing when the value is already absent.
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\TelneTia\TORRIVAN"))
				key.DeleteValue("FocService", false);
			AppDomain domain = OfficeHost.Program.StartClient("/tray");
			// A published endpoint shows the client is ready to be reached.
			Until(() => Published() != null);
			// The probe is created inside the client's domain and returned as a proxy, because it
			// derives from MarshalByRefObject. Its calls then reach the client's MainForm and
			// fields.
			ClientProbe client = (ClientProbe)domain.CreateInstanceAndUnwrap(typeof(ClientProbe).Assembly.FullName, typeof(ClientProbe).FullName);

			// Not logged on: every item is disabled, in Outlook in every item window.
			OfficeApplication outlook = Start("Outlook");
			// Two item windows check that the disabled state reaches every inspector, not just
			// one.
			CommandBars[] windows = { outlook.Inspectors.Add(new MailItem()).CommandBars, outlook.Inspectors.Add(new MailItem()).CommandBars };
			Tick();
			Assert.All(windows.SelectMany(Controls), c => Assert.False(c.Enabled));
			OfficeApplication word = Start("Microsoft Word", Saved("text"));
			Tick();
			Assert.All(Controls(word.CommandBars), c => Assert.False(c.Enabled));

			// The request is handed to the client, and no box opens in this process; the client's
			// box is seen only through the probe.
			Assert.Empty(Click(word, "Add to TelneTia"));
			// An answer of None leaves the box open, so this call only counts the client's boxes
			// until one appears.
			Until(() => client.Client(DialogResult.None).Length == 1);
			Assert.Empty(Click(word, "Browse TelneTia"));
			// A Browse sent while that box is open must not open a second one; half a second gives
			// it time to show up if it did.
			Thread.Sleep(500);
			// OK closes the create-documents box, and only its text is returned, so the Browse
			// request was dropped.
			Assert.Equal(new[] { "You have to logon to TelneTia to create documents." }, client.Client(DialogResult.OK));
			// The client takes requests again once its service's dialog flag is cleared.
			Until(() => !client.DialogOpen());
			Click(word, "Browse TelneTia");
			// This Browse is accepted and opens the download box.
			Until(() => client.Client(DialogResult.None).Length == 1);
			Assert.Equal(new[] { "You have to logon to TelneTia to download documents." }, client.Client(DialogResult.OK));

			// The client exits once its box's loop has returned (a quit inside that loop would end only the box):
			// it withdraws the endpoint and frees the mutex, and the add-in finds it gone.
			Until(() => !client.DialogOpen());
			client.Exit();
			Until(() => Published() == null && Free());
			// The tick lets the add-in see that the client is gone, so the next click reports
			// NotRunning.
			Tick();
			Assert.Equal(new[] { NotRunning }, Click(word, "Check-In to TelneTia"));
		}
	}

	// Reads, and closes with an answer, the message boxes of this thread or (made in its AppDomain) the client's.
	public class ClientProbe : MarshalByRefObject
	{
		// The texts of the message boxes open on this thread's loop, each closed with the given answer.
		public static string[] Boxes(DialogResult answer)
		{
			// Only boxes owned by this thread are chosen: forms of other threads have
			// InvokeRequired true and are left alone. Boxes are matched by the type name
			// MessageBoxForm.
			Form[] boxes = Application.OpenForms.OfType<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && !f.InvokeRequired).ToArray();
			foreach (Form box in boxes)
				box.DialogResult = answer;
			// Each text is read by reflection from the private field msgbox_text.
			return boxes.Select(box => (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)).ToArray();
		}

		public string[] Client(DialogResult answer)
		{
			// Invoke runs Boxes on the thread that owns MainForm.Instance, so it sees the client's
			// boxes; the texts cross back as a string array.
			return (string[])MainForm.Instance.Invoke(new Func<DialogResult, string[]>(Boxes), answer);
		}

		public bool DialogOpen()
		{
			// Both focService, a private static of the client's Program, and its private
			// dialogOpen field are read by reflection. The lookup throws if either is missing or
			// if focService is null.
			object service = typeof(TORRIVAN.Program).GetField("focService", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			return (bool)service.GetType().GetField("dialogOpen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
		}

		public void Exit()
		{
			// Application.Exit has to run on the client's UI thread, so it is passed through
			// MainForm's Invoke.
			MainForm.Instance.Invoke(new MethodInvoker(Application.Exit));
		}
	}
}
