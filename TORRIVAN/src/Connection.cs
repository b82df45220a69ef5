#region Using directives

using System;
using System.IO;
using System.Xml;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using System.Configuration;
using System.Text;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using Microsoft.Win32;
using System.Text.RegularExpressions;

using Common;
using DorvoFen;
using TORRIVAN.SessionManagerService;
using TORRIVAN.WindowsLoginService;

#endregion

namespace TORRIVAN
{
	public static class Connection
	{
        // Information about the active session
        private static SessionInfo sessionInfo;

        // Server URL used by the active session
        private static string currentServerUrl;

        #region Event Handling
        /// <summary>
        /// Event raised after a session was successfully started.
        /// </summary>
        public static event EventHandler AfterConnect;

        /// <summary>
        /// Event raised before ending a session.
        /// </summary>
        public static event EventHandler BeforeDisconnect;

        /// <summary>
        /// Event raised session was shut down due to keep alive failure.
        /// </summary>
        public static event EventHandler Shutdown;

        /// <summary>
        /// Event raised if an error occured with the server host.
        /// </summary>
        public static event EventHandler ServerError;

        private static void OnAfterConnect(object sender, EventArgs e)
        {
            if(AfterConnect != null)
                AfterConnect(sender, e);
        }

        private static void OnBeforeDisconnect(object sender, EventArgs e)
        {
            if(BeforeDisconnect != null)
                BeforeDisconnect(sender, e);
        }

        private static void OnShutdown(object sender, EventArgs e)
        {
            if(Shutdown != null)
                Shutdown(sender, e);
        }

        private static void OnServerError(object sender, EventArgs e)
        {
            if(ServerError != null)
                ServerError(sender, e);
        }
        #endregion

        #region Connection management
        /// <summary>
        /// Starts a session with the TelneTia server.
        /// </summary>
        /// <param name="login">User ID.</param>
        /// <param name="password">User password.</param>
        /// <returns><lang cref="true"/> if the session was successfully started.</returns>
        public static bool StartSession(string login, string password)
        {
            // Any existing session is ended first. This raises BeforeDisconnect and resets
            // currentServerUrl to the saved ServerUrl option, so a new login always targets the
            // server URL from the options.
            EndSession();

            SessionManager manager = new SessionManager();
            ChangeServiceUrl(manager);
            string sessionId = null;
            try
            {
                // Passing true as the last argument is the same choice every login path here
                // makes. If it throws, sessionId stays null and InitializeSession returns false,
                // so a handled login failure reports "not connected" and never throws.
                sessionId = manager.StartSession(login, password, true);
            }
            catch (Exception ex)
            {
                LoginException lex = ex as LoginException;
                // MustChangePassword is the one login error that does not show an error box. The
                // user is prompted for a new password instead, and that form is expected to start
                // its own session.
                if (lex != null && lex.ErrorCode == ErrorCode.LoginMustChangePassword)
                {
                    // Prompt and set new password
                    SetPasswordForm form = new SetPasswordForm(login, password);
                    form.Owner = MainForm.Instance;
                    form.ShowDialog();
                }
                else if (lex != null)
                {
                    DisplayLoginError(lex.ErrorCode);
                }
                else
                {
                    // Anything that is not a LoginException, such as a network or SOAP fault, goes
                    // to the caller. EndSession has already run, so the client is left
                    // disconnected.
                    throw;
                }
            }        

            return InitializeSession(manager, sessionId);
        }

        /// <summary>
        /// Starts a session with the TelneTia server and changes the
        /// user's password.
        /// </summary>
        /// <param name="login">User ID.</param>
        /// <param name="oldPassword">User's old password.</param>
        /// <param name="newPassword">User's new password.</param>
        /// <returns><lang cref="true"/> if the session was successfully started.</returns>
        public static bool StartSessionAndChangePassword(string login, string oldPassword, string newPassword)
        {
            EndSession();

            SessionManager manager = new SessionManager();
            ChangeServiceUrl(manager);
            string sessionId = null;
            try
            {
                sessionId = manager.StartSessionAndChangePassword(login, oldPassword, newPassword, true);
            }
            catch (Exception ex)
            {
                LoginException lex = ex as LoginException;
                if (lex != null)
                {
                    DisplayLoginError(lex.ErrorCode);
                }
                else
                {
                    throw;
                }
            }

            return InitializeSession(manager, sessionId);
        }

