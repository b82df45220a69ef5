/*
 * Drives the membership panel of the cabinet and folder property dialogs in a signed-in client and
 * checks the text the panel shows. Each test signs in through Run and opens a dialog through
 * Dialog, which registers its handler before the menu click so that the handler runs while the
 * form is showing. Look and List then render the panel's labels and lists into one string, which
 * is compared with the expected text. Pick selects exactly one entry of the groups list, so the
 * users list shows only that entry's users. All tests share one server fixture, so a test that
 * saves a cabinet gives it a fresh name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tests.Support;
using TORRIVAN;
using Xunit;
using static Tests.Client.Library;

namespace Tests.Client
{
	// The membership panel of the cabinet and folder dialogs, opened from the library tree's menus.
	public class MembershipTests : IClassFixture<Support.Server>
	{
		/// <summary>
		/// Created once by xUnit for the whole class and shared by every test in it.
		/// </summary>
		readonly Support.Server server;

		public MembershipTests(Support.Server server) => this.server = server;

		/// <summary>
		/// GetItemText is used so that each entry reads as the list displays it. An empty list
		/// gives the empty string, as in "Current Members of Cabinet: |".
		/// </summary>
		static string List(MembershipPanel p, string list) => string.Join(",", Ui.Get<ListBox>(p, list).Items.Cast<object>().Select(Ui.Get<ListBox>(p, list).GetItemText));

		// The labels and lists as the user sees them: members | groups | users, or the offers alone.
		static string Look(MembershipPanel p, bool members = true) => (members ? Ui.Get<Label>(p, "labelMembers").Text + ": " + List(p, "listMembers") + "|" : "")
			+ Ui.Get<Label>(p, "labelGroups").Text + ": " + List(p, "listGroups") + "|" + Ui.Get<Label>(p, "labelUsers").Text + ": " + List(p, "listUsers");

		// Picks only the group, department or company at index i.
		static void Pick(MembershipPanel p, int i)
		{
			ListBox groups = Ui.Get<ListBox>(p, "listGroups");
			// Clearing first leaves index i as the only selection; otherwise the entry picked
			// before it would stay selected alongside it.
			groups.ClearSelected();
			groups.SetSelected(i, true);
		}

		// Opens the dialog from the node's menu item and lets work use its panel; the dialog is then cancelled.
		static string Dialog<T>(string path, string item, Func<T, MembershipPanel, string> work) where T : Form
		{
			// Stays null if the handler never runs, so a dialog that did not open makes the test
			// see null.
			string seen = null;
			Ui.Answer<T>(f =>
			{
				seen = work(f, Ui.Get<MembershipPanel>(f, "membershipPanel"));
				// work may already have closed the form, as the saving test does. Cancel is
				// clicked only while the form still shows, so the dialog never stays open and
				// unsaved changes are dropped.
				if (f.Visible)
					Ui.Click(f, "buttonCancel");
			});
			Menu(path, item);
			return seen;
		}

		/// <summary>
		/// Each call uses a fresh client that is signed in as login, and the using block disposes
		/// it even when work throws.
		/// </summary>
		string Run(string login, Func<string> work)
		{
			using (ClientApp client = SignIn(server, login))
				return client.Call(work);
		}

		[Fact]
		public void MembersShowAndTheOthersAreOfferedByGroupDepartmentOrCompany()
		{
			// After the grouping combo moves to index 1 (departments), Pick(p, 2) selects Sales,
			// because All Departments is 0 and Records is 1. That gives the third line, "All
			// Users,Rita Reader"; index 2 then does the same among the companies and picks Other
			// Co.
			Assert.Equal("Current Members of Cabinet: Records Team (group),Dora Domain (user)|Available TelneTia Groups: All TelneTia Groups,Readers|Eligible Users in TelneTia Group Group: All Users,Rita Reader"
				+ "\nAvailable Departments: All Departments,Records,Sales|Eligible Users in Department Group: All Users,Ada Admin,Rita Reader,Will Windows"
				+ "\nAll Users,Rita Reader\nAvailable Companies: All Companies,Example Ltd,Other Co|Eligible Users in Company Group: All Users,Will Windows", Run("admin", static () =>
					Dialog<CabinetPropertiesForm>("Library/Administration", "itemCabinetProperties", (f, p) =>
					{
						List<string> seen = new List<string> { Look(p) };
						ComboBox by = Ui.Get<ComboBox>(p, "comboGroupBy");
						by.SelectedIndex = 1;
						// The members part is left out because changing the grouping does not
						// change it.
						seen.Add(Look(p, false));
						Pick(p, 2);
						seen.Add(List(p, "listUsers"));
						by.SelectedIndex = 2;
						Pick(p, 2);
						seen.Add(Look(p, false));
						return string.Join("\n", seen);
					})));
		}

		// Added members leave the offers, removed ones come back; OK saves the members on the server.
		[Fact]
		public void GroupsAndUsersAreAddedAndRemovedAndSaved()
		{
			Assert.Equal("Current Members of Cabinet: |Available TelneTia Groups: All TelneTia Groups,Records Team,Readers|Eligible Users in TelneTia Group Group: All Users,Ada Admin,Will Windows,Rita Reader"
				+ "|All Users,Rita Reader|Readers (group)|All TelneTia Groups,Records Team|All Users,Ada Admin,Will Windows|Readers (group),Ada Admin (user),Will Windows (user)|All Users"
				+ "|True|Readers (group),Will Windows (user)|All Users,Ada Admin|False|20000000-0000-0000-0000-000000000002,10000000-0000-0000-0000-000000000003", Run("admin", static () =>
				{
					// The name is unique so that the saved cabinet can be found among the server's
					// cabinets afterwards.
					string name = "Members " + Guid.NewGuid().ToString("N");
					List<string> seen = new List<string>();
					Dialog<CabinetPropertiesForm>("Library", "itemLibraryAddCabinet", (f, p) =>
					{
						seen.Add(Look(p));
						// Index 2 of "All TelneTia Groups,Records Team,Readers" is Readers, so its
						// users are "All Users,Rita Reader".
						Pick(p, 2);
						seen.Add(List(p, "listUsers"));
						Ui.Click(p, "buttonAddGroups");
						seen.AddRange(new[] { List(p, "listMembers"), List(p, "listGroups"), List(p, "listUsers") });
						Ui.Click(p, "buttonAddUsers");
						seen.AddRange(new[] { List(p, "listMembers"), List(p, "listUsers") });
						// Index 1 of the members list is Ada Admin (user). Removing her brings her
						// back into the users list and leaves Remove disabled, giving "True"
						// before and "False" after.
						Ui.Get<ListBox>(p, "listMembers").SetSelected(1, true);
						seen.Add(Ui.Get<Button>(p, "buttonRemove").Enabled.ToString());
						Ui.Click(p, "buttonRemove");
						seen.AddRange(new[] { List(p, "listMembers"), List(p, "listUsers"), Ui.Get<Button>(p, "buttonRemove").Enabled.ToString() });
						Ok(f, name);
						return null;
					});
					// Single throws unless exactly one cabinet carries the name.
					int id = Service().GetTreeStructure().Single(c => c.CabinetName == name).CabinetId;
					// The members as the server stored them, which are the two left after the
					// removal.
					seen.Add(string.Join(",", Service().GetCabinetMembers(id)));
					return string.Join("|", seen);
				}));
		}

		[Fact]
		public void WhoMayNotEditSeesTheMembersOnly()
		{
			// A reader sees the members, but the grouping combo and Add button are hidden, the
			// members list cannot be selected, the name is read-only and OK is disabled.
			Assert.Equal("Records Team (group),Readers (group)|False|False|None|True|False", Run("reader", static () =>
				Dialog<CabinetPropertiesForm>("Library/Projects", "itemCabinetProperties", (f, p) => string.Join("|", List(p, "listMembers"),
					Ui.Get<ComboBox>(p, "comboGroupBy").Visible, Ui.Get<Button>(p, "buttonAddUsers").Visible,
					Ui.Get<ListBox>(p, "listMembers").SelectionMode, Ui.Get<TextBox>(f, "textName").ReadOnly, Ui.Get<Button>(f, "buttonOK").Enabled))));
		}

		// A folder offers only its cabinet's groups and users; users who are cabinet members by themselves come under "All".
		[Fact]
		public void AFolderOffersOnlyItsCabinetsMembers()
		{
			// Pick(p, 1) selects Records Team, giving "All Users,Ada Admin,Will Windows". Under
			// departments, Pick(p, 2) gives "All Users,Dora Domain".
			Assert.Equal("Current Members of Folder: |Available TelneTia Groups: All TelneTia Groups,Records Team|Eligible Users in TelneTia Group Group: All Users,Ada Admin,Dora Domain,Will Windows"
				+ "|All Users,Ada Admin,Will Windows|All Users,Dora Domain", Run("admin", static () =>
					Dialog<FolderPropertiesForm>("Library/Administration/Finance", "itemDrawerAddFolder", (f, p) =>
					{
						string seen = Look(p);
						Pick(p, 1);
						seen += "|" + List(p, "listUsers");
						Ui.Get<ComboBox>(p, "comboGroupBy").SelectedIndex = 1;
						Pick(p, 2);
						return seen + "|" + List(p, "listUsers");
					})));
		}
	}
}
