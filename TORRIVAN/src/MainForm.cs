/*
 * Main desktop window of the client. It ties the connection's lifecycle events (connect,
 * before-disconnect, shutdown, server error) to UI setup and teardown, the tray, session and
 * backup timers, and the TransferManager singleton, whose state is kept per user in a user.dat
 * file. Library tree selections are routed through one switch to Open* methods. Each of those
 * reconfigures the shared header, icon, action buttons and toolstrips, loads documentsGrid, and
 * records the current view in folderType, folderId and folderName. The form starts in the
 * disconnected state, and most of the UI is filled in only after AfterConnect has run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Common;
using TORRIVAN.DocumentFinderService;

namespace TORRIVAN {
   public partial class MainForm : Form {
      //---------------------------------------------------------------------------------

      #region Instance

      private static MainForm instance;
      /// <summary>
      /// Built in code rather than by the designer and added at the right of the menu bar; it shows
      /// the logged-on user name only while connected.
      /// </summary>
      private ToolStripLabel menuLabelUser;

      /// <summary>
      /// Assigning the static instance before InitializeComponent means any code run during
      /// component setup that reads MainForm.Instance already gets this form.
      /// </summary>
      public MainForm() {
         instance = this;
         InitializeComponent();
         // Mono makes a form's BindingContext only when something first asks for it, as a drop-down
         // cell's editor may in a grid's row edit, and its grids then end the edit in progress.
         BindingContext = new BindingContext();
         // Writes into itemLogon, itemLogon2 and itemTrayLogon, so it has to run after
         // InitializeComponent has created those items.
         UpdateDefaultUserName();

         // Must exist before UpdateConnectionStatus on the next lines, which sets its Visible
         // property and would otherwise dereference null.
         menuLabelUser = new ToolStripLabel { Alignment = ToolStripItemAlignment.Right };
         menuBar.Items.Add(menuLabelUser);

         // The form begins in the logged-off state: empty view, logon items shown and the disabled
         // tray icon, all before any connection event is hooked.
         SetupEmptyView();
         UpdateConnectionStatus(false);
         // Connection raises these events; each handler below runs once per connect, disconnect,
         // shutdown or server error.
         Connection.AfterConnect += Connection_AfterConnect;
         Connection.BeforeDisconnect += Connection_BeforeDisconnect;
         Connection.Shutdown += Connection_Shutdown;
         Connection.ServerError += Connection_ServerError;
         TransferManager.Instance.DocumentAdded += TransferManager_DocumentAdded;
         TransferManager.Instance.DocumentCheckedIn += TransferManager_DocumentCheckedIn;

         // Disable visual style menu, but still render colors according to system settings.
         ToolStripManager.VisualStylesEnabled = false;
         ToolStripManager.Renderer = new ToolStripFHRenderer();
      }

      /// <summary>
      /// Order matters here. Permissions are evaluated by UpdateConnectionStatus(true), and
      /// user.dat is read from the folder keyed by the new session's user GUID. That config is
      /// loaded before ResumeTransfers is called. The timers start last and run only until one of
      /// the teardown handlers stops them.
      /// </summary>
      private void Connection_AfterConnect(object sender, EventArgs e) {
         Busy = true;
         UpdateConnectionStatus(true);

         LoadUserData();
         libraryTree.PopulateTree();
         searchBar.LoadSchemasAndFields();
         DontShowMessageBox.ClearCache();

         TransferManager.Instance.ResumeTransfers();

         trayTimer.Start();
         backupTimer.Start();
         sessionTimer.Start();
         Busy = false;
      }

      /// <summary>
      /// Clean logoff path. The tree's expanded state is saved before the tree is cleared.
      /// Transfers are shut down before their config is saved in normal (non-backup) mode, and only
      /// then is the TransferManager emptied, so the file holds the state of the stopped transfers.
      /// </summary>
      private void Connection_BeforeDisconnect(object sender, EventArgs e) {
         Busy = true;
         libraryTree.SaveExpandedState();
         libraryTree.Clear();
         detailsPanel.CloseDocument();
         SetupEmptyView();

         trayTimer.Stop();
         backupTimer.Stop();
         sessionTimer.Stop();

         TransferManager.Instance.ShutdownTransfers();
         SaveUserData(false);
         TransferManager.Instance.Clear();

         UpdateConnectionStatus(false);
         CloseOwnedForms(this);
         FocService.CloseForm();
         Busy = false;
      }

      /// <summary>
      /// Same teardown as Connection_BeforeDisconnect, with three differences: it does not save the
      /// tree's expanded state, it does not toggle Busy, and it saves user data with backupMode
      /// true.
      /// </summary>
      private void Connection_Shutdown(object sender, EventArgs e) {
         libraryTree.Clear();
         detailsPanel.CloseDocument();
         SetupEmptyView();

         trayTimer.Stop();
         backupTimer.Stop();
         sessionTimer.Stop();

         TransferManager.Instance.ShutdownTransfers();
         SaveUserData(true);
         TransferManager.Instance.Clear();

         UpdateConnectionStatus(false);
         CloseOwnedForms(this);
         FocService.CloseForm();
      }

      /// <summary>
      /// Lighter reaction than a disconnect: the open document, view and owned dialogs are closed
      /// and user data is saved in backup mode. Timers, transfers and the connection status are
      /// left as they are.
      /// </summary>
      private void Connection_ServerError(object sender, EventArgs e) {
         detailsPanel.CloseDocument();
         SetupEmptyView();
         SaveUserData(true);
         CloseOwnedForms(this);
         FocService.CloseForm();
      }

      /// <summary>
      /// Depth-first: each owned form's own owned forms are closed before it is, so nested dialogs
      /// go away from the innermost outwards.
      /// </summary>
      private void CloseOwnedForms(Form form) {
         foreach (Form owned in form.OwnedForms) {
            CloseOwnedForms(owned);
            owned.Close();
         }
      }

      /// <summary>
      /// Null until the constructor runs; if more than one MainForm were built, the last one
      /// constructed would be returned.
      /// </summary>
      public static MainForm Instance {
         get { return instance; }
      }

      #endregion

      //----------------------------------------------------------------------------

      #region Properties and Fields

      private bool busy;
      /// <summary>
      /// Set to null by OpenOutbox and OpenTransfered when they collapse the details panel.
      /// </summary>
      private DocumentsGrid detailsGrid;
      private int detailsMetadataId;
      private int detailsDocumentId;
      /// <summary>
      /// Together with folderId and folderName, describes the view currently loaded into
      /// documentsGrid; each Open* method overwrites the parts it uses.
      /// </summary>
      private NodeType folderType;
      private int folderId;
      private string folderName;
      private TORRIVAN.DocumentFinderService.SearchCriteria searchCriteria;
      /// <summary>
      /// Remembered by OpenHistory for the document whose version history is showing.
      /// </summary>
      private int historyDocumentId;
      private string historyDocumentName;
      private int linkDocumentVersionId;
      private string linkDocumentName;
      /// <summary>
      /// Consumed by the Search case of the node-selection switch: when set, the search bar keeps
      /// its current criteria instead of starting a new simple search. It is reset to false after
      /// each use.
      /// </summary>
      private bool keepSearch;
      /// <summary>
      /// Also read by the Search case: when set, the search bar's criteria are run at once rather
      /// than opening an empty search. It is reset to false after use.
      /// </summary>
      private bool doSearch;
      /// <summary>
      /// Index of the next frame in trayTimer_Tick's four-icon animation; stays within 0 to 3 and
      /// returns to 0 when idle.
      /// </summary>
      private int trayAnim;

      private IContainer components;
      private MenuStrip menuBar;
      private StatusStrip statusBar;
      private ContextMenuStrip trayMenu;
      private NotifyIcon trayIcon;
      private ToolStripMenuItem menuFile;
      private ToolStripMenuItem itemExit;
      private ToolStripMenuItem itemOpenDesktop;
      private ToolStripSeparator toolStripMenuItem2;
      private ToolStripMenuItem itemTrayExit;
      private SplitContainer splitContainer1;
      private SplitContainer splitDetailsPanel;
      private SplitContainer splitDocumentTray;
      private ToolStrip toolStripLibrary;
      private ToolStripButton toolGetCopy;
      private ToolStripButton toolCheckOut;
      private ToolStripButton toolEdit;
      private LinkLabel linkOpenTray;
      private Label labelHeader;
      private Label labelTray;
      private SplitContainer splitLinkedDocuments;
      private Label labelLinked;
      private Button buttonAction3;
      private Button buttonCloseLinked;
      private Button buttonCloseTray;
      private Panel panel6;
      private Panel panel7;
      private Panel panel8;
      private SplitContainer splitOpenTray;
      private ToolStripStatusLabel statusLabelConnection;
      private ToolStripMenuItem itemAddFile;
      private ToolStripMenuItem itemAddFolder;
      private ToolStripSeparator separatorAdd;
      private ToolStripMenuItem itemWatchedFolder;
      private ToolStripSeparator separatorWatched;
      private ToolStripMenuItem itemPreferences;
      private ToolStripMenuItem itemConnection;
      private ToolStripSeparator toolStripMenuItem4;
      private ToolStripMenuItem itemLogon;
      private ToolStripMenuItem itemLogonAs;
      private ToolStripMenuItem itemLogoff;
      private ToolStripSeparator toolStripMenuItem3;
      private ToolStripMenuItem menuView;
      private ToolStripMenuItem menuHelp;
      private ToolStripMenuItem itemViewDetails;
      private ToolStripMenuItem itemViewTray;
      private ToolStripMenuItem itemViewViewer;
      private ToolStripSeparator separatorAllFiles;
      private ToolStripMenuItem itemAllFiles;
      private ToolStripMenuItem itemHelp;
      private ToolStripSeparator toolStripMenuItem7;
      private ToolStripMenuItem itemCheckForUpdates;
      private ToolStripMenuItem itemSuggestFeature;
      private ToolStripSeparator toolStripMenuItem8;
      private ToolStripMenuItem itemAbout;
      private DocumentsGrid documentsGrid;
      private DocumentsGrid linkedDocumentsGrid;
      private DocumentsGrid documentTrayGrid;
      private ToolStripButton toolLink;
      private ToolStripButton toolTransfer;
      private ToolStripButton toolEmail;
      private ToolStripButton toolDelete;
      private ToolStripButton toolAddToTray;
      private ToolStripButton toolAddToVirtual;
      private ToolStripMenuItem dateLastModifiedToolStripMenuItem;
      private ToolStripMenuItem creationDateToolStripMenuItem;
      private ToolStripMenuItem folderNameToolStripMenuItem;
      private ToolStripMenuItem fileSizeToolStripMenuItem;
      private ToolStripMenuItem documentIDToolStripMenuItem;
      private ToolStripMenuItem fileToolStripMenuItem1;
      private ToolStripMenuItem exitToolStripMenuItem2;
      private LibraryTree libraryTree;
      private DetailsPanel detailsPanel;
      private SearchBar searchBar;
      private TableLayoutPanel panelFolder;
      private TableLayoutPanel panelLinked;
      private TableLayoutPanel panelTray;
      private TableLayoutPanel tableLayoutPanel1;
      private Button buttonClearLinked;
      private Button buttonClearTray;
      private MultiEditPanel multiEditPanel;
      private Button buttonAction2;
      private Button buttonAction1;
      private MetadataChangesPanel metadataChangesPanel;
      private ToolStrip toolStripOutbox;
      private ToolStripButton toolRemoveFromOutbox;
      private ToolStripButton toolEditOutbox;
      private ToolStripButton toolDestination;
      private ToolStripButton toolSend;
      private ToolStripButton toolSendAll;
      private ToolStripStatusLabel statusLabelSpace;
      private ContextMenuStrip menuLogon;
      private ToolStripMenuItem itemLogon2;
      private ToolStripMenuItem itemLogonAs2;
      private ContextMenuStrip menuLogoff;
      private ToolStripMenuItem itemLogoff2;
      /// <summary>
      /// Started only by OpenTransfered; OpenOutbox stops it.
      /// </summary>
      private Timer transferTimer;
      private ToolStrip toolStripTransfered;
      private ToolStripButton toolPause;
      private ToolStripButton toolResume;
      private ToolStripButton toolCancel;
      private ToolStripButton toolClearCompleted;
      private CheckBox checkBox;
      private ToolStripButton toolAdvanced;
      private ToolStripButton toolSearch;
      private ToolStripTextBox toolSearchBox;
      /// <summary>
      /// Started on connect and stopped by both the disconnect and the shutdown handlers, as are
      /// backupTimer and sessionTimer.
      /// </summary>
      private Timer trayTimer;
      private ToolStripMenuItem itemTrayLogon;
      private ToolStripMenuItem itemTrayLogonAs;
      private ToolStripMenuItem itemTrayLogoff;
      private ToolStripSeparator toolStripMenuItem5;
      private ToolStripMenuItem itemTrayPauseAll;
      private ToolStripMenuItem itemTrayResumeAll;
      private ToolStripMenuItem itemTrayOptions;
      private ToolStripMenuItem itemTrayAbout;
      private ToolStripMenuItem itemTrayCheckForUpdates;
      private ToolStripMenuItem itemAddOffline;
      private Timer backupTimer;
      private Label labelIcon;
      private Label labelTrayIcon;
      private Timer sessionTimer;
      private Timer selectionTimer;
      private ToolStripSeparator toolStripMenuItem9;
      private ToolStripMenuItem itemReload;
      private Label label1;
      private ToolStripMenuItem itemRefresh;

      /// <summary>
      /// Acts only on transitions, so setting true twice does not repaint again. Refresh forces a
      /// repaint so the wait cursor and any pending layout changes appear before the long
      /// synchronous call that follows.
      /// </summary>
      private bool Busy {
         get { return busy; }
         set {
            if (value && !busy) {
               Cursor.Current = Cursors.WaitCursor;
               Refresh();
            } else if (!value && busy) {
               Cursor.Current = Cursors.Default;
            }
            busy = value;
         }
      }

      #endregion

      //----------------------------------------------------------------------------

      #region Global Actions

      private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
         // A user close (title-bar X, Alt+F4) hides the window to the tray and cancels the close.
         // Other reasons, such as Application.Exit or a Windows shutdown, are not cancelled.
         if (e.CloseReason == CloseReason.UserClosing) {
            Hide();
            e.Cancel = true;
         } else {
            Close();
         }
      }

      /// <summary>
      /// Only the left button opens the window.
      /// </summary>
      private void trayIcon_MouseDown(object sender, MouseEventArgs e) {
         if (e.Button == MouseButtons.Left) {
            OpenDesktop();
         }
      }

      /// <summary>
      /// The session is ended before exiting. Application.Exit closes forms with
      /// CloseReason.ApplicationExitCall, so MainForm_FormClosing lets this form close instead of
      /// hiding it. Disposing the NotifyIcon removes it from the notification area.
      /// </summary>
      private void itemExit_Click(object sender, EventArgs e) {
         if (Connection.IsConnected) {
            Connection.EndSession();
         }

         Application.Exit();
         trayIcon.Dispose();
      }

      private void itemOpenDesktop_Click(object sender, EventArgs e) {
         OpenDesktop();
      }

      /// <summary>
      /// Used from the tray icon and its menu: the window is shown, restored if minimized, then
      /// activated to bring it to the front.
      /// </summary>
      public void OpenDesktop() {
         Show();
         if (WindowState == FormWindowState.Minimized) {
            WindowState = FormWindowState.Normal;
         }
         Activate();
      }

      private void linkOpenTray_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
         OpenDocumentTray();
      }

      private void buttonCloseTray_Click(object sender, EventArgs e) {
         CloseDocumentTray();
      }

      /// <summary>
      /// Nothing happens unless a server URL is configured or the user supplies one. Windows login
      /// uses the current account, otherwise the stored user name and password are used.
      /// </summary>
      private void itemLogon_Click(object sender, EventArgs e) {
         if (CheckConnectionOptions()) {
            if (Connection.Options.LoginWindows) {
               Connection.StartSessionForWindowsUser();
            } else {
               Connection.StartSession(Connection.Options.LoginUserName, Connection.Options.LoginPassword);
            }
         }
      }

      /// <summary>
      /// A form shown with ShowDialog is not disposed when it closes, hence the explicit Dispose.
      /// </summary>
      private void itemLogonAs_Click(object sender, EventArgs e) {
         if (CheckConnectionOptions()) {
            LoginForm loginForm = new LoginForm { Owner = this };
            loginForm.ShowDialog(this);
            loginForm.Dispose();
         }
      }

      /// <summary>
      /// Returns true at once if a server URL is set. Otherwise it offers the options dialog and
      /// returns true only if that dialog ends with OK and a URL has actually been entered;
      /// cancelling either prompt gives false.
      /// </summary>
      private bool CheckConnectionOptions() {
         if (string.IsNullOrEmpty(Connection.Options.ServerUrl)) {
            if (MessageBox.Show(this, "The TelneTia server URL is not configured yet. Do you want to set it now?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK) {
               using (ConnectionOptionsForm connectionOptionsForm = new ConnectionOptionsForm { Owner = this }) {
                  if (connectionOptionsForm.ShowDialog(this) == DialogResult.OK && !string.IsNullOrEmpty(Connection.Options.ServerUrl)) {
                     return true;
                  }
               }
            }
            return false;
         }
         return true;
      }

      private void itemLogoff_Click(object sender, EventArgs e) {
         Connection.EndSession();
      }

      /// <summary>
      /// TransferManager writes its state into a fresh DataSerializer, which is then saved as
      /// user.dat in the per-user folder. Directory.CreateDirectory does nothing if the folder
      /// already exists. backupMode is passed through to SaveConfig; it is true from the shutdown
      /// and server-error paths.
      /// </summary>
      private void SaveUserData(bool backupMode) {
         DataSerializer s = new DataSerializer();
         TransferManager.Instance.SaveConfig(s, backupMode);

         string userDirectory = GetUserDirectory();
         Directory.CreateDirectory(userDirectory);
         s.Save(Path.Combine(userDirectory, "user.dat"));
      }

      /// <summary>
      /// With no user.dat, nothing is loaded and TransferManager keeps whatever state it already
      /// has; after a logoff that state was cleared.
      /// </summary>
      private void LoadUserData() {
         string userDirectory = GetUserDirectory();
         string path = Path.Combine(userDirectory, "user.dat");
         if (File.Exists(path)) {
            DataSerializer s = new DataSerializer(path);
            TransferManager.Instance.LoadConfig(s);
         }
      }

      /// <summary>
      /// The per-user folder is keyed by Connection.UserGuid, so it is only meaningful once a
      /// session has set that GUID. For example: %AppData%\TelneTia-Dratelio\TORRIVAN\&lt;user guid&gt;.
      /// </summary>
      private string GetUserDirectory() {
         string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
         path = Path.Combine(path, @"TelneTia-Dratelio\TORRIVAN");
         path = Path.Combine(path, Connection.UserGuid.ToString());
         return path;
      }

      /// <summary>
      /// For Windows login the domain prefix is dropped, e.g. "DOMAIN\name" becomes "name".
      /// LastIndexOf returns -1 when there is no backslash, and the name is then used unchanged.
      /// </summary>
      private void UpdateDefaultUserName() {
         string userName;
         if (Connection.Options.LoginWindows) {
            WindowsIdentity currentUser = WindowsIdentity.GetCurrent();
            userName = currentUser.Name;
            int index = userName.LastIndexOf('\\');
            if (index >= 0) {
               userName = userName.Substring(index + 1);
            }
         } else {
            userName = Connection.Options.LoginUserName;
         }

         itemLogon.Text = "Logon to TelneTia Server as " + userName;
         itemLogon2.Text = "Logon to TelneTia Server as " + userName;
         itemTrayLogon.Text = "Logon as " + userName;
      }

      /// <summary>
      /// Toggles logon/logoff items and permission-driven UI. The tray pause and resume items are
      /// always hidden here; trayTimer_Tick shows them again while connected.
      /// </summary>
      private void UpdateConnectionStatus(bool connected) {
         itemLogon.Visible = !connected;
         itemLogonAs.Visible = !connected;
         itemLogoff.Visible = connected;

         itemTrayLogon.Visible = !connected;
         itemTrayLogonAs.Visible = !connected;
         itemTrayLogoff.Visible = connected;
         itemTrayPauseAll.Visible = false;
         itemTrayResumeAll.Visible = false;
         itemTrayCheckForUpdates.Visible = connected;

         itemWatchedFolder.Enabled = connected;
         itemReload.Enabled = connected;
         itemAllFiles.Enabled = connected;
         itemPreferences.Enabled = connected;

         // Permission checks run only when connected. On disconnect the toolbar buttons keep their
         // last visibility and only the add-file items are hidden.
         if (connected) {
            // addDocs covers electronic documents or records, and addBatch covers offline
            // documents; the separator is shown if either applies.
            bool addDocs = Connection.CheckAccessAny(Operations.create_document_electronic_document, Operations.create_document_electronic_record);
            bool addBatch = Connection.CheckAccess(Operations.create_document_offline_document);
            itemAddFile.Visible = addDocs;
            itemAddFolder.Visible = addDocs;
            itemAddOffline.Visible = addBatch;
            separatorAdd.Visible = addDocs || addBatch;
            itemWatchedFolder.Visible = addDocs;
            separatorWatched.Visible = addDocs;

            toolGetCopy.Visible = Connection.CheckAccessAny(Operations.download_document_electronic_document, Operations.download_document_electronic_record);
            toolCheckOut.Visible = Connection.CheckAccessAny(Operations.check_out_in_a_document_version_electronic_document, Operations.check_out_in_a_document_version_offline_document);
            toolEdit.Visible = Connection.CheckAccessAny(new[] { Operations.edit_metadata_of_document_is_document_version_owner_electronic_document, Operations.edit_metadata_of_document_is_document_version_owner_offline_document, Operations.edit_metadata_of_document_is_not_document_version_owner_electronic_document, Operations.edit_metadata_of_document_is_not_document_version_owner_offline_document });
            toolDelete.Visible = Connection.CheckAccessAny(new[] { Operations.delete_document_version_is_document_version_owner_electronic_document, Operations.delete_document_version_is_document_version_owner_offline_document, Operations.delete_document_version_is_not_document_version_owner_electronic_document, Operations.delete_document_version_is_not_document_version_owner_offline_document });
            toolLink.Visible = Connection.CheckAccessAny(Operations.link_to_document_electronic_document, Operations.link_to_document_electronic_record, Operations.link_to_document_offline_document);
            // Transfer needs both the move permission and at least one download permission.
            toolTransfer.Visible = Connection.CheckAccess(Operations.move_documents) && Connection.CheckAccessAny(Operations.download_document_electronic_document, Operations.download_document_electronic_record);
            toolAddToTray.Visible = Connection.CheckAccess(Operations.use_tray);
            toolAddToVirtual.Visible = Connection.CheckAccess(Operations.use_virtual_folders);
            itemViewTray.Visible = Connection.CheckAccess(Operations.use_tray);

            // Each grid re-evaluates its own permission-dependent state.
            documentsGrid.UpdatePermissions();
            linkedDocumentsGrid.UpdatePermissions();
            documentTrayGrid.UpdatePermissions();
         } else {
            itemAddFile.Visible = false;
            itemAddFolder.Visible = false;
            itemAddOffline.Visible = false;
            separatorAdd.Visible = false;
            itemWatchedFolder.Visible = false;
            separatorWatched.Visible = false;
         }

         if (connected) {
            menuLabelUser.Text = "User: " + Connection.UserName;
            menuLabelUser.Visible = true;
         } else {
            menuLabelUser.Visible = false;
         }

         // The tray icon and its tooltip are set only for the disconnected case; trayTimer_Tick
         // sets them while connected.
         statusLabelConnection.Text = connected ? "Connected" : "Not Connected";
         if (!connected) {
            trayIcon.Icon = TrayIcons.disabled;
            trayIcon.Text = "Not Connected to TelneTia";
         }
      }

      /// <summary>
      /// Runs only while connected. Each tick shows the next animation frame while a transfer is
      /// running. Example: with trayAnim at 3 it shows the enabled icon, increments to 4, and wraps
      /// to 0.
      /// </summary>
      private void trayTimer_Tick(object sender, EventArgs e) {
         bool isTransfering = TransferManager.Instance.IsTransfering;
         int transferProgress = TransferManager.Instance.SendingProgress;

         // Tray icon.
         if (isTransfering) {
            Icon[] anim = { TrayIcons.anim_3, TrayIcons.anim_2, TrayIcons.anim_1, TrayIcons.enabled };
            trayIcon.Icon = anim[trayAnim];
            trayAnim++;
            if (trayAnim >= anim.Length)
               trayAnim = 0;
         } else {
            trayIcon.Icon = TrayIcons.enabled;
            trayAnim = 0;
         }

         // A negative progress value gives the plain connected text; a value of 42 shows
         // "Connected: Sending to TelneTia 42% Complete".
         if (isTransfering && transferProgress >= 0) {
            trayIcon.Text = string.Format("Connected: Sending to TelneTia {0}% Complete", transferProgress);
         } else {
            trayIcon.Text = "Connected to TelneTia";
         }

         // Tray menu.
         itemTrayPauseAll.Visible = isTransfering;
         // Pause All is shown whenever transfers are running; Resume All only when nothing is
         // running and something is paused.
         itemTrayResumeAll.Visible = !isTransfering && TransferManager.Instance.HasPausedTransfers;
      }
      #endregion

      //----------------------------------------------------------------------------

      #region Panels

      private void libraryTree_NodeSelectedEvent(object sender, LibraryTree.NodeSelectedEventArgs e) {
         // Container nodes (library, archive, cabinet, drawer, category) leave the current view as
         // it is. Node types not listed here also do nothing.
         switch (e.Type) {
            case NodeType.Library:
            case NodeType.Archive:
            case NodeType.Cabinet:
            case NodeType.Drawer:
            case NodeType.Category:
               // Do nothing.
               break;
            case NodeType.None:
               SetupEmptyView();
               break;
            case NodeType.Folder:
               OpenFolder(e.Id, e.Name);
               break;
            case NodeType.VirtualFolder:
               OpenVirtualFolder(e.Id, e.Name);
               break;
            case NodeType.SmartFolder:
               OpenSmartFolder(e.Id, e.Name);
               break;
            // keepSearch keeps the search bar's existing criteria; otherwise a new simple search
            // is started. folderName is cleared here, whereas OpenSmartFolder sets it before
            // calling OpenSearch. If doSearch is set, the bar's criteria run immediately;
            // otherwise OpenSearch gets null.
            case NodeType.Search:
               if (!keepSearch) {
                  searchBar.NewSimpleSearch();
               }
               keepSearch = false;
               folderName = null;
               if (doSearch) {
                  OpenSearch(searchBar.SearchCriteria);
                  doSearch = false;
               } else {
                  OpenSearch(null);
               }
               break;
            case NodeType.Outbox:
               OpenOutbox();
               break;
            case NodeType.Favourites:
               OpenFavourites();
               break;
            case NodeType.CheckedOut:
               OpenCheckedOut();
               break;
            case NodeType.RecentlyAccessed:
               OpenRecentlyAccessed();
               break;
            case NodeType.RecentlyAdded:
               OpenRecentlyAdded();
               break;
            case NodeType.Alerts:
               OpenAlerts();
               break;
            case NodeType.Reminders:
               OpenReminders();
               break;
            case NodeType.RequestId:
               RequestDocumentId();
               break;
         }
      }

      /// <summary>
      /// The Add File action appears only with create permission. It and drag-and-drop onto the
      /// grid are enabled only when the tree reports CanAddEditDocument for the selection. Without
      /// create permission this method leaves buttonAction1 as SetupDefaultView set it.
      /// </summary>
      private void OpenFolder(int folderId, string name) {
         Busy = true;
         SetupDefaultView(false, true);
         labelHeader.Text = name + " Folder";

         if (Connection.CheckAccessAny(Operations.create_document_electronic_document, Operations.create_document_electronic_record)) {
            buttonAction1.Text = "Add File";
            buttonAction1.Width = 90;
            buttonAction1.Visible = true;
            buttonAction1.Tag = Action.AddFile;
            if (libraryTree.CanAddEditDocument) {
               buttonAction1.Enabled = true;
               documentsGrid.DragEnabled = true;
            } else {
               buttonAction1.Enabled = false;
               documentsGrid.DragEnabled = false;
            }
         }

         // The grid is loaded before folderType, folderId and folderName are updated; those fields
         // then describe the folder now on screen.
         documentsGrid.OpenFolder(folderId, DocumentsGrid.DialogMode.None);
         folderType = NodeType.Folder;
         this.folderId = folderId;
         this.folderName = name;
         Busy = false;
      }

      /// <summary>
      /// The button's Tag records which Action it stands for, here Clear rather than AddFile.
      /// </summary>
      private void OpenVirtualFolder(int virtualFolderId, string name) {
         Busy = true;
         SetupDefaultView(false, false);
         labelIcon.Image = LargeImages.virtual_folder_32;
         labelHeader.Text = name + " Virtual Folder";
         buttonAction1.Text = "Clear";
         buttonAction1.Width = 90;
         buttonAction1.Tag = Action.Clear;
         buttonAction1.Visible = true;

         documentsGrid.OpenVirtualFolder(virtualFolderId, DocumentsGrid.DialogMode.None);
         folderType = NodeType.VirtualFolder;
         this.folderId = virtualFolderId;
         this.folderName = name;
         Busy = false;
      }

      /// <summary>
      /// The saved criteria are fetched from the DocumentFinder web service, authenticated through
      /// Connection, then put into the visible search bar and run through OpenSearch under this
      /// folder's name.
      /// </summary>
      private void OpenSmartFolder(int smartFolderId, string name) {
         Busy = true;
         DocumentFinder f = new DocumentFinder();
         Connection.AuthenticateService(f);
         SearchCriteria criteria = f.LoadSmartFolder(smartFolderId);
         searchBar.Visible = true;
         searchBar.SearchCriteria = criteria;
         folderName = name;
         OpenSearch(criteria);
      }

      /// <summary>
      /// The search bar keeps its current visibility. The metadata-edits and usage-log buttons
      /// appear only with their matching view permissions.
      /// </summary>
      private void OpenHistory(int documentId, string name) {
         Busy = true;
         SetupDefaultView(searchBar.Visible, false);
         labelIcon.Visible = false;
         labelHeader.Text = "History of Document Versions for " + name;
         buttonAction1.Text = "Back to Folder";
         buttonAction1.Width = 90;
         buttonAction1.Tag = Action.BackToFolder;
         buttonAction1.Visible = true;

         if (Connection.CheckAccess(Operations.view_metadata_history_for_a_document)) {
            buttonAction2.Text = "Edits to Metadata";
            buttonAction2.Width = 120;
            buttonAction2.Tag = Action.ChangesToMetadata;
            buttonAction2.Visible = true;
         }

         if (Connection.CheckAccess(Operations.view_document_usage_log)) {
            buttonAction3.Text = "Usage of File";
            buttonAction3.Width = 90;
            buttonAction3.Tag = Action.UsageOfFile;
            buttonAction3.Visible = true;
         }

         documentsGrid.OpenVersionHistory(documentId);
         historyDocumentId = documentId;
         historyDocumentName = name;
         Busy = false;
      }

      /// <summary>
      /// Lays out the panels directly instead of through SetupDefaultView, showing the outbox
      /// toolstrip in place of the library and transfer ones. Add File and drag-and-drop follow the
      /// create permission, with no tree-based check. Stopping transferTimer ends the refreshing
      /// started by OpenTransfered.
      /// </summary>
      private void OpenOutbox() {
         Busy = true;
         searchBar.Visible = false;
         toolStripOutbox.Visible = true;
         toolStripLibrary.Visible = false;
         toolStripTransfered.Visible = false;
         panelFolder.Visible = true;
         labelIcon.Image = LargeImages.folder_32;
         labelIcon.Visible = true;

         checkBox.Visible = false;
         buttonAction2.Visible = false;
         buttonAction3.Visible = false;
         if (Connection.CheckAccessAny(Operations.create_document_electronic_document, Operations.create_document_electronic_record)) {
            buttonAction1.Text = "Add File";
            buttonAction1.Width = 90;
            buttonAction1.Visible = true;
            buttonAction1.Tag = Action.AddFile;
            buttonAction1.Enabled = true;
            documentsGrid.DragEnabled = true;
         } else {
            buttonAction1.Visible = false;
            documentsGrid.DragEnabled = false;
         }

         // The first panel of splitOpenTray is expanded only when the tray pane is collapsed and
         // the user may use the tray.
         if (splitDocumentTray.Panel2Collapsed && Connection.CheckAccess(Operations.use_tray)) {
            splitOpenTray.Panel1Collapsed = false;
         }
         splitLinkedDocuments.Panel2Collapsed = true;
         splitDetailsPanel.Panel2Collapsed = true;
         detailsGrid = null;
         itemViewDetails.Enabled = true;
         itemViewTray.Enabled = true;
         itemViewDetails.Checked = detailsPanel.Visible;
         itemViewTray.Checked = documentTrayGrid.Visible;
         transferTimer.Stop();

         labelHeader.Text = "Outbox";
         documentsGrid.OpenOutbox();
         folderType = NodeType.Outbox;
         Busy = false;
      }

      /// <summary>
      /// checkBox is reused here as the "sending only" filter and is initialised from the argument.
      /// The header names the chosen filter, and both modes are recorded as NodeType.Sending.
      /// </summary>
      private void OpenTransfered(bool sendingOnly) {
         Busy = true;
         searchBar.Visible = false;
         toolStripTransfered.Visible = true;
         toolStripLibrary.Visible = false;
         toolStripOutbox.Visible = false;
         panelFolder.Visible = true;
         labelIcon.Image = LargeImages.folder_32;
         labelIcon.Visible = true;

         checkBox.Text = "Show Sending to Library Only";
         checkBox.Checked = sendingOnly;
         checkBox.Visible = true;
         buttonAction1.Visible = false;
         buttonAction2.Visible = false;
         buttonAction3.Visible = false;
         documentsGrid.DragEnabled = false;

         if (splitDocumentTray.Panel2Collapsed && Connection.CheckAccess(Operations.use_tray)) {
            splitOpenTray.Panel1Collapsed = false;
         }
         splitLinkedDocuments.Panel2Collapsed = true;
         splitDetailsPanel.Panel2Collapsed = true;
         detailsGrid = null;
         itemViewDetails.Enabled = true;
         itemViewTray.Enabled = true;
         itemViewDetails.Checked = detailsPanel.Visible;
         itemViewTray.Checked = documentTrayGrid.Visible;

         if (sendingOnly) {
            labelHeader.Text = "Sending to Library";
         } else {
            labelHeader.Text = "All Files in Transfer";
         }
         documentsGrid.OpenTransfered(sendingOnly);
         folderType = NodeType.Sending;
         // Runs only while a transfer view is open; OpenOutbox stops it.
         transferTimer.Start();
         Busy = false;
      }

      /// <summary>
      /// Checking out makes no sense in this view, so the tool is hidden and the main action
      /// becomes Check In.
      /// </summary>
      private void OpenCheckedOut() {
         Busy = true;
         SetupDefaultView(false, false);
         labelHeader.Text = "My Checked Out Documents";
         labelIcon.Visible = true;

         toolCheckOut.Visible = false;
         buttonAction1.Text = "Check In";
         buttonAction1.Width = 90;
         buttonAction1.Visible = true;
         buttonAction1.Tag = Action.CheckIn;

         documentsGrid.OpenCheckedOut(DocumentsGrid.DialogMode.None);
         folderType = NodeType.CheckedOut;
         Busy = false;
      }

      private void OpenFavourites() {
         Busy = true;
         SetupDefaultView(false, false);
         labelHeader.Text = "My Favorites";

         documentsGrid.OpenFavourites(DocumentsGrid.DialogMode.None);
         folderType = NodeType.Favourites;
         Busy = false;
      }

      private void OpenRecentlyAccessed() {
         Busy = true;
         SetupDefaultView(false, false);
         labelHeader.Text = "My Recently Accessed Documents";

         documentsGrid.OpenRecentlyAccessed(DocumentsGrid.DialogMode.None);
         folderType = NodeType.RecentlyAccessed;
         Busy = false;
      }

      private void OpenRecentlyAdded() {
         Busy = true;
         SetupDefaultView(false, false);
         labelHeader.Text = "Documents I have Recently Added";

         documentsGrid.OpenRecentlyAdded(DocumentsGrid.DialogMode.None);
         folderType = NodeType.RecentlyAdded;
         Busy = false;
      }

      /// <summary>
      /// Two actions: managing alert subscriptions and marking alerts as read; each button's Tag
      /// carries the Action it stands for.
      /// </summary>
      private void OpenAlerts() {
         Busy = true;
         SetupDefaultView(false, false);
         labelHeader.Text = "My Document Alerts";

         buttonAction1.Text = "Manage My Alerts";
         buttonAction1.Width = 120;
         buttonAction1.Visible = true;
         buttonAction1.Tag = Action.Manage;

         buttonAction2.Text = "Mark As Read";
         buttonAction2.Width = 100;
         buttonAction2.Visible = true;
         buttonAction2.Tag = Action.MarkAsRead;

         documentsGrid.OpenAlerts(DocumentsGrid.DialogMode.None);
         folderType = NodeType.Alerts;
         Busy = false;
      }

      /// <summary>
      /// Same two-button layout as OpenAlerts, with a wider first button for its longer caption.
      /// </summary>
      private void OpenReminders() {
         Busy = true;
         SetupDefaultView(false, false);
         labelHeader.Text = "My Document Reminders";

         buttonAction1.Text = "Manage My Reminders";
         buttonAction1.Width = 140;
         buttonAction1.Visible = true;
         buttonAction1.Tag = Action.Manage;

         buttonAction2.Text = "Mark As Read";
         buttonAction2.Width = 100;
         buttonAction2.Visible = true;
         buttonAction2.Tag = Action.MarkAsRead;

         documentsGrid.OpenReminders(DocumentsGrid.DialogMode.None);
         folderType = NodeType.Reminders;
         Busy = false;
      }
      #endregion
   }
}
