/*
 * Drives the Connection Options dialog inside a started client. Each test opens the dialog from
 * the main menu through Options, works its controls by name and joins what it saw with '|'. It
 * compares that string with an expected one, then checks what OK wrote to the options file or to
 * the registry's Run key. The work runs inside the client through client.Call, using static
 * lambdas whose only input is the argument passed along.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;
using Tests.Support;
using TORRIVAN;
using Xunit;

namespace Tests.Client
{
	public class ConnectionOptionsTests
	{
		/// <summary>
		/// The server URL element as the options file stores it. The normalised URL entered in the
		/// first test must be saved in exactly this form.
		/// </summary>
		const string Url = "<serverUrl>http://localhost/tel</serverUrl>";

		// Opens Connection Options from the File menu and lets edit work the dialog.
		static void Options(Action<ConnectionOptionsForm> edit)
		{
			// The handler is registered before the click, so it is already waiting when the click
			// opens the dialog.
			Ui.Answer(edit);
			Ui.Click(Ui.Main, "itemConnection");
		}

		static T Get<T>(Form f, string name) => Ui.Get<T>(f, name);

		static void Fill(Form f, string url, string user, string password, string confirm)
		{
			Get<TextBox>(f, "textServerUrl").Text = url;
			Get<TextBox>(f, "textUserName").Text = user;
			Get<TextBox>(f, "textPassword").Text = password;
			Get<TextBox>(f, "textConfirmPassword").Text = confirm;
		}

		/// <summary>
		/// The Run entry named TORRIVAN in the current user's registry, or null when it is absent.
		/// </summary>
		static string RunValue() => (string)Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").GetValue("TORRIVAN");

		[Fact]
		public void OkChecksTheFieldsSavesTheOptionsAndNamesTheUserInTheLogonMenus()
		{
			using (ClientApp client = ClientApp.Start())
			{
				Assert.Equal("Connection Options for " + Environment.UserName + "|textServerUrl No value entered|textServerUrl Incorrect URL|textServerUrl Incorrect URL"
					+ "|textUserName No value entered|textPassword No value entered|textConfirmPassword Password confirmation failed|False|Logon to TelneTia Server as anna",
					client.Call(static () =>
					{
						List<string> seen = new List<string>();
						Options(f =>
						{
							seen.Add(f.Text);
							Get<RadioButton>(f, "radioLocal").Checked = true;
							foreach (string[] values in new[] { new[] { " ", "anna", "pw", "pw" }, new[] { "server/x", "anna", "pw", "pw" }, new[] { "ftp://x", "anna", "pw", "pw" },
								new[] { "http://x", "", "pw", "pw" }, new[] { "http://x", "anna", "", "" }, new[] { "http://x", "anna", "pw", "Pw" }, new[] { @" http:\\localhost\tel ", "anna", "pw", "pw" } })
							{
								Fill(f, values[0], values[1], values[2], values[3]);
								Ui.Click(f, "buttonOK");
								foreach (string box in new[] { "textServerUrl", "textUserName", "textPassword", "textConfirmPassword" })
									if (Get<ErrorProvider>(f, "errorProvider").GetError(Get<Control>(f, box)) != "")
										seen.Add(box + " " + Get<ErrorProvider>(f, "errorProvider").GetError(Get<Control>(f, box)));
							}
							seen.Add(f.Visible.ToString());
						});
						seen.Add(Ui.Get<ToolStripMenuItem>(Ui.Main, "itemLogon").Text);
						return string.Join("|", seen);
					}));
				// The file must hold the normalised URL, the user name and a password element, but
				// not the password in plain text.
				string saved = File.ReadAllText(ClientApp.OptionsFile);
				Assert.Contains(Url, saved);
				Assert.Contains("<userName>anna</userName>", saved);
				Assert.Contains("<password>", saved);
				Assert.DoesNotContain("<password>pw</password>", saved);
			}
		}

		[Fact]
		public void BrowseSetsTheDownloadFolderAndCancelKeepsIt()
		{
			// The trailing slash is trimmed so the expected strings match the folder as stored and
			// shown.
			string folder = Path.GetTempPath().TrimEnd('/'), chosen = Path.Combine(folder, "chosen");
			using (ClientApp client = ClientApp.Start("<torrivanOptions><downloadPath>" + folder + "</downloadPath>" + Url + "</torrivanOptions>"))
			{
				// The first browse reports the dialog's description and the current folder, then
				// OK picks the chosen path. The second browse offers "/elsewhere" but cancels, so
				// the chosen path stays in place.
				Assert.Equal("Please select the default folder for downloaded files|" + folder + "|" + chosen + "|" + chosen, client.Call(static path =>
				{
					List<string> seen = new List<string>();
					Options(f =>
					{
						foreach (string pick in new[] { path, "/elsewhere" })
						{
							Ui.When(d => d.GetType().Name == "DialogForm", d =>
							{
								FolderBrowserDialog dialog = Ui.Get<FolderBrowserDialog>(d, "owner");
								if (seen.Count == 0)
									seen.Add(dialog.Description + "|" + dialog.SelectedPath);
								dialog.SelectedPath = pick;
								Ui.Click(dialog, seen.Count == 1 ? "okButton" : "cancelButton");
								seen.Add(Get<TextBox>(f, "textDownloadPath").Text);
							});
							Ui.Click(f, "buttonBrowse");
							// The handler reads the text box before the browse returns, so the
							// entry is read again once the click has finished.
							seen[seen.Count - 1] = Get<TextBox>(f, "textDownloadPath").Text;
						}
						Ui.Click(f, "buttonOK");
					});
					return string.Join("|", seen);
				}, chosen));
				Assert.Contains("<downloadPath>" + chosen + "</downloadPath>", File.ReadAllText(ClientApp.OptionsFile));
			}
		}

		[Fact]
		public void AutoLogonNeedsAutoRunAndWindowsLogonGreysTheCredentials()
		{
			using (ClientApp client = ClientApp.Start())
			{
				// Auto logon without auto run is shown cleared, and the user name box starts
				// disabled under Windows logon. Ticking auto logon under local logon also ticks
				// auto run. Clearing auto run clears auto logon, and Windows logon greys all three
				// credential boxes. Even so, the user name typed under Windows logon is still
				// saved with all three flags.
				Assert.Equal("False False False|True True True|False False False|True True True|False False False", client.Call(static () =>
				{
					// As a hand-edited options.dat would have it (which would also log on at start).
					Connection.Options.AutoLogin = true;
					Connection.Options.ServerUrl = "http://localhost/tel";
					List<string> seen = new List<string>();
					Options(f =>
					{
						CheckBox autoRun = Get<CheckBox>(f, "checkAutoRun"), autoLogin = Get<CheckBox>(f, "checkAutoLogin");
						Action look = () => seen.Add(string.Join(" ", autoRun.Checked, autoLogin.Checked, Get<TextBox>(f, "textUserName").Enabled));
						look();
						Get<RadioButton>(f, "radioLocal").Checked = true;
						autoLogin.Checked = true;
						look();
						autoRun.Checked = false;
						Get<RadioButton>(f, "radioWindows").Checked = true;
						look();
						autoLogin.Checked = true;
						Get<RadioButton>(f, "radioLocal").Checked = true;
						look();
						Get<RadioButton>(f, "radioWindows").Checked = true;
						Get<TextBox>(f, "textUserName").Text = "anna";
						seen.Add(string.Join(" ", Get<TextBox>(f, "textUserName").Enabled, Get<TextBox>(f, "textPassword").Enabled, Get<TextBox>(f, "textConfirmPassword").Enabled));
						Ui.Click(f, "buttonOK");
					});
					return string.Join("|", seen);
				}));
				Assert.Matches("<startUp autoRun=\"1\" autoLogin=\"1\" windowsAuth=\"1\">\\s*<userName>anna</userName>", File.ReadAllText(ClientApp.OptionsFile));
			}
		}

		[Fact]
		public void AutoRunWritesTheRunEntryOnLoadAndSaveAndOffDeletesIt()
		{
			using (ClientApp client = ClientApp.Start("<torrivanOptions><startUp autoRun=\"1\" windowsAuth=\"1\" />" + Url + "</torrivanOptions>"))
				Assert.Equal("True|null|True", client.Call(static () =>
				{
					// The expected entry is the client's quoted path followed by /tray. Because
					// the start-up options already have autoRun on, loading them must have written
					// this entry.
					string entry = "\"" + typeof(Program).Assembly.Location + "\" /tray", seen = (RunValue() == entry).ToString();
					foreach (bool on in new[] { false, true })
					{
						Options(f =>
						{
							Get<CheckBox>(f, "checkAutoRun").Checked = on;
							Ui.Click(f, "buttonOK");
						});
						seen += "|" + (RunValue() == null ? "null" : (RunValue() == entry).ToString());
					}
					return seen;
				}));
		}

		[Fact]
		public void TestConnectionToAnAddressWhereNothingListensFails()
		{
			// Binding to port 0 gets a free port, and stopping the listener leaves nothing
			// listening on it.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/tel";
			listener.Stop();
			using (ClientApp client = ClientApp.Start())
				Assert.Equal("Warning: Connection failed.|Warning: Connection failed.|Warning: Connection failed.", client.Call(static url =>
				{
					List<string> seen = new List<string>();
					Options(f =>
					{
						// Windows logon, then no credentials, then a user name and password.
						foreach (string user in new[] { null, "", "anna" })
						{
							Get<RadioButton>(f, user == null ? "radioWindows" : "radioLocal").Checked = true;
							Fill(f, url, user, user, user);
							// The answer is set up before Test is pressed. Windows logon, empty
							// credentials and real credentials must each end in the same failure
							// warning.
							Reply reply = Ui.AnswerMessageBox();
							Ui.Click(f, "buttonTest");
							seen.Add(reply.ToString());
						}
						Ui.Click(f, "buttonCancel");
					});
					return string.Join("|", seen);
				}, url));
		}
	}
}
