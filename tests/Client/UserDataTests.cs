/*
 * Drives the library tree, document grids and dialogs of a signed-in client to check virtual and
 * smart folders, the document tray, folder alerts and reminders. Each test runs its steps inside
 * the client through Call. It records what the user would see into a list, which is joined with
 * "|" and compared once, so a mismatch shows the whole sequence. Dialogs are answered by handlers
 * registered before the action that opens them. Proxies from Service change server data behind the
 * client to exercise Reload and Refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using TORRIVAN;
using TORRIVAN.UserPreferencesService;
using TORRIVAN.VirtualFolderManagerService;
using Xunit;

namespace Tests.Client
{
	// Virtual and smart folders, the tray, alerts and reminders, reload.
	public class UserDataTests : IClassFixture<Support.Server>
	{
		/// <summary>
		/// All tests of the class share the fixture server, so folders that one test leaves behind
		/// are seen by the others.
		/// </summary>
		readonly Support.Server server;

		public UserDataTests(Support.Server server)
		{
			this.server = server;
		}

		/// <summary>
		/// The inner TreeView of the libraryTree control, found by a recursive search under the
		/// main window.
		/// </summary>
		static TreeView Tree => Ui.Get<TreeView>(Ui.Main.Controls.Find("libraryTree", true)[0], "tree");

		/// <summary>
		/// Walks the path one level at a time, matching each text exactly among the current level's
		/// nodes, and expands each match before searching its children. A missing step returns
		/// null, so callers such as Children then fail with a NullReferenceException.
		/// </summary>
		internal static TreeNode Node(params string[] path)
		{
			TreeNodeCollection nodes = Tree.Nodes;
			TreeNode node = null;
			foreach (string text in path)
			{
				node = nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == text);
				if (node == null)
					return null;
				node.Expand();
				nodes = node.Nodes;
			}
			return node;
		}

		// The folders under the node (those of the other tests left out).
		static string Children(params string[] path) => string.Join(",", Node(path).Nodes.Cast<TreeNode>().Select(n => n.Text).Where(n => n != "Tray" && n != "Reloaded"));

		/// <summary>
		/// Looks up the TreeView's non-public handler by name and by the exact type of e. That
		/// picks OnMouseDown for MouseEventArgs or OnNodeMouseClick for
		/// TreeNodeMouseClickEventArgs, and raises it on the tree.
		/// </summary>
		static void Mouse(TreeNode node, string raise, EventArgs e) =>
			typeof(TreeView).GetMethod(raise, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(Tree, new object[] { e });

		// Right-clicks the node's label, as a user would, and clicks the named item of the menu that opens.
		internal static void Menu(TreeNode node, string item)
		{
			node.EnsureVisible();
			// The point is 3 pixels right of the label's left edge and halfway down it. For bounds
			// at X 20 and Y 40 with height 16, that is (23, 48).
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Right, 1, node.Bounds.X + 3, node.Bounds.Y + node.Bounds.Height / 2, 0);
			Mouse(node, "OnMouseDown", e);
			Mouse(node, "OnMouseUp", e);
			Ui.Click(Ui.Main.Controls.Find("libraryTree", true)[0], item);
		}

		// Left-clicks the node's label.
		internal static void Open(params string[] path)
		{
			TreeNode node = Node(path);
			node.EnsureVisible();
			// This left click opens the node's folder in the main grid, which View then reads.
			Mouse(node, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, node.Bounds.X + 3, node.Bounds.Y + node.Bounds.Height / 2));
		}

		static DataGridView Grid(string name = "documentsGrid") => Ui.Get<DataGridView>(Ui.Get<Control>(Ui.Main, name), "grid");

		// The header and the document ids of the grid's rows.
		static string View(string name = "documentsGrid") => (name == "documentsGrid" ? Ui.Get<Label>(Ui.Main, "labelHeader").Text + ":" : "")
			+ string.Join(",", Ui.Get<TORRIVAN.DocumentFinderService.DocumentData[]>(Ui.Get<Control>(Ui.Main, name), "documents").Take(Grid(name).Rows.Count).Select(d => d.DocumentId));

		static void Select(params int[] rows)
		{
			Grid().ClearSelection();
			foreach (int row in rows)
				Grid().Rows[row].Selected = true;
		}

		/// <summary>
		/// Arms an answer for the next VirtualFolderForm that types the name and presses the
		/// button. With buttonCancel, the typed name is dropped.
		/// </summary>
		static void Name(string name, string button = "buttonOK") => Ui.Answer<VirtualFolderForm>(f =>
		{
			Ui.Get<TextBox>(f, "textName").Text = name;
			Ui.Click(f, button);
		});

		static T Service<T>() where T : System.Web.Services.Protocols.HttpWebClientProtocol, new()
		{
			T service = new T();
			Connection.AuthenticateService(service);
			return service;
		}

		[Fact]
		public void VirtualFoldersAreAddedRenamedDeletedAndReloaded()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				// The expected steps are the add form's title, the blank-name warning and the new
				// folder with its name trimmed. Then come the rename form showing the current
				// name, the renamed folder, and the same name after a cancelled rename. Last come
				// the delete warning, the folder kept after Cancel, the server-made folder after
				// Reload and an empty list at the end.
				Assert.Equal("New Virtual Folder|Please enter a name.|Mine|Rename Virtual Folder Mine|Ours|Ours|Warning: You are about to delete a Virtual Folder. This action cannot be un-done. Do you wish to proceed?|Ours|Others|",
					client.Call(static () =>
				{
					List<string> seen = new List<string>();
					Ui.Answer<VirtualFolderForm>(f =>
					{
						seen.Add(f.Text);
						// A whitespace-only name brings up a warning while the form stays open.
						// The same handler then enters a real name and presses OK again.
						Reply empty = Ui.AnswerMessageBox();
						Ui.Get<TextBox>(f, "textName").Text = "  ";
						Ui.Click(f, "buttonOK");
						seen.Add(empty.Text);
						Ui.Get<TextBox>(f, "textName").Text = " Mine ";
						Ui.Click(f, "buttonOK");
					});
					Menu(Node("My Virtual Folders"), "itemVirtualAdd");
					seen.Add(Children("My Virtual Folders"));
					Ui.Answer<VirtualFolderForm>(f =>
					{
						seen.Add(f.Text + " " + Ui.Get<TextBox>(f, "textName").Text);
						Ui.Get<TextBox>(f, "textName").Text = "Ours";
						Ui.Click(f, "buttonOK");
					});
					Menu(Node("My Virtual Folders", "Mine"), "itemVirtualFolderRename");
					seen.Add(Children("My Virtual Folders"));
					Name("Nope", "buttonCancel");
					Menu(Node("My Virtual Folders", "Ours"), "itemVirtualFolderRename");
					seen.Add(Children("My Virtual Folders"));
					Reply cancel = Ui.AnswerMessageBox(DialogResult.Cancel);
					Menu(Node("My Virtual Folders", "Ours"), "itemVirtualFolderDelete");
					seen.Add(cancel.ToString());
					seen.Add(Children("My Virtual Folders"));
					// Folders made elsewhere show after Reload.
					Service<VirtualFolderManager>().AddVirtualFolder(new VirtualFolder { Name = "Others" });
					Ui.AnswerMessageBox(DialogResult.OK);
					// Ours is deleted with OK before the Reload, so only Others is listed
					// afterwards, and deleting that leaves the list empty.
					Menu(Node("My Virtual Folders", "Ours"), "itemVirtualFolderDelete");
					Menu(Node("My Virtual Folders"), "itemVirtualReload");
					seen.Add(Children("My Virtual Folders"));
					Ui.AnswerMessageBox(DialogResult.OK);
					Menu(Node("My Virtual Folders", "Others"), "itemVirtualFolderDelete");
					seen.Add(Children("My Virtual Folders"));
					return string.Join("|", seen);
				}));
			}
		}

		[Fact]
		public void SmartFoldersAreRenamedDeletedAndReloaded()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				// The user starts with no smart folders here, and the folder added on the server
				// shows only after Reload. Renaming uses the same VirtualFolderForm with its own
				// title, and only a delete confirmed with OK removes the folder.
				Assert.Equal("|Saved|Rename Smart Folder Saved|Kept|Kept|",
					client.Call(static () =>
				{
					List<string> seen = new List<string> { Children("Search & Smart Folders") };
					Service<VirtualFolderManager>().AddSmartFolder(new SmartFolder { Name = "Saved" });
					Menu(Node("Search & Smart Folders"), "itemSearchReload");
					seen.Add(Children("Search & Smart Folders"));
					Ui.Answer<VirtualFolderForm>(f =>
					{
						seen.Add(f.Text + " " + Ui.Get<TextBox>(f, "textName").Text);
						Ui.Get<TextBox>(f, "textName").Text = "Kept";
						Ui.Click(f, "buttonOK");
					});
					Menu(Node("Search & Smart Folders", "Saved"), "itemSmartFolderRename");
					seen.Add(Children("Search & Smart Folders"));
					Ui.AnswerMessageBox(DialogResult.Cancel);
					Menu(Node("Search & Smart Folders", "Kept"), "itemSmartFolderDelete");
					seen.Add(Children("Search & Smart Folders"));
					Ui.AnswerMessageBox(DialogResult.OK);
					Menu(Node("Search & Smart Folders", "Kept"), "itemSmartFolderDelete");
					seen.Add(Children("Search & Smart Folders"));
					return string.Join("|", seen);
				}));
			}
		}

		[Fact]
		public void SelectedDocumentsGoToAVirtualFolderTheTrayAndOutAgain()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				// Each folder's first row goes to the Tray folder: 5 from General and 1 from
				// Agreements. Loading the tray fills the tray grid with the same ids, and clearing
				// the selected first row leaves only 1.
				Assert.Equal("General Folder:5,2|Agreements Folder:1|Tray Virtual Folder:5,1|5,1|Tray Virtual Folder:5,1|Tray Virtual Folder:1|Tray Virtual Folder:1",
					client.Call(static () =>
				{
					List<string> seen = new List<string>();
					foreach (string[] folder in new[] { new[] { "Library", "Projects", "Alpha", "General" }, new[] { "Library", "Projects", "Alpha", "Contracts", "Agreements" } })
					{
						Open(folder);
						seen.Add(View());
						Select(0);
						Ui.Answer<AddVirtualForm>(f =>
						{
							ComboBox existing = Ui.Get<ComboBox>(f, "comboFolders");
							// FindStringExact gives -1 while no Tray folder exists, so the first
							// pass creates it through radioNew. The second pass adds to it through
							// radioExisting, and the name is typed either way.
							existing.SelectedIndex = existing.FindStringExact("Tray");
							Ui.Get<RadioButton>(f, existing.SelectedIndex < 0 ? "radioNew" : "radioExisting").Checked = true;
							Ui.Get<TextBox>(f, "textName").Text = "Tray";
							Ui.Click(f, "buttonOK");
						});
						Ui.Click(Ui.Main, "toolAddToVirtual");
					}
					Open("My Virtual Folders", "Tray");
					seen.Add(View());
					Menu(Node("My Virtual Folders", "Tray"), "itemVirtualFolderLoad");
					seen.Add(View("documentTrayGrid"));
					seen.Add(View());
					Select(0);
					Ui.Click(Ui.Main, "buttonAction1");
					seen.Add(View());
					// Clear with no row selected does nothing.
					Grid().ClearSelection();
					Ui.Click(Ui.Main, "buttonAction1");
					seen.Add(View());
					return string.Join("|", seen);
				}));
			}
		}

		[Fact]
		public void FolderAlertsFollowAlertPreferencesAndAreManaged()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				Assert.Equal("You have set the alert for Letters folder: You have subscribed to be alerted about changes in this folder but you won't receive any notification until you set Alert Preferences in My TelneTia menu. folder_alert"
					+ "|My Alert Preferences False False False False False|True False False False True"
					+ "|You have set the alert for Agreements folder: You have subscribed to be alerted when actions chosen in Alert Preferences occur. This might be when files are added to, moved to or deleted from this folder. You can remove this folder alert from the My TelneTia > Document alerts page OR by selecting the 'Disable' this Alert option from the folder menu. folder_alert"
					+ "|You have disabled the alert for Letters folder folder|My Document Alerts:|Projects / Alpha / Contracts / Agreements Folder|",
					client.Call(static () =>
				{
					List<string> seen = new List<string>();
					// Arms an answer for the alert message and records its title, plus its text
					// unless the alert was disabled. It then appends the node's ImageKey, which
					// goes from folder_alert to folder when the alert is turned off.
					Action<string[]> alert = path =>
					{
						Ui.Answer<DontShowMessageBox>(f => { seen.Add(f.Text + (f.Text.Contains("disabled") ? "" : ": " + Ui.Get<Label>(f, "labelText").Text)); Ui.Click(f, "buttonOK"); });
						Menu(Node(path), "itemFolderAlert");
						seen[seen.Count - 1] += " " + Node(path).ImageKey;
					};
					string[] letters = { "Library", "Projects", "Alpha", "Correspondence", "Letters" };
					alert(letters);
					// Reads the five alert check boxes in a fixed order. The first reading shows
					// all five False, and the reading after OK shows the first and last set.
					Func<Form, string> checks = f => string.Join(" ", new[] { "checkAddedToFolder", "checkTransferedToFolder", "checkDeletedFromFolder", "checkDocumentIsCheckedIn", "checkDocumentMetadataUpdated" }.Select(c => Ui.Get<CheckBox>(f, c).Checked));
					Ui.Answer<AlertSettingsForm>(f =>
					{
						seen.Add(f.Text + " " + checks(f));
						Ui.Get<CheckBox>(f, "checkAddedToFolder").Checked = Ui.Get<CheckBox>(f, "checkDocumentMetadataUpdated").Checked = true;
						Ui.Click(f, "buttonOK");
					});
					Menu(Node("My TelneTia"), "itemPreferencesAlert");
					Ui.Answer<AlertSettingsForm>(f => { seen.Add(checks(f)); Ui.Click(f, "buttonCancel"); });
					Menu(Node("My TelneTia"), "itemPreferencesAlert");
					// With preferences now set, the message for Agreements changes, and alerting
					// Letters a second time turns its alert off.
					alert(new[] { "Library", "Projects", "Alpha", "Contracts", "Agreements" });
					alert(letters);
					Open("My TelneTia", "Document Alerts");
					seen.Add(View());
					Ui.Answer<ManageAlertsForm>(f =>
					{
						ListView list = Ui.Get<ListView>(f, "listAlerts");
						// Each item gives its text and the text of sub-item 1, here the Agreements
						// folder path. Removing the selected first item empties the list.
						seen.Add(string.Join(",", list.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text)));
						list.Items[0].Selected = true;
						Ui.Click(f, "buttonRemove");
						seen.Add(string.Join(",", list.Items.Cast<ListViewItem>().Select(i => i.Text)));
						Ui.Click(f, "buttonClose");
					});
					Ui.Click(Ui.Main, "buttonAction1");
					return string.Join("|", seen);
				}));
			}
		}

		[Fact]
		public void RemindersAreSetListedEditedMarkedReadAndRemoved()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				Assert.Equal("Supply Agreement.txt OnceOnly True|My Document Reminders:1|Weekly renew|Weekly renewed|My Document Reminders:||My Document Reminders:|My Document Reminders:2|Reloaded False", client.Call(static () =>
				{
					List<string> seen = new List<string>();
					Open("Library", "Projects", "Alpha", "Contracts", "Agreements");
					// CurrentCell must be a visible cell, so the first visible column of row 0 is
					// used. That makes that document the one the reminder is set on.
					Grid().CurrentCell = Grid().Rows[0].Cells[Grid().Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index];
					Ui.Answer<ReminderPropertiesForm>(f =>
					{
						// The form opens filled with the document's name, OnceOnly and today's
						// date. Index 2 of the frequency list is Weekly, as the next entries show.
						seen.Add(Ui.Get<TextBox>(f, "textDocument").Text + " " + Ui.Get<ComboBox>(f, "comboFrequency").Text + " " + (Ui.Get<DateTimePicker>(f, "dateReminder").Value.Date == DateTime.Today));
						Ui.Get<ComboBox>(f, "comboFrequency").SelectedIndex = 2;
						Ui.Get<TextBox>(f, "textNote").Text = "renew";
						Ui.Click(f, "buttonOK");
					});
					Ui.Click(Ui.Get<Control>(Ui.Main, "documentsGrid"), "itemSetReminder");
					Open("My TelneTia", "Document Reminders");
					seen.Add(View());
					// Each reminder row is shown from its third sub-item on, giving frequency and
					// note such as "Weekly renew".
					Func<ListView, string> list = l => string.Join(",", l.Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(2).Select(c => c.Text))));
					Ui.Answer<ManageRemindersForm>(f =>
					{
						ListView reminders = Ui.Get<ListView>(f, "listReminders");
						seen.Add(list(reminders));
						reminders.Items[0].Selected = true;
						Ui.Answer<ReminderPropertiesForm>(p => { Ui.Get<TextBox>(p, "textNote").Text = "renewed"; Ui.Click(p, "buttonOK"); });
						Ui.Click(f, "buttonEdit");
						seen.Add(list(reminders));
						Ui.Click(f, "buttonClose");
					});
					Ui.Click(Ui.Main, "buttonAction1");
					Select(0);
					// With the first row selected, buttonAction2 takes that reminder off the view,
					// which is then empty.
					Ui.Click(Ui.Main, "buttonAction2");
					seen.Add(View());
					Ui.Answer<ManageRemindersForm>(f =>
					{
						ListView reminders = Ui.Get<ListView>(f, "listReminders");
						reminders.Items[0].Selected = true;
						Ui.Click(f, "buttonRemove");
						seen.Add(list(reminders));
						Ui.Click(f, "buttonClose");
					});
					Ui.Click(Ui.Main, "buttonAction1");
					// Refresh re-runs the grid, Reload rebuilds the tree.
					Service<UserPreferences>().SetReminder(new ReminderInfo { ReminderId = -1, DocumentId = 2, ReminderDate = DateTime.Today, Note = "" });
					// The reminder set through the service is not in the view yet. Only after
					// itemRefresh does document 2 appear.
					seen.Add(View());
					Ui.Click(Ui.Main, "itemRefresh");
					seen.Add(View());
					Service<VirtualFolderManager>().AddVirtualFolder(new VirtualFolder { Name = "Reloaded" });
					Ui.Click(Ui.Main, "itemReload");
					// After itemReload, the folder made on the server is in the tree and
					// panelFolder is hidden.
					seen.Add(Node("My Virtual Folders", "Reloaded").Text + " " + Ui.Get<Control>(Ui.Main, "panelFolder").Visible);
					return string.Join("|", seen);
				}));
			}
		}
	}
}
