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
	public class TransferTests : IClassFixture<Support.Server>
	{
		readonly Support.Server server;

		public TransferTests(Support.Server server)
		{
			this.server = server;
		}

		ClientApp Start()
		{
			ClientApp client = ClientApp.Start();
			server.SignIn(client, "admin", "admin1");
			return client;
		}

		// A fresh local folder holding the named files (each with its name as content).
		internal static string Local(params string[] names)
		{
			string dir = Path.Combine(Path.GetTempPath(), "tAdd-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			foreach (string name in names)
				File.WriteAllText(Path.Combine(dir, name), name);
			return dir;
		}

		// Polls f on the UI thread until it returns something containing part.
		static string Until(ClientApp client, Func<string, string> f, string arg, string part)
		{
			string seen = null;
			for (int i = 0; i < 150 && !(seen = client.Call(f, arg)).Contains(part); i++)
				Thread.Sleep(200);
			return seen;
		}

		// On the client's UI thread:
		static LibraryTree Tree => Ui.Get<LibraryTree>(Ui.Main, "libraryTree");
		static DocumentsGrid Docs => Ui.Get<DocumentsGrid>(Ui.Main, "documentsGrid");
		static DataGridView Grid => Ui.Get<DataGridView>(Docs, "grid");
		static string Header => Ui.Get<Label>(Ui.Main, "labelHeader").Text;
		static string Rows() => string.Join("\n", Grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue))));
		static string View() => Header + "\n" + Rows();
		static System.Collections.Generic.IEnumerable<TreeNode> Roots() => Ui.Get<TreeView>(Tree, "tree").Nodes.Cast<TreeNode>();
		static void Go(string location) => Tree.GotoLocation(location);
		static void Select(params int[] rows)
		{
			Grid.ClearSelection();
			foreach (int row in rows)
				Grid.Rows[row].Selected = true;
		}

		// Answers the next file or folder dialog with these paths, as its OK or Open button does.
		static void Pick(params string[] paths) => Ui.When(f => f.GetType().Name == "DialogForm", f =>
		{
			const BindingFlags own = BindingFlags.NonPublic | BindingFlags.Instance;
			object dialog = typeof(CommonDialog).GetNestedType("DialogForm", own).GetField("owner", own).GetValue(f);
			if (dialog is FolderBrowserDialog folder)
				folder.SelectedPath = paths[0];
			else
				((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", own).GetValue(dialog)).Text = string.Join(" ", paths.Select(p => "\"" + p + "\""));
			(dialog is FolderBrowserDialog ? typeof(FolderBrowserDialog).GetMethod("OnClickOKButton", own) : typeof(FileDialog).GetMethod("OnClickOpenSaveButton", own)).Invoke(dialog, new object[] { null, EventArgs.Empty });
		});

		internal const string Outbox = "Outbox,0", General = "Library,0/Cabinet,1/Drawer,1/Folder,3", Signed = "Library,0/Cabinet,1/Drawer,2/Category,1/Folder,5";

		// Answers the next confirmation (DontShowMessageBox) with result.
		internal static Reply Confirm(DialogResult result = DialogResult.OK)
		{
			Reply reply = new Reply();
			Ui.Answer<DontShowMessageBox>(b =>
			{
				reply.Caption = b.Text;
				reply.Text = Ui.Get<Label>(b, "labelText").Text;
				b.DialogResult = result;
			});
			return reply;
		}

		// Drops local files on a tree node, opened first, as the mouse would at its label.
		static string DropOnTree(string location, string[] files)
		{
			Tree.GotoLocation(location);
			return DropOnTree(location, new DataObject(DataFormats.FileDrop, files), 0);
		}

		// Drops data on a tree node as the mouse would at its label; keys: the KeyState (8 with Ctrl).
		internal static string DropOnTree(string location, DataObject data, int keys)
		{
			TreeView tree = Ui.Get<TreeView>(Tree, "tree");
			System.Drawing.Rectangle r = ((TreeNode)typeof(LibraryTree).GetMethod("FindLocation", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Tree, new object[] { location })).Bounds;
			System.Drawing.Point at = tree.PointToScreen(new System.Drawing.Point(r.X + 2, r.Y + r.Height / 2));
			DragEventArgs e = new DragEventArgs(data, keys, at.X, at.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
			typeof(LibraryTree).GetMethod("tree_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Tree, new object[] { tree, e });
			return e.Effect.ToString();
		}

		static void DropOnGrid(string[] files) => typeof(DocumentsGrid).GetMethod("grid_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(Docs, new object[] { Grid, new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });

		internal static FileInformation[] Outboxed => TransferManager.Instance.GetOutboxFiles();

		// Metadata as the details panel saves it, with a number the server hands out.
		static void Describe(FileInformation info)
		{
			TORRIVAN.DocumentSchemaManagerService.DocumentSchemaManager schemas = new TORRIVAN.DocumentSchemaManagerService.DocumentSchemaManager();
			Connection.AuthenticateService(schemas);
			info.DCC = schemas.RequestDCC(1);
			info.DocumentSchemaId = 1;
			info.Metadata = new TORRIVAN.DocumentManagerService.FieldWithValue[0];
			info.HasMetadata = true;
		}

		static string Folder(string location)
		{
			Go(location);
			return View();
		}

		// Several files go to the Outbox after a confirmation; removing asks first and Cancel keeps them.
		[Fact]
		public void AddFilesGoToTheOutboxAfterConfirmationAndRemoveAsksFirst()
		{
			string dir = Local("a.pdf", "b.txt");
			using (ClientApp client = Start())
			{
				string added = client.Call(static (string d) =>
				{
					Reply confirm = Confirm();
					Pick(Path.Combine(d, "a.pdf"), Path.Combine(d, "b.txt"));
					Ui.Click(Ui.Main, "itemAddFile");
					return confirm.Caption + "\n" + View();
				}, dir);
				Assert.Equal("Add Files to Outbox\nOutbox\nSet Metadata|Set Destination|a|Info Required|" + dir + "||pdf|||\nSet Metadata|Set Destination|b|Info Required|" + dir + "||txt|||", added);
				Assert.Equal("Remove files from Outbox Alert|2|0", client.Call(static () =>
				{
					Select(0, 1);
					Reply kept = Confirm(DialogResult.Cancel);
					Ui.Click(Ui.Main, "toolRemoveFromOutbox");
					int after = Grid.Rows.Count;
					Confirm();
					Ui.Click(Ui.Main, "toolRemoveFromOutbox");
					return kept.Caption + "|" + after + "|" + Grid.Rows.Count;
				}));
				Assert.True(File.Exists(Path.Combine(dir, "a.pdf")));
			}
		}

		// One file in a writable folder: the details panel opens in add mode; Save uploads the file into the folder.
		[Fact]
		public void SingleFileInWritableFolderOpensDetailsAndSavingUploadsIt()
		{
			string dir = Local("Single.txt");
			using (ClientApp client = Start())
			{
				Assert.Equal("General Folder|Add File|True|True|GEN-0003|Save|0", client.Call(static (string d) =>
				{
					Go(General);
					string header = Header + "|" + Ui.Get<Button>(Ui.Main, "buttonAction1").Text + "|" + Ui.Get<Button>(Ui.Main, "buttonAction1").Enabled;
					Pick(Path.Combine(d, "Single.txt"));
					Ui.Click(Ui.Main, "itemAddFile");
					DetailsPanel panel = Ui.Get<DetailsPanel>(Ui.Main, "detailsPanel");
					string seen = header + "|" + panel.Visible + "|" + Ui.Get<ComboBox>(panel, "comboSchema").Text + "|" + Ui.Get<Button>(panel, "buttonEdit").Text;
					Ui.Click(panel, "buttonEdit");
					return seen + "|" + Outboxed.Length;
				}, dir));
				Assert.Contains("|Single|", Until(client, static (string l) => Folder(l), General, "|Single|"));
				Assert.StartsWith("Documents I have Recently Added\n", Until(client, static (string l) => Folder(l), "MyTelneTia,0/RecentlyAdded,0", "|Single|"));
			}
		}

		// An empty folder is refused and the picker reopens; a folder's files come in from every level below it.
		[Fact]
		public void AddFolderTakesEveryFileBelowItAndRefusesAnEmptyOne()
		{
			string empty = Local(), full = Local("c.pdf");
			Directory.CreateDirectory(Path.Combine(full, "sub"));
			File.WriteAllText(Path.Combine(full, "sub", "d.zip"), "d");
			using (ClientApp client = Start())
				Assert.Equal("The folder you have selected does not contain any files. Please select another folder.|c:" + full + "|d:" + full + "/sub", client.Call(static (string[] d) =>
				{
					string warned = null;
					Pick(d[0]);
					Ui.When(f => f.GetType().Name == "MessageBoxForm", f =>
					{
						warned = Ui.Get<string>(f, "msgbox_text");
						Pick(d[1]);
						f.DialogResult = DialogResult.OK;
					});
					Confirm();
					Ui.Click(Ui.Main, "itemAddFolder");
					return warned + "|" + string.Join("|", Outboxed.Select(f => f.DocumentName + ":" + Path.GetDirectoryName(f.LocalPath)));
				}, new[] { empty, full }));
		}

		// Elsewhere an offline entry enters the Outbox with no file; in a folder the details panel offers offline numbers.
		[Fact]
		public void OfflineDocumentEntersTheOutboxWithoutAFile()
		{
			using (ClientApp client = Start())
				Assert.Equal("Outbox\nSet Metadata|Set Destination||Info Required|Offline Document||unknown|||\nTrue|PAP-0002", client.Call(static () =>
				{
					Go(Outbox);
					Ui.Click(Ui.Main, "itemAddOffline");
					string outbox = View();
					Go(General);
					Ui.Click(Ui.Main, "itemAddOffline");
					DetailsPanel panel = Ui.Get<DetailsPanel>(Ui.Main, "detailsPanel");
					return outbox + "\n" + panel.Visible + "|" + Ui.Get<ComboBox>(panel, "comboSchema").Text;
				}));
		}

		// Drops on the Outbox node need no confirmation; on a folder they take its location and schema;
		// an empty folder dropped on the grid warns and adds nothing.
		[Fact]
		public void DroppedFilesGoToTheOutboxWithTheFolderAsDestination()
		{
			string dir = Local("e.pdf"), empty = Local();
			using (ClientApp client = Start())
			{
				Assert.Equal("Copy|Outbox|1", client.Call(static (string d) => DropOnTree(Outbox, new[] { d }) + "|" + Header + "|" + Grid.Rows.Count, dir));
				Assert.Equal("Copy|Add Files to Outbox|:0,Projects / Alpha / General:1", client.Call(static (string d) =>
				{
					Reply confirm = Confirm();
					return DropOnTree(General, new[] { d }) + "|" + confirm.Caption + "|" + string.Join(",", Outboxed.Select(f => f.ServerLocation + ":" + f.DocumentSchemaId));
				}, dir));
				Assert.Equal("You have dragged an empty folder|2", client.Call(static (string d) =>
				{
					Go(General);
					Reply warned = Ui.AnswerMessageBox();
					DropOnGrid(new[] { d });
					return warned.Caption + "|" + Outboxed.Length;
				}, empty));
			}
		}

		// Without the right to add documents a folder offers no Add File and refuses dropped files.
		[Fact]
		public void ReaderCannotAddToAFolder()
		{
			string dir = Local("r.pdf");
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "reader", "reader1");
				Assert.Equal("None|General Folder|False|0", client.Call(static (string d) => DropOnTree(General, new[] { d }) + "|" + Header + "|" + Ui.Get<Button>(Ui.Main, "buttonAction1").Visible + "|" + Outboxed.Length, dir));
			}
		}

		// Files put into a watched folder enter the Outbox, excluded extensions (in any case) aside; deleted ones leave it.
		[Fact]
		public void WatchedFolderFeedsTheOutbox()
		{
			string dir = Local("f.pdf");
			using (ClientApp client = Start())
			{
				Assert.Equal(dir + "|No|Watching", client.Call(static (string d) =>
				{
					string listed = null;
					Ui.Answer<WatchedFoldersForm>(f =>
					{
						Pick(d);
						Ui.Click(f, "buttonAdd");
						listed = string.Join(",", Ui.Get<ListView>(f, "listFolders").Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text))));
						f.DialogResult = DialogResult.Cancel;
					});
					Ui.Click(Ui.Main, "itemWatchedFolder");
					return listed + "|" + Outboxed.Length;
				}, dir).Replace("|1", ""));
				foreach (string name in new[] { "g.exe", "H.EXE", "i.txt" })
					File.WriteAllText(Path.Combine(dir, name), name);
				File.Delete(Path.Combine(dir, "f.pdf"));
				Assert.Equal("|i", Until(client, static (string l) => "|" + string.Join(",", Outboxed.Select(f => f.DocumentName).OrderBy(n => n)), null, "|i"));
			}
		}

		// Several new entries, or a mix with and without metadata, are refused; one entry opens the details panel.
		[Fact]
		public void EditMetadataRefusesSeveralNewOrMixedEntries()
		{
			string dir = Local("j.pdf", "k.pdf");
			using (ClientApp client = Start())
				Assert.Equal("You cannot add metadata to multiple files at once because they must have unique document numbers.\n" +
					"You cannot edit metadata for the selected files because some of them have no metadata set yet.\nTrue", client.Call(static (string d) =>
				{
					DropOnTree(Outbox, new[] { d });
					Select(0, 1);
					Reply several = Ui.AnswerMessageBox();
					Ui.Click(Ui.Main, "toolEditOutbox");
					Outboxed[0].HasMetadata = true;
					Reply mixed = Ui.AnswerMessageBox();
					Ui.Click(Ui.Main, "toolEditOutbox");
					Select(1);
					Ui.Click(Ui.Main, "toolEditOutbox");
					return several.Text + "\n" + mixed.Text + "\n" + Ui.Get<DetailsPanel>(Ui.Main, "detailsPanel").Visible;
				}, dir));
		}

		// The destination picked for entries without metadata brings the cabinet's schema; Send uploads
		// the selected entries that have metadata and a destination, the others stay.
		[Fact]
		public void DestinationThenSendUploadsReadyEntriesOnly()
		{
			string dir = Local("Sent.pdf", "Unready.pdf");
			using (ClientApp client = Start())
			{
				Assert.Equal("Projects / Alpha / General:3:1,Projects / Alpha / General:3:1|Unready", client.Call(static (string d) =>
				{
					DropOnTree(Outbox, new[] { d });
					Select(0, 1);
					Ui.Answer<LocationPickerForm>(f =>
					{
						Ui.Get<LibraryTree>(f, "libraryTree").GotoLocation(General);
						Ui.Click(f, "buttonOK");
					});
					Ui.Click(Ui.Main, "toolDestination");
					string placed = string.Join(",", Outboxed.Select(f => f.ServerLocation + ":" + f.FolderId + ":" + f.DocumentSchemaId));
					Describe(Outboxed.First(f => f.DocumentName == "Sent"));
					Select(0, 1);
					Ui.Click(Ui.Main, "toolSend");
					return placed + "|" + string.Join(",", Outboxed.Select(f => f.DocumentName));
				}, dir));
				Assert.Contains("|Sent|", Until(client, static (string l) => Folder(l), General, "|Sent|"));
			}
		}

		// Outbox entries dragged onto the Outbox node are sent.
		[Fact]
		public void OutboxEntriesDroppedOnTheOutboxNodeAreSent()
		{
			string dir = Local("Dragged.pdf");
			using (ClientApp client = Start())
			{
				Assert.Equal("Move|0", client.Call(static (string d) =>
				{
					Confirm();
					DropOnTree(General, new[] { d });
					Describe(Outboxed[0]);
					return DropOnTree(Outbox, new DataObject(Outboxed), 0) + "|" + Outboxed.Length;
				}, dir));
				Assert.Contains("|Dragged|", Until(client, static (string l) => Folder(l), General, "|Dragged|"));
			}
		}

		static Reply warned, failed;

		// Send All asks first; a file that can't be read once its upload starts is reported and goes back to the Outbox.
		[Fact]
		public void SendAllAsksFirstAndAnUnreadableFileComesBack()
		{
			string dir = Local("Gone.pdf");
			using (ClientApp client = Start())
			{
				Assert.Equal(" Send Files to TelneTia|1|0", client.Call(static (string d) =>
				{
					Confirm();
					DropOnTree(General, new[] { d });
					Describe(Outboxed[0]);
					Reply cancelled = Confirm(DialogResult.Cancel);
					Ui.Click(Ui.Main, "toolSendAll");
					int kept = Outboxed.Length;
					Confirm();
					warned = Ui.AnswerMessageBox();
					Ui.Click(Ui.Main, "toolSendAll");
					failed = Confirm();
					File.Delete(Path.Combine(d, "Gone.pdf"));
					return cancelled.Caption + "|" + kept + "|" + Outboxed.Length;
				}, dir));
				Assert.Equal("Gone:True|Error: The document 'Gone' cannot be read. Make sure it's not opened for editing and try sending it again.|Error: An error occured while uploading document 'Gone' to the library. It was moved back to the Outbox so you can re-send it.",
					Until(client, static (string l) => string.Join(",", Outboxed.Select(f => f.DocumentName + ":" + f.Failed)) + "|" + warned + "|" + failed, null, "Gone:"));
			}
		}

		// Drops the folder's two files on General, sends them and waits until both are paused.
		static void SendPaused(ClientApp client, string dir)
		{
			client.Call(static (string d) =>
			{
				Confirm();
				DropOnTree(General, new[] { d });
				return SendPaused();
			}, dir);
			Assert.Equal("Paused|Paused", Until(client, static (string l) => States(), null, "Paused|Paused"));
		}

		// Sends each Outbox entry (with metadata) and pauses it before its first chunk.
		static int SendPaused()
		{
			Array.ForEach(Outboxed, Describe);
			foreach (FileInformation info in Outboxed)
			{
				TransferManager.Instance.RemoveFromOutbox(info.FileId);
				TransferManager.Instance.AddDocument(info);
				TransferManager.Instance.Pause(info.FileId);
			}
			return 0;
		}

		// The transfers' states, read without a web call: on Mono a call made while the upload tokens are still
		// being answered may wait for a connection that only the UI thread frees.
		static string States() => string.Join("|", Ui.Get<System.Collections.Generic.List<TransferedFile>>(TransferManager.Instance, "transferedFiles").Select(f => f.State));

		static string State(string name) => Grid.Rows.Cast<DataGridViewRow>().Where(r => name.Equals(r.Cells[0].FormattedValue)).Select(r => r.Cells[1].FormattedValue).FirstOrDefault() as string;
		static void SelectNamed(string name) => Select(Grid.Rows.Cast<DataGridViewRow>().First(r => name.Equals(r.Cells[0].FormattedValue)).Index);

		// Transfers paused before their first chunk, then cancelled or resumed from the transfers view.
		[Fact]
		public void TransfersViewPausesResumesCancelsAndClears()
		{
			string dir = Local("Paused.pdf", "Cancelled.pdf");
			using (ClientApp client = Start())
			{
				SendPaused(client, dir);
				Assert.Equal("All Files in Transfer|Paused|Paused|Sending to Library|2", client.Call(static () =>
				{
					Ui.Click(Ui.Main, "itemAllFiles");
					string all = Header + "|" + State("Paused") + "|" + State("Cancelled");
					Ui.Get<CheckBox>(Ui.Main, "checkBox").Checked = true;
					return all + "|" + Header + "|" + Grid.Rows.Count;
				}));
				Assert.Equal("Cancelled|Completed", Until(client, static (string l) =>
				{
					SelectNamed("Cancelled");
					Ui.Click(Ui.Main, "toolCancel");
					SelectNamed("Paused");
					Ui.Click(Ui.Main, "toolResume");
					return State("Cancelled") + "|" + State("Paused");
				}, null, "Completed"));
				Assert.Equal("0", client.Call(static () =>
				{
					Ui.Click(Ui.Main, "toolClearCompleted");
					return Grid.Rows.Count.ToString();
				}));
				Assert.Contains("|Paused|", Until(client, static (string l) => Folder(l), General, "|Paused|"));
			}
		}

		// Paused transfers are saved at logoff and come back at logon; one whose file is gone fails.
		[Fact]
		public void TransfersComeBackAfterLogoffAndLogon()
		{
			string dir = Local("Kept.pdf", "Lost.pdf");
			using (ClientApp client = Start())
			{
				SendPaused(client, dir);
				File.Delete(Path.Combine(dir, "Lost.pdf"));
				Assert.Equal("0", client.Call(static () =>
				{
					Ui.Click(Ui.Main, "itemLogoff");
					return TransferManager.Instance.GetTransferedDocuments(new TORRIVAN.DocumentFinderService.FieldDefinition[0], false).Length.ToString();
				}));
				server.SignIn(client, "admin", "admin1");
				Assert.Equal("Paused|Failed", client.Call(static () =>
				{
					Ui.Click(Ui.Main, "itemAllFiles");
					string before = State("Kept") + "|" + State("Lost");
					SelectNamed("Kept");
					Ui.Click(Ui.Main, "toolResume");
					return before;
				}));
				Assert.Equal("Completed", Until(client, static (string l) =>
				{
					Docs.RefreshTransfered();
					return State("Kept");
				}, null, "Completed"));
			}
		}

		// An upload whose last call is in flight at logoff ends the wait when it finishes, and stays finished at the next logon.
		[Fact]
		public void UploadFinishingWhileLogoffWaitsStaysCompleted()
		{
			using (ClientApp client = Start())
			{
				client.Call(static () =>
				{
					Go(Outbox);
					Ui.Click(Ui.Main, "itemAddOffline");
					Outboxed[0].FolderId = 3;
					Outboxed[0].CabinetId = 1;
					Outboxed[0].HasLocation = true;
					Describe(Outboxed[0]);
					Select(0);
					Ui.Click(Ui.Main, "toolSend");
					Ui.Click(Ui.Main, "itemLogoff");
					return 0;
				});
				server.SignIn(client, "admin", "admin1");
				Assert.Equal("Completed", client.Call(static () => States()));
			}
		}

		// Get Copy downloads into the chosen folder, a second copy beside the first; the download is logged.
		[Fact]
		public void GetCopyDownloadsIntoTheChosenFolderWithoutOverwriting()
		{
			string dir = Local();
			using (ClientApp client = Start())
			{
				for (int i = 0; i < 2; i++)
					client.Call(static (string d) =>
					{
						Go(General);
						Select(Grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells.Cast<DataGridViewCell>().Any(c => "Project Plan.txt".Equals(c.FormattedValue))).Index);
						Pick(d);
						Ui.Click(Ui.Main, "toolGetCopy");
						return 0;
					}, dir);
				for (int i = 0; i < 100 && Directory.GetFiles(dir).Count(f => !f.EndsWith(".part")) < 2; i++)
					Thread.Sleep(200);
				Assert.Equal("Project Plan (2).txt,Project Plan.txt", string.Join(",", Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(n => n)));
				Assert.Equal("Project plan: phase one, phase two.", File.ReadAllText(Path.Combine(dir, "Project Plan (2).txt")));
				Assert.Contains("|Project Plan.txt|", Until(client, static (string l) => Folder(l), "MyTelneTia,0/RecentlyAccessed,0", "|Downloaded|"));
			}
		}

		// My Favorites and My Checked Out Documents list the user's own documents.
		[Theory]
		[InlineData("admin", "MyTelneTia,0/Favourites,0", "My Favorites", "Project Plan.txt")]
		[InlineData("windows", "MyTelneTia,0/CheckedOut,0", "My Checked Out Documents", "Welcome Letter.txt")]
		public void MyTelneTiaListsShowTheUsersDocuments(string login, string location, string header, string document)
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, login, login + "1");
				string[] view = client.Call(static (string l) => Folder(l), location).Split('\n');
				Assert.Equal(2, view.Length);
				Assert.Equal(header, view[0]);
				Assert.Contains("|" + document + "|", view[1]);
			}
		}

		// A smart folder (saved as Save Search does) runs its search again.
		[Fact]
		public void SmartFolderRunsItsSavedSearch()
		{
			using (ClientApp client = Start())
				Assert.Matches(@"^Plans Smart Folder\|True\|.*\|Project Plan.txt\|", client.Call(static () =>
				{
					SearchBar bar = Ui.Get<SearchBar>(Ui.Main, "searchBar");
					bar.NewSimpleSearch();
					Ui.Get<TextBox>(bar, "textSearch").Text = "plan";
					TORRIVAN.VirtualFolderManagerService.VirtualFolderManager folders = new TORRIVAN.VirtualFolderManagerService.VirtualFolderManager();
					Connection.AuthenticateService(folders);
					int id = folders.AddSmartFolder(new TORRIVAN.VirtualFolderManagerService.SmartFolder { Name = "Plans" });
					TORRIVAN.DocumentFinderService.DocumentFinder finder = new TORRIVAN.DocumentFinderService.DocumentFinder();
					Connection.AuthenticateService(finder);
					finder.SaveSmartFolder(id, bar.SearchCriteria);
					bar.NewSimpleSearch();
					Tree.ReloadSmartFolders();
					Go("Search,0/SmartFolder," + id);
					return Header + "|" + bar.Visible + "|" + Rows().Replace("\n", "|");
				}));
		}

		// Request a Document ID offers the schemas and tells the new number.
		[Fact]
		public void RequestDocumentIdAssignsANewNumber()
		{
			using (ClientApp client = Start())
				Assert.Matches(@"^General Document,Invoice,Contract,Paper Record\nRequest Document Number: The document number GEN-\d{4} has been assigned to you\.$", client.Call(static () =>
				{
					string offered = null;
					Reply reply = Ui.AnswerMessageBox();
					Ui.Answer<RequestDCCForm>(f =>
					{
						ComboBox schemas = Ui.Get<ComboBox>(f, "comboSchema");
						offered = string.Join(",", schemas.Items.Cast<object>().Select(schemas.GetItemText));
						schemas.SelectedIndex = 0;
						Ui.Click(f, "buttonOK");
					});
					Go("MyTelneTia,0/RequestId,0");
					return offered + "\n" + reply;
				}));
		}
	}
}
