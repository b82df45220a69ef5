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
	// Jobs G1-G23 on the stand-in's library as admin: General (folder 3) holds Project Plan.txt and the paper
	// Archive Box 12, Agreements (1) Supply Agreement.txt with two versions, Drafts (4) a shortcut to Project Plan.
	public class DocumentsGridTests : IClassFixture<Support.Server>
	{
		const string General = "Library,0/Cabinet,1/Drawer,1/Folder,3", Agreements = "Library,0/Cabinet,1/Drawer,1/Category,1/Folder,1",
			Drafts = "Library,0/Cabinet,2/Drawer,2/Folder,4", Invoices = "Library,0/Cabinet,2/Drawer,3/Category,3/Folder,6";
		readonly Support.Server server;

		public DocumentsGridTests(Support.Server server)
		{
			this.server = server;
		}

		// Signs in as admin, opens location and runs f on the client's UI thread.
		string Run(string location, Func<string> f)
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				client.Call(static (string l) => { Go(l); return 0; }, location);
				return client.Call(f);
			}
		}

		static DocumentsGrid Grid(string name = "documentsGrid") => Ui.Get<DocumentsGrid>(Ui.Main, name);
		static DataGridView View(string name = "documentsGrid") => Ui.Get<DataGridView>(Grid(name), "grid");
		static string Header => Ui.Get<Label>(Ui.Main, "labelHeader").Text;

		// Opens a library node as a click on it does.
		static void Go(string location) => Ui.Get<LibraryTree>(Ui.Main, "libraryTree").GotoLocation(location);

		static string Column(string header, string grid = "documentsGrid") => string.Join(",", View(grid).Rows.Cast<DataGridViewRow>()
			.Select(r => r.Cells.Cast<DataGridViewCell>().First(c => c.OwningColumn.HeaderText == header).FormattedValue));

		static string Names(string grid = "documentsGrid") => Column("Document Name", grid);

		// Selects the named rows, the first one current, as clicks with Ctrl do.
		static void SelectIn(string grid, params string[] names)
		{
			DataGridView view = View(grid);
			view.ClearSelection();
			foreach (DataGridViewRow row in view.Rows.Cast<DataGridViewRow>().Where(r => names.Contains(r.Cells.Cast<DataGridViewCell>().First(c => c.OwningColumn.HeaderText == "Document Name").FormattedValue)).OrderBy(r => Array.IndexOf(names, r.Cells.Cast<DataGridViewCell>().First(c => c.OwningColumn.HeaderText == "Document Name").FormattedValue)).Reverse())
			{
				view.CurrentCell = row.Cells[2];
				row.Selected = true;
			}
		}

		static void Select(params string[] names) => SelectIn("documentsGrid", names);

		// Opens the row menu of the named row and clicks item; returns the menu's visible items.
		static string RowMenu(string name, string item, string grid = "documentsGrid")
		{
			SelectIn(grid, name);
			ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(Grid(grid), "standardMenu");
			menu.Show(View(grid), 0, 0);
			string items = string.Join("/", menu.Items.Cast<ToolStripItem>().Where(i => i.Visible && i is ToolStripMenuItem).Select(i => i.Text));
			menu.Close();
			Ui.Click(Grid(grid), item);
			return items;
		}

		// A user's click on a grid cell or header, through the grid's own handler.
		static void Raise(string method, int column, int row, MouseButtons button = MouseButtons.Left, string grid = "documentsGrid") =>
			typeof(DocumentsGrid).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Grid(grid), new object[] { View(grid),
				method.Contains("Mouse") ? new DataGridViewCellMouseEventArgs(column, row, 0, 0, new MouseEventArgs(button, 1, 0, 0, 0)) : new DataGridViewCellEventArgs(column, row) });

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
	}
}