        public static bool StartSessionForDomainUser(string login, string password, Guid domain)
        {
            EndSession();

            SessionManager manager = new SessionManager();
            ChangeServiceUrl(manager);
            string sessionId = null;
            try
            {
                sessionId = manager.StartSessionForDomainUser(login, password, domain, true);
            }
            catch (Exception ex)
            {
                LoginException lex = ex as LoginException;
                if (lex != null)
                {
                    DisplayLoginError(lex.ErrorCode);
                }
                else
                {
                    throw;
                }
            }

            return InitializeSession(manager, sessionId);
        }

        /// <summary>
        /// Starts a windows integrated login session.
        /// </summary>
        /// <returns>Return <lang cref="true"/> if the login was successful.</returns>
        public static bool StartSessionForWindowsUser()
        {
            EndSession();

            WindowsLogin login = new WindowsLogin();
            ChangeServiceUrl(login);

            // Start by obtaining a session ID for the current windows user
            login.PreAuthenticate = true;
            // DefaultCredentials sends the identity of the process's Windows user. PreAuthenticate
            // sends credentials with the first request instead of waiting for a 401 challenge.
            login.Credentials = CredentialCache.DefaultCredentials;

            string sessionId = null;
            try
            {
                sessionId = login.StartSession(true);
            }
            catch (Exception ex)
            {
                LoginException lex = ex as LoginException;
                if (lex != null)
                {
                    DisplayLoginError(lex.ErrorCode);
                }
                else
                {
                    throw;
                }
            }

            // Next use this session ID to obtain info about the user's session
            SessionManager manager = new SessionManager();
            ChangeServiceUrl(manager);
            return InitializeSession(manager, sessionId);
        } 

        /// <summary>
        /// Ends the currently active session with the TelneTia server.
        /// </summary>
        public static void EndSession()
        {
            if(sessionInfo != null)
            {
                OnBeforeDisconnect(null, EventArgs.Empty);

                SessionManager manager = new SessionManager();
                ChangeServiceUrl(manager);
                // ChangeServiceUrl runs before this while currentServerUrl still holds the URL of
                // the ending session, so EndSession reaches the same server the session was
                // started on. The session is dropped here even when the server cannot be reached.
                try
                {
                    manager.EndSession(sessionInfo.SessionId);
                }
                finally
                {
                    sessionInfo = null;
                }
            }
            // This runs even when no session was active. Changes to options.ServerUrl made while a
            // session is live only take effect after the next EndSession. It also requires
            // LoadOptions to have run first, because options must not be null.
            currentServerUrl = options.ServerUrl;
        }

