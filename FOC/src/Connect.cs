/*
 * Connects an Office add-in to an external desktop application through .NET Remoting, so that the
 * user can browse, add or check in the current document from Word, Excel, PowerPoint or Outlook.
 * After startup, a one-second UI timer checks a named mutex to see whether that application is
 * running. When it is, the timer finds the remote service URL in the registry, polls the service
 * for three permissions and enables or disables the matching menu and toolbar buttons. The click
 * handlers save the active document or mail item to a temporary file and pass it to the service.
 * Host objects are reached by reflection rather than typed interop, so one code path can serve
 * every host.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Extensibility;
using Microsoft.Win32;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using TORRIVAN;

namespace FOC
{
    [GuidAttribute("0A2973D9-12B8-4774-8EEC-F28CF59B72AE"), ProgId("FOC.Connect")]
    public partial class Connect : IDTExtensibility2
    {
        /// <summary>
        /// Named mutex that is shared with the desktop application; whether it can be acquired
        /// tells the timer if that application is running.
        /// </summary>
        private static readonly string MutexName = "TORRIVAN-D6B31DBC-6BDF-4ED5-9493-5BDC8C61EA13";

        private object application;
        private string appName;
        private _CommandBarButtonEvents_ClickEventHandler handlerBrowse;
        private _CommandBarButtonEvents_ClickEventHandler handlerAdd;
        private _CommandBarButtonEvents_ClickEventHandler handlerCheckIn;
        private Inspectors inspectors;
        private InspectorsEvents_NewInspectorEventHandler handlerNewInspector;
        /// <summary>
        /// Remoting proxy for the desktop application; null means not connected, and every failed
        /// call resets it to null so the next tick looks it up again.
        /// </summary>
        private FocService service;
        private Timer timer;

        public Connect()
        {
            // The parameterless TcpChannel only acts as a client; it must be registered before
            // Activator.GetObject can build a proxy for a tcp URL.
            TcpChannel chan = new TcpChannel();
            ChannelServices.RegisterChannel(chan, false);

            // A Windows Forms timer, so each tick runs on the host's UI thread and can change
            // command bar controls directly.
            this.timer = new Timer();
            this.timer.Interval = 1000;
            this.timer.Tick += new EventHandler(timer_Tick);
        }

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            this.application = application;
            // The host's Name property, read by reflection, picks the Outlook-specific or
            // Word-specific branches below; it is null if the read fails.
            this.appName = ReadProperty(application, "Name") as string;
        }

        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnStartupComplete(ref Array custom)
        {
            if (this.appName == "Outlook")
            {
                OnStartupComplete_Outlook();
            }
            else
            {
                CommandBars commandBars = (CommandBars)ReadProperty(this.application, "CommandBars");
                SetupCommandBars(commandBars);
            }
            // Polling starts only after the command bars have been set up, so the first tick finds
            // the controls it enables.
            this.timer.Start();
        }

        private void inspectors_NewInspector(Inspector inspector)
        {
            // Each Outlook item window has its own command bars, so every new inspector gets the
            // controls separately.
            SetupCommandBars(inspector.CommandBars);
        }

        public void OnBeginShutdown(ref Array custom)
        {
            // Stops polling so that no tick touches the host's command bars during shutdown.
            this.timer.Stop();
        }

        #region Command Bars //////////////////////////////////////////////////////////////////////////////
        private void SetItemsEnabled(bool canBrowse, bool canAdd, bool canCheckIn)
        {
            if (this.appName == "Outlook")
            {
                // Outlook keeps separate command bars per open inspector, so the state is applied
                // to each open item window.
                SetItemsEnabled_Outlook(canBrowse, canAdd, canCheckIn);
            }
            else
            {
                CommandBars commandBars = (CommandBars)ReadProperty(this.application, "CommandBars");
                SetCommandBarsItemsEnabled(commandBars, canBrowse, canAdd, canCheckIn);
            }
        }

        private void SetItemsEnabled_Outlook(bool canBrowse, bool canAdd, bool canCheckIn)
        {
            Inspectors inspectors = (Inspectors)ReadProperty(this.application, "Inspectors");
            foreach (Inspector inspector in inspectors)
            {
                SetCommandBarsItemsEnabled(inspector.CommandBars, canBrowse, canAdd, canCheckIn);
            }
        }

        private void SetCommandBarsItemsEnabled(CommandBars commandBars, bool canBrowse, bool canAdd, bool canCheckIn)
        {
            try
            {
                // Every lookup below goes by caption and throws if the control is missing; the
                // empty catch then ends the update silently, leaving later controls unchanged.
                CommandBar menuBar = FindMenuBar(commandBars);
                if (menuBar == null)
                {
                    return;
                }

                // Update buttons in the menu
                CommandBarPopup fileMenu = (CommandBarPopup)menuBar.Controls["File"];
                CommandBarButton menuBrowseButton = (CommandBarButton)fileMenu.Controls["Browse TelneTia"];
                menuBrowseButton.Enabled = canBrowse;
                CommandBarPopup submitMenu = (CommandBarPopup)fileMenu.Controls["Send to TelneTia"];
                // The submit popup stays usable if either action is allowed: add=false with
                // checkIn=true gives true.
                submitMenu.Enabled = (canAdd | canCheckIn);
                CommandBarButton menuAddButton = (CommandBarButton)submitMenu.Controls["Add Document"];
                menuAddButton.Enabled = canAdd;
                CommandBarButton menuCheckInButton = (CommandBarButton)submitMenu.Controls["Check In Document"];
                menuCheckInButton.Enabled = canCheckIn;

                // Update buttons in the tool bar
                CommandBar toolBar = commandBars["TelneTia"];
                CommandBarButton browseButton = (CommandBarButton)toolBar.Controls["Browse TelneTia"];
                browseButton.Enabled = canBrowse;
                CommandBarButton addButton = (CommandBarButton)toolBar.Controls["Add to TelneTia"];
                addButton.Enabled = canAdd;
                CommandBarButton checkInButton = (CommandBarButton)toolBar.Controls["Check-In to TelneTia"];
                checkInButton.Enabled = canCheckIn;
            }
            catch
            {
            }
        }
        #endregion ////////////////////////////////////////////////////////////////////////////////////////

        #region Handlers //////////////////////////////////////////////////////////////////////////////////
        private void Browse_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                // If service is null, the call throws a NullReferenceException, which also leads
                // to the not-running warning.
                service.DownloadDocuments(this.appName);
            }
            catch
            {
                MessageBox.Show("TelneTia Desktop Application is not running.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Add_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            this.AddOrCheckIn(false);
        }

        private void CheckIn_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            this.AddOrCheckIn(true);
        }

        private void AddOrCheckIn(bool checkIn)
        {
            // Find the active document
            object document = this.ActiveDocument;
            if (document == null)
            {
                MessageBox.Show("There is no opened document that can be sent to TelneTia.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string filePath, tempPath;
            string appName = this.appName;

            // Outlook does not support "SaveAs" on an item. Use SaveAs_Outlook to save the messages
            if (this.appName == "Outlook")
            {
                // GetTempFileName creates an empty file at once, which is why every failure path
                // below deletes it.
                tempPath = Path.GetTempFileName();
                if (!SaveAs_Outlook(document, tempPath))
                {
                    File.Delete(tempPath);
                    return;
                }

                // Workaround for Outlook: change the .TMP extension to .MSG and name the file after the message's subject
                string subject = (string)ReadProperty(document, "Subject");
                string safeSubject = this.MakeSafeSubject(subject);
                // Nothing is written at this path; it only supplies a name such as "Weekly
                // report.msg" in the temp directory, while the message itself is at tempPath.
                filePath = Path.Combine(Path.GetDirectoryName(tempPath), safeSubject + ".msg");
            }
            // "View >> Document in research" command will send email and let Outlook as the active app.
            // Handle this case.
            else
            {
                object mailItem = null;
                if (this.appName == "Microsoft Word")
                {
                    CommandBars commandBars = (CommandBars)ReadProperty(this.application, "CommandBars");
                    CommandBar envelopeCommandBar = null;
                    try
                    {
                        // The indexer throws when Word has no bar of that name, and the catch
                        // leaves envelopeCommandBar null.
                        envelopeCommandBar = commandBars["Envelope"];
                    }
                    catch { }
                    // A visible Envelope bar means Word is showing an e-mail header for the
                    // document, so the mail item is sent instead of the file.
                    if (envelopeCommandBar != null && envelopeCommandBar.Visible)
                    {
                        object mailEnvelope = ReadProperty(document, "MailEnvelope");
                        if (mailEnvelope != null)
                        {
                            mailItem = ReadProperty(mailEnvelope, "Item");
                        }
                    }
                }

                if (mailItem != null)
                {
                    tempPath = Path.GetTempFileName();
                    if (!SaveAs_Outlook(mailItem, tempPath))
                    {
                        File.Delete(tempPath);
                        return;
                    }

                    // Workaround for Outlook: change the .TMP extension to .MSG and name the file after the message's subject
                    string subject = (string)ReadProperty(mailItem, "Subject");
                    string safeSubject = this.MakeSafeSubject(subject);
                    filePath = Path.Combine(Path.GetDirectoryName(tempPath), safeSubject + ".msg");
                    // The local appName is overridden so that the service treats this upload as an
                    // Outlook message even though Word is the host.
                    appName = "Outlook";
                }
                else
                {
                    // Get the path on the disks
                    string path = (string)ReadProperty(document, "Path");
                    // An empty Path means the document has never been saved to disk, so there is
                    // no file to copy.
                    if (string.IsNullOrEmpty(path))
                    {
                        MessageBox.Show("Current document wasn't saved yet. You have to save it before sending it to TelneTia.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Whether the document is saved
                    bool isSaved = ToBool(ReadProperty(document, "Saved"));
                    if (!isSaved)
                    {
                        if (MessageBox.Show("Current document was modifed. Would you like to save it before sending it to TelneTia?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                        {
                            // Want to save
                            CallMethod(document, "Save");
                            path = (string)ReadProperty(document, "Path");
                            isSaved = ToBool(ReadProperty(document, "Saved"));
                        }

                        // Covers both the user pressing Cancel and a Save that did not take
                        // effect.
                        if (!isSaved)
                        {
                            // Still not saved
                            return;
                        }
                    }

                    // OK. Send the file.
                    filePath = (string)ReadProperty(document, "FullName");
                    tempPath = Path.GetTempFileName();
                    try
                    {
                        // Overwrite must be true because GetTempFileName has already created the
                        // target file.
                        File.Copy(filePath, tempPath, true);
                    }
                    catch
                    {
                        File.Delete(tempPath);
                        MessageBox.Show("Failed to create a temporary copy of the file to send.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }

            try
            {
                if (checkIn)
                {
                    service.CheckInDocument(filePath, tempPath, appName);
                }
                else
                {
                    service.AddDocument(filePath, tempPath, appName);
                }
            }
            catch
            {
                MessageBox.Show("TelneTia Desktop Application is not running.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Outlook need a special argument for SaveAs. Call that method to workaround this.
        /// </summary>
        private bool SaveAs_Outlook(object document, string tempPath)
        {
            // Outlook's SaveAs needs an explicit format, so the MSG type is passed; SafeCallMethod
            // returns false on any failure.
            return SafeCallMethod(document, "SaveAs", tempPath, OlSaveAsType.olMSG);
        }

        /// <summary>
        /// Enumerate characters in specified subject and filter out the characters
        /// that are not allowed in file names.
        /// </summary>
        private string MakeSafeSubject(string subject)
        {
            // Expects a non-null subject, because a foreach over null throws.
            string safeSubject = string.Empty;
            // The nine characters that are removed from the subject before it is used as a file
            // name.
            string unsafeSubject = "\\/:*?\"<>|";
            foreach (char c in subject)
            {
                if (unsafeSubject.IndexOf(c) < 0)
                {
                    safeSubject += c;
                }
            }
            // Example: "Re: Q1?  " loses ':' and '?' to give "Re Q1  ", and Trim leaves "Re Q1"; a
            // subject made only of removed characters or spaces becomes "Unnamed".
            safeSubject = safeSubject.Trim();
            if (safeSubject == string.Empty)
            {
                safeSubject = "Unnamed";
            }
            return safeSubject;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Load the service if it wasn't loaded yet
            System.Threading.Mutex mutex = new System.Threading.Mutex(false, MutexName);
            // A zero timeout makes this a non-blocking test: getting the mutex means no other
            // process owns it, which the code treats as the desktop application not running. It is
            // released at once, so the add-in never keeps the mutex.
            if (mutex.WaitOne(0, false))
            {
                mutex.ReleaseMutex();
                mutex.Close();

                // The application has stopped since the last tick, so the buttons are disabled and
                // the proxy is dropped.
                if (this.service != null)
                {
                    SetItemsEnabled(false, false, false);
                    this.service = null;
                }

                return;
            }
            else if (this.service == null)
            {
                // The registry value is read as the service URL. The lookup happens only while no
                // proxy exists, so once one is built it is reused on later ticks.
                RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\TelneTia\TORRIVAN");
                if (key != null)
                {
                    object value = key.GetValue("FocService");
                    key.Close();
                    if (value != null)
                    {
                        // Activator.GetObject only builds a proxy; the server is first contacted
                        // by GetPermissions below, and a bad URL fails there.
                        this.service = (FocService)Activator.GetObject(typeof(FocService), (string)value);
                    }
                }
            }
            mutex.Close();

            if (this.service != null)
            {
                try
                {
                    bool[] permissions = this.service.GetPermissions();
                    // Index 0 is browse, 1 is add and 2 is check-in, in the order SetItemsEnabled
                    // takes them.
                    SetItemsEnabled(permissions[0], permissions[1], permissions[2]);
                }
                catch
                {
                    // Any remoting failure disables every button and clears the proxy, so the next
                    // tick reconnects by reading the registry again.
                    SetItemsEnabled(false, false, false);
                    this.service = null;
                }
            }
        }
        #endregion ////////////////////////////////////////////////////////////////////////////////////////

        #region Properties /////////////////////////////////////////////////////////////////////////////////
        private object ActiveDocument
        {
            get
            {
                string[] names;
                if (this.appName == "Outlook")
                {
                    // In Outlook, the active document is the item in the front inspector window;
                    // CallMethod returns null when none is open.
                    object inspector = CallMethod(this.application, "ActiveInspector");
                    if (inspector != null)
                    {
                        return ReadProperty(inspector, "CurrentItem");
                    }
                }
                else
                {
                    // The names are tried in order, and ReadProperty returns null both when the
                    // host lacks a property and when nothing is open; the first non-null value
                    // wins.
                    names = new string[] { "ActiveDocument", "ActiveWorkbook", "ActivePresentation" };
                    foreach (string name in names)
                    {
                        object value = ReadProperty(this.application, name);
                        if (value != null)
                        {
                            return value;
                        }
                    }
                }
                return null;
            }
        }

        private object Documents
        {
            get
            {
                // Tries the same host-specific pattern for the document collections.
                string[] names = new string[] { "Documents", "Workbooks", "Presentations" };
                foreach (string name in names)
                {
                    object value = ReadProperty(this.application, name);
                    if (value != null)
                    {
                        return value;
                    }
                }
                return null;
            }
        }
        #endregion ////////////////////////////////////////////////////////////////////////////////////////

        #region Utility Methods ////////////////////////////////////////////////////////////////////////////
        // Find the active menu bar
        private CommandBar FindMenuBar(CommandBars commandBars)
        {
            // ActiveMenuBar is checked to be a real menu bar before use; otherwise the bar named
            // "Menu Bar" is tried, whose indexer throws if it is missing.
            CommandBar result = commandBars.ActiveMenuBar;
            if (result != null && result.Type == MsoBarType.msoBarTypeMenuBar)
            {
                return result;
            }
            try
            {
                result = commandBars["Menu Bar"];
                if (result != null && result.Type == MsoBarType.msoBarTypeMenuBar)
                {
                    return result;
                }
            }
            catch
            {
            }
            return null;
        }

        // Read a property of an object
        private static object ReadProperty(object o, string name)
        {
            Type type = o.GetType();
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
            BindingFlags flags = System.Reflection.BindingFlags.GetProperty;
            try
            {
                // InvokeMember late-binds through the object's runtime type. Any exception gives
                // null, so callers cannot tell a missing property from one whose value is null; o
                // itself must not be null.
                return type.InvokeMember(name, flags, null, o, null, culture);
            }
            catch
            {
                return null;
            }
        }

        // Call a method
        private static object CallMethod(object o, string name, params object[] args)
        {
            Type type = o.GetType();
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
            BindingFlags flags = System.Reflection.BindingFlags.InvokeMethod;
            try
            {
                // A null return means either a failure or a method with no return value, and the
                // two cannot be told apart.
                return type.InvokeMember(name, flags, null, o, args, culture);
            }
            catch
            {
                return null;
            }
        }

        private static bool SafeCallMethod(object o, string name, params object[] args)
        {
            Type type = o.GetType();
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
            BindingFlags flags = System.Reflection.BindingFlags.InvokeMethod;
            try
            {
                // Reports success as a bool when the caller needs to know whether the call worked.
                type.InvokeMember(name, flags, null, o, args, culture);
                return true;
            }
            catch
            {
                return false;
            }
        }

        // Convert to boolean type
        private static bool ToBool(object value)
        {
            if (value is bool)
            {
                return (bool)value;
            }
            // A property such as Saved may come back as a bool or as an int: -1 or 1 gives true, 0
            // gives false, and null or any other type gives false.
            return (value is int && (int)value != 0);
        }
        #endregion ////////////////////////////////////////////////////////////////////////////////////////
    }
}
