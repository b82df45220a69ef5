/*
 * Drives the main window's search bar and search results in a signed-in client and compares what
 * is shown with expected text. Bar, Criteria, Header and Save look their controls up on every use,
 * so they follow whichever view Open, a link or a menu click has made current. Choose and Link
 * raise the menus' and link labels' protected click handlers by name through Invoke, instead of
 * clicking the items on screen. Click returns the text of any message an action shows, through
 * Message. Each test starts its own client and signs in as admin, so no test sees another's
 * criteria rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using TORRIVAN;
using Xunit;
using static Tests.Client.DetailsTests;

namespace Tests.Client
{
	public class SearchTests : IClassFixture<Support.Server>
	{
		/// <summary>
		/// The message the bar gives for criteria it refuses, such as an empty text, "&lt;b" or an
		/// advanced row left empty.
		/// </summary>
		const string E = "Error in search criteria. Please check entered values if they are of correct type.";
		readonly Support.Server server;

		public SearchTests(Support.Server server)
		{
			this.server = server;
		}

		static SearchBar Bar => Ui.Get<SearchBar>(Ui.Main, "searchBar");
		static TableLayoutPanel Criteria => Ui.Get<TableLayoutPanel>(Bar, "panelCriteria");
		static string Header => Ui.Get<Label>(Ui.Main, "labelHeader").Text;
		/// <summary>
		/// In the search view this button reads "Save as Smart Folder" and is enabled only once a
		/// search has run.
		/// </summary>
		static Button Save => Ui.Get<Button>(Ui.Main, "buttonAction1");

		// The bar's rows as shown: field, operator, operand.
		static string Look() => string.Join("; ", Enumerable.Range(0, Criteria.RowCount).Select(r => string.Join(" ", Enumerable.Range(0, 3)
			.Select(c => Criteria.GetControlFromPosition(c, r)).Where(c => c != null).Select(c => c is TableLayoutPanel p ? string.Join(",", p.Controls.Cast<Control>().Select(x => x.Text)) : c.Text))));

		/// <summary>
		/// The field is always looked up on AddVirtualForm, so the form passed must be that type or
		/// derive from it.
		/// </summary>
		static T Field<T>(Form f, string name) => (T)typeof(AddVirtualForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

		/// <summary>
		/// Column 2 holds the operand: a text box, or for Between a panel of two boxes around
		/// "&amp;".
		/// </summary>
		static Control Operand(int row) => Criteria.GetControlFromPosition(2, row);

		// Picks a menu item from a row's field (column 0) or operator (1) button.
		static void Choose(int column, int row, params string[] path)
		{
			((Button)Criteria.GetControlFromPosition(column, row)).PerformClick();
			// A single field menu and a single operator menu belong to the bar, and column 0
			// selects the field menu.
			ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(Bar, column == 0 ? "stripField" : "stripOperator");
			// First throws if no top-level item carries the text.
			ToolStripItem item = menu.Items.Cast<ToolStripItem>().First(i => i.Text == path[0]);
			// A one-element path picks a top-level item. A two-element path picks a sub-item of a
			// drop-down, as "Special Fields" then "Document ID".
			if (path.Length == 1)
				Invoke(menu, typeof(ToolStrip), "OnItemClicked", new ToolStripItemClickedEventArgs(item));
			else
				Invoke(item, typeof(ToolStripDropDownItem), "OnDropDownItemClicked", new ToolStripItemClickedEventArgs(((ToolStripMenuItem)item).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == path[1])));
			// The menu was opened by the button click, so it is closed here before the next Choose
			// opens one again.
			menu.Close();
		}

		static void Link(string name) => Invoke(Ui.Get<LinkLabel>(Bar, name), typeof(LinkLabel), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(null));

		/// <summary>
		/// When no message appears, the result is empty, which is why expected texts such as "
		/// Search Results 1-1 of 1" begin with a space.
		/// </summary>
		static string Click(object owner, string button) => Message(() => Ui.Click(owner, button));

		[Fact]
		public void SearchRootStartsBlankAndSchemasFillTheFieldMenu()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				// The search root starts with no rows in the grid or the criteria and with Save
				// disabled. The empty names in the field list are items with no text.
				Assert.Equal("No Search Results\n0 True Save as Smart Folder False 0\nFile or Metadata, Document Name, DCC, OLD-DCC, Document Title, Document Date, Person, File Date, Library Location, , Common MD Fields, General Document, Invoice (Document Type, , Invoice Number, Customer, Amount, Review Date, Confidential), Contract, Paper Record, Special Fields (Folder Name, File Size, File Type, Document ID)\nEquals, In the List, Between, >, <, >=, <=, Is Blank", client.Call(static () =>
				{
					Open("Search,0");
					List<string> seen = new List<string> { Header, Grid.RowCount + " " + Bar.Visible + " " + Save.Text + " " + Save.Enabled + " " + Criteria.RowCount };
					ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(Bar, "stripField");
					seen.Add(string.Join(", ", menu.Items.Cast<ToolStripItem>().Select(i => i.Text + (i.Text == "Invoice" || i.Text == "Special Fields" ? " (" + string.Join(", ", ((ToolStripMenuItem)i).DropDownItems.Cast<ToolStripItem>().Select(s => s.Text)) + ")" : ""))));
					seen.Add(string.Join(", ", Ui.Get<ContextMenuStrip>(Bar, "stripOperator").Items.Cast<ToolStripItem>().Select(i => i.Text)));
					return string.Join("\n", seen);
				}));
			}
		}

		[Fact]
		public void QuickSearchRunsInTheFolderAndHideAdvancedGoesBack()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				Assert.Equal("True True\n" + Illegal + " General Folder\n Search Results 1-2 of 2 File or Metadata Contains internal; Library Location Equals General,... True\nGeneral Folder\nNo Search Results File or Metadata Contains plan; Library Location Equals General,...\nSearch Results 1-1 of 1", client.Call(static () =>
				{
					Open(General);
					ToolStripTextBox box = Ui.Get<ToolStripTextBox>(Ui.Main, "toolSearchBox");
					// The quick search box and Advanced are offered while a folder is open.
					List<string> seen = new List<string> { box.Available + " " + Ui.Get<ToolStripItem>(Ui.Main, "toolAdvanced").Available };
					// "<b" is refused with Illegal, and the header stays on the folder.
					box.Text = "<b";
					seen.Add(Click(Ui.Main, "toolSearch") + " " + Header);
					box.Text = "internal";
					// A quick search sets two rows: the text under "File or Metadata Contains" and
					// the open folder under "Library Location". Save is enabled once results are
					// shown.
					seen.Add(Click(Ui.Main, "toolSearch") + " " + Header + " " + Look() + " " + Save.Enabled);
					// Hiding the advanced bar goes back to the folder, so the header reads
					// "General Folder" again.
					Link("linkHideAdvanced");
					seen.Add(Header);
					box.Text = "plan";
					// Advanced carries the text into the bar without searching, so "No Search
					// Results" shows until buttonSearch runs the search.
					Ui.Click(Ui.Main, "toolAdvanced");
					seen.Add(Header + " " + Look());
					Ui.Get<Button>(Bar, "buttonSearch").PerformClick();
					seen.Add(Header);
					return string.Join("\n", seen);
				}));
			}
		}

		[Fact]
		public void SimpleSearchRunsTheTextAndRefusesNone()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				Assert.Equal(" Search Results 1-1 of 1 File or Metadata Contains acme\n" + E + " No Search Results File or Metadata Contains \n" + E + " No Search Results File or Metadata Contains <b", client.Call(static () =>
				{
					List<string> seen = new List<string>();
					foreach (string text in new[] { "acme", "", "<b" })
					{
						// Reopening the root gives each text a fresh bar.
						Open("Search,0");
						Ui.Get<TextBox>(Bar, "textSearch").Text = text;
						seen.Add(Click(Bar, "buttonSimpleSearch") + " " + Header + " " + Look());
					}
					return string.Join("\n", seen);
				}));
			}
		}

		[Fact]
		public void AdvancedSearchCombinesFieldsOperatorsAndOptions()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				// The first row starts empty and is refused with E. Adding "OLD-DCC Is Blank"
				// gives "Is Blank  No Search Results": Look, then a space, an empty message and
				// another space.
				Assert.Equal("File or Metadata Contains \n" + E + "\n Search Results 1-1 of 1\nDocument Title Equals Supply agreement; OLD-DCC Is Blank  No Search Results\n Search Results 1-1 of 1\nDocument Title Equals Supply agreement; Document ID Between ,&,\n Search Results 1-2 of 2\n" + E + "\n5 False\n4 True", client.Call(static () =>
				{
					Open("Search,0");
					// The advanced bar opens with one row, "File or Metadata Contains", and an
					// empty operand.
					Link("linkAdvanced");
					List<string> seen = new List<string> { Look(), Click(Bar, "buttonSearch") };
					Choose(0, 0, "Document Title");
					Operand(0).Text = "Supply agreement";
					seen.Add(Click(Bar, "buttonSearch") + " " + Header);
					Ui.Click(Bar, "buttonAdd");
					Choose(0, 1, "OLD-DCC");
					Choose(1, 1, "Is Blank");
					seen.Add(Look() + " " + Click(Bar, "buttonSearch") + " " + Header);
					Ui.Get<CheckBox>(Bar, "checkAllVersions").Checked = true;
					seen.Add(Click(Bar, "buttonSearch") + " " + Header);
					Choose(0, 1, "Special Fields", "Document ID");
					Choose(1, 1, "Between");
					// Between replaces the operand with a panel whose children read ",&,", which
					// are the two empty boxes around "&".
					seen.Add(Look());
					// The first and last children of the panel are the two bounds, 1 and 3, and
					// this search finds two documents.
					Operand(1).Controls[0].Text = "1";
					Operand(1).Controls[Operand(1).Controls.Count - 1].Text = "3";
					seen.Add(Click(Bar, "buttonSearch") + " " + Header);
					Operand(0).Text = "<b";
					seen.Add(Click(Bar, "buttonSearch"));
					for (int i = 0; i < 3; i++)
						Ui.Click(Bar, "buttonAdd");
					// After three more clicks the bar has five rows and Add is hidden.
					seen.Add(Criteria.RowCount + " " + Ui.Get<Button>(Bar, "buttonAdd").Visible);
					((Button)Criteria.GetControlFromPosition(3, 4)).PerformClick();
					seen.Add(Criteria.RowCount + " " + Ui.Get<Button>(Bar, "buttonAdd").Visible);
					return string.Join("\n", seen);
				}));
			}
		}

		// A Document Type row switched to In the List and back to Equals keeps the type its list shows and searches by it.
		[Fact]
		public void DocumentTypeRowBackFromInTheListSearchesByTheShownType()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				Assert.Equal("Document Type Equals Invoice  Search Results 1-1 of 1", client.Call(static () =>
				{
					Open("Search,0");
					Link("linkAdvanced");
					// Document Type from the Invoice schema's submenu. Its operand shows the type,
					// and the operator changes after this check that type.
					Choose(0, 0, "Invoice", "Document Type");
					Choose(1, 0, "In the List");
					Choose(1, 0, "Equals");
					return Look() + " " + Click(Bar, "buttonSearch") + " " + Header;
				}));
			}
		}

		[Fact]
		public void NodeSearchSetsTheLocationAndSaveMakesASmartFolder()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				Assert.Equal("No Search Results File or Metadata Contains ; Library Location Equals General,... False\n Search Results 1-1 of 1\nSave Search True\nPlans\nPlans Smart Folder File or Metadata Contains plan; Library Location Equals General,...; Document ID >= 1", client.Call(static () =>
				{
					LibraryTree tree = Ui.Get<LibraryTree>(Ui.Main, "libraryTree");
					Open(General);
					// The folder search item works on the tree's itemNode. Here that field is set
					// to the node Open selected, because the menu item is clicked without the menu
					// being opened over a node.
					typeof(LibraryTree).GetField("itemNode", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tree, Ui.Get<TreeView>(tree, "tree").SelectedNode);
					Ui.Click(tree, "itemFolderSearch");
					// The folder search starts with the folder as Library Location, an empty text
					// row and archive unchecked.
					List<string> seen = new List<string> { Header + " " + Look() + " " + Ui.Get<CheckBox>(Bar, "checkArchive").Checked };
					Operand(0).Text = "plan";
					Ui.Click(Bar, "buttonAdd");
					Choose(0, 2, "Special Fields", "Document ID");
					Choose(1, 2, ">=");
					Operand(2).Text = "1";
					seen.Add(Click(Bar, "buttonSearch") + " " + Header);
					// Registered before Save is clicked. The dialog comes up with New chosen and
					// takes the name "Plans".
					Ui.Answer<SaveSearchForm>(f =>
					{
						seen.Add(f.Text + " " + Field<RadioButton>(f, "radioNew").Checked);
						Field<TextBox>(f, "textName").Text = "Plans";
						Field<Button>(f, "buttonOK").PerformClick();
					});
					Save.PerformClick();
					// The saved search appears as a child of the search root, found by its text.
					TreeNode root = Ui.Get<TreeView>(tree, "tree").Nodes.Cast<TreeNode>().First(n => n.Text == "Search & Smart Folders");
					seen.Add(string.Join(",", root.Nodes.Cast<TreeNode>().Select(n => n.Text)));
					// Opening the smart folder by its id shows the three rows that were saved,
					// including "Document ID >= 1".
					Open("Search,0/SmartFolder," + ((NodeTag)root.Nodes[0].Tag).Id);
					seen.Add(Header + " " + Look());
					return string.Join("\n", seen);
				}));
			}
		}
	}
}
