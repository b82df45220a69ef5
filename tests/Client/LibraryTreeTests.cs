/*
 * Drives the client's library tree as a user would, through its controls and menus, and checks
 * what it shows against the library service. The static Library helpers find controls by name
 * through Ui.Get, walk TreeView nodes by label paths and raise mouse events by reflection to open
 * context menus. They also call LibraryStructureManager directly to build uniquely named cabinets
 * and to probe folders for documents. Each test signs in through the shared Support.Server, runs
 * its steps inside client.Call, gathers what it sees into one joined string and compares it with a
 * single expected value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Support;
using TORRIVAN;
using TORRIVAN.LibraryStructureManagerService;
using Xunit;
using static Tests.Client.Library;

namespace Tests.Client
{
	// The library tree as a user drives it: nodes found by their labels, menus opened by a right click.
	public static class Library
	{
		/// <summary>
		/// Looked up by name on every access, so it is always the main form's current tree.
		/// </summary>
		public static LibraryTree Tree => Ui.Get<LibraryTree>(Ui.Main, "libraryTree");

		static TreeView View(LibraryTree tree) => Ui.Get<TreeView>(tree, "tree");

		// The node at a path of labels, "Library/Projects/Alpha", expanding the nodes above it as a user would.
		public static TreeNode Node(string path, LibraryTree tree = null)
		{
			// A null tree means the main form's tree; Pick passes a location picker's tree.
			TreeNodeCollection nodes = View(tree ?? Tree).Nodes;
			TreeNode node = null;
			foreach (string label in path.Split('/'))
			{
				// A node is expanded only when the walk goes on past it, so the last label stays
				// as it is. A trailing "/" adds an empty label: "Library/Administration/" expands
				// Administration, then stops.
				node?.Expand();
				if (label.Length == 0)
					break;
				// The first node with exactly that label is taken. A missing label anywhere makes
				// the whole result null.
				node = nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == label);
				if (node == null)
					return null;
				nodes = node.Nodes;
			}
			return node;
		}

		// The labels of the roots, or of a node's children once it is expanded.
		public static string Children(string path = null) => string.Join(",", (path == null ? View(Tree).Nodes : Node(path + "/").Nodes).Cast<TreeNode>().Select(n => n.Text));

		// Right-clicks the node's label: its menu opens, as the tree's Opening handler sets it up.
		public static ContextMenuStrip RightClick(string path)
		{
			TreeView view = View(Tree);
			TreeNode node = Node(path);
			// Scrolls the node into view so its Bounds give a point the tree can hit-test.
			node.EnsureVisible();
			Rectangle bounds = node.Bounds;
			// Three pixels into the label and halfway down its height, so the point falls on the
			// node's text.
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Right, 1, bounds.X + 3, bounds.Y + bounds.Height / 2, 0);
			// OnMouseDown and OnMouseUp are protected on Control, so they are called by reflection
			// to raise the events of a real click.
			foreach (string raise in new[] { "OnMouseDown", "OnMouseUp" })
				typeof(Control).GetMethod(raise, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { e });
			// Exactly one of these menus must be visible after the click; Single throws on none or
			// several.
			return new[] { "menuLibrary", "menuCabinet", "menuDrawer", "menuCategory", "menuFolder", "menuMyTelneTia", "menuSearch", "menuVirtual" }
				.Select(m => Ui.Get<ContextMenuStrip>(Tree, m)).Single(m => m.Visible);
		}

		// The menu's items as shown, hidden ones left out; the menu closes.
		public static string Items(string path)
		{
			ContextMenuStrip menu = RightClick(path);
			menu.Close();
			return string.Join(",", menu.Items.Cast<ToolStripItem>().Where(i => i.Available).Select(i => i.Text));
		}

		// Right-clicks the node and clicks the menu item.
		public static void Menu(string path, string item)
		{
			// The menu opened here is the one whose item Ui.Click then clicks by name.
			RightClick(path);
			Ui.Click(Tree, item);
		}

		// Fills a library dialog's name box and clicks OK.
		public static void Ok(Form form, string name = null)
		{
			// Without a name the box keeps its text, as in the move dialogs, which only need OK.
			if (name != null)
				Ui.Get<TextBox>(form, "textName").Text = name;
			Ui.Click(form, "buttonOK");
		}

		// Selects the node at the path in a location picker's own tree.
		public static void Pick(LocationPickerForm form, string path)
		{
			// The picker's tree is read from its private field, so Node walks that tree and not
			// the main one.
			LibraryTree picker = (LibraryTree)typeof(LocationPickerForm).GetField("libraryTree", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
			View(picker).SelectedNode = Node(path, picker);
		}

		// The paths of the expanded nodes, as a user sees them open.
		public static string Expanded(TreeNodeCollection nodes = null, string parent = "") => string.Join(",", (nodes ?? View(Tree).Nodes).Cast<TreeNode>().Where(n => n.IsExpanded)
			.Select(n => parent + n.Text + (Expanded(n.Nodes, parent + n.Text + "/") is string inner && inner.Length > 0 ? "," + inner : "")));

		/// <summary>
		/// The password is the login with "1" appended: "admin" signs in with "admin1".
		/// </summary>
		public static ClientApp SignIn(Support.Server server, string login)
		{
			ClientApp client = ClientApp.Start();
			server.SignIn(client, login, login + "1");
			return client;
		}

		public static LibraryStructureManager Service()
		{
			LibraryStructureManager service = new LibraryStructureManager();
			// Each call gives a new authenticated service, so tests change the server beside the
			// client's back.
			Connection.AuthenticateService(service);
			return service;
		}

		// A cabinet of its own in the Library: drawers One and Two, a folder group Group; in One the folders Loose (empty),
		// Grouped (in Group) and Filled (copies of Projects/Alpha/General, with its documents). Gives the cabinet's name.
		public static string Fixture()
		{
			LibraryStructureManager service = Service();
			// Eight hex digits of a new GUID keep cabinet names apart among tests that share one
			// server.
			string name = "Cabinet " + Guid.NewGuid().ToString("N").Substring(0, 8);
			service.AddCabinet(name, 1, new[] { new Guid("20000000-0000-0000-0000-000000000001") }, false);
			// The id is found by the new name; Single throws if that name occurs twice.
			int cabinet = service.GetTreeStructure().Single(c => c.CabinetName == name).CabinetId;
			service.AddDrawer(cabinet, "One");
			service.AddDrawer(cabinet, "Two");
			service.AddCategory(cabinet, "Group");
			// The first drawer and first category returned are taken as One and Group.
			int one = service.GetCabinetStructure(cabinet).Drawers[0].DrawerId, group = service.GetCategoriesForCabinet(cabinet)[0].CategoryId;
			// Loose and Filled pass -1 where Grouped passes the group's id, and they show beside
			// Group directly under the drawer.
			service.AddFolder(one, -1, "Loose", new Guid[0]);
			service.CopyFolder(3, one, group, "Grouped");
			service.CopyFolder(3, one, -1, "Filled");
			// Reloaded so the client's tree shows the cabinet made through the service.
			Tree.ReloadLibrary();
			return name;
		}

		// Whether the server holds documents in the folder: a removal without force refuses a folder that has some.
		public static bool HasDocuments(string path)
		{
			int id = ((NodeTag)Node(path).Tag).Id;
			// On an empty folder this removal succeeds and the folder is gone, so the probe
			// changes the server.
			try { Service().RemoveFolder(id, false); }
			catch (Exception) { return true; }
			return false;
		}
	}

	/// <summary>
	/// One Support.Server is shared by all tests in the class; each test makes its own cabinets
	/// where it changes the tree.
	/// </summary>
	public class LibraryTreeTests : IClassFixture<Support.Server>
	{
		readonly Support.Server server;

		public LibraryTreeTests(Support.Server server) => this.server = server;

		[Fact]
		public void LogonBuildsTheRootsByPermissionAndDrawersLoadWhenExpanded()
		{
			using (ClientApp client = SignIn(server, "admin"))
			{
				Assert.Equal("Outbox (Send to Library),My TelneTia,Search & Smart Folders,My Virtual Folders,Library,Library Archive"
					+ "|Request a Document ID,My Favorites,Checked Out Documents,Document Alerts,Document Reminders,Recently Accessed,Recently Added"
					+ "|Finance,Empty|Expanding...|Invoices|Invoices 2026|", client.Call(static () =>
					{
						// FirstNode of Finance is read before Children expands it, so it is still
						// the "Expanding..." placeholder. Children then shows Invoices, and the
						// empty drawer gives an empty string.
						string seen = string.Join("|", Children(), Children("My TelneTia"), Children("Library/Administration"), Node("Library/Administration/Finance").FirstNode.Text);
						return string.Join("|", seen, Children("Library/Administration/Finance"), Children("Library/Administration/Finance/Invoices"), Children("Library/Administration/Empty"));
					}));
				// StartsWith, because other tests add cabinets to the shared server.
				Assert.StartsWith("Projects,Administration", client.Call(static () => Children("Library")));
				Assert.StartsWith("Archive 2020", client.Call(static () => Children("Library Archive")));
			}
		}

		// What the server's permissions leave of the roots and the menus, for the account that may only view and download.
		[Fact]
		public void TheReaderSeesNeitherOutboxSearchNorVirtualFoldersAndNoChangesInTheMenus()
		{
			using (ClientApp client = SignIn(server, "reader"))
				Assert.Equal("My TelneTia,Library,Library Archive|Request a Document ID,My Favorites,Document Alerts,Document Reminders,Recently Accessed"
					+ "|Open,Reload|Open Cabinet,Properties|Open Drawer|Open Folder Group|Open Folder,Properties,Alert Me of Changes|folder_ro", client.Call(static () => string.Join("|",
						Children(), Children("My TelneTia"), Items("Library"), Items("Library/Projects"), Items("Library/Projects/Alpha"),
						Items("Library/Projects/Alpha/Contracts"), Items("Library/Projects/Alpha/Contracts/Agreements"), Node("Library/Projects/Alpha/General").ImageKey)));
		}

		// Collapsed nodes hide their expanded children from what is saved.
		[Fact]
		public void TheExpandedNodesComeBackAtTheNextLogon()
		{
			using (ClientApp client = SignIn(server, "windows"))
			{
				client.Call(static () =>
				{
					// Node expands Library, Projects and Alpha on its way down, so all of them
					// come back expanded.
					Node("Library/Projects/Alpha/Contracts").Expand();
					Node("Library Archive/Archive 2020/Old projects").Expand();
					// Collapsing Library Archive keeps its expanded descendants out of what is
					// saved. Old projects then shows its placeholder again at the next logon.
					Node("Library Archive").Collapse();
					Ui.Click(Ui.Main, "itemLogoff");
					return Children();
				});
				// The same client signs in again after logging off.
				server.SignIn(client, "windows", "windows1");
				Assert.Equal("Library,Library/Projects,Library/Projects/Alpha,Library/Projects/Alpha/Contracts|Expanding...", client.Call(static () =>
					Expanded() + "|" + Node("Library Archive/Archive 2020/Old projects").FirstNode.Text));
			}
		}

		[Fact]
		public void RootMenusOpenReloadAndSearchAndContainerMenusOpen()
		{
			using (ClientApp client = SignIn(server, "admin"))
				Assert.Equal("True|True|True|True|Search & Smart Folders|True", client.Call(static () =>
				{
					string name = "Reloaded " + Guid.NewGuid().ToString("N");
					Service().AddCabinet(name, 1, new Guid[0], false);
					// The same name is added twice; the second, with true, is the one expected
					// under Library Archive.
					Service().AddCabinet(name, 1, new Guid[0], true);
					// Collapsed first so that Open visibly expands it.
					Node("Library").Collapse();
					Menu("Library", "itemLibraryOpen");
					List<string> seen = new List<string> { Node("Library").IsExpanded.ToString() };
					Menu("Library", "itemLibraryReload");
					Menu("Library Archive", "itemLibraryReload");
					seen.Add(Children("Library").EndsWith(name).ToString());
					seen.Add(Children("Library Archive").EndsWith(name).ToString());
					Node("Library/Administration").Collapse();
					Menu("Library/Administration", "itemCabinetOpen");
					seen.Add(Node("Library/Administration").IsExpanded.ToString());
					Menu("Library", "itemLibrarySearch");
					seen.Add(Ui.Get<TreeView>(Tree, "tree").SelectedNode.Text);
					Menu("Library/Administration/Finance", "itemDrawerOpen");
					seen.Add(Node("Library/Administration/Finance").IsExpanded.ToString());
					return string.Join("|", seen);
				}));
		}

		[Fact]
		public void CabinetsDrawersAndFoldersAreAddedThroughTheirForms()
		{
			using (ClientApp client = SignIn(server, "admin"))
				Assert.Equal("Cabinet Properties|General Document|True|Drawer Properties|D1|Folder Properties|(none)|F1|False|True", client.Call(static () =>
				{
					string name = "Added " + Guid.NewGuid().ToString("N");
					List<string> seen = new List<string>();
					Ui.Answer<CabinetPropertiesForm>(f =>
					{
						seen.Add(f.Text);
						seen.Add(Ui.Get<ComboBox>(f, "comboChoice").Text);
						Ok(f, name);
					});
					Menu("Library", "itemLibraryAddCabinet");
					seen.Add(Children("Library").EndsWith(name).ToString());
					Ui.Answer<DrawerPropertiesForm>(f => { seen.Add(f.Text); Ok(f, "D1"); });
					Menu("Library/" + name, "itemCabinetAddDrawer");
					seen.Add(Children("Library/" + name));
					name = "Library/" + name;
					Ui.Answer<FolderPropertiesForm>(f => { seen.Add(f.Text); seen.Add(Ui.Get<ComboBox>(f, "comboChoice").Text); Ok(f, "F1"); });
					Menu(name + "/D1", "itemDrawerAddFolder");
					seen.Add(Children(name + "/D1"));
					// Substring(8) drops "Library/", which is eight characters long.
					name = name.Substring(8) + " archived";
					Ui.Answer<CabinetPropertiesForm>(f => Ok(f, name));
					Menu("Library Archive", "itemLibraryAddCabinet");
					// Expected False: the archived cabinet appears only under Library Archive.
					seen.Add(Children("Library").Contains(name).ToString());
					seen.Add(Children("Library Archive").EndsWith(name).ToString());
					return string.Join("|", seen);
				}));
		}

		// The name must not be empty nor hold markup; nothing is saved until it passes.
		[Fact]
		public void AnEmptyOrMarkedUpNameIsRefused()
		{
			using (ClientApp client = SignIn(server, "admin"))
				Assert.Equal("Drawer Properties: Please enter a name.|Invalid Text Entered|One,Two", client.Call(static () =>
				{
					string name = Fixture();
					List<string> seen = new List<string>();
					Ui.Answer<DrawerPropertiesForm>(f =>
					{
						foreach (string text in new[] { " ", "<b>x" })
						{
							// The answer is set up before the click that opens the message box.
							Reply reply = Ui.AnswerMessageBox();
							Ok(f, text);
							// The text is kept only when the caption is the form's title. The
							// blank name gives "Drawer Properties: Please enter a name.", and the
							// markup gives the caption alone.
							seen.Add(reply.Caption + (reply.Caption == f.Text ? ": " + reply.Text : ""));
						}
						// After both refusals the form is cancelled, so the cabinet keeps only One
						// and Two.
						Ui.Click(f, "buttonCancel");
					});
					Menu("Library/" + name, "itemCabinetAddDrawer");
					seen.Add(Children("Library/" + name));
					return string.Join("|", seen);
				}));
		}

		[Fact]
		public void PropertiesRenameAndAFolderMovedToAnotherGroupStaysSelected()
		{
			using (ClientApp client = SignIn(server, "admin"))
				Assert.Equal("Uno|Gruppe|Gruppe,Filled|Grouped,Renamed|Cab/Uno/Gruppe/Renamed", client.Call(static () =>
				{
					// After the rename the cabinet is "Cab" plus its old name, so the later paths
					// use that.
					string name = Fixture(), path = "Library/Cab" + name;
					Ui.Answer<CabinetPropertiesForm>(f => Ok(f, "Cab" + name));
					Menu("Library/" + name, "itemCabinetProperties");
					Ui.Answer<DrawerPropertiesForm>(f => Ok(f, "Uno"));
					Menu(path + "/One", "itemDrawerProperties");
					List<string> seen = new List<string> { Children(path).Split(',')[0] };
					Ui.Answer<CategoryPropertiesForm>(f => Ok(f, "Gruppe"));
					Menu(path + "/Uno/Group", "itemCategoryProperties");
					seen.Add(Children(path + "/Uno").Split(',')[0]);
					// Loose is selected before its properties change, so the test checks that
					// selection follows it into Gruppe.
					Ui.Get<TreeView>(Tree, "tree").SelectedNode = Node(path + "/Uno/Loose");
					Ui.Answer<FolderPropertiesForm>(f =>
					{
						ComboBox groups = Ui.Get<ComboBox>(f, "comboChoice");
						groups.SelectedIndex = groups.FindStringExact("Gruppe");
						Ok(f, "Renamed");
					});
					Menu(path + "/Uno/Loose", "itemFolderProperties");
					seen.Add(Children(path + "/Uno"));
					seen.Add(Children(path + "/Uno/Gruppe"));
					// Per the expected value, "CabCabinet 1a2b3c4d / Uno / Gruppe / Renamed"
					// becomes "Cab/Uno/Gruppe/Renamed".
					seen.Add(Tree.SelectedNodePath.Replace(" / ", "/").Replace(name, ""));
					return string.Join("|", seen);
				}));
		}

		[Fact]
		public void ManageFolderGroupsAddsAndRenamesAndTheLibraryReloads()
		{
			using (ClientApp client = SignIn(server, "admin"))
				Assert.Equal("Manage Folder Groups|Group|Group,Extra|Group|Renamed group,Extra|Renamed group,Loose,Filled", client.Call(static () =>
				{
					string name = "Library/" + Fixture();
					List<string> seen = new List<string>();
					Ui.Answer<ManageCategoriesForm>(f =>
					{
						ListBox list = Ui.Get<ListBox>(f, "listCategories");
						TextBox text = Ui.Get<TextBox>(f, "textName");
						Func<string> items = () => string.Join(",", list.Items.Cast<object>().Select(list.GetItemText));
						seen.Add(f.Text);
						seen.Add(items());
						text.Text = "Extra";
						Ui.Click(f, "buttonAdd");
						seen.Add(items());
						// Selecting the first group puts its name, "Group", into the name box.
						list.SelectedIndex = 0;
						seen.Add(text.Text);
						text.Text = "Renamed group";
						Ui.Click(f, "buttonRename");
						seen.Add(items());
						// Cancel closes the form, but the add and the rename already reached the
						// tree.
						Ui.Click(f, "buttonCancel");
					});
					Menu(name, "itemCabinetCategories");
					seen.Add(Children(name + "/One"));
					return string.Join("|", seen);
				}));
		}

		[Fact]
		public void FoldersGroupsAndDrawersMoveWhereTheyArePicked()
		{
			using (ClientApp client = SignIn(server, "admin"))
				Assert.Equal("Move Folder: Please select a drawer.|Group,Filled|Loose|Move Folder Group|Filled|Group,Loose|Move Drawer|One|One,Two,Two", client.Call(static () =>
				{
					string name = "Library/" + Fixture(), other = "Library/" + Fixture();
					List<string> seen = new List<string>();
					Ui.Answer<MoveObjectForm>(f =>
					{
						// OK with no drawer picked raises "Please select a drawer."; the second
						// OK, after Pick, moves the folder.
						Reply reply = Ui.AnswerMessageBox();
						Ok(f);
						seen.Add(reply.ToString());
						Pick(f, name + "/Two");
						Ok(f);
					});
					Menu(name + "/One/Loose", "itemFolderMove");
					seen.Add(Children(name + "/One"));
					seen.Add(Children(name + "/Two"));
					Ui.Answer<MoveObjectForm>(f => { seen.Add(f.Text); Pick(f, name + "/Two"); Ok(f); });
					Menu(name + "/One/Group", "itemCategoryMove");
					seen.Add(Children(name + "/One"));
					seen.Add(Children(name + "/Two"));
					// The drawer goes to the second fixture cabinet, which then lists One, Two and
					// Two.
					Ui.Answer<MoveObjectForm>(f => { seen.Add(f.Text); Pick(f, other); Ok(f); });
					Menu(name + "/Two", "itemDrawerMove");
					seen.Add(Children(name));
					seen.Add(Children(other));
					return string.Join("|", seen);
				}));
		}

		// A copy takes the documents along; a clone only the structure.
		[Theory]
		[InlineData("Copy", "True")]
		[InlineData("Clone", "False")]
		public void CabinetsDrawersGroupsAndFoldersAreCopiedOrClonedWhereTheyArePicked(string operation, string documents)
		{
			using (ClientApp client = SignIn(server, "admin"))
				Assert.Equal(operation + " Cabinet|One,Two|Group,Loose,Filled|" + operation + " Drawer|One|One,Two,Three|Group,Loose,Filled|"
					+ operation + " Folder Group|Grouped|" + string.Join("|", Enumerable.Repeat(documents, operation == "Copy" ? 4 : 3)), client.Call(static operation =>
				{
					string name = "Library/" + Fixture(), copy = name + " " + operation;
					bool clone = operation == "Clone";
					List<string> seen = new List<string>();
					// Substring(8) strips "Library/" to leave the cabinet's name.
					Ui.Answer<CopyCabinetForm>(f => { seen.Add(f.Text); Ok(f, copy.Substring(8)); });
					Menu(name, clone ? "itemCabinetClone" : "itemCabinetCopy");
					seen.Add(Children(copy));
					seen.Add(Children(copy + "/One"));
					// The name box's prefilled text is recorded before it is replaced by "Three".
					Ui.Answer<CopyObjectForm>(f => { seen.Add(f.Text); seen.Add(Ui.Get<TextBox>(f, "textName").Text); Pick(f, name); Ok(f, "Three"); });
					Menu(name + "/One", clone ? "itemDrawerClone" : "itemDrawerCopy");
					seen.Add(Children(name));
					seen.Add(Children(name + "/Three"));
					Ui.Answer<CopyObjectForm>(f => { seen.Add(f.Text); Pick(f, name + "/Two"); Ok(f); });
					Menu(name + "/One/Group", clone ? "itemCategoryClone" : "itemCategoryCopy");
					seen.Add(Children(name + "/Two/Group"));
					// Only a copy copies Filled on its own, so a copy checks four folders and a
					// clone three, as Enumerable.Repeat expects.
					if (!clone)
					{
						Ui.Answer<CopyObjectForm>(f => { Pick(f, name + "/Two"); Ok(f); });
						Menu(name + "/One/Filled", "itemFolderCopy");
					}
					// The null entry, used for a clone, is filtered out before the checks.
					foreach (string folder in new[] { copy + "/One/Filled", name + "/Three/Filled", name + "/Two/Group/Grouped", clone ? null : name + "/Two/Filled" }.Where(f => f != null))
						seen.Add(HasDocuments(folder).ToString());
					return string.Join("|", seen);
				}, operation));
		}

		// Only a container that is not empty asks first; Cancel keeps it.
		[Fact]
		public void RemovingAsksOnlyForWhatIsNotEmpty()
		{
			using (ClientApp client = SignIn(server, "admin"))
				Assert.Equal("Group,Filled|Warning: You are about to delete a Folder|Group,Filled|Warning: You are about to delete a Folder|Group|Warning: You are about to delete a Folder Group||One|Warning: You are about to delete a Cabinet|False", client.Call(static () =>
				{
					string name = Fixture(), path = "Library/" + name;
					List<string> seen = new List<string>();
					Action<string, string, DialogResult?> remove = (node, item, answer) =>
					{
						// A null answer means no message box is expected, so none is set up.
						Reply reply = answer == null ? null : Ui.AnswerMessageBox(answer.Value);
						Menu(path + node, item);
						if (reply != null)
							seen.Add(reply.Caption + ": " + reply.Text.Split('.')[0]);
						// The path length chooses what to list: "/One/Loose" lists drawer One,
						// "/Two" (four characters) lists the cabinet, and "" lists the Library.
						seen.Add(Children(node.Length > 4 ? path + "/One" : node.Length > 0 ? path : "Library"));
					};
					remove("/One/Loose", "itemFolderDelete", null);
					remove("/One/Filled", "itemFolderDelete", DialogResult.Cancel);
					remove("/One/Filled", "itemFolderDelete", DialogResult.OK);
					remove("/One/Group", "itemCategoryDelete", DialogResult.OK);
					remove("/Two", "itemDrawerDelete", null);
					remove("", "itemCabinetDelete", DialogResult.OK);
					// The Library's children depend on other tests, so the last entry becomes
					// whether this cabinet's name is still among them.
					seen[seen.Count - 1] = seen[seen.Count - 1].Split(',').Contains(name).ToString();
					return string.Join("|", seen);
				}));
		}
	}
}
