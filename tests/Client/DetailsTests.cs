/*
 * Drives the details panel, metadata editing, multi-edit, metadata change history and the
 * add-document details inside a started client. The client is signed in to the shared
 * Support.Server fixture. Each test opens a library location, selects grid rows by their text and
 * gathers labels, flattened grid rows and answered message boxes into one '|'-joined string for
 * comparison. The static helpers find controls by name through Ui and raise protected handlers by
 * reflection in place of user input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Tests.Support;
using TORRIVAN;
using Xunit;

namespace Tests.Client
{
	public class DetailsTests : IClassFixture<Support.Server>
	{
		/// <summary>
		/// General is the location path that LibraryTree.GotoLocation opens. Illegal is the exact
		/// message the client shows for text containing one of the listed sequences.
		/// </summary>
		internal const string General = "Library,0/Cabinet,1/Drawer,1/Folder,3", Illegal = "The text you entered contains an illegal character sequence. Illegal sequences are: <a - <z, <! and <?.";
		readonly Support.Server server;

		public DetailsTests(Support.Server server)
		{
			this.server = server;
		}

		internal static DocumentsGrid Documents => Ui.Get<DocumentsGrid>(Ui.Main, "documentsGrid");
		internal static DataGridView Grid => Ui.Get<DataGridView>(Documents, "grid");
		static DetailsPanel Panel => Ui.Get<DetailsPanel>(Ui.Main, "detailsPanel");
		internal static DataGridView Metadata(Control panel) => Ui.Get<DataGridView>(Ui.Get<Control>(panel, "details"), "grid");
		static string Name => Ui.Get<Label>(Panel, "labelName").Text;

		internal static void Open(string location) => Ui.Get<LibraryTree>(Ui.Main, "libraryTree").GotoLocation(location);

		// Selects the grid rows whose text holds one of the names; the first becomes the current row.
		internal static void Select(params string[] names)
		{
			// If no row matches, rows[0] throws. Setting CurrentCell moves the selection to that
			// row, so the other rows are selected only after it.
			DataGridViewRow[] rows = Grid.Rows.Cast<DataGridViewRow>().Where(r => names.Any(n => Rows(r).Contains(n))).ToArray();
			Grid.CurrentCell = rows[0].Cells[2];
			foreach (DataGridViewRow row in rows)
				row.Selected = true;
		}

		static void Details(string name)
		{
			Select(name);
			Ui.Click(Documents, "itemDetails");
		}

		// Raises a control's event as the user's action would.
		internal static void Invoke(object target, Type type, string method, params object[] args) =>
			type.GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(target, args);

		// A press on a cell, through the grid's own mouse handling.
		internal static void Press(DataGridView grid, int column, int row, MouseButtons button = MouseButtons.Left)
		{
			// The point is placed two pixels inside the cell's displayed rectangle so the grid's
			// hit test lands on that cell.
			System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(column, row, false);
			Invoke(grid, typeof(DataGridView), "OnMouseDown", new MouseEventArgs(button, 1, cell.X + 2, cell.Y + 2, 0));
		}

		/// <summary>
		/// A row such as a header cell "Customer" beside a value cell "Shared" flattens to
		/// "Customer=Shared". An empty value gives "Notes=".
		/// </summary>
		internal static string Rows(DataGridViewRow r) => string.Join("=", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.FormattedValue)));

		internal static string Rows(DataGridView grid) => string.Join("|", grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).Select(Rows));

		static string Summary(string name) => Rows(Ui.Get<DataGridView>(Ui.Get<PropertiesGrid>(Panel, name), "grid"));

		// Sets the value cell beside the header that starts with field, as the cell's editor would.
		internal static void Set(DataGridView grid, string field, object value)
		{
			// Matching on the start of the header lets "Document Title" find the required field's
			// "Document Title *" header. First throws when no cell matches.
			DataGridViewCell header = grid.Rows.Cast<DataGridViewRow>().SelectMany(r => r.Cells.Cast<DataGridViewCell>()).First(c => Convert.ToString(c.FormattedValue).StartsWith(field));
			grid.Rows[header.RowIndex].Cells[header.ColumnIndex + 1].Value = value;
		}

		// Runs act and answers the message boxes it shows; returns the last one's text, or "".
		internal static string Message(System.Action act)
		{
			string text = "";
			// The forms timer ticks through the message loop that the message box itself runs, so
			// each open box is found and closed with OK. The finally block stops the timer even
			// when act throws.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
				if (box != null)
				{
					text = Ui.Get<string>(box, "msgbox_text");
					box.DialogResult = DialogResult.OK;
				}
			};
			timer.Start();
			try { act(); }
			finally { timer.Dispose(); }
			return text;
		}

		/// <summary>
		/// Pressing Edit while editing saves the changes and returns any message the save shows.
		/// </summary>
		static string Save(Control panel) => Message(() => Ui.Click(panel, "buttonEdit"));

		/// <summary>
		/// Column 1 of the first row whose text starts with the name, that is, the value cell.
		/// </summary>
		static DataGridViewCell Cell(DataGridView grid, string name) => grid.Rows.Cast<DataGridViewRow>().First(r => Rows(r).StartsWith(name)).Cells[1];

		// Ends the edit under way and enters the named field's cell, as a click on it does; returns the cell's editor.
		static Control Edit(DataGridView grid, string name)
		{
			// EndEdit commits the previous editor first. DoEvents lets the change of current cell
			// settle before BeginEdit opens the new editor without selecting its text.
			grid.EndEdit();
			grid.CurrentCell = Cell(grid, name);
			Application.DoEvents();
			grid.BeginEdit(false);
			return grid.EditingControl;
		}

		void SignIn(ClientApp client) => server.SignIn(client, "admin", "admin1");

		[Fact]
		public void DocumentShowsDetailsCopiesItsLinkAndCloseHidesThePanel()
		{
			using (ClientApp client = ClientApp.Start())
			{
				SignIn(client);
				// The checked-out date uses the culture's "F" format, so the expected string is
				// built the same way. The link is cut at "/WebClient" so the host part is left
				// out. After the session ends, the panel shows "No files currently selected".
				Assert.Equal("Welcome Letter.txt|Document Name=Welcome Letter.txt|Customer=Initech|Notes=|Review Date=|Region=South|Topics="
					+ "|DCC=GEN-0002-001|Document Title=Welcome letter|Document Date=02/01/2026|OLD-DCC="
					+ "|Owner=Will Windows|Location=Projects / Alpha / Correspondence / Letters|Version=1 of 1|Document Number=4.1|Type of File=General Document"
					+ "|Checked Out Date=" + new DateTime(2026, 2, 2, 8, 0, 0).ToString("F") + " by Will Windows|True False|/WebClient/LibraryForm.aspx?docId=4|True False|True False|No files currently selected", client.Call(static () =>
				{
					Open("Library,0/Cabinet,1/Drawer,1/Category,2/Folder,2");
					Details("Welcome Letter.txt");
					List<string> seen = new List<string> { Name, Rows(Metadata(Panel)), Summary("summaryDCC"), Summary("summary1"), Summary("summary3").Split('|')[0],
						Ui.Get<Button>(Panel, "buttonEdit").Visible + " " + Ui.Get<Button>(Panel, "buttonEdit").Enabled };
					Invoke(Ui.Get<LinkLabel>(Panel, "linkDocument"), typeof(LinkLabel), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(null));
					seen.Add(Clipboard.GetText().Substring(Clipboard.GetText().IndexOf("/WebClient")));
					SplitContainer split = Ui.Get<SplitContainer>(Ui.Main, "splitDetailsPanel");
					Ui.Click(Panel, "buttonClose");
					seen.Add(split.Panel2Collapsed + " " + Ui.Get<ToolStripMenuItem>(Ui.Main, "itemViewDetails").Checked);
					Ui.Click(Ui.Main, "itemViewDetails");
					seen.Add(!split.Panel2Collapsed + " " + split.Panel2Collapsed);
					Ui.Get<LibraryTree>(Ui.Main, "libraryTree").GotoLocation(null);
					Connection.EndSession();
					seen.Add(Name);
					return string.Join("|", seen);
				}));
			}
		}

		[Fact]
		public void EditChecksRequiredFieldsAndTextThenSavesToTheServer()
		{
			using (ClientApp client = ClientApp.Start())
			{
				SignIn(client);
				// A required field shows " *" after its header. An empty title and a null page
				// count each give a missing-value message. "Box <b" is refused as an illegal
				// sequence, while "Lot <5" is accepted because a digit follows the "<". The last
				// save shows no message and the button reads Edit again.
				Assert.Equal("Document Title *=Archive box 12|Document Date *=11/20/2025|Pages *=350"
					+ "|Missing metadata value for field Document Title.|Missing metadata value for field Pages.|" + Illegal
					+ "|1 0||Edit|Archive box 13|Customer=Lot <5|Notes=Moved to shelf 3", client.Call(static () =>
				{
					Open(General);
					Details("Archive Box 12");
					Ui.Click(Panel, "buttonEdit");
					DataGridView grid = Metadata(Panel);
					List<string> seen = new List<string> { string.Join("|", Rows(grid).Split('|').Where(r => r.Contains(" *"))) };
					Set(grid, "Document Title", "");
					seen.Add(Save(Panel));
					Set(grid, "Document Title", "Archive box 13");
					Set(grid, "Pages", null);
					seen.Add(Save(Panel));
					Set(grid, "Pages", 351m);
					Set(grid, "Customer", "Box <b");
					seen.Add(Save(Panel));
					Set(grid, "Customer", "Lot <5");
					// One press on Notes opens one pop-up; a press outside it puts its text into the cell.
					Press(grid, 1, Cell(grid, "Notes").RowIndex);
					Application.DoEvents();
					MultilineEditForm[] popups = Application.OpenForms.OfType<MultilineEditForm>().ToArray();
					popups[0].Value = "Moved to shelf 3";
					// A left-button-down message (WM_LBUTTONDOWN) aimed at the Edit button goes
					// through the application's message filters the way a real press outside the
					// pop-up would.
					System.Windows.Forms.Message press = System.Windows.Forms.Message.Create(Ui.Get<Button>(Panel, "buttonEdit").Handle, 0x201, IntPtr.Zero, IntPtr.Zero);
					Application.FilterMessage(ref press);
					seen.Add(popups.Length + " " + Application.OpenForms.OfType<MultilineEditForm>().Count());
					seen.Add(Save(Panel));
					seen.Add(Ui.Get<Button>(Panel, "buttonEdit").Text);
					Details("Archive Box 12");
					seen.Add(Summary("summaryDCC").Split('|')[1].Split('=')[1]);
					seen.Add(string.Join("|", Rows(Metadata(Panel)).Split('|').Skip(1).Take(2)));
					return string.Join("|", seen);
				}));
			}
		}

		[Fact]
		public void NextAndPreviousStepThroughTheRowsAndStopAtTheEnds()
		{
			using (ClientApp client = ClientApp.Start())
			{
				SignIn(client);
				Assert.Equal("0 False True|1 True False|0 False True", client.Call(static () =>
				{
					Open(General);
					// The test starts from whichever of the two rows is first, so Previous begins
					// disabled. Next reaches the last row, which disables Next.
					Details(Rows(Grid.Rows[0]).Contains("Project Plan") ? "Project Plan.txt" : "Archive Box 12");
					Func<string> look = () => string.Join(" ", Grid.Rows.Cast<DataGridViewRow>().First(r => Rows(r).Contains(Name)).Index, Ui.Get<Button>(Panel, "buttonPrevious").Enabled, Ui.Get<Button>(Panel, "buttonNext").Enabled);
					string seen = look();
					Ui.Click(Panel, "buttonNext");
					seen += "|" + look();
					Ui.Click(Panel, "buttonPrevious");
					return seen + "|" + look();
				}));
			}
		}

		[Fact]
		public void MultiEditSavesTickedFieldsToEachDocumentAndRefusesCheckedOutOnes()
		{
			using (ClientApp client = ClientApp.Start())
			{
				SignIn(client);
				Assert.Equal("True|Customer=Shared|Customer=Shared|You are attempting to edit metadata of files that have been checked out of the library.", client.Call(static () =>
				{
					Open(General);
					Select("Project Plan.txt", "Archive Box 12");
					DocumentsGridTests.RightPress("documentsGrid", "batchMenu").Close();
					Ui.Click(Documents, "itemBatchEdit");
					MultiEditPanel panel = Ui.Get<MultiEditPanel>(Ui.Main, "multiEditPanel");
					DataGridView grid = Metadata(panel);
					List<string> seen = new List<string> { panel.Visible.ToString() };
					Set(grid, "Customer", "Shared");
					Set(grid, "Notes", "not ticked");
					int row = grid.Rows.Cast<DataGridViewRow>().First(r => Rows(r).Contains("Customer")).Index;
					// A click on column 0's content ticks Customer. Notes stays unticked, so its
					// text must not reach either document, and the expected string has no "
					// notes!".
					Invoke(grid, typeof(DataGridView), "OnCellContentClick", new DataGridViewCellEventArgs(0, row));
					Ui.Click(panel, "buttonSave");
					foreach (string name in new[] { "Project Plan.txt", "Archive Box 12" })
					{
						Details(name);
						seen.Add(Rows(Metadata(Panel)).Split('|').First(r => r.StartsWith("Customer")) + (Rows(Metadata(Panel)).Contains("not ticked") ? " notes!" : ""));
					}
					Open("Library,0/Cabinet,1/Drawer,1/Category,2/Folder,2");
					Select("Welcome Letter.txt");
					// This document is checked out, so starting an edit is refused with a message.
					seen.Add(Message(() => Ui.Click(Ui.Main, "toolEdit")));
					return string.Join("|", seen);
				}));
			}
		}

		[Fact]
		public void MetadataEditsShowChangedFieldsInBoldAndFollowTheGrid()
		{
			using (ClientApp client = ClientApp.Start())
			{
				SignIn(client);
				Assert.Equal("MetaData Change History for Supply Agreement.txt|3 rows||Customer=Acme Ltd|False True"
					+ "|Amount=$ 1,250.50*|Topics=Finance, Legal*|Customer=Acme Ltd|True True", client.Call(static () =>
				{
					Open("Library,0/Cabinet,1/Drawer,1/Category,1/Folder,1");
					Select("Supply Agreement.txt");
					Ui.Click(Documents, "itemHistory");
					Select("Supply Agreement.txt");
					Ui.Get<Button>(Ui.Main, "buttonAction2").PerformClick();
					List<string> seen = new List<string> { Ui.Get<Label>(Ui.Main, "labelHeader").Text, Grid.RowCount + " rows" };
					MetadataChangesPanel panel = Ui.Get<MetadataChangesPanel>(Ui.Main, "metadataChangesPanel");
					Action look = () =>
					{
						DataGridView grid = Metadata(panel);
						Func<DataGridViewRow, string> row = r => Rows(r) + ((r.DefaultCellStyle.Font?.Bold ?? false) ? "*" : "");
						// A bold row is marked with "*". The first version shows no bold rows.
						// After Next, only Amount and Topics are bold and both step buttons are
						// enabled.
						seen.Add(string.Join("|", grid.Rows.Cast<DataGridViewRow>().Where(r => (r.DefaultCellStyle.Font?.Bold ?? false)).Select(row)) + "|" + row(grid.Rows.Cast<DataGridViewRow>().First(r => Rows(r).StartsWith("Customer"))));
						seen.Add(Ui.Get<Button>(panel, "buttonPrevious").Enabled + " " + Ui.Get<Button>(panel, "buttonNext").Enabled);
					};
					// The double-click on column 2 of the first history row opens the metadata
					// changes panel.
					Invoke(Grid, typeof(DataGridView), "OnCellMouseDoubleClick", new DataGridViewCellMouseEventArgs(2, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)));
					look();
					Ui.Click(panel, "buttonNext");
					look();
					return string.Join("|", seen);
				}));
			}
		}

		[Fact]
		public void DialogDetailsCarriesSharedValuesAndVerifiesRequiredFieldsAndText()
		{
			using (ClientApp client = ClientApp.Start())
			{
				SignIn(client);
				Assert.Equal("GEN-0003|Customer==Notes=|Review Date=today=Region=North|Topics==="
					+ "|Invoice Number *=Value Needed=Customer *=Acme|Amount *=Value Needed=Review Date=today|Confidential=False=="
					+ "|False Missing value for field Invoice Number|False " + Illegal + "|True 9=77 1=Acme 3=5 5= 6=False", client.Call(static () =>
				{
					using (AddDocumentForm form = new AddDocumentForm("/tmp/a.txt", "/tmp/a.txt", "Word"))
					{
						form.Show();
						DialogDetails details = Ui.Get<DialogDetails>(form, "details");
						ComboBox combo = Ui.Get<ComboBox>(form, "comboChoice");
						DataGridView grid = Ui.Get<DataGridView>(details, "grid");
						// The review date defaults to today, so today's date is replaced by
						// "today" to keep the expected string fixed.
						Func<string> rows = () => Rows(grid).Replace(DateTime.Now.ToString("MM/dd/yyyy"), "today");
						List<string> seen = new List<string> { combo.Text, rows() };
						Set(grid, "Customer", "Acme");
						// Choosing another document type keeps the values shared by both field
						// sets, such as Customer and Review Date. The new type's required fields
						// ask for values.
						combo.Text = "INV-0002";
						seen.Add(rows());
						foreach (string number in new[] { null, "<b", "77" })
						{
							Set(grid, "Invoice Number", number);
							Set(grid, "Amount", 5m);
							bool ok = false;
							// The lambda sets ok while the message box is answered. The result is
							// then put ahead of the message, for example "False Missing value for
							// field Invoice Number".
							seen.Add(Message(() => ok = details.VerifyData()).Insert(0, ok + " "));
						}
						// Date values are blanked so the field list does not depend on today's
						// date.
						seen[seen.Count - 1] += string.Join(" ", details.DocumentMetadata.Select(f => f.FieldId + "=" + (f.FieldValue is DateTime ? "" : f.FieldValue)));
						return string.Join("|", seen);
					}
				}));
			}
		}

		// The date, multi-choice, check box and drop-down cells open their editors on the cell's value and store what they hold.
		[Fact]
		public void MetadataCellEditorsKeepUntouchedValuesAndStoreNewOnes()
		{
			using (ClientApp client = ClientApp.Start())
			{
				SignIn(client);
				Assert.Equal("Review Date=06/30/2026|Confidential=False|Region=West|Topics=Finance, Legal", client.Call(static () =>
				{
					Open("Library,0/Cabinet,1/Drawer,1/Category,1/Folder,1");
					Details("Supply Agreement.txt");
					Ui.Click(Panel, "buttonEdit");
					DataGridView grid = Metadata(Panel);
					// Entering and leaving the date and multi-choice editors without changes must
					// keep their stored values.
					Edit(grid, "Review Date");
					Edit(grid, "Topics");
					((CheckBox)Edit(grid, "Confidential")).CheckState = CheckState.Unchecked;
					Edit(grid, "Region").Text = "West";
					grid.EndEdit();
					Save(Panel);
					Details("Supply Agreement.txt");
					// Only the rows after the first four are kept, which are the fields whose
					// editors were used.
					return string.Join("|", Rows(Metadata(Panel)).Split('|').Skip(4));
				}));
			}
		}

		[Fact]
		public void MetadataCellsLimitWhatIsTypedAndParseByTheirFormat()
		{
			using (ClientApp client = ClientApp.Start())
			{
				SignIn(client);
				Assert.Equal("60|True False True False|1.5 null|06/30/2026 FormatException|500 First plan of the project.", client.Call(static () =>
				{
					Open("Library,0/Cabinet,1/Drawer,1/Category,1/Folder,1");
					Details("Supply Agreement.txt");
					Ui.Click(Panel, "buttonEdit");
					DataGridView grid = Metadata(Panel);
					Func<string, DataGridViewCell> cell = name => Cell(grid, name);
					List<string> seen = new List<string> { ((TextBox)Edit(grid, "Customer")).MaxLength.ToString() };
					TextBox amount = (TextBox)Edit(grid, "Amount");
					amount.Text = "12.3";
					amount.SelectionStart = 4;
					// A letter and a second point are dropped; Ctrl+V's character passes to the text box's paste.
					seen.Add(string.Join(" ", "a4.\u0016".Select(c =>
					{
						KeyPressEventArgs key = new KeyPressEventArgs(c);
						Invoke(amount, typeof(TextBox), "OnKeyPress", key);
						return key.Handled;
					})));
					// CancelEdit throws away the typed text, so the later parses read the cells'
					// own formats.
					grid.CancelEdit();
					// A null parse result is shown as "null". For example, "1,5x" is not a valid
					// amount and gives null, while "1.5" parses.
					Func<string, string, object> parse = (name, text) => cell(name).ParseFormattedValue(text, cell(name).InheritedStyle, null, null) ?? "null";
					seen.Add(parse("Amount", "1.5") + " " + parse("Amount", "1,5x"));
					seen.Add(((DateTime)parse("Review Date", "06/30/2026")).ToString("MM/dd/yyyy"));
					// The date cell accepts only its MM/dd/yyyy form, so the ISO form throws
					// FormatException.
					try { parse("Review Date", "2026-06-30"); }
					catch (FormatException e) { seen[seen.Count - 1] += " " + e.GetType().Name; }
					Open(General);
					Details("Project Plan.txt");
					Ui.Click(Panel, "buttonEdit");
					// Making Notes the current cell is enough to open its pop-up. The pop-up
					// limits text to 500 characters and starts with the stored notes.
					grid.CurrentCell = cell("Notes");
					Application.DoEvents();
					MultilineEditForm popup = Application.OpenForms.OfType<MultilineEditForm>().Last();
					seen.Add(Ui.Get<TextBox>(popup, "textValue").MaxLength + " " + popup.Value);
					popup.Close();
					return string.Join("|", seen);
				}));
			}
		}
	}
}
