/*
 * Opens the global view form and the user preferences form from a signed-in client and drives them
 * through their private controls. It checks both the form state and what the preference and user
 * services report afterwards. Columns flattens the columns grid into one string per form state.
 * Link raises a click on one of its link cells, and Service gives a proxy tied to the current
 * session so saved views can be read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tests.Support;
using TORRIVAN;
using TORRIVAN.UserPreferencesService;
using Xunit;

namespace Tests.Client
{
	// The global view form and the user preferences form.
	public class ViewsAndPreferencesTests : IClassFixture<Support.Server>
	{
		readonly Support.Server server;

		public ViewsAndPreferencesTests(Support.Server server)
		{
			this.server = server;
		}

		static UserPreferences Service()
		{
			UserPreferences service = new UserPreferences();
			Connection.AuthenticateService(service);
			return service;
		}

		// The form's state: its label, whether Add is enabled, and its columns with their links.
		static string Columns(GlobalViewForm f)
		{
			// Rows are joined by commas and cells by "/", leaving out null values. So a row
			// without Move Up or Remove links shows only the labels it has.
			DataGridView grid = Ui.Get<DataGridView>(Ui.Get<GlobalViewGrid>(f, "grid"), "grid");
			return Ui.Get<Label>(f, "labelModify").Text + " " + Ui.Get<Button>(f, "buttonAdd").Enabled + " "
				+ string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("/", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value).Where(v => v != null))));
		}

		// Clicks a link of the columns grid (1 Move Up, 2 Move Down, 3 Remove).
		static void Link(GlobalViewForm f, int row, int column)
		{
			DataGridView grid = Ui.Get<DataGridView>(Ui.Get<GlobalViewGrid>(f, "grid"), "grid");
			// DataGridViewCellEventArgs takes the column before the row, so Link(f, 1, 3) is
			// Remove on the second row.
			typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
		}

		[Fact]
		public void ColumnsAreRemovedMovedAndAddedUpToTen()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				// Removing the second row twice drops Linked and Ver, leaving ten columns, where
				// Add only warns. Removing Status lets Amount, the field shown first among 22, be
				// added last, leaving 21. Move Up on row 9 puts Amount above Location, and Move
				// Down on row 1 swaps DCC and Document Title. The first row never has links, and
				// the last has no Move Down.
				Assert.Equal("Modify Document Tray: True Document Name,Linked/Move Down/Remove,Ver/Move Up/Move Down/Remove,Status/Move Up/Move Down/Remove,DCC/Move Up/Move Down/Remove,Document Title/Move Up/Move Down/Remove,Document Date/Move Up/Move Down/Remove,Document Type/Move Up/Move Down/Remove,Last Modified/Move Up/Move Down/Remove,Owner/Move Up/Move Down/Remove,File Size/Move Up/Move Down/Remove,Location/Move Up/Remove|Modify Document Tray: True Document Name,Status/Move Down/Remove,DCC/Move Up/Move Down/Remove,Document Title/Move Up/Move Down/Remove,Document Date/Move Up/Move Down/Remove,Document Type/Move Up/Move Down/Remove,Last Modified/Move Up/Move Down/Remove,Owner/Move Up/Move Down/Remove,File Size/Move Up/Move Down/Remove,Location/Move Up/Remove|Warning: You have reached the limit to the maximum number of columns that can be displayed for this view. Please remove an existing column before adding a new one.|22 Amount|Modify Document Tray: True Document Name,DCC/Move Down/Remove,Document Title/Move Up/Move Down/Remove,Document Date/Move Up/Move Down/Remove,Document Type/Move Up/Move Down/Remove,Last Modified/Move Up/Move Down/Remove,Owner/Move Up/Move Down/Remove,File Size/Move Up/Move Down/Remove,Location/Move Up/Move Down/Remove,Amount/Move Up/Remove 21|Modify Document Tray: True Document Name,Document Title/Move Down/Remove,DCC/Move Up/Move Down/Remove,Document Date/Move Up/Move Down/Remove,Document Type/Move Up/Move Down/Remove,Last Modified/Move Up/Move Down/Remove,Owner/Move Up/Move Down/Remove,File Size/Move Up/Move Down/Remove,Amount/Move Up/Move Down/Remove,Location/Move Up/Remove|-1,-2,-3,-4,-51,-49,-52,-6,-12,-26,-24,3,-5", client.Call(static () =>
				{
					List<string> seen = new List<string>();
					Ui.Answer<GlobalViewForm>(f =>
					{
						Ui.Get<ComboBox>(f, "comboView").SelectedValue = "DTR";
						seen.Add(Columns(f));
						for (int i = 0; i < 2; i++) Link(f, 1, 3);
						seen.Add(Columns(f));
						// The reply is armed before Add, which at ten columns shows the limit
						// warning instead of adding a column.
						Reply limit = Ui.AnswerMessageBox();
						Ui.Click(f, "buttonAdd");
						seen.Add(limit.ToString());
						Link(f, 1, 3);
						ComboBox fields = Ui.Get<ComboBox>(f, "comboField");
						seen.Add(fields.Items.Count + " " + fields.Text);
						Ui.Click(f, "buttonAdd");
						seen.Add(Columns(f) + " " + fields.Items.Count);
						Link(f, 9, 1);
						Link(f, 1, 2);
						seen.Add(Columns(f));
						Ui.Click(f, "buttonOK");
					});
					Ui.Click(Ui.Main.Controls.Find("libraryTree", true)[0], "itemPreferencesView");
					// After OK, the saved DTR view is read back from the service as field ids.
					seen.Add(string.Join(",", Service().GetCustomView("DTR").Select(c => c.FieldId)));
					return string.Join("|", seen);
				}));
			}
		}

		[Fact]
		public void ViewColumnsAreLoadedSavedAndReset()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				Assert.Equal("Please Select,Checked Out Documents,Document Alerts,Document Reminders,Document Tray,Folder List,Linked Document List,My Favourites,Recently Accessed,Recently Added,Search Results,Virtual Folder|No view selected False |Modify Folder List: True Document Name,Linked/Move Down/Remove,Ver/Move Up/Move Down/Remove,Status/Move Up/Move Down/Remove,DCC/Move Up/Move Down/Remove,Document Title/Move Up/Move Down/Remove,Document Date/Move Up/Move Down/Remove,Document Type/Move Up/Move Down/Remove,Last Modified/Move Up/Move Down/Remove,Owner/Move Up/Move Down/Remove,File Size/Move Up/Move Down/Remove,Location/Move Up/Remove|19|-1,-2,-3,-4,-7,-8,-9,-49,-51,-52,-6,-12,-26,-24,-5 50|Modify Folder List: True Document Name,Linked/Move Down/Remove,Ver/Move Up/Move Down/Remove,Status/Move Up/Move Down/Remove,DCC/Move Up/Move Down/Remove,Document Title/Move Up/Move Down/Remove,Document Date/Move Up/Move Down/Remove,Document Type/Move Up/Move Down/Remove,Last Modified/Move Up/Move Down/Remove,Owner/Move Up/Move Down/Remove,File Size/Move Up/Move Down/Remove,Location/Move Up/Remove|-1,-3,-4,-7,-8,-9,-49,-51,-52,-6,-12,-26,-24,-5", client.Call(static () =>
				{
					List<string> seen = new List<string>();
					Ui.Answer<GlobalViewForm>(f =>
					{
						ComboBox views = Ui.Get<ComboBox>(f, "comboView");
						// The view list starts with Please Select. With that selected, the label
						// reads No view selected, Add is off and the grid is empty.
						seen.Add(string.Join(",", views.Items.Cast<object>().Select(i => views.GetItemText(i))));
						seen.Add(Columns(f));
						views.SelectedValue = "FLD";
						seen.Add(Columns(f));
						seen.Add(Ui.Get<ComboBox>(f, "comboField").Items.Count.ToString());
						Ui.Click(f, "buttonApply");
						// Apply stores the FLD view on the server, which is read back here with
						// its page size.
						seen.Add(string.Join(",", Service().GetCustomView("FLD").Select(c => c.FieldId)) + " " + Service().GetViewPageSize("FLD"));
						// Reset leaves the form showing the same columns but changes the stored
						// list, which then holds one field id fewer.
						Ui.Click(f, "buttonReset");
						seen.Add(Columns(f));
						seen.Add(string.Join(",", Service().GetCustomView("FLD").Select(c => c.FieldId)));
						Ui.Click(f, "buttonCancel");
					});
					Ui.Click(Ui.Main.Controls.Find("libraryTree", true)[0], "itemPreferencesView");
					return string.Join("|", seen);
				}));
			}
		}

		[Fact]
		public void UserDetailsAreCheckedAndSaved()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				Assert.Equal("admin True Ada Admin admin@example.test Records Example Ltd|textName Missing required value True|textSurname Missing required value True|textEmail Missing required value True|Change Password|False|[ ] Admin", client.Call(static () =>
				{
					List<string> seen = new List<string>();
					Ui.Answer<UserPreferencesForm>(f =>
					{
						Func<string, TextBox> box = name => Ui.Get<TextBox>(f, name);
						seen.Add(string.Join(" ", box("textLogin").Text, box("textLogin").ReadOnly, box("textName").Text, box("textSurname").Text, box("textEmail").Text, box("textDepartment").Text, box("textCompany").Text));
						// Each required box is emptied in turn. Apply flags it through the error
						// provider and the form stays open. The old text is then put back so the
						// next check fails only on its own box.
						foreach (string name in new[] { "textName", "textSurname", "textEmail" })
						{
							string was = box(name).Text;
							box(name).Text = "";
							Ui.Click(f, "buttonApply");
							seen.Add(name + " " + Ui.Get<ErrorProvider>(f, "errorProvider").GetError(box(name)) + " " + f.Visible);
							box(name).Text = was;
						}
						// The password dialog is armed before buttonPassword and cancelled after
						// its title is recorded.
						Ui.Answer<SetPasswordForm>(p => { seen.Add(p.Text); Ui.Click(p, "buttonCancel"); });
						Ui.Click(f, "buttonPassword");
						// A single space passes the required check. OK closes the form, and the
						// service then returns that space as the first name, shown as "[ ]".
						box("textName").Text = " ";
						box("textWork").Text = "555-0100";
						Ui.Click(f, "buttonOK");
						seen.Add(f.Visible.ToString());
					});
					Ui.Click(Ui.Main, "itemPreferences");
					UserGroupManagerServiceDetails(seen);
					return string.Join("|", seen);
				}));
			}
		}

		[Fact]
		public void DomainUserDetailsAreReadOnlyAndOkOnlyCloses()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				Assert.Equal("dora Dora Domain Sales|0 editable boxes|False False|False", client.Call(static (string url) =>
				{
					// The session of a domain user, as a domain logon would give it.
					TORRIVAN.SessionManagerService.SessionManager manager = new TORRIVAN.SessionManagerService.SessionManager { Url = url + "WebServices/SessionManager.asmx" };
					// Starts a domain-user session with the first stored domain and writes it into
					// Connection's private static sessionInfo field, so the form opens as that
					// user without a logon through the UI. The URL comes in as an argument because
					// the lambda is static.
					typeof(Connection).GetField("sessionInfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
						.SetValue(null, manager.GetSessionInfo(manager.StartSessionForDomainUser("dora", "dora1", manager.GetStoredDomains()[0].Id, true)));
					List<string> seen = new List<string>();
					Ui.Answer<UserPreferencesForm>(f =>
					{
						Func<string, TextBox> box = name => Ui.Get<TextBox>(f, name);
						seen.Add(string.Join(" ", box("textLogin").Text, box("textName").Text, box("textSurname").Text, box("textDepartment").Text));
						// Counts the form's private TextBox fields that are not read-only; the
						// expected count is zero.
						seen.Add(f.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Where(x => x.FieldType == typeof(TextBox)).Count(x => !((TextBox)x.GetValue(f)).ReadOnly) + " editable boxes");
						seen.Add(Ui.Get<ComboBox>(f, "comboCountry").Enabled + " " + Ui.Get<Button>(f, "buttonPassword").Enabled);
						// Here an emptied name raises no error, and OK simply closes the form.
						box("textName").Text = "";
						Ui.Click(f, "buttonOK");
						seen.Add(f.Visible.ToString());
					});
					Ui.Click(Ui.Main, "itemPreferences");
					return string.Join("|", seen);
				}, server.Url));
			}
		}

		static void UserGroupManagerServiceDetails(List<string> seen)
		{
			TORRIVAN.UserGroupManagerService.UserGroupManager service = new TORRIVAN.UserGroupManagerService.UserGroupManager();
			Connection.AuthenticateService(service);
			// Reads the signed-in user's stored details from the server. The first name is wrapped
			// in brackets so that surrounding spaces stay visible.
			var user = service.GetLocalUserDetails(Connection.UserGuid);
			seen.Add("[" + user.FirstName + "] " + user.LastName);
		}
	}
}
