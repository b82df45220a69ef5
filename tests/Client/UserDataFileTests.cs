/*
 * Checks that the client writes a user data file when the backup timer fires, with a backupMode
 * value of 1. At logoff it writes the file again without that value, and the next sign-in restores
 * its outbox entry. Sign-in fails when the file holds malformed XML.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Tests.Support;
using TORRIVAN;
using Xunit;
using static Tests.Client.DetailsTests;

namespace Tests.Client
{
	public class UserDataFileTests : IClassFixture<Support.Server>
	{
		readonly Support.Server server;

		public UserDataFileTests(Support.Server server)
		{
			this.server = server;
		}

		[Fact]
		public void LogoffSavesTheOutboxBackupsMarkItLogonRestoresItAndACorruptFileFails()
		{
			// Saved at logoff, with backupMode by the backup timer, read back at logon.
			using (ClientApp client = ClientApp.Start())
			{
				// The file sits in a subfolder of the options file's directory and must not exist
				// before the first sign-in.
				string file = Path.Combine(Path.GetDirectoryName(ClientApp.OptionsFile), "10000000-0000-0000-0000-000000000001", "user.dat");
				Assert.False(File.Exists(file));
				server.SignIn(client, "admin", "admin1");
				// The lambda is static, so the path comes in as an argument. The file is read
				// right after the backup tick and before EndSession writes it again.
				string backup = client.Call(static (string path) =>
				{
					TransferManager.Instance.AddToOutbox(new FileInformation(TransferManager.Instance.GetNextFileId()) { LocalPath = "/tmp/kept.txt", DocumentName = "Kept Letter.txt" });
					typeof(MainForm).GetMethod("backupTimer_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Ui.Main, new object[] { null, EventArgs.Empty });
					string saved = File.ReadAllText(path);
					Connection.EndSession();
					return saved;
				}, file);
				string logoff = File.ReadAllText(file);
				Assert.Contains("<value name=\"backupMode\">1</value>", backup);
				Assert.StartsWith("<torrivan version=\"1.0\">", logoff);
				Assert.DoesNotContain("backupMode", logoff);
				Assert.Contains("<name>Kept Letter.txt</name>", logoff);
				server.SignIn(client, "admin", "admin1");
				Assert.Contains("Kept Letter.txt", client.Call(static () =>
				{
					Open("Outbox,0");
					string rows = Rows(Grid);
					Connection.EndSession();
					return rows;
				}));
				// An unclosed element makes the next sign-in throw, with an XmlException at the
				// root of the wrapped exceptions.
				File.WriteAllText(file, "<torrivan version=\"1.0\"><config>");
				Assert.IsType<XmlException>(Assert.ThrowsAny<Exception>(() => server.SignIn(client, "admin", "admin1")).GetBaseException());
			}
		}
	}
}
