using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Tests.Support;
using TORRIVAN;
using Xunit;

namespace Tests.Client
{
	// The documents grid on the stand-in's library as admin: General (folder 3) holds Project Plan.txt and the paper
	// Archive Box 12, Agreements (1) Supply Agreement.txt with two versions, Drafts (4) a shortcut to Project Plan.
	public class DocumentsGridTests : IClassFixture<Support.Server>
	{
		internal const string General = "Library,0/Cabinet,1/Drawer,1/Folder,3", Agreements = "Library,0/Cabinet,1/Drawer,1/Category,1/Folder,1",
			Drafts = "Library,0/Cabinet,1/Drawer,2/Folder,4", Letters = "Library,0/Cabinet,1/Drawer,1/Category,2/Folder,2";
		readonly Support.Server server;

		public DocumentsGridTests(Support.Server server)
		{
			this.server = server;
		}

		// Signs in as admin, opens location and runs f on the client's UI thread.
		string Run(string location, Func<string> f) => Run(location, static (Func<string> g) => g(), f);

		string Run<A>(string location, Func<A, string> f, A arg)
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				client.Call(static (string l) => { Go(l); return 0; }, location);
				return client.Call(f, arg);
			}
		}

		static DocumentsGrid Grid(string name = "documentsGrid") => Ui.Get<DocumentsGrid>(Ui.Main, name);
		static DataGridView View(string name = "documentsGrid") => Ui.Get<DataGridView>(Grid(name), "grid");
		static string Header => Ui.Get<Label>(Ui.Main, "labelHeader").Text;

		// Opens a library node as a click on it does.
		internal static void Go(string location) => Ui.Get<LibraryTree>(Ui.Main, "libraryTree").GotoLocation(location);

		internal static string Column(string header, string grid = "documentsGrid") => string.Join(",", View(grid).Rows.Cast<DataGridViewRow>()
			.Select(r => r.Cells.Cast<DataGridViewCell>().First(c => c.OwningColumn.HeaderText == header).FormattedValue));

		static string Names(string grid = "documentsGrid") => Column("Document Name", grid);

		// Selects the named rows, the first one current, as clicks with Ctrl do.
		static void SelectIn(string grid, params string[] names)
		{
			DataGridView view = View(grid);
			DataGridViewRow[] rows = names.Select(n => view.Rows.Cast<DataGridViewRow>().First(r => r.Cells.Cast<DataGridViewCell>().First(c => c.OwningColumn.HeaderText == "Document Name").FormattedValue.Equals(n))).ToArray();
			view.CurrentCell = rows[0].Cells[2];
			foreach (DataGridViewRow row in rows)
				row.Selected = true;
		}

		internal static void Select(params string[] names) => SelectIn("documentsGrid", names);

		// Opens the row menu of the named row with a right press on it and clicks item; returns the menu's visible items.
		internal static string RowMenu(string name, string item, string grid = "documentsGrid")
		{
			SelectIn(grid, name);
			ContextMenuStrip menu = RightPress(grid, "standardMenu");
			string items = string.Join("/", menu.Items.Cast<ToolStripItem>().Where(i => i.Visible && i is ToolStripMenuItem).Select(i => i.Text));
			menu.Close();
			Ui.Click(Grid(grid), item);
			return items;
		}

		// A right press on the current row's cell, through the grid's own mouse handling; returns the named menu, which must have opened.
		internal static ContextMenuStrip RightPress(string grid, string menuName)
		{
			DataGridView view = View(grid);
			DetailsTests.Press(view, 2, view.CurrentCell.RowIndex, MouseButtons.Right);
			ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(Grid(grid), menuName);
			if (!menu.Visible)
				throw new InvalidOperationException("The row menu did not open: " + menuName);
			return menu;
		}

		// A user's click on a grid cell or header, through the grid's own handler.
		internal static void Raise(string method, int column, int row) =>
			typeof(DocumentsGrid).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Grid(), new object[] { View(),
				method.Contains("Mouse") ? new DataGridViewCellMouseEventArgs(column, row, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) : new DataGridViewCellEventArgs(column, row) });

		static int ColumnIndex(string header) => View().Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == header).Index;

		// Answers the next DontShowMessageBox with OK; returns a holder of its caption and text.
		static Reply AnswerBox()
		{
			Reply reply = new Reply();
			Ui.Answer<DontShowMessageBox>(f =>
			{
				reply.Caption = f.Text;
				reply.Text = Ui.Get<Label>(f, "labelText").Text;
				f.DialogResult = DialogResult.OK;
			});
			return reply;
		}

		// Answers the next location picker with the node at location.
		static void Pick(string location) => Ui.Answer<LocationPickerForm>(f =>
		{
			Ui.Get<LibraryTree>(f, "libraryTree").GotoLocation(location);
			Ui.Click(f, "buttonOK");
		});

		// The folder's rows by name; the header click sorts and a second click reverses; a double-click shows details.
		[Fact]
		public void FolderShowsRowsSortsByHeaderAndShowsDetails()
		{
			Assert.Equal("General Folder|Archive Box 12,Project Plan.txt|Project Plan.txt,Archive Box 12|Archive Box 12,Project Plan.txt|True|Project Plan.txt|True|False", Run(General, static () =>
			{
				string seen = Header + "|" + Names();
				Raise("grid_ColumnHeaderMouseClick", ColumnIndex("Document Name"), -1);
				seen += "|" + Names();
				Raise("grid_ColumnHeaderMouseClick", ColumnIndex("Document Name"), -1);
				seen += "|" + Names();
				Select("Project Plan.txt");
				Raise("grid_CellMouseDoubleClick", 2, View().CurrentRow.Index);
				DetailsPanel details = Ui.Get<DetailsPanel>(Ui.Main, "detailsPanel");
				return string.Join("|", seen, details.Visible, Ui.Get<Label>(details, "labelName").Text, details.PreviousFileEnabled, details.NextFileEnabled);
			}));
		}

		// Links from the toolbar, the linked pane from the row menu, removal from the pane.
		[Fact]
		public void LinkDocumentsThenViewAndRemoveTheLink()
		{
			Assert.Equal("Warning: You have to select at least two different documents to link.|Links created successfully: \n - Project Plan.txt\n - Archive Box 12|Documents Linked to Archive Box 12|Project Plan.txt|Remove document links|", Run(General, static () =>
			{
				Select("Project Plan.txt");
				Reply one = Ui.AnswerMessageBox();
				Ui.Click(Ui.Main, "toolLink");
				Select("Archive Box 12", "Project Plan.txt");
				Ui.Answer<LinkForm>(f => Ui.Click(f, "buttonOK"));
				Reply linked = AnswerBox();
				Ui.Click(Ui.Main, "toolLink");
				RowMenu("Archive Box 12", "itemViewLinked");
				string seen = string.Join("|", one, linked.Caption + ": " + linked.Text.Substring(linked.Text.IndexOf('\n') + 1), Ui.Get<Label>(Ui.Main, "labelLinked").Text, Names("linkedDocumentsGrid"));
				SelectIn("linkedDocumentsGrid", "Project Plan.txt");
				Reply remove = AnswerBox();
				Ui.Click(Ui.Main, "buttonClearLinked");
				return string.Join("|", seen, remove.Caption, Names("linkedDocumentsGrid"));
			}));
		}

		// TransferForm copies to a folder picked in the library; the views refresh.
		[Fact]
		public void CopyToAnotherFolder()
		{
			Assert.Equal("Supply Agreement.txt|Drafts Folder|Project Plan.txt,Supply Agreement.txt", Run(Agreements, static () =>
			{
				Select("Supply Agreement.txt");
				Ui.Answer<TransferForm>(f =>
				{
					Ui.Get<RadioButton>(f, "radioCopy").Checked = true;
					Pick(Drafts);
					Ui.Click(f, "buttonBrowse");
					Ui.Click(f, "buttonOK");
				});
				Ui.Click(Ui.Main, "toolTransfer");
				string seen = Names();
				Go(Drafts);
				return string.Join("|", seen, Header, Names());
			}));
		}

		// A shortcut alone is deleted in Shortcuts mode, without the all-versions choice.
		[Fact]
		public void DeleteAShortcut()
		{
			Assert.Equal("The selected shortcuts will be deleted. The documents they refer to are kept.|False|", Run(Drafts, static () =>
			{
				Select("Project Plan.txt");
				string seen = null;
				Ui.Answer<DeleteForm>(f =>
				{
					seen = Ui.Get<Label>(f, "labelInfo").Text + "|" + Ui.Get<CheckBox>(f, "checkAllVersions").Visible;
					Ui.Click(f, "buttonOK");
				});
				Ui.Click(Ui.Main, "toolDelete");
				return seen + "|" + Names().Replace("Supply Agreement.txt", "");
			}));
		}

		// The row menu's shortcut goes to a picked folder, and the tree follows it.
		[Fact]
		public void ShortcutInAnotherFolder()
		{
			Assert.Equal("Letters Folder|True", Run(Agreements, static () =>
			{
				Pick(Letters);
				RowMenu("Supply Agreement.txt", "itemShortcut");
				return Header + "|" + Names().Contains("Supply Agreement.txt");
			}));
		}

		// Add to the tray, then remove the tray's own selection.
		[Fact]
		public void TrayAddAndRemove()
		{
			Assert.Equal("True|Project Plan.txt|", Run(General, static () =>
			{
				Select("Project Plan.txt");
				Ui.Click(Ui.Main, "toolAddToTray");
				// The stand-in lists the shortcut in Drafts with its document.
				string seen = Grid("documentTrayGrid").Visible + "|" + Names("documentTrayGrid").Split(',').Distinct().Single();
				SelectIn("documentTrayGrid", "Project Plan.txt");
				Ui.Click(Ui.Main, "buttonClearTray");
				return seen + "|" + Names("documentTrayGrid");
			}));
		}

		// A new virtual folder made from the selection appears in the tree and holds it.
		[Fact]
		public void AddToNewVirtualFolder()
		{
			Assert.Equal("Picks|Picks Virtual Folder|Project Plan.txt", Run(General, static () =>
			{
				Select("Project Plan.txt");
				Ui.Answer<AddVirtualForm>(f =>
				{
					Ui.Get<RadioButton>(f, "radioNew").Checked = true;
					Ui.Get<TextBox>(f, "textName").Text = "Picks";
					Ui.Click(f, "buttonOK");
				});
				Ui.Click(Ui.Main, "toolAddToVirtual");
				TreeView tree = Ui.Get<TreeView>(Ui.Get<LibraryTree>(Ui.Main, "libraryTree"), "tree");
				TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == "Picks");
				Go(string.Join("/", new[] { node.Parent, node }.Select(n => ((NodeTag)n.Tag).Type + "," + ((NodeTag)n.Tag).Id)));
				return node.Text + "|" + Header + "|" + Names().Split(',').Distinct().Single();
			}));
		}

		// Alert on and off, and a reminder, from the row menu.
		[Fact]
		public void AlertAndReminderFromTheRowMenu()
		{
			Assert.Equal("You have subscribed to be alerted when this file changes|Disable Alert|You have disabled the alert for this file|Project Plan.txt|Project Plan.txt", Run(General, static () =>
			{
				Reply on = AnswerBox();
				RowMenu("Project Plan.txt", "itemAlert");
				Reply off = AnswerBox();
				string items = RowMenu("Project Plan.txt", "itemAlert");
				string document = null;
				Ui.Answer<ReminderPropertiesForm>(f =>
				{
					document = Ui.Get<TextBox>(f, "textDocument").Text;
					Ui.Get<TextBox>(f, "textNote").Text = "Review";
					Ui.Click(f, "buttonOK");
				});
				RowMenu("Project Plan.txt", "itemSetReminder");
				Go("MyTelneTia,0/Reminders,0");
				return string.Join("|", on.Caption, items.Split('/').First(i => i.Contains("Alert")), off.Caption, document, Names());
			}));
		}

		// The star cell flips and the document joins Favourites.
		[Fact]
		public void StarMarksAFavourite()
		{
			Assert.Equal("Archive Box 12,Project Plan.txt", Run(General, static () =>
			{
				Select("Archive Box 12");
				Array fields = Ui.Get<Array>(Grid(), "fields");
				int star = Enumerable.Range(0, fields.Length).First(i => ((TORRIVAN.DocumentFinderService.FieldDefinition)fields.GetValue(i)).IsSystem
					&& ((TORRIVAN.DocumentFinderService.FieldDefinition)fields.GetValue(i)).SystemFieldId == (int)global::SyvaZo.TelneTia.DataObjects.SystemFieldType.Starred);
				Raise("grid_CellContentClick", star, View().CurrentRow.Index);
				Go("MyTelneTia,0/Favourites,0");
				return Names();
			}));
		}

		// Version history, its metadata edits (a row's changes in the panel) and usage log (a refresh keeps its columns), and back to the folder.
		[Fact]
		public void HistoryMetadataEditsUsageLogAndBack()
		{
			Assert.Equal("Metadata && File Properties/View Linked Documents/Alert Me Of Changes/Set a Reminder/Create Shortcut in Folder/History of Changes|History of Document Versions for Supply Agreement.txt|2,1|MetaData Change History for Supply Agreement.txt|3|True|File Usage for Supply Agreement.txt|0|History of Document Versions for Supply Agreement.txt|Agreements Folder", Run(Agreements, static () =>
			{
				string items = RowMenu("Supply Agreement.txt", "itemHistory");
				string seen = items + "|" + Header + "|" + Column("Ver");
				View().SelectAll();
				Ui.Click(Ui.Main, "buttonAction2");
				seen += "|" + Header + "|" + View().Rows.Count;
				Raise("grid_CellContentClick", Ui.Get<Array>(Grid(), "fields").Length, 0);
				seen += "|" + Ui.Get<Control>(Ui.Main, "metadataChangesPanel").Visible;
				Ui.Click(Ui.Main, "buttonAction1");
				View().SelectAll();
				Ui.Click(Ui.Main, "buttonAction3");
				int columns = View().Columns.Count;
				Ui.Click(Ui.Main, "itemRefresh");
				seen += "|" + Header + "|" + (View().Columns.Count - columns);
				Ui.Click(Ui.Main, "buttonAction1");
				seen += "|" + Header;
				Ui.Click(Ui.Main, "buttonAction1");
				return seen + "|" + Header;
			}));
		}

		// The Edit link opens the row, a press on a cell edits it, Save sends and shows the values; an illegal sequence keeps the row in edit.
		[Fact]
		public void EditARowInPlace()
		{
			Assert.Equal("The text you entered contains an illegal character sequence. Illegal sequences are: <a - <z, <! and <?.|1|North|-1|Internal,Umbrella|,Phase two first|East,South", Run(General, static () =>
			{
				Select("Project Plan.txt");
				int row = View().CurrentRow.Index, edit = Ui.Get<Array>(Grid(), "fields").Length, customer = ColumnIndex("Customer");
				Raise("grid_CellContentClick", edit, row);
				View().Rows[row].Cells[customer].Value = "<b>";
				Reply bad = Ui.AnswerMessageBox();
				Raise("grid_CellContentClick", edit, row);
				string seen = bad.Text + "|" + Ui.Get<int>(Grid(), "editRow");
				Raise("grid_CellMouseDown", customer, row);
				View().EditingControl.Text = "Umbrella";
				View().EndEdit();
				Raise("grid_CellMouseDown", ColumnIndex("Notes"), row);
				MultilineEditForm notes = Application.OpenForms.OfType<MultilineEditForm>().Single();
				notes.Value = "Phase two first";
				notes.Close();
				// The first press on a drop-down, through the grid's own mouse handling, opens it on the cell's choice.
				int region = ColumnIndex("Region");
				View().FirstDisplayedScrollingColumnIndex = region;
				DetailsTests.Press(View(), region, row);
				ComboBox choices = (ComboBox)View().EditingControl;
				seen += "|" + choices.Text;
				choices.SelectedIndex = choices.FindStringExact("South");
				View().EndEdit();
				Raise("grid_CellContentClick", edit, row);
				// The saved values show without reopening the folder.
				return seen + "|" + Ui.Get<int>(Grid(), "editRow") + "|" + Column("Customer") + "|" + Column("Notes") + "|" + Column("Region");
			}));
		}

		// E-mail through EmailForm; an offline document stops it.
		[Fact]
		public void EmailDocuments()
		{
			string folder = Path.Combine(server.FileFolder, "mail");
			Assert.Equal("Warning|Project Plan.txt", Run(General, static () =>
			{
				Select("Archive Box 12", "Project Plan.txt");
				Reply offline = Ui.AnswerMessageBox();
				Ui.Click(Ui.Main, "toolEmail");
				Select("Project Plan.txt");
				string files = null;
				Ui.Answer<EmailForm>(f =>
				{
					files = string.Join(",", Ui.Get<ListBox>(f, "listFiles").Items.Cast<string>());
					Ui.Get<TextBox>(f, "textTo").Text = "someone@example.test";
					Ui.Get<TextBox>(f, "textSubject").Text = "The plan";
					Ui.Click(f, "buttonSend");
				});
				Ui.Click(Ui.Main, "toolEmail");
				return offline.Caption + "|" + files;
			}));
			string mail = File.ReadAllText(Assert.Single(Directory.GetFiles(folder)));
			Assert.Contains("To: someone@example.test", mail);
			Assert.Contains("filename=\"Project Plan.txt\"", mail);
		}

		// Multi-edit opens the panel; a checked-out document in the selection stops it.
		[Fact]
		public void EditMetadataOfTheSelection()
		{
			Assert.Equal("True|You are attempting to edit metadata of files that have been checked out of the library.", Run(General, static () =>
			{
				Select("Project Plan.txt");
				Ui.Click(Ui.Main, "toolEdit");
				string seen = Ui.Get<Control>(Ui.Main, "multiEditPanel").Visible.ToString();
				Go(Letters);
				Select("Welcome Letter.txt");
				Reply checkedOut = Ui.AnswerMessageBox();
				Ui.Click(Ui.Main, "toolEdit");
				return seen + "|" + checkedOut.Text.Split('\n')[0];
			}));
		}

		// The header menu opens the column editor on this view.
		[Fact]
		public void EditColumnsOfTheView()
		{
			Assert.Equal("My Global View Preferences|Folder List", Run(General, static () =>
			{
				string seen = null;
				Ui.Answer<GlobalViewForm>(f =>
				{
					seen = f.Text + "|" + Ui.Get<ComboBox>(f, "comboView").Text;
					Ui.Click(f, "buttonCancel");
				});
				Ui.Click(Grid(), "itemEditColumns");
				return seen;
			}));
		}

		// Opens the folder browser at Options.DownloadPath (dir) and answers it with OK.
		internal static void BrowseTo(string dir)
		{
			Connection.Options.DownloadPath = dir;
			Ui.When(f => f is Form && f.GetType().Name == "DialogForm", f => f.DialogResult = DialogResult.OK);
		}

		// Waits on the UI thread, letting the transfers run, for the downloaded file.
		internal static string WaitForFile(string path)
		{
			for (int i = 0; i < 150 && !File.Exists(path); i++)
			{
				Application.DoEvents();
				Thread.Sleep(100);
			}
			return File.Exists(path) ? File.ReadAllText(path) : null;
		}

		// A copy of the electronic document lands in the chosen folder; the paper one is listed and skipped.
		[Fact]
		public void GetCopySkipsOfflineDocuments()
		{
			string dir = Path.Combine(server.FileFolder, "copies");
			Directory.CreateDirectory(dir);
			Assert.Equal("Download Documents|True|Project plan: phase one, phase two.", Run(General, static (string d) =>
			{
				Select("Archive Box 12", "Project Plan.txt");
				Reply offline = Ui.AnswerMessageBox();
				BrowseTo(d);
				Ui.Click(Ui.Main, "toolGetCopy");
				return string.Join("|", offline.Caption, offline.Text.EndsWith("\n - Archive Box 12"), WaitForFile(Path.Combine(d, "Project Plan.txt")));
			}, dir));
			Assert.Single(Directory.GetFiles(dir));
		}

		// Check out to a folder, then undo the check-out from the row menu's Check In (MultiCheckInForm).
		[Fact]
		public void CheckOutThenUndoFromTheRowMenu()
		{
			string dir = Path.Combine(server.FileFolder, "out");
			Directory.CreateDirectory(dir);
			Assert.Equal("Project plan: phase one, phase two.|Checked Out|Checked In", Run(General, static (string d) =>
			{
				Select("Project Plan.txt");
				BrowseTo(d);
				Ui.Click(Ui.Main, "toolCheckOut");
				string file = WaitForFile(Path.Combine(d, "Project Plan.txt"));
				Select("Project Plan.txt");
				string seen = View().CurrentRow.Cells.Cast<DataGridViewCell>().First(c => c.OwningColumn.HeaderText == "Status").FormattedValue.ToString();
				Ui.Answer<MultiCheckInForm>(f =>
				{
					Ui.Get<RadioButton>(f, "radioUndo").Checked = true;
					Ui.Click(f, "buttonOK");
				});
				RowMenu("Project Plan.txt", "itemCheckIn");
				Select("Project Plan.txt");
				return string.Join("|", file, seen, View().CurrentRow.Cells.Cast<DataGridViewCell>().First(c => c.OwningColumn.HeaderText == "Status").FormattedValue);
			}, dir));
		}
	}
	// A real check-in uploads the changed local file as a new version and the folder refreshes.
	// A server of its own, as it changes Project Plan.txt.
	public class DocumentsGridCheckInTests : IClassFixture<Support.Server>
	{
		readonly Support.Server server;

		public DocumentsGridCheckInTests(Support.Server server)
		{
			this.server = server;
		}

		[Fact]
		public void CheckInUploadsANewVersion()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				Assert.Equal("1|2|Checked In", client.Call(static (string d) =>
				{
					Directory.CreateDirectory(d);
					DocumentsGridTests.Go(DocumentsGridTests.General);
					DocumentsGridTests.Select("Project Plan.txt");
					DocumentsGridTests.BrowseTo(d);
					Ui.Click(Ui.Main, "toolCheckOut");
					string file = Path.Combine(d, "Project Plan.txt");
					DocumentsGridTests.WaitForFile(file);
					File.WriteAllText(file, "Project plan: phase three.");
					string before = DocumentsGridTests.Column("Ver");
					Ui.Answer<MultiCheckInForm>(f => Ui.Click(f, "buttonOK"));
					DocumentsGridTests.RowMenu("Project Plan.txt", "itemCheckIn");
					for (int i = 0; i < 150 && DocumentsGridTests.Column("Ver") == before; i++)
					{
						Application.DoEvents();
						Thread.Sleep(100);
					}
					return string.Join("|", before.Split(',')[1], DocumentsGridTests.Column("Ver").Split(',')[1], DocumentsGridTests.Column("Status").Split(',')[1]);
				}, Path.Combine(server.FileFolder, "out")));
				Assert.Contains(Directory.GetFiles(server.FileFolder, "*", SearchOption.AllDirectories), f => !f.Contains("/out/") && File.ReadAllText(f) == "Project plan: phase three.");
			}
		}
	}
}
