/*
 * Tests the client's start-up with auto-logon, its single-instance launch, the tray, the error
 * boxes, logon, logoff, the session check and the service proxies; a second class tests password
 * changes. Options builds the options.dat text that ClientApp.Start hands to the client.
 * WaitForBox and WaitFor poll the client's UI thread through Call every 100 ms for up to 30 s,
 * because the boxes and states appear asynchronously. Later posts an action through Poster so that
 * its exceptions take the path of a click's, into the global handler. Tests that need a second
 * session reach the server's services directly, each with its own cookie container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Tests.Support;
using TORRIVAN;
using TORRIVAN.SessionManagerService;
using Xunit;

namespace Tests.Client
{
	// Start-up with auto-logon, the single instance, the tray, global errors, logon, logoff, keep-alive and service calls.
	public class SessionJobsTests : IClassFixture<Support.Server>
	{
		/// <summary>
		/// The caption and text a logon gets once the server has accepted the account; tests use it
		/// as the end of every logon that passes the account checks.
		/// </summary>
		internal const string NotActivated = "System Not Activated: The TelneTia system is not activated. Please contact your system administrator to enable the license.";
		readonly Support.Server server;

		public SessionJobsTests(Support.Server server)
		{
			this.server = server;
		}

		// options.dat with the server URL and a logon (a user and password, or null for the Windows account).
		internal static string Options(string url, string user, string password, bool autoLogin = false) =>
			"<torrivanOptions><startUp" + (autoLogin ? " autoRun=\"1\" autoLogin=\"1\"" : "") + (user == null ? " windowsAuth=\"1\">" : "><userName>" + user + "</userName><password>"
			+ Convert.ToBase64String(Encoding.UTF8.GetBytes(password)) + "</password>") + "</startUp><serverUrl>" + url + "</serverUrl></torrivanOptions>";

		/// <summary>
		/// The connection label, read as "Connected" or "Not Connected".
		/// </summary>
		internal static string Status() => Ui.Get<ToolStripStatusLabel>(Ui.Main, "statusLabelConnection").Text;

		static TreeView Tree => Ui.Get<TreeView>(Ui.Get<LibraryTree>(Ui.Main, "libraryTree"), "tree");

		/// <summary>
		/// Searches depth-first and stops at the first match, checking each node before its
		/// children and an earlier sibling's subtree before a later sibling. Returns null if no
		/// node matches.
		/// </summary>
		static TreeNode Node(TreeNodeCollection nodes, string text) =>
			nodes.Cast<TreeNode>().Select(n => n.Text == text ? n : Node(n.Nodes, text)).FirstOrDefault(n => n != null);

		/// <summary>
		/// Read from Connection's private static sessionInfo. Reading it without a session throws.
		/// </summary>
		static string SessionId => ((SessionInfo)typeof(Connection).GetField("sessionInfo", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).SessionId;

		// Ends the client's session on the server, as a timeout or an administrator would.
		static bool EndOnServer()
		{
			// A proxy authenticated as the client's carries the client's session cookie, so
			// EndSession ends this client's own session.
			SessionManager manager = new SessionManager();
			Connection.AuthenticateService(manager);
			manager.EndSession(SessionId);
			// Returns true so the call can be chained with && inside one Call.
			return true;
		}

		// Runs a user's action from a message of the message loop, as a click arrives, so that its errors reach the global
		// handler (a Timer's would not: Mono fires ticks outside the window procedure).
		static bool Later(Action action)
		{
			// The action is kept on the one shared instance, so only one posted action can be
			// pending at a time.
			Poster.Instance.Action = action;
			// Mono's internal XplatUI.PostMessage, found by reflection through its name and its
			// four parameters.
			MethodInfo post = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethods(BindingFlags.NonPublic | BindingFlags.Static).First(m => m.Name == "PostMessage" && m.GetParameters().Length == 4);
			// The message number is converted to the enum type that PostMessage takes. Reading
			// Handle creates the window on the calling thread, which is the client's UI thread
			// inside Call.
			post.Invoke(null, new object[] { Poster.Instance.Handle, Enum.ToObject(post.GetParameters()[1].ParameterType, Poster.Message), IntPtr.Zero, IntPtr.Zero });
			return true;
		}

		class Poster : Control
		{
			/// <summary>
			/// The number WndProc reacts to; every other message goes to the base procedure.
			/// </summary>
			public const int Message = 0x8000;
			public static readonly Poster Instance = new Poster();
			public Action Action;

			protected override void WndProc(ref Message m)
			{
				if (m.Msg == Message)
					Action();
				else
					base.WndProc(ref m);
			}
		}

		// The open message box as "caption: text", closed; null while there is none.
		static string CloseBox()
		{
			// The last visible box is found by its type name, so it is the topmost one if several
			// are open.
			Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
			if (box == null)
				return null;
			// Setting DialogResult on a modal form closes it.
			box.DialogResult = DialogResult.OK;
			return box.Text + ": " + Ui.Get<string>(box, "msgbox_text");
		}

		internal static string WaitForBox(ClientApp client)
		{
			// 300 tries 100 ms apart come to about 30 s; null means no box appeared in that time.
			for (int i = 0; i < 300; i++, Thread.Sleep(100))
			{
				string box = client.Call(static () => CloseBox());
				if (box != null)
					return box;
			}
			return null;
		}

		static T WaitFor<T>(ClientApp client, Func<T> look, T expected)
		{
			T seen = default(T);
			// Returns the last value seen even when it never matched, so that the assertion shows
			// what was actually there.
			for (int i = 0; i < 300 && !Equals(seen = client.Call(look), expected); i++)
				Thread.Sleep(100);
			return seen;
		}

		static string FreeUrl()
		{
			// Port 0 lets the system choose a free port. The listener is stopped at once, so
			// nothing listens at the returned URL and connecting to it fails.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/tel";
			listener.Stop();
			return url;
		}

		[Theory]
		[InlineData("admin", true)]
		[InlineData(null, true)]
		[InlineData("admin", false)]
		public void AutoLogonAtStartEndsAtTheLicenceCheckOrInTheGlobalHandler(string user, bool serverUp)
		{
			// The password is user + "1", so admin gets "admin1"; with a null user Options writes
			// a Windows logon and drops the password. When the server is up the logon reaches the
			// licence check; otherwise the connection error goes through the global handler.
			using (ClientApp client = ClientApp.Start(Options(serverUp ? server.Url : FreeUrl(), user, user + "1", true)))
			{
				Assert.Equal(serverUp ? NotActivated : "Connection Error: Cannot connect to the TelneTia server. Please try again or check your network settings.", WaitForBox(client));
				Assert.Equal("Not Connected", client.Call(static () => Status()));
			}
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void SecondLaunchBringsTheRunningWindowToTheFrontOrShowsWhyNot(bool unreachable)
		{
			using (ClientApp client = ClientApp.Start())
			{
				string registry = client.Call(static unreachable =>
				{
					// The window is minimized and closed, yet the client keeps running, as
					// client.Ended(0) shows at the end.
					Ui.Main.WindowState = FormWindowState.Minimized;
					Ui.Main.Close();
					// If unreachable, the registry points the single-instance service at a port
					// where nothing listens.
					if (unreachable)
						using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\TelneTia\TORRIVAN"))
							key.SetValue("FocService", FreeUrl().Replace("http:", "tcp:").Replace("/tel", "/FocService"));
					// The location of Mono's registry store is returned, so that the second domain
					// reads the same keys.
					return (string)typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler").GetField("user_store", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
				}, unreachable);
				// The second domain uses the same base directory, so it loads the same client
				// assembly.
				AppDomain second = AppDomain.CreateDomain("second", null, AppDomain.CurrentDomain.BaseDirectory, null, false);
				try
				{
					string box = ((Launch)second.CreateInstanceAndUnwrap(typeof(Launch).Assembly.FullName, typeof(Launch).FullName)).Run(registry);
					// An unreachable first instance yields a box that reports an exception;
					// otherwise the second launch shows no box.
					if (unreachable)
						Assert.Contains("Exception", box);
					else
						Assert.Null(box);
				}
				finally
				{
					AppDomain.Unload(second);
				}
				if (unreachable)
					Assert.False(client.Call(static () => Ui.Main.Visible));
				else
					Assert.Equal("True|Normal", WaitFor(client, static () => Ui.Main.Visible + "|" + Ui.Main.WindowState, "True|Normal"));
				Assert.False(client.Ended(0));
			}
		}

		[Fact]
		public void ActionAfterTheServerEndedTheSessionShowsSessionClosedAndDisconnects()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				// The session ends first, and the posted click then finds it gone.
				client.Call(static () => EndOnServer() && Later(() => Ui.Click(Ui.Main, "itemReload")));
				Assert.Equal("Session Closed: Your TelneTia session was closed. Please log in again to continue.", WaitForBox(client));
				// Disconnecting also empties the tree.
				Assert.Equal("Not Connected|0", WaitFor(client, static () => Status() + "|" + Tree.Nodes.Count, "Not Connected|0"));
			}
		}

		[Fact]
		public void ErrorOfTheServerShowsServerErrorAndStaysConnected()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				// Another user removes the drawer "Empty" meanwhile; this user then opens it.
				SessionManager manager = server.SessionManager();
				// A cookie container of its own keeps this second admin session apart from the
				// client's session.
				manager.CookieContainer = new CookieContainer();
				manager.StartSession("admin", "admin1", true);
				new TORRIVAN.LibraryStructureManagerService.LibraryStructureManager { Url = server.Url + "WebServices/LibraryStructureManager.asmx", CookieContainer = manager.CookieContainer }.RemoveDrawer(4, false);
				// Expanding the node makes the client ask the server for the removed drawer, which
				// fails on the server. The client stays connected.
				client.Call(static () => Later(() => Node(Tree.Nodes, "Empty").Expand()));
				Assert.Equal("Server Error: An unexpected error occured in the TelneTia Server. Please try again or contact your system administrator.", WaitForBox(client));
				Assert.Equal("Connected", client.Call(static () => Status()));
			}
		}

		[Fact]
		public void LogonWhereNothingListensShowsConnectionErrorAndWhereHtmlAnswersUnexpectedError()
		{
			// A web server that answers the one request with a page.
			TcpListener html = new TcpListener(IPAddress.Loopback, 0);
			html.Start();
			string htmlUrl = "http://127.0.0.1:" + ((IPEndPoint)html.LocalEndpoint).Port + "/tel";
			// Reads header lines up to the blank line, then as many body characters as
			// Content-Length gives, and answers with a page whose body is the 33 bytes declared.
			Thread serve = new Thread(() =>
			{
				try
				{
					using (TcpClient client = html.AcceptTcpClient())
					using (StreamReader request = new StreamReader(client.GetStream(), Encoding.ASCII))
					{
						int length = 0;
						for (string line; (line = request.ReadLine()) != "";)
							if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
								length = int.Parse(line.Substring(15));
						request.ReadBlock(new char[length], 0, length);
						byte[] page = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nContent-Length: 33\r\nConnection: close\r\n\r\n<html><body>Welcome</body></html>");
						client.GetStream().Write(page, 0, page.Length);
					}
				}
				catch (Exception) { }
			});
			serve.Start();
			try
			{
				foreach (string[] url in new[] { new[] { FreeUrl(), "Connection Error: Cannot connect to the TelneTia server. Please try again or check your network settings." },
					new[] { htmlUrl, "Unexpected Error: An unexpected error occured in the TelneTia Desktop Application. Please try again." } })
					using (ClientApp client = ClientApp.Start(Options(url[0], "admin", "admin1")))
					{
						client.Call(static () => Later(() => Ui.Click(Ui.Main, "itemLogon")));
						Assert.Equal(url[1], WaitForBox(client));
						Assert.Equal("Not Connected", client.Call(static () => Status()));
					}
			}
			finally
			{
				html.Stop();
				// Stopping the listener must have ended the serving thread within 5 s.
				Assert.True(serve.Join(5000));
			}
		}

		static NotifyIcon TrayIcon => Ui.Get<NotifyIcon>(Ui.Main, "trayIcon");

		// The tray's tooltip (the percentage as N), its icon, and whether Pause All and Resume All are offered.
		static string Tray() => System.Text.RegularExpressions.Regex.Replace(TrayIcon.Text, "\\d+%", "N%") + "|" + (TrayIcon.Visible && TrayIcon.Icon != null)
			+ "|" + Ui.Get<ToolStripMenuItem>(Ui.Main, "itemTrayPauseAll").Available + "|" + Ui.Get<ToolStripMenuItem>(Ui.Main, "itemTrayResumeAll").Available;

		/// <summary>
		/// Single throws unless exactly one transfer is listed.
		/// </summary>
		static TransferedFile Transfer => Ui.Get<List<TransferedFile>>(TransferManager.Instance, "transferedFiles").Single();

		[Fact]
		public void TrayShowsTheTransferAndPausesAndResumesAll()
		{
			string path = Path.GetTempFileName();
			// 24 << 20 is 25,165,824 bytes, large enough for the transfer to be paused partway
			// through.
			File.WriteAllBytes(path, new byte[24 << 20]);
			try
			{
				using (ClientApp client = ClientApp.Start())
				{
					server.SignIn(client, "admin", "admin1");
					Assert.Equal("Connected to TelneTia|True|False|False", WaitFor(client, static () => Tray(), "Connected to TelneTia|True|False|False"));
					client.Call(static path =>
					{
						TransferManager.Instance.AddDocument(new FileInformation(TransferManager.Instance.GetNextFileId()) { LocalPath = path, DocumentName = "Tray.bin", FolderId = 3, DocumentSchemaId = 1, DCC = "GEN-0003" });
						return true;
					}, path);
					Assert.Equal("Connected: Sending to TelneTia N% Complete|True|True|False", WaitFor(client, static () => Tray(), "Connected: Sending to TelneTia N% Complete|True|True|False"));
					// Pause All first moves the transfer to Pausing; it becomes Paused only after
					// the chunk in flight has arrived.
					Assert.Equal(TransferState.Pausing, client.Call(static () =>
					{
						Ui.Click(Ui.Main, "itemTrayPauseAll");
						return Transfer.State;
					}));
					// Paused once the chunk in flight is in.
					Assert.Equal(TransferState.Paused + "|Connected to TelneTia|True|False|True", WaitFor(client, static () => Transfer.State + "|" + Tray(), TransferState.Paused + "|Connected to TelneTia|True|False|True"));
					// No bytes are added over 500 ms, and the count lies between 1 and the file
					// size minus one, so the pause came mid-file.
					long sent = client.Call(static () => Transfer.TransferedSize);
					Thread.Sleep(500);
					Assert.Equal(sent, client.Call(static () => Transfer.TransferedSize));
					Assert.InRange(sent, 1, (24 << 20) - 1);
					// Resume All makes the transfer Active at once, and it then runs to Completed.
					Assert.Equal(TransferState.Active, client.Call(static () =>
					{
						Ui.Click(Ui.Main, "itemTrayResumeAll");
						return Transfer.State;
					}));
					Assert.Equal(TransferState.Completed + "|Connected to TelneTia|True|False|False", WaitFor(client, static () => Transfer.State + "|" + Tray(), TransferState.Completed + "|Connected to TelneTia|True|False|False"));
				}
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void TestConnectionWithALogonStartsAndEndsASessionOrShowsTheLoginError()
		{
			using (ClientApp client = ClientApp.Start())
				Assert.Equal("Connection successful.|Login Failed|Your TelneTia Account Has Been Disabled|Connection successful.", client.Call(static url =>
				{
					List<string> seen = new List<string>();
					Ui.Answer<ConnectionOptionsForm>(f =>
					{
						Ui.Get<RadioButton>(f, "radioLocal").Checked = true;
						// An Information box shows its text, while any other box shows only its
						// caption. The wrong password gives "Login Failed"; the newpass account
						// also tests successfully.
						foreach (string[] logon in new[] { new[] { "admin", "admin1" }, new[] { "admin", "wrong" }, new[] { "disabled", "disabled1" }, new[] { "newpass", "newpass1" } })
						{
							Ui.Get<TextBox>(f, "textServerUrl").Text = url;
							Ui.Get<TextBox>(f, "textUserName").Text = logon[0];
							Ui.Get<TextBox>(f, "textPassword").Text = Ui.Get<TextBox>(f, "textConfirmPassword").Text = logon[1];
							// Registered before the click, so the box the test shows is answered
							// and recorded.
							Reply reply = Ui.AnswerMessageBox();
							Ui.Click(f, "buttonTest");
							seen.Add(reply.Caption == "Information" ? reply.Text : reply.Caption);
						}
						Ui.Click(f, "buttonCancel");
					});
					Ui.Click(Ui.Main, "itemConnection");
					return string.Join("|", seen);
				}, server.Url));
		}

		[Fact]
		public void LogonStopsAtTheLicenceCheckOrShowsTheLoginErrorOfTheAccount()
		{
			using (ClientApp client = ClientApp.Start(Options(server.Url, "admin", "admin1")))
				Assert.Equal("System Not Activated|System Not Activated|Login Failed|Your TelneTia Account Has Been Disabled|Your TelneTia Account Has Expired|Your Password Has Expired"
					+ "|Your TelneTia Account Has No Groups Assigned|Warning: Maximum User Sessions Have been reached|You Have Exceeded Allowed Logon Attempts|Not Connected", client.Call(static () =>
					{
						List<string> seen = new List<string>();
						// "admin:wrong" gives user admin with the password "wrong". Any other name
						// gets name + "1", so "disabled" uses "disabled1". Null selects the
						// Windows logon.
						foreach (string login in new[] { "admin", null, "admin:wrong", "disabled", "expired", "pwexpired", "nogroups", "nolicence", "locked" })
						{
							Connection.Options.LoginWindows = login == null;
							Connection.Options.LoginUserName = login?.Split(':')[0];
							Connection.Options.LoginPassword = login?.Contains(":") == true ? "wrong" : login + "1";
							Reply reply = Ui.AnswerMessageBox();
							Ui.Click(Ui.Main, "itemLogon");
							seen.Add(reply.Caption);
						}
						// None of the logons leaves the client connected.
						seen.Add(Status());
						return string.Join("|", seen);
					}));
		}

		[Fact]
		public void LogonAsTakesAUserOrADomainUser()
		{
			using (ClientApp client = ClientApp.Start(Options(server.Url, "admin", "admin1")))
				Assert.Equal("Logon As|TelneTia,EXAMPLE|No value entered|Login Failed|System Not Activated|Login Failed|System Not Activated|True", client.Call(static () =>
				{
					List<string> seen = new List<string>();
					// The domain combo offers the local accounts and EXAMPLE. OK with an empty
					// user name sets "No value entered" on the name box.
					Ui.Answer<LoginForm>(f =>
					{
						ComboBox domain = Ui.Get<ComboBox>(f, "comboDomain");
						seen.Add(f.Text + "|" + string.Join(",", domain.Items.Cast<object>()));
						Ui.Click(f, "buttonOK");
						seen.Add(Ui.Get<ErrorProvider>(f, "errorProvider").GetError(Ui.Get<TextBox>(f, "textUserName")));
						// Each entry is user:password:domain index. Dora fails on the local
						// accounts (index 0) and reaches the licence check on the domain (index
						// 1).
						foreach (string logon in new[] { "reader:wrong:0", "reader:reader1:0", "dora:dora1:0", "dora:dora1:1" })
						{
							Ui.Get<TextBox>(f, "textUserName").Text = logon.Split(':')[0];
							Ui.Get<TextBox>(f, "textPassword").Text = logon.Split(':')[1];
							domain.SelectedIndex = int.Parse(logon.Split(':')[2]);
							Reply reply = Ui.AnswerMessageBox();
							Ui.Click(f, "buttonOK");
							seen.Add(reply.Caption);
						}
						// The form stays open after each failed logon, so it is still visible
						// here.
						seen.Add(f.Visible.ToString());
						Ui.Click(f, "buttonCancel");
					});
					Ui.Click(Ui.Main, "itemLogonAs");
					return string.Join("|", seen);
				}));
		}

		[Fact]
		public void LogoffClearsTheWindowAndKeepsTheExpandedNodesOnTheServer()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				Assert.Equal("Connected|User: admin|Not Connected|0|False|False", client.Call(static () =>
				{
					Node(Tree.Nodes, "Library").Expand();
					Node(Tree.Nodes, "My TelneTia").Collapse();
					// Captured before logoff: connected, with the user named in the menu bar.
					string before = Status() + "|" + Ui.Get<ToolStripLabel>(Ui.Main, "menuLabelUser").Text;
					Ui.Click(Ui.Main, "itemLogoff");
					// Logoff empties the tree and hides the folder panel and the user label.
					return before + "|" + Status() + "|" + Tree.Nodes.Count + "|" + Ui.Get<Panel>(Ui.Main, "panelFolder").Visible + "|" + Ui.Get<ToolStripLabel>(Ui.Main, "menuLabelUser").Visible;
				}));
				server.SignIn(client, "admin", "admin1");
				// After signing in again, Library is still expanded and My TelneTia still
				// collapsed, so the state came back from the server.
				Assert.Equal("True|False", client.Call(static () => Node(Tree.Nodes, "Library").IsExpanded + "|" + Node(Tree.Nodes, "My TelneTia").IsExpanded));
			}
		}

		[Fact]
		public void SessionCheckDropsQuietlyToNotConnectedWhenTheServerSessionIsGone()
		{
			using (ClientApp client = ClientApp.Start())
			{
				server.SignIn(client, "admin", "admin1");
				// A 100 ms interval makes the session check run many times within the second slept
				// below.
				client.Call(static () => Ui.Get<System.Windows.Forms.Timer>(Ui.Main, "sessionTimer").Interval = 100);
				Thread.Sleep(1000);
				Func<string> look = static () => Status() + "|" + Tree.Nodes.Count + "|" + Application.OpenForms.Count;
				// Connected with at least one node, and only the main window open.
				Assert.Matches("^Connected\\|[1-9]\\d*\\|1$", client.Call(look));
				client.Call(static () => EndOnServer());
				// Once the server ends the session, the check drops to Not Connected with an empty
				// tree and opens no box, because the form count stays 1.
				Assert.Equal("Not Connected|0|1", WaitFor(client, look, "Not Connected|0|1"));
			}
		}

		[Fact]
		public void EveryServiceIsRebasedOntoTheConfiguredServerWithTheSessionCookie()
		{
			// The URL is given without its trailing slash, yet the proxies' URLs below include it.
			using (ClientApp client = ClientApp.Start(Options(server.Url.TrimEnd('/'), "admin", "admin1")))
			{
				// Each proxy, as the client authenticates it: its URL, timeout and session cookie.
				Func<string[]> proxies = static () => typeof(Program).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(System.Web.Services.Protocols.SoapHttpClientProtocol))).Select(t =>
				{
					System.Web.Services.Protocols.SoapHttpClientProtocol proxy = (System.Web.Services.Protocols.SoapHttpClientProtocol)Activator.CreateInstance(t);
					Connection.AuthenticateService(proxy);
					// The session id in the cookie header becomes "ID". Before logon there is no
					// session to read, so "-" is replaced instead and the header is empty.
					return proxy.Url + " " + proxy.Timeout + " " + proxy.CookieContainer?.GetCookieHeader(new Uri(proxy.Url)).Replace(Connection.IsConnected ? SessionId : "-", "ID");
				}).OrderBy(p => p).ToArray();
				string[] names = { "DocumentFinder", "DocumentManager", "DocumentSchemaManager", "LibraryStructureManager", "RepositoryController", "SessionManager", "UserGroupManager", "UserPreferences", "VirtualFolderManager", "WindowsLogin" };
				// Before logon every proxy has the configured base, a 100000 ms timeout and no
				// cookie.
				Assert.Equal(names.Select(n => server.Url + "WebServices/" + n + ".asmx 100000 "), client.Call(proxies));
				server.SignIn(client, "admin", "admin1");
				Assert.Equal(names.Select(n => server.Url + "WebServices/" + n + ".asmx 100000 FHLSID=ID"), client.Call(proxies));
				// Relative URLs are resolved against the same base, and a proxy authenticated this
				// way gets an answer from the server.
				Assert.Equal(server.Url + "Help/index.html|True", client.Call(static () =>
				{
					TORRIVAN.LibraryStructureManagerService.LibraryStructureManager service = new TORRIVAN.LibraryStructureManagerService.LibraryStructureManager();
					Connection.AuthenticateService(service);
					return Connection.MakeAbsoluteUrl("Help/index.html") + "|" + (service.GetTreeStructure().Length > 0);
				}));
			}
		}

		// A second launch of the exe, in another domain of the process (the named mutex is per process under Mono); the
		// text of the message box it shows, or null.
		public class Launch : MarshalByRefObject
		{
			public string Run(string registry)
			{
				// Points this domain's registry at the first domain's store, so both see the same
				// keys.
				typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler").GetField("user_store", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, registry);
				Reply reply = null;
				Thread thread = new Thread(() =>
				{
					// Registered on the new thread before Main, so the box Main may show there is
					// answered.
					reply = Ui.AnswerMessageBox();
					Program.Main(new string[0]);
				});
				// Windows Forms needs a single-threaded apartment.
				thread.SetApartmentState(ApartmentState.STA);
				thread.Start();
				// If Main has not returned within 20 s, the run reports "still running".
				return thread.Join(20000) ? reply.Text : "still running";
			}
		}
	}

	// Password changes, with a server of their own (they change its accounts).
	public class PasswordChangeTests : IClassFixture<Support.Server>
	{
		readonly Support.Server server;

		public PasswordChangeTests(Support.Server server)
		{
			this.server = server;
		}

		// Works the password dialog: a confirmation that differs, then the new password (the old one first, if asked).
		static void SetPassword(List<string> seen, string oldPassword, string newPassword)
		{
			// The confirmation first differs ("other"), which must be refused, and is then set to
			// the new password. The old-password box is filled only when it is shown.
			Ui.Answer<SetPasswordForm>(f =>
			{
				TextBox old = Ui.Get<TextBox>(f, "textOldPassword");
				seen.Add(f.Text + "|" + old.Visible);
				if (old.Visible)
					old.Text = oldPassword;
				Ui.Get<TextBox>(f, "textNewPassword").Text = newPassword;
				Ui.Get<TextBox>(f, "textConfirmPassword").Text = "other";
				Ui.Click(f, "buttonOK");
				seen.Add(Ui.Get<ErrorProvider>(f, "errorProvider").GetError(Ui.Get<TextBox>(f, "textConfirmPassword")));
				Ui.Get<TextBox>(f, "textConfirmPassword").Text = newPassword;
				Reply reply = Ui.AnswerMessageBox();
				Ui.Click(f, "buttonOK");
				seen.Add(reply.ToString());
				// A successful change may close and dispose the form; Cancel is clicked only if
				// the form still exists.
				if (!f.IsDisposed)
					Ui.Click(f, "buttonCancel");
			});
		}

		[Fact]
		public void LogonThatMustChangeThePasswordSetsANewOne()
		{
			// A logon that must change its password opens the dialog without the old-password box.
			// The new password then passes to the licence check.
			using (ClientApp client = ClientApp.Start(SessionJobsTests.Options(server.Url, "newpass", "newpass1")))
				Assert.Equal("Your Password Must Be Changed|False|Password confirmation failed|" + SessionJobsTests.NotActivated + "|Not Connected", client.Call(static () =>
				{
					List<string> seen = new List<string>();
					SetPassword(seen, null, "changed3");
					Ui.Click(Ui.Main, "itemLogon");
					seen.Add(SessionJobsTests.Status());
					return string.Join("|", seen);
				}));
			// The server now accepts the new password.
			Assert.NotNull(server.SessionManager().StartSession("newpass", "changed3", true));
		}

		[Fact]
		public void MyUserPreferencesChangesThePassword()
		{
			using (ClientApp client = ClientApp.Start(SessionJobsTests.Options(server.Url, "reader", "reader1")))
			{
				server.SignIn(client, "reader", "reader1");
				Assert.Equal("Change Password|True|Password confirmation failed|" + SessionJobsTests.NotActivated + "|Not Connected", client.Call(static () =>
				{
					List<string> seen = new List<string>();
					Ui.Answer<UserPreferencesForm>(f =>
					{
						SetPassword(seen, "reader1", "reader2");
						// The preferences' password button opens the dialog, which asks for the
						// old password.
						Ui.Click(f, "buttonPassword");
					});
					Ui.Click(Ui.Main, "itemPreferences");
					seen.Add(SessionJobsTests.Status());
					return string.Join("|", seen);
				}));
			}
			// The changed password works on the server after the client has disposed.
			Assert.NotNull(server.SessionManager().StartSession("reader", "reader2", true));
		}
	}
}
