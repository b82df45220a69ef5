/*
 * Starts the desktop client as a single instance, using a named mutex that is held for the whole
 * run. The first instance builds the main form, which is shown or kept hidden for a "/tray" start.
 * It publishes a remoting object on a loopback TCP port and stores its URL under the current
 * user's registry key, then removes both after the message loop ends. A later instance reads that
 * URL and calls OpenDesktop on the running instance, then exits. Unhandled UI-thread errors are
 * shown to the user and either end the session or report a server error.
 */
using System;
using System.Collections;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using DorvoFen;

namespace TORRIVAN
{
    public static class Program
    {
        /// <summary>
        /// Set by RunFocService and used again by StopFocService to unpublish the object and drop
        /// the channel.
        /// </summary>
        static FocService focService;
        static TcpChannel channel;

        static readonly string MutexName =
            "TORRIVAN-D6B31DBC-6BDF-4ED5-9493-5BDC8C61EA13";

        [STAThread]
        public static void Main(string[] args)
        {
            Mutex mtx = new Mutex(false, MutexName);

            // A zero timeout makes this a non-blocking test: it succeeds only if no other process
            // currently holds the mutex.
            if (mtx.WaitOne(0, false))
            {
                bool show = true;
                // Only a single argument equal to "/tray" hides the form; any other arguments are
                // ignored.
                if (args.Length == 1 && args[0] == "/tray")
                    show = false;

                RunApplication(show);

                // RunApplication returns only after the message loop ends, so the mutex is held
                // for the instance's whole life.
                mtx.ReleaseMutex();
            }
            else
                ActivatePreviousInstance();

            mtx.Close();
        }

        private static void RunApplication(bool show)
        {
            AuthenticationModuleHelper.InstallSSLErrorHandler();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Connection.LoadOptions();

            MainForm form = new MainForm();
            form.WindowState = FormWindowState.Maximized;

            if (show)
                form.Show();
            else
            {
                // force form into creating handle
                IntPtr handle = form.Handle;
            }

            RunFocService();

            if (Connection.Options.AutoLogin)
            {
                // Auto-login errors are routed to the same handler by hand, because that handler
                // is attached to ThreadException only below.
                try { Connection.DoAutoLogin(); }
                catch (Exception e) { Application_ThreadException(null, new ThreadExceptionEventArgs(e)); }
            }

            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            // Run without a form keeps the loop alive when windows close; it ends only when the
            // application is told to exit.
            Application.Run();

            StopFocService();
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            string message, title;
            bool endSession;

            WebException we = e.Exception as WebException;
            TelneTiaException fe = e.Exception as TelneTiaException;
            HttpWebResponse hr = we != null ? (we.Response as HttpWebResponse) : null;

            // A protocol error with no HTTP response or a 401 status is treated as a closed
            // session; for example, a 500 response falls through to the server-error branch.
            if (we != null && we.Status == WebExceptionStatus.ProtocolError &&
                    (hr == null || hr.StatusCode == HttpStatusCode.Unauthorized))
            {
                title = "Session Closed";
                message = "Your TelneTia session was closed. Please log in again to continue.";
                endSession = true;
            }
            else if (we != null &&
                (we.Status == WebExceptionStatus.ConnectFailure ||
                 we.Status == WebExceptionStatus.NameResolutionFailure))
            {
                title = "Connection Error";
                message = "Cannot connect to the TelneTia server. Please try again or check your network settings.";
                endSession = true;
            }
            else if (fe != null || we != null)
            {
                // fe indicates this error came from the server
                // we likely was http status code 500
                //
                // we can cases are not handled directly by the server and 
                // therefore can't be informative (like connection timeout).

                title = "Server Error";
                message = "An unexpected error occured in the TelneTia Server. Please try again or contact your system administrator.";
                endSession = false;
            }
            else
            {
                title = "Unexpected Error";
                message = "An unexpected error occured in the TelneTia Desktop Application. Please try again.";
                endSession = false;
            }

            MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);

            if (endSession)
                Connection.ShutdownSession();
            else
                Connection.HandleServerError();
        }

        private static void RunFocService()
        {
            focService = new FocService();

            IDictionary props = new Hashtable();
            // Port 0 lets the OS pick a free port, and binding to loopback accepts connections
            // from this machine only.
            props["port"] = 0;
            props["bindTo"] = IPAddress.Loopback.ToString();

            channel = new TcpChannel(props, null, null);
            ChannelServices.RegisterChannel(channel, false);
            RemotingServices.Marshal(focService, "FocService");

            // The returned URL includes the port the OS chose, which is why it is read back here
            // rather than built from the settings.
            string uri = channel.GetUrlsForUri("FocService")[0];

            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\TelneTia\TORRIVAN");
            key.SetValue("FocService", uri);
            key.Close();
        }

        private static void StopFocService()
        {
            // The published URL is removed before the object is disconnected, so a new launch does
            // not find an endpoint that is being shut down.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\TelneTia\TORRIVAN", true);
            key.DeleteValue("FocService");
            key.Close();

            RemotingServices.Disconnect(focService);
            ChannelServices.UnregisterChannel(channel);
        }

        private static void ActivatePreviousInstance()
        {
            // A client channel with no port, used only for the outgoing call.
            TcpChannel channel = new TcpChannel();
            ChannelServices.RegisterChannel(channel, false);

            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\TelneTia\TORRIVAN");
            // The running copy may not have published its endpoint yet; then there is nothing to
            // reach.
            if (key == null)
                return;
            string uri = (string)key.GetValue("FocService");
            key.Close();
            if (uri == null)
                return;

            // After this registration, constructing FocService yields a proxy to the object at the
            // stored URL instead of a local object.
            RemotingConfiguration.RegisterWellKnownClientType(typeof(FocService), uri);

            FocService focService = new FocService();

            try
            {
                // This runs in the first instance's process, through the remoting proxy.
                focService.OpenDesktop();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }
    }
}
