/*
 * Handles the main window's commands, events and timer ticks. Clicks, grid and tree events, and
 * drag-and-drop are turned into calls on the document-management web services or on the shared
 * TransferManager instance. Service calls mostly follow one pattern: build a proxy, authenticate
 * it through Connection, wrap a grid's SnapshotSelection in a Selection, register it with
 * CreateSelection, then pass the returned Guid to the operation. Longer steps are bracketed by
 * Busy true/false, and views are refreshed afterwards through UpdateView, UpdateSnapshot or
 * UpdateAllViews. Grid selection changes are debounced through selectionTimer before the details
 * or metadata-changes panel reloads, using the shared fields detailsGrid, detailsMetadataId and
 * detailsDocumentId.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using TORRIVAN.Properties;

namespace TORRIVAN 
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	public partial class MainForm : Form
	{
		#region Interface.
		/// <summary>
		/// Checks in the documents selected in the given grid, and does nothing when the grid has
		/// no selection. It builds a FileInformation for each selected metadata version and works
		/// out, per file, whether it is an offline document and whether its schema allows marking
		/// it critical. MultiCheckInForm then picks one of three paths: undo the checkout, queue
		/// the files in the Outbox for metadata editing, or check them in directly.
		/// </summary>
		private void CheckIn(DocumentsGrid grid)
		{
			TORRIVAN.DocumentManagerService.SnapshotSelection snapshot = grid.GetSnapshotSelection();
			if (snapshot != null) 
			{
				Busy = true;

				FileInformation[] files = TransferManager.Instance.CreateFiles(snapshot.MetadataVersionIdList, "TORRIVAN");
				// Checked-out locations are filled in on the same FileInformation objects that the
				// dialog and the later check-in calls use.
				TransferManager.Instance.FillCheckedOutLocations(files);
				
				DocumentManagerService.DocumentManager s = new TORRIVAN.DocumentManagerService.DocumentManager();
				Connection.AuthenticateService(s);

				DocumentManagerService.Selection selection = new TORRIVAN.DocumentManagerService.Selection();
				selection.SnapshotSelection = new TORRIVAN.DocumentManagerService.SnapshotSelection[] { snapshot };
				// The selection is registered on the server once, and its Guid serves both the
				// schema-type lookup and, if chosen, CheckInDocumentsWithNoChanges.
				Guid selectionId = s.CreateSelection(selection);
				TORRIVAN.DocumentManagerService.DocumentWithType[] dwts = s.GetSchemaTypesFromSelection(selectionId);

				// Both flag arrays run parallel to files, so index i describes files[i]; entries
				// not set in the loop stay false.
				bool[] isOfflineList, canMarkCriticalList;
				isOfflineList = new bool[files.Length];
				canMarkCriticalList = new bool[files.Length];

				DocumentSchemaManagerService.DocumentSchemaManager schemaManager = new TORRIVAN.DocumentSchemaManagerService.DocumentSchemaManager();
				Connection.AuthenticateService(schemaManager);
				TORRIVAN.DocumentSchemaManagerService.DocumentSchemaItem[] schemaList = schemaManager.GetAllFileTypesSchemaList();

				for (int i = 0; i < files.Length; i++) 
				{
					int metadataVersionId = files[i].MetadataVersionId;
					
					TORRIVAN.DocumentManagerService.DocumentWithType dwt = Array.Find(
						dwts, delegate(TORRIVAN.DocumentManagerService.DocumentWithType dwt2)
					{
						return (dwt2.MetadataVersionId == metadataVersionId);
					});

					// When no DocumentWithType matches the file's metadata version, the offline
					// flag keeps its default of false.
					if (dwt != null) 
					{
						isOfflineList[i] = (dwt.DocumentSchemaType == TORRIVAN.DocumentManagerService.DocumentSchemaType.OfflineDocument);
					}

					// True only if some schema in the full file-type list has this file's
					// DocumentSchemaId and CanMarkCritical set; an unknown schema id yields false.
					// The delegate reads files[i] while Array.Exists runs, so i still holds the
					// current index.
					canMarkCriticalList[i] = Array.Exists(schemaList, delegate(TORRIVAN.DocumentSchemaManagerService.DocumentSchemaItem schema) 
					{
						return schema.DocumentSchemaId == files[i].DocumentSchemaId && schema.CanMarkCritical;
					});
				}
				// Busy is cleared before the modal dialog opens and is set again only around the
				// chosen follow-up action.
				Busy = false;

				MultiCheckInForm  form = new MultiCheckInForm(files, isOfflineList, canMarkCriticalList);
				form.Owner = this;
				if (form.ShowDialog(this) == DialogResult.OK) 
				{
					// Undo path: the server checks the selection back in with no changes, then
					// every view is refreshed.
					if (form.UndoCheckOut) 
					{
						Busy = true;
						s.CheckInDocumentsWithNoChanges(selectionId, false);
						UpdateAllViews();
						Busy = false;
					}
					else if (form.EditMetadata) 
					{
						// Metadata path: metadata is loaded into each file, every file is queued
						// in the Outbox, and the tree moves to the Outbox location.
						Busy = true;

						TransferManager.Instance.FillMetadata(files);
						foreach (FileInformation file in files) 
						{
							TransferManager.Instance.AddToOutbox(file);
						}

						Busy = false;

						libraryTree.GotoLocation(libraryTree.MakeRootLocation(NodeType.Outbox));
					}
					else 
					{
						// Direct path: each file goes to CheckInFile, and no view refresh happens
						// in this method.
						foreach (FileInformation file in files) 
						{
							TransferManager.Instance.CheckInFile(file);
						}
					}
				}
			}
		}

		private void grid_CheckInCommand(object sender, DocumentsGrid.CommandEventArgs e)
		{
			CheckIn((DocumentsGrid)sender);
		}

		private void itemAllFiles_Click(object sender, EventArgs e)
		{
			OpenTransfered(false);
		}

		private void toolSearch_Click(object sender, EventArgs e)
		{
			// Invalid search-box text, as judged by Connection.IsTextValid, stops the click
			// without opening the search view.
			if (!Connection.IsTextValid(toolSearchBox.Text)) 
			{
				return;
			}
			QuickSearch(true);
		}

		private void toolAdvanced_Click(object sender, EventArgs e)
		{
			QuickSearch(false);
		}

		/// <summary>
		/// Opens the search view with the current folder as search context, the selected node's
		/// archive flag, the search box text and the selected tree location. keepSearch and
		/// doSearch are only stored here; toolSearch passes true and toolAdvanced passes false.
		/// </summary>
		private void QuickSearch(bool doSearch)
		{
			// metadatasearch
			object[] context = new object[] { DocumentFinderService.SearchType.FolderId, this.folderId };

			string path = libraryTree.SelectedNodeLocation;

			searchBar.NewAdvancedSearch(context, libraryTree.SelectedNodeIsArchive, toolSearchBox.Text, path);
			this.keepSearch = true;
			this.doSearch = doSearch;
			libraryTree.GotoLocation(libraryTree.MakeRootLocation(NodeType.Search));
		}

		private void toolSearchBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter in the search box behaves like the Search button; setting Handled keeps the
			// carriage return out of the text box.
			if (e.KeyChar == '\r') 
			{
				toolSearch_Click(this, EventArgs.Empty);
				e.Handled = true;
			}
		}


		/// <summary>
		/// Tree-started searches take the tree's context and archive flag but start with empty text
		/// and no path, and they never set doSearch.
		/// </summary>
		private void libraryTree_SearchCommand(object sender, LibraryTree.SearchCommandEventArgs e)
		{
			searchBar.NewAdvancedSearch(e.Context, e.IsArchive, string.Empty, null);
			this.keepSearch = true;
			this.doSearch = false;
			libraryTree.GotoLocation(libraryTree.MakeRootLocation(NodeType.Search));
		}

		private void itemTrayPauseAll_Click(object sender, EventArgs e)
		{
			TransferManager.Instance.PauseAll(true, true);
			documentsGrid.UpdateView();
		}

		private void itemTrayResumeAll_Click(object sender, EventArgs e)
		{
			TransferManager.Instance.ResumeAll(true, true);
			documentsGrid.UpdateView();
		}

		/// <summary>
		/// Handles a drop on the library tree. Only the first matching case runs: library documents
		/// onto a folder are copied or moved on the server; library documents onto a virtual folder
		/// are added there; Outbox files onto the Outbox are sent to the library; local files or
		/// directories are queued in the Outbox.
		/// </summary>
		private void libraryTree_DropFiles(object sender, LibraryTree.DropFilesEventArgs e)
		{
			if (e.NodeType == NodeType.Folder && e.SnapshotSelection != null)
			{
				Busy = true;

				DocumentManagerService.DocumentManager svc = new TORRIVAN.DocumentManagerService.DocumentManager();
				Connection.AuthenticateService(svc);

				DocumentManagerService.Selection sel = new TORRIVAN.DocumentManagerService.Selection();
				sel.SnapshotSelection = new TORRIVAN.DocumentManagerService.SnapshotSelection[] { e.SnapshotSelection };
				Guid selId = svc.CreateSelection(sel);

				// Only a Copy effect copies; every other effect takes the Move call.
				if (e.Effect == DragDropEffects.Copy) 
				{
					svc.Copy(selId, e.NodeId);
				}
				else 
				{
					svc.Move(selId, e.NodeId);
				}

				UpdateAllViews();

				Busy = false;
				return;
			}

			if (e.NodeType == NodeType.VirtualFolder && e.SnapshotSelection != null)
			{
				DocumentManagerService.DocumentManager svc = new TORRIVAN.DocumentManagerService.DocumentManager();
				Connection.AuthenticateService(svc);

				DocumentManagerService.Selection sel = new TORRIVAN.DocumentManagerService.Selection();
				sel.SnapshotSelection = new TORRIVAN.DocumentManagerService.SnapshotSelection[] { e.SnapshotSelection };
				Guid selId = svc.CreateSelection(sel);

				VirtualFolderManagerService.VirtualFolderManager vSVC = new TORRIVAN.VirtualFolderManagerService.VirtualFolderManager();

				Connection.AuthenticateService(vSVC);

				vSVC.AddToVirtualFolder(selId, e.NodeId);
				Busy = false;
				return;
			}

			if (e.NodeType == NodeType.Outbox && e.OutboxFiles != null)
			{
				// All files are checked before any is sent, so a single file without location or
				// metadata shows the message and cancels the whole drop, and nothing is sent.
				foreach (FileInformation file in e.OutboxFiles) 
				{
					if (!file.HasLocation || !file.HasMetadata) 
					{
						DontShowMessageBox.Show(this, 
							"SendNoInfo", 
							"You are attempting to send files to the TelneTia library that require" 
							+ " either Metadata or destination information. You will now be returned to the Outbox list." 
							+ " Click OK to continue.",
							"Information Required",
							MessageBoxButtons.OK,
							MessageBoxIcon.Exclamation);

						return;
					}
				}

				Busy = true;

				foreach (FileInformation file in e.OutboxFiles) 
				{

					// Each file leaves the Outbox before upload. A MetadataVersionId of 0 routes
					// it to AddDocument; any other value routes it to CheckInFile.
					TransferManager.Instance.RemoveFromOutbox(file.FileId);

					if (file.MetadataVersionId == 0) 
					{
						TransferManager.Instance.AddDocument(file);
					}
					else 
					{
						TransferManager.Instance.CheckInFile(file);
					}
				}

				documentsGrid.UpdateView();

				Busy = false;
				return;
			}

			if (e.LocalFiles != null)
			{
				// Dropped directories are expanded recursively into their files before anything is
				// queued.
				string[] files = ListAllFiles(e.LocalFiles);
				// Dropping onto the Outbox itself skips the ConfirmAddToOutbox prompt through
				// short-circuit evaluation.
				if (e.NodeType == NodeType.Outbox || ConfirmAddToOutbox()) 
				{
					for (int i = 0; i < files.Length; i++) 
					{
						int fileId = TransferManager.Instance.GetNextFileId();
						FileInformation file = new FileInformation(fileId);
						file.DocumentName = Path.GetFileNameWithoutExtension(files[i]);
						file.LocalPath = files[i];

						// Only a regular-folder target gives the file a location: folder, cabinet,
						// server path and the cabinet's DefaultSchema. The cabinet is fetched once
						// per dropped file. Files dropped on other nodes are queued without a
						// location, and the Outbox send check above refuses them until a location
						// is set.
						if (e.NodeType == NodeType.Folder)
						{
							Busy = true;

							LibraryStructureManagerService.LibraryStructureManager svc = new TORRIVAN.LibraryStructureManagerService.LibraryStructureManager();
							Connection.AuthenticateService(svc);

							LibraryStructureManagerService.Cabinet cabinet = svc.GetCabinetStructure(e.CabinetNodeId);
							file.FolderId = e.NodeId;
							file.CabinetId = e.CabinetNodeId;
							file.ServerLocation = e.NodePath;
							file.DocumentSchemaId = cabinet.DefaultSchema;
							file.HasLocation = true;

							Busy = false;
						}

						file.Application = "TORRIVAN";

						TransferManager.Instance.AddToOutbox(file);
					}

					libraryTree.GotoLocation(libraryTree.MakeRootLocation(NodeType.Outbox));
				}
			}
		}

		/// <summary>
		/// Flattens the dropped paths first. An empty result shows a warning and stops. Exactly one
		/// file over a regular folder goes to AddSingleFile, and every other case goes to AddFiles.
		/// For example, a directory holding one file, dropped while a folder is shown, expands to
		/// one path and takes the single-file route.
		/// </summary>
		private void documentsGrid_DropFiles(object sender, DocumentsGrid.DropFilesEventArgs e)
		{
			string[] files = ListAllFiles(e.LocalFiles);

			if(files.Length == 0)
			{
				this.WarnNoFilesToDrop();
				return;
			}

			// folders are special
			if (folderType == NodeType.Folder && files.Length == 1) 
			{
				AddSingleFile(files[0]);
				return;
			}

			AddFiles(files);
		}

		/// <summary>
		/// Directories contribute every file in all their subdirectories, existing files contribute
		/// themselves, and paths that are neither are skipped silently. Input order is kept and
		/// duplicates are not removed, so dropping a directory together with a file inside it lists
		/// that file twice.
		/// </summary>
		private string[] ListAllFiles(string[] files)
		{
			List<string> allFiles = new List<string>();
			foreach (string file in files)
			{
					if (Directory.Exists(file))
					{
						string [] dirFiles = Directory.GetFiles(file, "*.*", System.IO.SearchOption.AllDirectories);
						allFiles.AddRange(dirFiles);
					}
					else if(File.Exists(file))
						allFiles.Add(file);
			}
			return allFiles.ToArray();
		}

		private void WarnNoFilesToDrop()
		{
			MessageBox.Show(this, 
				"The folder you have dropped does not contain any PDF or ZIP files. Please select another folder.",
				"You have dragged an empty folder", 
				MessageBoxButtons.OK, 
				MessageBoxIcon.Exclamation);
		}

		/// <summary>
		/// Creates an Outbox entry with no local file. In a regular folder view it goes through
		/// AddSingleFile(null); elsewhere it needs the Outbox view or the user's confirmation.
		/// </summary>
		private void itemAddOffline_Click(object sender, EventArgs e)
		{
			// folders are special
			if (folderType == NodeType.Folder) 
			{
				AddSingleFile(null);
				return;
			}

			if (folderType == NodeType.Outbox || ConfirmAddToOutbox()) 
			{
				Busy = true;

				int schemaId = 0;
				int cabinetId = libraryTree.GetSelectedNodeId(NodeType.Cabinet);
				// A negative id from GetSelectedNodeId means no cabinet is selected, and the entry
				// keeps schema id 0.
				if (cabinetId >= 0) 
				{
					LibraryStructureManagerService.LibraryStructureManager svc = new TORRIVAN.LibraryStructureManagerService.LibraryStructureManager();
					Connection.AuthenticateService(svc);

					LibraryStructureManagerService.Cabinet cabinet = svc.GetCabinetStructure(cabinetId);
					schemaId = cabinet.DefaultSchema;
				}

				int fileId = TransferManager.Instance.GetNextFileId();

				FileInformation file = new FileInformation(fileId);
				file.DocumentSchemaId = schemaId;
				file.Application = "TORRIVAN";

				TransferManager.Instance.AddToOutbox(file);

				libraryTree.GotoLocation(libraryTree.MakeRootLocation(NodeType.Outbox));
			}
		}

		private void backupTimer_Tick(object sender, EventArgs e)
		{
			// Each backup tick saves user data, passing true.
			SaveUserData(true);
		}

		private void sessionTimer_Tick(object sender, EventArgs e)
		{
			// Each session tick asks Connection to check that the server session is still alive.
			Connection.CheckIfSessionIsAlive();
		}

		private void grid_SelectionChanged(object sender, DocumentsGrid.SelectionChangedEventArgs e)
		{
			// Restarting the timer on every change debounces selection, so the tick fires only
			// after the selection has stayed unchanged for one interval.
			selectionTimer.Stop();
			selectionTimer.Start();
		}

		private void selectionTimer_Tick(object sender, EventArgs e)
		{
			// The timer is stopped first so each burst of selection changes produces a single
			// tick.
			selectionTimer.Stop();

			if (detailsPanel.Visible && !detailsPanel.EditOrAddMode)
			{
				// The previous grid and ids are kept so that the panel reloads only when the shown
				// document actually changes.
				DocumentsGrid oldDetailsGrid = detailsGrid;
				int oldDetailsMetadataId = detailsMetadataId;
				int oldDetailsDocumentId = detailsDocumentId;

				// Grids are checked in a fixed order: the main documents grid, then the linked
				// documents grid if visible, then the document tray if visible. The first one with
				// a selection becomes detailsGrid. If none has a selection, detailsGrid keeps its
				// old value and the panel is closed.
				TORRIVAN.DocumentManagerService.SnapshotSelection snapshot = documentsGrid.GetSnapshotSelection();
				if (snapshot != null) 
				{
					detailsGrid = documentsGrid;
				}
				if (snapshot == null) 
				{
					// linkedDocumentsGrid
					if (linkedDocumentsGrid.Visible) 
					{
						snapshot = linkedDocumentsGrid.GetSnapshotSelection();
						if (snapshot != null) 
						{
							detailsGrid = linkedDocumentsGrid;
						}
					}
					if (snapshot == null) 
					{
						// documentTrayGrid
						if (documentTrayGrid.Visible) 
						{
							snapshot = documentTrayGrid.GetSnapshotSelection();
							if (snapshot != null) 
							{
								detailsGrid = documentTrayGrid;
							}
						}
					}
				}

				if (snapshot != null)
				{
					// Only the first selected item is shown; with three documents selected,
					// element 0 of each id list drives the panel.
					detailsMetadataId = snapshot.MetadataVersionIdList[0];
					detailsDocumentId = snapshot.DocumentIdList[0];

					// A reload happens only when the grid, the metadata version or the document id
					// differs, so selecting the same item again does nothing.
					if (detailsGrid != oldDetailsGrid || detailsMetadataId != oldDetailsMetadataId || detailsDocumentId != oldDetailsDocumentId) 
					{
						UpdateDetailsPanel(false);
					}
				}
				else 
				{
					detailsPanel.CloseDocument();
				}
			}
			else if (metadataChangesPanel.Visible)
			{
				// The metadata-changes panel looks only at the main grid, and leaves
				// detailsDocumentId and the panel untouched when nothing is selected.
				TORRIVAN.DocumentManagerService.SnapshotSelection snapshot = documentsGrid.GetSnapshotSelection();
				if (snapshot != null)
				{
					DocumentsGrid oldDetailsGrid = detailsGrid;
					int oldDetailsMetadataId = detailsMetadataId;
					detailsGrid = documentsGrid;
					detailsMetadataId = snapshot.MetadataVersionIdList[0];

					if (detailsGrid != oldDetailsGrid || detailsMetadataId != oldDetailsMetadataId) 
					{
						metadataChangesPanel.OpenMetadataChanges(detailsMetadataId);
						UpdatePreviousNextButtons();
					}
				}
			}
		}

		private void itemWatchedFolder_Click(object sender, EventArgs e)
		{
			WatchedFoldersForm form = new WatchedFoldersForm();
			form.Owner = this;
			form.ShowDialog(this);
		}

		private void itemReload_Click(object sender, EventArgs e)
		{
			// The expanded state is saved before PopulateTree rebuilds the nodes; after that the
			// search schemas and fields are reloaded.
			SetupEmptyView();

			libraryTree.SaveExpandedState();
			libraryTree.PopulateTree();

			searchBar.LoadSchemasAndFields();
		}

		private void ManageAlerts()
		{
			// The library tree and the grid are reloaded after the dialog closes, whatever result
			// it returns.
			ManageAlertsForm form = new ManageAlertsForm();
			form.Owner = this;
			form.ShowDialog(this);
			Busy = true;

			libraryTree.ReloadLibrary();

			documentsGrid.UpdateView();

			Busy = false;
		}

		private void ManageReminders()
		{
			ManageRemindersForm form = new ManageRemindersForm();
			form.Owner = this;
			form.ShowDialog(this);
			Busy = true;

			documentsGrid.UpdateView();

			Busy = false;
		}

		/// <summary>
		/// Marks the main grid's selection as read on the server: as alerts when the Alerts node is
		/// shown, and as reminders for any other folder type.
		/// </summary>
		private void MarkAsRead()
		{
			TORRIVAN.DocumentManagerService.SnapshotSelection snapshot = documentsGrid.GetSnapshotSelection();
			if (snapshot != null)
			{
				Busy = true;

				DocumentManagerService.DocumentManager s = new TORRIVAN.DocumentManagerService.DocumentManager();
				Connection.AuthenticateService(s);

				DocumentManagerService.Selection documentSelection = new TORRIVAN.DocumentManagerService.Selection();
				documentSelection.SnapshotSelection = new TORRIVAN.DocumentManagerService.SnapshotSelection[] { snapshot };
				Guid selectionId = s.CreateSelection(documentSelection);

				TORRIVAN.UserPreferencesService.UserPreferences userPref = new TORRIVAN.UserPreferencesService.UserPreferences();
				Connection.AuthenticateService(userPref);

				if (folderType == NodeType.Alerts) 
				{
					userPref.MarkAlertsAsRead(selectionId);
				}
				else 
				{
					userPref.MarkRemindersAsRead(selectionId);
				}

				documentsGrid.UpdateView();

				Busy = false;
			}
		}

		private void grid_SetReminderCommand(object sender, DocumentsGrid.CommandEventArgs e)
		{
			// Builds the reminder from the command's document id and the name extracted by the
			// sending grid, then opens it in the properties form.
			TORRIVAN.UserPreferencesService.ReminderInfo reminder = new TORRIVAN.UserPreferencesService.ReminderInfo();
			reminder.ReminderId = -1;
			reminder.DocumentId = e.DocumentData.DocumentId;
			reminder.DocumentName = ((DocumentsGrid)sender).ExtractDocumentName(e.DocumentData);
			ReminderPropertiesForm form = new ReminderPropertiesForm(reminder);
			form.Owner = this;
			form.ShowDialog(this);
		}

		private void libraryTree_PreferencesCommand(object sender, LibraryTree.PreferencesCommandEventArgs e)
		{
			// Preference kinds not listed here are ignored.
			switch (e.Preferences)
			{
				case LibraryTree.Preferences.GlobalView:
					GlobalViewPreferences();
					break;
				case LibraryTree.Preferences.Alert:
					AlertPreferences();
					break;
				case LibraryTree.Preferences.User:
					UserPreferences();
					break;
			}
		}

		private void GlobalViewPreferences()
		{
			// A null view type opens the editor without a specific view, unlike grid_EditColumns.
			// ApplyChanges refreshes views while the form is open, and the views are refreshed
			// once more after it closes.
			GlobalViewForm form = new GlobalViewForm(null);
			form.Owner = this;
			form.ApplyChanges += new EventHandler(GlobalViewForm_ApplyChanges);
			form.ShowDialog(this);
			UpdateAllViews();
		}

		private void AlertPreferences()
		{
			AlertSettingsForm form = new AlertSettingsForm();
			form.Owner = this;
			form.ShowDialog(this);
		}

		private void UserPreferences()
		{
			UserPreferencesForm form = new UserPreferencesForm();
			form.Owner = this;
			form.ShowDialog(this);
		}

		private void itemPreferences_Click(object sender, EventArgs e)
		{
			UserPreferences();
		}

		private void itemConnection_Click(object sender, EventArgs e)
		{
			ConnectionOptionsForm form = new ConnectionOptionsForm();
			form.Owner = this;
			// The default user name is updated only when the dialog returns OK.
			if (form.ShowDialog(this) == DialogResult.OK) 
			{
				UpdateDefaultUserName();
			}
		}

		void toolEmail_Click(object sender, EventArgs e)
		{
			// Emails the selected documents only if none of them is an offline document. The
			// service returns how many offline documents there are and, through names, their
			// names; 10 is passed as the second argument. With 13 offline documents, the warning
			// lists the returned names and adds "(and 3 more documents)". Any offline document
			// blocks the whole email.
			TORRIVAN.DocumentManagerService.Selection selection = GetAllSelectedDocuments();
			if (selection != null) 
			{
				DocumentManagerService.DocumentManager service = new TORRIVAN.DocumentManagerService.DocumentManager();
				Connection.AuthenticateService(service);

				Guid selectionId = service.CreateSelection(selection);

				string[] names = null;
				int notSendable = service.GetDocumentsInSchemaType(selectionId, 10, DocumentManagerService.DocumentSchemaType.OfflineDocument, ref names);
				if (notSendable > 0) 
				{
					string msg = "Some of the documents you have selected to email are hardcopy documents that are stored in an offline storage facility. "
											 + "This means that there electronic versions of this file do not exist and can therefore not be emailed. "
											 + "Offline Documents selected include:\n";
					foreach (string name in names)
					{
						msg += "\n - " + name;
					}
					if (notSendable > 10)
					{
						msg += String.Format("\n - (and {0} more documents)", notSendable - 10);
					}
					MessageBox.Show(this, msg, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				else
				{
					DocumentManagerService.EmailDocumentInfo[] files = service.GetDocumentsToSend(selectionId);
					
					EmailForm form = new EmailForm(files);
					form.Owner = this;
					form.ShowDialog(this);
				}
			}
		}

		private void searchBar_CloseSearch(object sender, SearchBar.CloseSearchEventArgs e)
		{
			libraryTree.GotoLocation(e.ReturnPath);
		}

		private void itemAbout_Click(object sender, EventArgs e)
		{
			AboutForm form = new AboutForm();
			form.Owner = this;
			form.ShowDialog(this);
		}

		private void itemSuggestFeature_Click(object sender, EventArgs e)
		{
			// Process.Start with a web address opens it through the shell in the default browser.
			Process.Start("http://www.telnetia.example/support/suggest-feature.cfm");
		}

		/// <summary>
		/// Opens the column editor for the requesting grid's view type and refreshes all views,
		/// both on ApplyChanges and again after the form closes.
		/// </summary>
		private void grid_EditColumns(object sender, DocumentsGrid.EditColumnsEventArgs e)
		{
			GlobalViewForm form = new GlobalViewForm(e.ViewType);
			form.Owner = this;
			form.ApplyChanges += new EventHandler(GlobalViewForm_ApplyChanges);
			form.ShowDialog(this);
			UpdateAllViews();
		}

		private void GlobalViewForm_ApplyChanges(object sender, EventArgs e)
		{
			UpdateAllViews();
		}

		private void grid_BatchCommand(object sender, DocumentsGrid.BatchCommandEventArgs e)
		{
			// Each batch command is forwarded to the matching toolbar handler with this form as
			// sender; types not listed do nothing.
			switch (e.Type) 
			{
				case DocumentsGrid.BatchCommandType.Edit: 
				{
					toolEdit_Click(this, EventArgs.Empty);
					break;
				}

				case DocumentsGrid.BatchCommandType.GetCopy: 
				{
					toolGetCopy_Click(this, EventArgs.Empty);
					break;
				}

				case DocumentsGrid.BatchCommandType.CheckOut: 
				{
					toolCheckOut_Click(this, EventArgs.Empty);
					break;
				}

				case DocumentsGrid.BatchCommandType.Link: 
				{
					toolLink_Click(this, EventArgs.Empty);
					break;
				}

				case DocumentsGrid.BatchCommandType.Transfer: 
				{
					toolTransfer_Click(this, EventArgs.Empty);
					break;
				}

				case DocumentsGrid.BatchCommandType.Email: 
				{
					toolEmail_Click(this, EventArgs.Empty);
					break;
				}

				case DocumentsGrid.BatchCommandType.Delete: 
				{
					toolDelete_Click(this, EventArgs.Empty);
					break;
				}

				case DocumentsGrid.BatchCommandType.AddToTray: 
				{
					toolAddToTray_Click(this, EventArgs.Empty);
					break;
				}

				case DocumentsGrid.BatchCommandType.AddToVirtual: 
				{
					toolAddToVirtual_Click(this, EventArgs.Empty);
					break;
				}
			}
		}

		private void TransferManager_DocumentAdded(object sender, TransferManager.DocumentAddedEventArgs e)
		{
			// The snapshot is refreshed only when the main grid is showing the regular folder that
			// received the document.
			if (folderType == NodeType.Folder && folderId == e.FolderId) 
			{
				Busy = true;
				documentsGrid.UpdateSnapshot();
				Busy = false;
			}
		}

		private void TransferManager_DocumentCheckedIn(object sender, TransferManager.DocumentCheckedInEventArgs e)
		{
			// After a check-in the main grid's snapshot always refreshes; the linked and tray
			// grids refresh only while visible.
			Busy = true;
			documentsGrid.UpdateSnapshot();
			if (linkedDocumentsGrid.Visible) 
			{
				linkedDocumentsGrid.UpdateSnapshot();
			}
			if (documentTrayGrid.Visible) 
			{
				documentTrayGrid.UpdateSnapshot();
			}
			Busy = false;
		}

		/// <summary>
		/// Returns the main grid's snapshot id when the given folder is currently shown as a
		/// regular folder, and Guid.Empty otherwise.
		/// </summary>
		public Guid GetFolderSnapshotId(int folderId)
		{
			if (folderType == NodeType.Folder && this.folderId == folderId) 
			{
				return documentsGrid.SnapshotId;
			}
			return Guid.Empty;
		}

		private void itemRefresh_Click(object sender, EventArgs e)
		{
			Busy = true;
			UpdateAllViews();
			Busy = false;
		}

		private void RequestDocumentId()
		{
			RequestDCCForm form = new RequestDCCForm();
			form.Owner = this;
			// Owner is set, but ShowDialog is called without an owner argument, unlike the other
			// dialogs here.
			form.ShowDialog();
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on an explicit Dispose call; the base class is
			// disposed in both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	}
}