        private static bool InitializeSession(SessionManager manager, string sessionId)
        {
            // Get session info
            if (sessionId != null)
            {
                // Check if system is licensed
                if (!manager.IsCurrentLicenseActive())
                {
                    MessageBox.Show("The TelneTia system is not activated. Please contact your system administrator to enable the license.",
                            "System Not Activated", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    manager.EndSession(sessionId);
                    return false;
                }
                
                // sessionInfo is set only here and is cleared by EndSession and ShutdownSession.
                // Every property and access check below treats null as "not connected".
                sessionInfo = manager.GetSessionInfo(sessionId);
                if (sessionInfo != null)
                {
                    // Notify others that connection was established
                    OnAfterConnect(null, EventArgs.Empty);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Displays a message box with information about the login error.
        /// </summary>
        /// <param name="code">Error code.</param>
        private static void DisplayLoginError(ErrorCode code)
        {
            string title = "Login Failed";
            string message = "Your login attempt was not successful. Please try again.";
            switch (code)
            {
                case ErrorCode.LoginAccountDisabled:
                    title = "Your TelneTia Account Has Been Disabled";
                    message = "Your TelneTia account has been disabled so you are not able to logon. Please contact your system administrator to re-enable your account.";
                    break;
                case ErrorCode.LoginAccountExpired:
                    title = "Your TelneTia Account Has Expired";
                    message = "Your TelneTia account has expired so you are not able to logon. Please contact your system administrator to re-enable your account.";
                    break;
                case ErrorCode.LoginPasswordExpired:
                    title = "Your Password Has Expired";
                    message = "Your password has expired so you are not able to logon. Please contact your system administrator to set a new password.";
                    break;
                case ErrorCode.LoginNoGroupsAssigned:
                    title = "Your TelneTia Account Has No Groups Assigned";
                    message = "Your TelneTia account hasn't been assigned to any TelneTia group so you are not able to logon. Please contact your system administrator to assign you to a TelneTia group.";
                    break;
                case ErrorCode.LoginNoFreeLicenses:
                    title = "Warning: Maximum User Sessions Have been reached";
                    message = "The maximum number of licensed user sessions has been reached for this TelneTia server. Please try logging on later.";
                    break;
                case ErrorCode.LoginInvalidAttemptsLimit:
                    title = "You Have Exceeded Allowed Logon Attempts";
                    message = "The maximum number of allowed logon attempts has been exceeded for your account and it has been disabled. Please contact your system administrator to re-enable your account.";
                    break;
            }
            MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Authenticates a web service for the current session.
        /// </summary>
        /// <param name="service">Web service to authenticate.</param>
        public static void AuthenticateService(HttpWebClientProtocol service)
        {
            ChangeServiceUrl(service);
            // The setting is in seconds and the proxy timeout is in milliseconds, so a value of 60
            // gives 60000. A missing or non-numeric setting throws here, before any call is made.
            service.Timeout = Int32.Parse(ConfigurationManager.AppSettings.Get("WebServiceCallTimeoutSec")) * 1000;

            if(sessionInfo != null)
            {
                if(service.CookieContainer == null)
                    service.CookieContainer = new CookieContainer();

                Uri serviceUri = new Uri(service.Url);
                string serviceHost = serviceUri.Host;

                // The session is carried by the FHLSID cookie, scoped to the host of the rewritten
                // service URL. If that host differs from the server that issued the session, the
                // cookie still carries the ID. Without a session, no cookie is added and the
                // service is only re-pointed.
                Cookie sessionCookie = new Cookie("FHLSID", sessionInfo.SessionId, "/", serviceHost);
                service.CookieContainer.Add(sessionCookie);
            }
        }

        private static void ChangeServiceUrl(HttpWebClientProtocol service)
        {
            ChangeServiceUrl(service, currentServerUrl);
        }

        /// <summary>
        /// Dynamically change the URL of a service DLL to match the base one that is in this app.
        /// </summary>
        /// <param name="service">Name of the web services object generated by VS.</param>
        /// <param name="serverUrl">Base server URL to use.</param>
        private static void ChangeServiceUrl(HttpWebClientProtocol service, string serverUrl)
        {
            Uri fullUri = new Uri(service.Url);
            Uri relativeUri = new Uri(baseServerUrl).MakeRelativeUri(fullUri);

            string overUrl = serverUrl;
            if(!overUrl.EndsWith("/"))
                overUrl += "/";
            overUrl += relativeUri.ToString();

            service.Url = overUrl;
        }

        // Base URL the web service references were generated against
        private static string baseServerUrl = "http://localhost/CH/TelneTia-Dratelio/";

        /// <summary>
        /// Creates an absolute URL to the TelneTia server.
        /// </summary>
        /// <param name="relativePath">Relative path to the resource with the TORRIVAN folder.</param>
        /// <returns>A well formed absolute URL to the resource.</returns>
        public static string MakeAbsoluteUrl(string relativePath)
        {
            // This is null until LoadOptions has run, and EndsWith throws on a null url.
            string url = currentServerUrl;
            if(!url.EndsWith("/"))
                url += "/";
            url += relativePath;
            return url;
        }
        #endregion

        #region Functions provided by client applications

        /// <summary>
        /// Returns the user name associated with the active session.
        /// </summary>
        public static string UserName
        {
            get
            {
                if(sessionInfo != null)
                    return sessionInfo.UserName;
                return null;
            }
        }

        /// <summary>
        /// Returns the user guid associated with the active session.
        /// </summary>
        public static Guid UserGuid
        {
            get
            {
                if(sessionInfo != null)
                    return sessionInfo.UserGuid;
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Returns true if this is a domain user (rather than native FH user.)
        /// </summary>
        public static bool IsDomainUser
        {
            get
            {
                return sessionInfo != null && sessionInfo.IsDomainUser;
            }
        }

        /// <summary>
        /// Returns true if there is an active session. Returns false otherwise.
        /// </summary>
        public static bool IsConnected
        {
            get
            {
                return (sessionInfo != null);
            }
        }

        /// <summary>
        /// Check if the current session has access to the specified operation.
        /// </summary>
        public static bool CheckAccess(Operations operation)
        {
            // BinarySearch is only correct if AllowedOperations is sorted in ascending order. An
            // unsorted array can report allowed operations as denied.
            return (sessionInfo != null) && (Array.BinarySearch(sessionInfo.AllowedOperations, (int)operation) >= 0);
        }

        public static bool CheckAccessAny(params Operations[] operations)
        {
            if(sessionInfo != null)
            {
                // An empty operations array gives false, so CheckAccessAny() with no arguments
                // never grants access.
                foreach(Operations op in operations)
                {
                    if(Array.BinarySearch(sessionInfo.AllowedOperations, (int)op) >= 0)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
		/// Checks the contents of a search string for invalid content.
		/// </summary>
		/// <param name="text">Text to check.</param>
		/// <returns><lang cref="true" /> if the text is valid.</returns>
		public static bool IsTextValid(string text)
		{
			// A null text throws ArgumentNullException from Regex.IsMatch.
			if(invalidText.IsMatch(text))
			{
                MessageBox.Show("The text you entered contains an illegal character sequence. Illegal sequences are: <a - <z, <! and <?.",
                        "Invalid Text Entered", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
			}
			return true;
		}
		/// <summary>
		/// This matches "&lt;" followed by a letter, "!" or "?", which covers tag, comment, doctype
		/// and processing-instruction openings, for example "&lt;b" or "&lt;!". A lone "&lt;" or
		/// "&lt; a" passes.
		/// </summary>
		private static Regex invalidText = new Regex("<[A-Za-z!?]");

        /// <summary>
        /// Checks the currently active session to make sure it is still
        /// running on the server. If the session is no longer valid,
        /// the <lang cref="Shutdown" /> event is fired.
        /// </summary>
        public static void CheckIfSessionIsAlive()
        {
            // Make sure we're connected
            if(sessionInfo != null)
            {
                // Get status from server
                SessionManager manager = new SessionManager();
                ChangeServiceUrl(manager);
                // options.KeepAlive is passed along with the check, so the same call both tests
                // the session and tells the server whether to keep it alive.
                if(!manager.IsSessionValid(sessionInfo.SessionId, options.KeepAlive))
                {
                    ShutdownSession();
                }
            }
        }

        /// <summary>
        /// Shut down the session due to an inability to maintain the session.
        /// </summary>
        public static void ShutdownSession()
        {
            // Shutdown is raised while sessionInfo is still set, so handlers can still read
            // UserName or SessionId. EndSession is not called, because the server already
            // considers the session gone.
            OnShutdown(null, EventArgs.Empty);
            sessionInfo = null;    
        }

        /// <summary>
        /// Handle a web service server error by notifing clients via event.
        /// </summary>
        public static void HandleServerError()
        {
            OnServerError(null, EventArgs.Empty);
        }

        // Connection options
        private static ConnectionOptions options;
        public static ConnectionOptions Options
        {
            get
            {
                return options;
            }
        }

        /// <summary>
        /// Load connection options from default values and, if they exist,
        /// the options file.
        /// </summary>
        public static void LoadOptions()
        {
            options = new ConnectionOptions();
            options.Load(GetOptionsFile());
            currentServerUrl = options.ServerUrl;
        }

        public static void SaveOptions()
        {
            options.Save(GetOptionsFile());
            // A URL change is applied at once only when no session is active. Otherwise it waits
            // for EndSession, so services keep talking to the server that owns the session.
            if(sessionInfo == null)
                currentServerUrl = options.ServerUrl;
        }

        private static string GetOptionsFile()
        {
            string userDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string basePath = Path.Combine(userDataPath, "TelneTia-Dratelio\\TORRIVAN");
            // CreateDirectory does nothing if the folder exists, so the returned path can always
            // be written by Save.
            Directory.CreateDirectory(basePath);
            return Path.Combine(basePath, "options.dat");
        }
        #endregion

        #region Error Handling

        /// <summary>
        /// Execute an auto login according to the configured user options.
        /// </summary>
        public static void DoAutoLogin()
        {
        	// Use the windows login if it is configured
            if(options.LoginWindows)
                StartSessionForWindowsUser();
            else
                StartSession(options.LoginUserName, options.LoginPassword);
        }

        /// <summary>
        /// Performs a connection test by calling a trivial web service method.
        /// </summary>
        /// <param name="serverUrl">URL to use for the test.</param>
        public static void TestConnection(string serverUrl)
        {
            SessionManager manager = new SessionManager();
            ChangeServiceUrl(manager, serverUrl);

            try
            {
                // Call a method that doesn't require authentication
                manager.GetStoredDomains();

                // If we get here the connection works
                DisplayConnectionTestMessage(true);
            }
            catch
            {
                // Couldn't connect to URL
                DisplayConnectionTestMessage(false);
            }
        }

        /// <summary>
        /// Performs a connection test using the specified login information.
        /// </summary>
        /// <param name="serverUrl">URL to use for the test.</param>
        /// <param name="login">Login name to use for the test.</param>
        /// <param name="password">Password to use for the test.</param>
        public static void TestConnectionAndLogin(string serverUrl, string login, string password)
        {
            SessionManager manager = new SessionManager();
            // ChangeServiceUrl runs outside the try, so a malformed serverUrl throws to the caller
            // here, unlike in TestConnection.
            ChangeServiceUrl(manager, serverUrl);

            try
            {
                // Try to start a session
                string sessionId = manager.StartSession(login, password, true);

                // Close the session
                manager.EndSession(sessionId);                

                // If we get here the connection works and login was successful
                DisplayConnectionTestMessage(true);
            }
            catch(Exception ex)
            {
                LoginException lex = ex as LoginException;
                // MustChangePassword still proves the server was reached and the credentials were
                // accepted, so it counts as success.
                if(lex != null && lex.ErrorCode == ErrorCode.LoginMustChangePassword)
                {
                    // This is fine, we just needed to know the connection works so we can show the
                    // appropriate message
                    DisplayConnectionTestMessage(true);
                }
                else if(lex != null)
                {
                    DisplayLoginError(lex.ErrorCode);
                }
                else
                {
                    DisplayConnectionTestMessage(false);
                }
            }
        }

        /// <summary>
        /// Perform a connection test using the specified URL to a server which uses Windows login.
        /// </summary>
        /// <param name="serverUrl">URL to use for the test.</param>
        public static void TestConnectionAndLoginForWindowsUser(string serverUrl)
        {
            SessionManager manager = new SessionManager();
            ChangeServiceUrl(manager, serverUrl);

            WindowsLogin login = new WindowsLogin();
            ChangeServiceUrl(login, serverUrl);

            // Start by obtaining a session ID for the current windows user
            login.PreAuthenticate = true;
            login.Credentials = CredentialCache.DefaultCredentials;
            try
            {
                // The session issued through WindowsLogin is closed through SessionManager on the
                // same test server.
                string sessionId = login.StartSession(true);

                // Close the session
                manager.EndSession(sessionId);

                // If we get here the connection works and login was successful
                DisplayConnectionTestMessage(true);
            }
            catch(Exception ex)
            {
                LoginException lex = ex as LoginException;
                if(lex != null)
                {
                    DisplayLoginError(lex.ErrorCode);
                }
                else
                {
                    DisplayConnectionTestMessage(false);
                }
            }
        }

        private static void DisplayConnectionTestMessage(bool success)
        {
            if(success)
                MessageBox.Show("Connection successful.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MessageBox.Show("Connection failed.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion
    }

    public class ConnectionOptions
    {
        #region General options

        private string downloadPath;
        /// <summary>
        /// Path to where to download objects to.
        /// </summary>
        public string DownloadPath
        {
            get { return downloadPath; }
            set { downloadPath = value; }
        }

        private bool autoRun;
        /// <summary>
        /// Whether the app should auto-run when the user logs on to Windows.
        /// </summary>
        public bool AutoRun
        {
            get { return autoRun; }
            set { autoRun = value; }
        }

        private bool autoLogin;
        /// <summary>
        /// Whether the app should automatically log in with the credentials specified.
        /// </summary>
        public bool AutoLogin
        {
            get { return autoLogin; }
            set { autoLogin = value; }
        }

        private bool keepAlive;
        /// <summary>
        /// Whether the app should keep the session alive by periodically contacting the server.
        /// </summary>
        public bool KeepAlive
        {
            get { return keepAlive; }
            set { keepAlive = value; }
        }

        public ConnectionOptions()
        {
            // Desktop is the download path until the file supplies a downloadPath element.
            this.downloadPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        }
        #endregion

        #region Login options

        /// <summary>
        /// Windows login is the default when the file is missing or no startUp element exists. Once
        /// startUp is present, a missing windowsAuth attribute reads as false.
        /// </summary>
        private bool loginWindows = true;
        /// <summary>
        /// Whether the system should use the windows login. If true,
        /// the credentials properties will be ignored.
        /// </summary>
        public bool LoginWindows
        {
            get { return loginWindows; }
            set { loginWindows = value; }
        }

        private string loginUserName;
        /// <summary>
        /// User name to log in with.
        /// </summary>
        public string LoginUserName
        {
            get { return loginUserName; }
            set { loginUserName = value; }
        }

        private string loginPassword;
        /// <summary>
        /// Password to log in with.
        /// </summary>
        public string LoginPassword
        {
            get { return loginPassword; }
            set { loginPassword = value; }
        }
        #endregion

        #region Server options

        private string serverUrl;
        /// <summary>
        /// URL to the TORRIVAN server site.
        /// </summary>
        public string ServerUrl
        {
            get { return serverUrl; }
            set { serverUrl = value; }
        }

        /// <summary>
        /// This default stays in effect unless the file has a maxTransfers element. A non-numeric
        /// value there makes Load throw.
        /// </summary>
        private int maxTransfers = 5;
        /// <summary>
        /// Maximum number of object transfers allowed at one time.
        /// </summary>
        public int MaxTransfers
        {
            get { return maxTransfers; }
            set { maxTransfers = value; }
        }
        #endregion

        /// <summary>
        /// Load the connection options from a file.
        /// </summary>
        /// <param name="fileName">Pathname of the file to load.</param>
        public void Load(string fileName)
        {
            // A missing file keeps all defaults and skips UpdateRegistry, so the Run entry is left
            // unchanged.
            if(!File.Exists(fileName))
                return;

            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities and DTDs referenced by the file are not fetched
            // while loading.
            doc.XmlResolver = null;
            doc.Load(fileName);
            // FirstChild is taken as the root. This assumes the file starts directly with the
            // torrivanOptions element, as Save writes it, with no XML declaration or comment in front.
            XmlNode root = doc.FirstChild;

            XmlNode textNode = root.SelectSingleNode("downloadPath");
            if(textNode != null)
                downloadPath = textNode.InnerText;

            XmlElement startUp = (XmlElement)root.SelectSingleNode("startUp");
            if(startUp != null)
            {
                string attrib = startUp.GetAttribute("autoRun");
                // Save writes only "1" and leaves the attribute out when false, so any value other
                // than "1" reads as false.
                autoRun = attrib == "1";
                attrib = startUp.GetAttribute("autoLogin");
                autoLogin = attrib == "1";
                attrib = startUp.GetAttribute("keepAlive");
                keepAlive = attrib == "1";
                attrib = startUp.GetAttribute("windowsAuth");
                loginWindows = attrib == "1";

                textNode = startUp.SelectSingleNode("userName");
                if(textNode != null)
                    loginUserName = textNode.InnerText;

                textNode = startUp.SelectSingleNode("password");
                if(textNode != null)
                    loginPassword = DecodePassword(textNode.InnerText);
            }

            textNode = root.SelectSingleNode("serverUrl");
            if(textNode != null)
                serverUrl = textNode.InnerText;

            textNode = root.SelectSingleNode("maxTransfers");
            if(textNode != null)
                this.maxTransfers = Int32.Parse(textNode.InnerText);

            // Update the start-up options
            UpdateRegistry();
        }

        /// <summary>
        /// Save the connection information to a file.
        /// </summary>
        /// <param name="fileName">Pathname of the file to save information to.</param>
        public void Save(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("torrivanOptions");
            root.SetAttribute("version", "1.0");
            doc.AppendChild(root);

            XmlElement element;

            // Empty strings are not written. On the next Load the missing element leaves the
            // constructor default, so an empty downloadPath reloads as the Desktop path.
            if(!String.IsNullOrEmpty(downloadPath))
            {
                element = doc.CreateElement("downloadPath");
                element.InnerText = downloadPath;
                root.AppendChild(element);
            }

            XmlElement startUp = doc.CreateElement("startUp");
            if(autoRun)
                startUp.SetAttribute("autoRun", "1");
            if(autoLogin)
                startUp.SetAttribute("autoLogin", "1");
            if(keepAlive)
                startUp.SetAttribute("keepAlive", "1");
            if(loginWindows)
                startUp.SetAttribute("windowsAuth", "1");

            if(!String.IsNullOrEmpty(loginUserName))
            {
                element = doc.CreateElement("userName");
                element.InnerText = loginUserName;
                startUp.AppendChild(element);
            }
            if(!String.IsNullOrEmpty(loginPassword))
            {
                element = doc.CreateElement("password");
                element.InnerText = EncodePassword(loginPassword);
                startUp.AppendChild(element);
            }

            // startUp is always written, even with no attributes, so Load always reads windowsAuth
            // from it. An unchecked Windows login therefore round-trips as false instead of
            // falling back to the true default.
            root.AppendChild(startUp);

            if(!String.IsNullOrEmpty(serverUrl))
            {
                element = doc.CreateElement("serverUrl");
                element.InnerText = serverUrl;
                root.AppendChild(element);
            }

            element = doc.CreateElement("maxTransfers");
            element.InnerText = maxTransfers.ToString();
            root.AppendChild(element);

            doc.Save(fileName);

            // Update the start-up options
            UpdateRegistry();
        }

        /// <summary>
        /// Protects a password for the current Windows user and encodes it to Base64
        /// for storage in the connection options file.
        /// </summary>
        /// <param name="password">Password to encode.</param>
        /// <returns>Protected password in Base64 format.</returns>
        private string EncodePassword(string password)
        {
            UTF8Encoding encoder = new UTF8Encoding();
            byte[] passwordBytes = encoder.GetBytes(password);
            // CurrentUser scope ties the stored bytes to this Windows account. Another user, or
            // this user on another machine, cannot unprotect them, and the password then falls
            // back to the raw-bytes path in DecodePassword.
            byte[] protectedBytes = ProtectedData.Protect(passwordBytes, null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(protectedBytes);
        }

        /// <summary>
        /// Decodes a password from Base64 format.
        /// </summary>
        /// <param name="encoded">Opaque text from the options file.</param>
        /// <returns>Actual password.</returns>
        private string DecodePassword(string encoded)
        {
            byte[] storedBytes = Convert.FromBase64String(encoded);
            byte[] passwordBytes;
            try
            {
                // Entries that fail to unprotect are read as plain UTF-8 bytes, so a file whose
                // password was stored as Base64 of the raw text still loads. A protected blob from
                // another account decodes into garbage text without raising an error.
                passwordBytes = ProtectedData.Unprotect(storedBytes, null, DataProtectionScope.CurrentUser);
            }
            catch(CryptographicException)
            {
                // Entries that are not protected hold the UTF-8 bytes directly
                passwordBytes = storedBytes;
            }
            UTF8Encoding encoder = new UTF8Encoding();
            return encoder.GetString(passwordBytes);
        }

        /// <summary>
        /// Update the Windows registry to start or not start TORRIVAN with Windows.
        /// </summary>
        private void UpdateRegistry()
        {
            // Get "run" key
            RegistryKey rKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);

            if(AutoRun)
            {
                // The path is quoted so it still parses when it contains spaces. "/tray" is the
                // argument the Windows start-up entry launches with.
                string exe = Assembly.GetExecutingAssembly().ManifestModule.FullyQualifiedName;
                string commandLine = string.Format("\"{0}\" /tray", exe);
                rKey.SetValue("TORRIVAN", commandLine);
            }
            else
            {
                // Delete auto-start entry
                rKey.DeleteValue("TORRIVAN", false);
            }

            // Close key
            rKey.Close();
        }
    }
}
