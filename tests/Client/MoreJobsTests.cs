using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tests.Support;
using TORRIVAN;
using Xunit;
using G = Tests.Client.DocumentsGridTests;

namespace Tests.Client
{
	// The Outbox route of the details panel, check-in's "edit metadata first", moves by drag and refused sorts, as admin.
	// A server of its own: the drag moves Archive Box 12 out of General and Project Plan.txt stays checked out.
	public class MoreJobsTests : IClassFixture<Support.Server>
	{
		readonly Support.Server server;

		public MoreJobsTests(Support.Server server)
		{
			this.server = server;
		}

		string Run(Func<string, string> f, string arg, string login = "admin")
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, login, login + "1");
				return client.Call(f, arg);
			}
		}

		static DetailsPanel Panel => Ui.Get<DetailsPanel>(Ui.Main, "detailsPanel");
		static DataGridView Grid => DetailsTests.Grid;
		static string Header => Ui.Get<Label>(Ui.Main, "labelHeader").Text;
		static string Outbox => DetailsTests.Rows(Grid);

		// Opens the Outbox entry of this name in the panel, as the Outbox's Edit does.
		static void EditEntry(string name)
		{
			DetailsTests.Select(name);
			Ui.Click(Ui.Main, "toolEditOutbox");
		}

		// From the Outbox, an entry without metadata opens in add mode; "or Request New Number" brings the new number
		// into the panel, selected; Save keeps the metadata with the entry, which is then ready and stays in the Outbox.
		[Fact]
		public void OutboxEntryTakesARequestedNumberAndItsMetadata()
		{
			string seen = Run(static (string d) =>
			{
				TransferTests.Confirm();
				TransferTests.DropOnTree(G.General, new DataObject(DataFormats.FileDrop, new[] { d }), 0);
				EditEntry("Minutes");
				ComboBox numbers = Ui.Get<ComboBox>(Panel, "comboSchema");
				string shown = Ui.Get<Label>(Panel, "labelName").Text + "|" + numbers.Text + "|" + Outbox;
				RequestDCCForm request = null;
				Ui.AnswerMessageBox();
				Ui.Answer<RequestDCCForm>(f =>
				{
					request = f;
					Ui.Click(f, "buttonOK");
				});
				DetailsTests.Invoke(Ui.Get<LinkLabel>(Panel, "linkRequest"), typeof(LinkLabel), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(null));
				shown += "|" + request.NewDCC + "=" + numbers.Text;
				DetailsTests.Set(DetailsTests.Metadata(Panel), "Document Title", "Minutes");
				DetailsTests.Set(DetailsTests.Metadata(Panel), "Document Date", new DateTime(2026, 5, 1));
				DetailsTests.Set(DetailsTests.Metadata(Panel), "Notes", "Taken");
				shown += "|" + DetailsTests.Message(() => Ui.Click(Panel, "buttonEdit"));
				FileInformation entry = TransferTests.Outboxed.Single();
				return shown + "|" + entry.DCC + " " + entry.Metadata.Count(m => "Taken".Equals(m.FieldValue)) + "|" + Outbox;
			}, TransferTests.Local("Minutes.pdf"));
			Assert.Matches(@"^Select Existing Document Number Assigned to You\|GEN-0003\|Set Metadata=Projects / Alpha / General=Minutes=Info Required=.*"
				+ @"\|(GEN-\d{4})=\1\|\|\1 1\|Set Metadata=Projects / Alpha / General=Minutes=Ready To Send=.*=General Document=pdf===$", seen);
		}

		// With no number assigned to choose from (windows has no paper-record number), Save is refused.
		[Fact]
		public void EntryWithoutANumberToChooseCannotBeSaved()
		{
			Assert.Equal("|You have to select a document number before adding a document|False", Run(static (string l) =>
			{
				G.Go(TransferTests.Outbox);
				Ui.Click(Ui.Main, "itemAddOffline");
				EditEntry("Offline Document");
				return Ui.Get<ComboBox>(Panel, "comboSchema").Text + "|" + DetailsTests.Message(() => Ui.Click(Panel, "buttonEdit")) + "|" + TransferTests.Outboxed.Single().HasMetadata;
			}, null, "windows"));
		}

		// Check-in's "edit metadata first": the checked-out document goes to the Outbox with its metadata instead of
		// being uploaded; the entry's Edit opens it in the panel and Save changes the entry (locally, nothing is sent).
		[Fact]
		public void CheckInWithMetadataFirstGoesToTheOutboxWhereEditChangesTheEntry()
		{
			string dir = TransferTests.Local(), row = "Set Metadata=Projects / Alpha / General=Project Plan.txt=Ready To Send=" + dir + "=General Document=txt===";
			Assert.Equal("Outbox|" + row + "|Save|Customer=Internal||1|" + row, Run(static (string d) =>
			{
				G.Go(G.General);
				G.Select("Project Plan.txt");
				G.BrowseTo(d);
				Ui.Click(Ui.Main, "toolCheckOut");
				G.WaitForFile(Path.Combine(d, "Project Plan.txt"));
				Ui.Answer<MultiCheckInForm>(f =>
				{
					Ui.Get<RadioButton>(f, "radioEditMetadata").Checked = true;
					Ui.Click(f, "buttonOK");
				});
				G.RowMenu("Project Plan.txt", "itemCheckIn");
				string shown = Header + "|" + Outbox;
				EditEntry("Project Plan");
				shown += "|" + Ui.Get<Button>(Panel, "buttonEdit").Text + "|" + DetailsTests.Rows(DetailsTests.Metadata(Panel)).Split('|').First(r => r.StartsWith("Customer"));
				DetailsTests.Set(DetailsTests.Metadata(Panel), "Customer", "Acme Group");
				shown += "|" + DetailsTests.Message(() => Ui.Click(Panel, "buttonEdit"));
				FileInformation entry = TransferTests.Outboxed.Single();
				return shown + "|" + entry.Metadata.Count(m => "Acme Group".Equals(m.FieldValue)) + "|" + Outbox;
			}, dir));
		}

		// Drags the named row of the open view onto a tree folder, with the data grid_BeginDrag hands over; keys: 8 with Ctrl.
		static string Drag(string name, string target, int keys)
		{
			G.Select(name);
			return TransferTests.DropOnTree(target, new DataObject(DetailsTests.Documents.GetSnapshotSelection()), keys);
		}

		// By drag: rows dropped on a tree folder move there, with Ctrl they are copied; a drawer refuses them.
		[Fact]
		public void DraggedRowsMoveToATreeFolderOrCopyWithCtrl()
		{
			Assert.Equal("None|Move|Project Plan.txt|Copy|Supply Agreement.txt|Archive Box 12,Project Plan.txt,Supply Agreement.txt", Run(static (string l) =>
			{
				G.Go(G.General);
				string seen = Drag("Archive Box 12", "Library,0/Cabinet,1/Drawer,2", 0) + "|" + Drag("Archive Box 12", G.Drafts, 0) + "|" + G.Column("Document Name");
				G.Go(G.Agreements);
				seen += "|" + Drag("Supply Agreement.txt", G.Drafts, 8) + "|" + G.Column("Document Name");
				G.Go(G.Drafts);
				return seen + "|" + G.Column("Document Name");
			}, null));
		}

		// Clicks the headers named (all if none) as the user would; returns the view, the columns then showing a sort glyph,
		// and whether the rows changed.
		static string ClickHeaders(string header = null)
		{
			string rows = DetailsTests.Rows(Grid);
			foreach (DataGridViewColumn column in Grid.Columns.Cast<DataGridViewColumn>().Where(c => header == null || c.HeaderText == header).ToArray())
				G.Raise("grid_ColumnHeaderMouseClick", column.Index, -1);
			return "|" + Header + ":" + string.Join(",", Grid.Columns.Cast<DataGridViewColumn>().Where(c => c.HeaderCell.SortGlyphDirection != SortOrder.None).Select(c => c.HeaderText))
				+ (rows == DetailsTests.Rows(Grid) ? "" : " resorted");
		}

		// The Path (Location) column does not sort, nor do the Outbox, transfer and usage-log views.
		[Fact]
		public void PathColumnAndOutboxTransferAndUsageLogViewsDoNotSort()
		{
			Assert.Equal("|General Folder:Document Name|Outbox:|All Files in Transfer:|File Usage for Supply Agreement.txt:", Run(static (string d) =>
			{
				G.Go(G.General);
				string seen = ClickHeaders("Location");
				TransferTests.DropOnTree(TransferTests.Outbox, new DataObject(DataFormats.FileDrop, new[] { d }), 0);
				seen += ClickHeaders();
				Ui.Click(Ui.Main, "itemAllFiles");
				seen += ClickHeaders();
				G.Go(G.Agreements);
				G.RowMenu("Supply Agreement.txt", "itemHistory");
				Grid.SelectAll();
				Ui.Click(Ui.Main, "buttonAction3");
				return seen + ClickHeaders();
			}, TransferTests.Local("Sorted.pdf")));
		}
	}
}
