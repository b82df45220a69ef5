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

		internal static string Status() => Ui.Get<ToolStripStatusLabel>(Ui.Main, "statusLabelConnection").Text;

		static TreeView Tree => Ui.Get<TreeView>(Ui.Get<LibraryTree>(Ui.Main, "libraryTree"), "tree");

		static TreeNode Node(TreeNodeCollection nodes, string text) =>
			nodes.Cast<TreeNode>().Select(n => n.Text == text ? n : Node(n.Nodes, text)).FirstOrDefault(n => n != null);

		static string SessionId => ((SessionInfo)typeof(Connection).GetField("sessionInfo", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).SessionId;

		// Ends the client's session on the server, as a timeout or an administrator would.
		static bool EndOnServer()
		{
			SessionManager manager = new SessionManager();
			Connection.AuthenticateService(manager);
			manager.EndSession(SessionId);
			return true;
		}

		// Runs a user's action from a message of the message loop, as a click arrives, so that its errors reach the global
		// handler (a Timer's would not: Mono fires ticks outside the window procedure).
		static bool Later(Action action)
		{
			Poster.Instance.Action = action;
			MethodInfo post = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethods(BindingFlags.NonPublic | BindingFlags.Static).First(m => m.Name == "PostMessage" && m.GetParameters().Length == 4);
			post.Invoke(null, new object[] { Poster.Instance.Handle, Enum.ToObject(post.GetParameters()[1].ParameterType, Poster.Message), IntPtr.Zero, IntPtr.Zero });
			return true;
		}

		class Poster : Control
		{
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
			Form box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
			if (box == null)
				return null;
			box.DialogResult = DialogResult.OK;
			return box.Text + ": " + Ui.Get<string>(box, "msgbox_text");
		}

		internal static string WaitForBox(ClientApp client)
		{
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
			for (int i = 0; i < 300 && !Equals(seen = client.Call(look), expected); i++)
				Thread.Sleep(100);
			return seen;
		}

		static string FreeUrl()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/tel";
			listener.Stop();
			return url;
		}

		[Theory]
		[InlineData("admin")]
		[InlineData(null)]
		public void AutoLogonAtStartEndsAtTheLicenceCheck(string user)
		{
			using (ClientApp client = ClientApp.Start(Options(server.Url, user, user + "1", true)))
			{
				Assert.Equal(NotActivated, WaitForBox(client));
				Assert.Equal("Not Connected", client.Call(static () => Status()));
			}
		}

		[Fact]
		public void SecondLaunchBringsTheRunningWindowToTheFront()
		{
			using (ClientApp client = ClientApp.Start())
			{
				string registry = client.Call(static () =>
				{
					Ui.Main.WindowState = FormWindowState.Minimized;
					Ui.Main.Close();
					return (string)typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler").GetField("user_store", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
				});
				AppDomain second = AppDomain.CreateDomain("second", null, AppDomain.CurrentDomain.BaseDirectory, null, false);
				try
				{
					Assert.True(((Launch)second.CreateInstanceAndUnwrap(typeof(Launch).Assembly.FullName, typeof(Launch).FullName)).Run(registry));
				}
				finally
				{
					AppDomain.Unload(second);
				}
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
				client.Call(static () => EndOnServer() && Later(() => Ui.Click(Ui.Main, "itemReload")));
				Assert.Equal("Session Closed: Your TelneTia session was closed. Please log in again to continue.", WaitForBox(client));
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
				manager.CookieContainer = new CookieContainer();
				manager.StartSession("admin", "admin1", true);
				new TORRIVAN.LibraryStructureManagerService.LibraryStructureManager { Url = server.Url + "WebServices/LibraryStructureManager.asmx", CookieContainer = manager.CookieContainer }.RemoveDrawer(4, false);
				client.Call(static () => Later(() => Node(Tree.Nodes, "Empty").Expand()));
				Assert.Equal("Server Error: An unexpected error occured in the TelneTia Server. Please try again or contact your system administrator.", WaitForBox(client));
				Assert.Equal("Connected", client.Call(static () => Status()));
			}
		}

		[Fact]
		public void LogonWhereNothingListensShowsConnectionErrorAndWhereHtmlAnswersUnexpectedError()
		{
			HttpListener html = new HttpListener();
			string htmlUrl = FreeUrl() + "/";
			html.Prefixes.Add(htmlUrl);
			html.Start();
			new Thread(() =>
			{
				while (html.IsListening)
					try
					{
						HttpListenerResponse response = html.GetContext().Response;
						response.ContentType = "text/html";
						byte[] page = Encoding.UTF8.GetBytes("<html><body>Welcome</body></html>");
						response.OutputStream.Write(page, 0, page.Length);
						response.Close();
					}
					catch (Exception) { }
			}) { IsBackground = true }.Start();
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
				html.Close();
			}
		}

		// A second launch of the exe, in another domain of the process (the named mutex is per process under Mono).
		public class Launch : MarshalByRefObject
		{
			public bool Run(string registry)
			{
				typeof(RegistryKey).Assembly.GetType("Microsoft.Win32.KeyHandler").GetField("user_store", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, registry);
				Thread thread = new Thread(() => Program.Main(new string[0]));
				thread.SetApartmentState(ApartmentState.STA);
				thread.Start();
				return thread.Join(20000);
			}
		}
	}
}
