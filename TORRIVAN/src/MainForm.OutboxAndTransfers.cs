/*
 * Runs the main window's outbox, transfer-list, saved-search, details-panel, tray, download and
 * check-out actions. Files picked in dialogs become FileInformation records that get ids from the
 * TransferManager singleton. They then either open in the details panel for metadata entry or go
 * into the outbox, where they get a destination and metadata before the send buttons pass them to
 * AddDocument or CheckInFile. The handlers share form state: folderType and folderId for the
 * current tree node, detailsGrid with its detailsMetadataId and detailsDocumentId, and the Busy
 * flag set around slow work. Copy and check-out register the selection on the server under a Guid,
 * query it, and remove it on every completed path before files are downloaded.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Web.Services;

using System.Collections.Generic;

using TORRIVAN.VirtualFolderManagerService;
using TORRIVAN.LibraryStructureManagerService;
using TORRIVAN.DocumentManagerService;
using TORRIVAN.DocumentFinderService;
using TORRIVAN.DocumentSchemaManagerService;

using TORRIVAN.Properties;

namespace TORRIVAN
{
	public partial class MainForm : Form
	{
		#region Search

		/// <summary>
		/// When the dialog asks for a new folder, a smart folder is created on the server and its
		/// returned id is used. Otherwise the chosen existing folder id is used. Either way the
		/// current searchCriteria are then saved into that folder.
		/// </summary>
		private void SaveSearch()
		{
			SaveSearchForm form = new SaveSearchForm();
			
			form.Owner = this;
			if( form.ShowDialog( this ) == DialogResult.OK )
			{
				int resultId;
				if( form.CreateNew )
				{
					VirtualFolderManager folderManager = new VirtualFolderManager();
					Connection.AuthenticateService(folderManager);		
					
					SmartFolder folder = new SmartFolder();
					folder.Name = form.FolderName;
					resultId = folderManager.AddSmartFolder( folder );
				}
				else
				{
					resultId = form.SelectedFolderId;
				}
				
				DocumentFinder finder = new DocumentFinder();
				Connection.AuthenticateService(finder);

				finder.SaveSmartFolder( resultId, searchCriteria );
				
				// The tree is reloaded only when a folder was created, because an existing folder
				// is already listed.
				if( form.CreateNew )
				{
					libraryTree.ReloadSmartFolders();
				}
			}
		}
		#endregion

		#region Details and Tray

		/// <summary>
		/// Toggles the details pane. When opening, it looks for a selection in the documents grid
		/// first, then the linked-documents grid if visible, then the tray grid if visible. The
		/// first grid with a selection becomes detailsGrid, so later detail updates know which grid
		/// the item came from.
		/// </summary>
		private void itemViewDetails_Click( object sender, EventArgs e )
		{
			if( !detailsPanel.Visible )
			{
				SnapshotSelection snapshotSelection = documentsGrid.GetSnapshotSelection();
				if (snapshotSelection != null) { detailsGrid = documentsGrid; }
				if (snapshotSelection == null)
				{
					if (linkedDocumentsGrid.Visible) 
					{
						snapshotSelection = linkedDocumentsGrid.GetSnapshotSelection();
						if (snapshotSelection != null) { detailsGrid = linkedDocumentsGrid; }
					}
					if (snapshotSelection == null && documentTrayGrid.Visible)
					{
						snapshotSelection = documentTrayGrid.GetSnapshotSelection();
						if (snapshotSelection != null) { detailsGrid = documentTrayGrid; }
					}
				}
				if (snapshotSelection != null)
				{
					// Only the first selected item is shown, even when several are selected.
					detailsMetadataId = snapshotSelection.MetadataVersionIdList[0];
					detailsDocumentId = snapshotSelection.DocumentIdList[0];
					UpdateDetailsPanel(false);
				}
				else
				{
					// With nothing selected anywhere, the pane still opens, with its document
					// closed.
					splitDetailsPanel.Panel2Collapsed = false;
					detailsPanel.Visible = true;
					multiEditPanel.Visible = false;
					metadataChangesPanel.Visible = false;
					detailsPanel.CloseDocument();
					itemViewDetails.Checked = true;
				}
			}
			else
			{
				// Hiding only collapses the split; the loaded document is not closed here, so
				// reopening with no selection goes through the branch above.
				splitDetailsPanel.Panel2Collapsed = true;
				itemViewDetails.Checked = false;
			}
		}

		private void itemViewTray_Click( object sender, EventArgs e )
		{
			// The collapsed state of the tray split is the toggle state, so menu check mark and
			// layout stay in step.
			if( splitDocumentTray.Panel2Collapsed )
				OpenDocumentTray();
			else
				CloseDocumentTray();
		}

		/// <summary>
		/// Shows the open-tray panel again, collapses the tray, and clears the tray grid so the
		/// next open loads fresh contents.
		/// </summary>
		private void CloseDocumentTray()
		{
			splitOpenTray.Panel1Collapsed = false;
			splitDocumentTray.Panel2Collapsed = true;

			itemViewTray.Checked = false;
			documentTrayGrid.Clear();
		}

		private void OpenDocumentTray()
		{
			// Busy wraps the tray load, which happens in documentTrayGrid.OpenDocumentTray.
			Busy = true;

			splitOpenTray.Panel1Collapsed = true;
			splitDocumentTray.Panel2Collapsed = false;

			documentTrayGrid.OpenDocumentTray();
			itemViewTray.Checked = true;

			Busy = false;
		}

		#endregion

		#region Document Actions

		/// <summary>
		/// One file picked while a regular folder the user can add to is selected goes straight to
		/// the details panel. Any other case, such as two files picked in that folder or one file
		/// picked in the outbox, goes through AddFiles and the outbox.
		/// </summary>
		private void AddFile()
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Title = "Select File(s) to Add to TelneTia";
			openFileDialog.CheckFileExists = true;
			openFileDialog.Multiselect = true;

			openFileDialog.Filter = "PDF and ZIP Files (*.pdf;*.zip)|*.pdf;*.zip|All Files (*.*)|*.*";
			if( openFileDialog.ShowDialog(this) == DialogResult.OK )
			{
				if( folderType == NodeType.Folder && libraryTree.CanAddEditDocument && openFileDialog.FileNames.Length == 1 )
				{
					AddSingleFile( openFileDialog.FileName );
				}
				else
				{
					AddFiles( openFileDialog.FileNames );
				}
			}
		}

		/// <summary>
		/// This function adds a single file to the details panel; typically when a user has adding a file to a regular folder and needs to set
		/// the relevant metadata before committing that file onto the TelneTia Server.
		/// </summary>
		/// <param name="file">The full or relative <value>string</value> path of the file to add</param>
		private void AddSingleFile( string file )
		{
			// Busy is set for the cabinet lookup below and cleared once the panel has the file.
			Busy = true;
			// A null path still opens the details panel, with no document name and with the
			// offlineMode flag passed on.
			bool offlineMode = (file == null);

			// The id comes from the shared TransferManager, the same source AddFiles uses for
			// outbox records.
			int fileId = TransferManager.Instance.GetNextFileId();
			FileInformation info = new FileInformation( fileId );
			if( !offlineMode )
			{
				info.DocumentName = Path.GetFileNameWithoutExtension( file );
			}
			info.LocalPath = file;
			info.FolderId = folderId;
			info.ServerLocation = libraryTree.SelectedNodePath;
			info.HasLocation = true;

			// A negative cabinet id skips the schema lookup, so DocumentSchemaId keeps its
			// default, but the negative id is still stored in CabinetId.
			int cabinetId = libraryTree.GetSelectedNodeId( NodeType.Cabinet );
			if( cabinetId >= 0 )
			{
				LibraryStructureManager libraryStructureManager = new LibraryStructureManager();
				Connection.AuthenticateService(libraryStructureManager);
				
				Cabinet cabinetData = libraryStructureManager.GetCabinetStructure( cabinetId );
				info.DocumentSchemaId = cabinetData.DefaultSchema;
			}
			info.CabinetId = cabinetId;
			info.Application = "TORRIVAN";
					
			//details panel
			detailsPanel.Visible = true;
			multiEditPanel.Visible = false;
			metadataChangesPanel.Visible = false;
			splitDetailsPanel.Panel2Collapsed = false;
			itemViewDetails.Checked = true;
			// Only one file is loaded, so next and previous navigation are turned off.
			detailsPanel.NextFileEnabled = false;
			detailsPanel.PreviousFileEnabled = false;
			detailsPanel.AddFiles( new FileInformation[]{info}, offlineMode, true, true );
			Busy = false;
		}

		/// <summary>
		/// Outbox records are built for every file. The confirmation is skipped when the user is
		/// already in the outbox view.
		/// </summary>
		private void AddFiles(string[] files)
		{
			if( folderType == NodeType.Outbox || ConfirmAddToOutbox() )
			{
				Busy = true;
				// Destination, cabinet and default schema are filled in only when the current node
				// is a folder the user can add to. Otherwise records are added without a location,
				// and the send actions skip them until toolDestination_Click gives them one.
				bool canAddSet = folderType == NodeType.Folder && libraryTree.CanAddEditDocument;
				int defaultSchemaId = 0;
				int cabinetId = 0;
				if( canAddSet )
				{
					cabinetId = libraryTree.GetSelectedNodeId( NodeType.Cabinet );
					LibraryStructureManager libraryStructureManager = new LibraryStructureManager();
					Connection.AuthenticateService(libraryStructureManager);

					// The cabinet structure is fetched once, and its default schema is shared by
					// all files in the loop.
					Cabinet cabinetData = libraryStructureManager.GetCabinetStructure( cabinetId );
					defaultSchemaId = cabinetData.DefaultSchema;
				}

				for( int ctr = 0; ctr < files.Length; ctr++ )
				{
					int fileId = TransferManager.Instance.GetNextFileId();
					FileInformation info = new FileInformation( fileId );
					info.DocumentName = Path.GetFileNameWithoutExtension( files[ctr] );
					info.LocalPath = files[ctr];
					if( canAddSet )
					{
						info.FolderId = folderId;
						info.CabinetId = cabinetId;
						info.DocumentSchemaId = defaultSchemaId;
						info.ServerLocation = libraryTree.SelectedNodePath;
						info.HasLocation = true;
					}
					info.Application = "TORRIVAN";
					TransferManager.Instance.AddToOutbox( info );
				}
				// Moves the tree to the outbox root so the newly added records are shown.
				libraryTree.GotoLocation( libraryTree.MakeRootLocation( NodeType.Outbox ) );
			}
		}

		private bool ConfirmAddToOutbox()
		{
			// Returns true only when the dialog result is OK; Cancel leaves the files unadded.
			if( DontShowMessageBox.Show( this, "AddFilesToOutbox", "Because metadata will have to be added to each of the files you are adding, all files will be added to the Outbox (send to Library) list. This list will allow you to associated unique metadata with each file before adding them to the TelneTia library.\n\nOnce you have finished associating metadata with these files you can drag and drop the files from this list to a folder in the telnetia library.", "Add Files to Outbox", MessageBoxButtons.OKCancel, MessageBoxIcon.Information ) == DialogResult.OK )
			{
				return true;
			}
			return false;
		}

		private void toolRemoveFromOutbox_Click(object sender, EventArgs e)
		{
			// In the outbox view the selection's MetadataVersionIdList holds outbox file ids,
			// which is what RemoveFromOutbox expects.
			SnapshotSelection sel = documentsGrid.GetSnapshotSelection();
			if (sel != null)
			{
				RemoveFromOutbox(sel.MetadataVersionIdList);
			}
		}

		private void RemoveFromOutbox(int[] files)
		{
			// Nothing is removed unless the warning is accepted. On OK every listed id is removed,
			// then the grid is refreshed once.
			if (DontShowMessageBox.Show(this, "RemoveFromOutbox", "You are about to remove files from your Send to TelneTia Library Outbox before they have been sent to the TelneTia Server. Any metadata associated with these files will be deleted. These files may be re-added to the outbox at any time in the future by simply dragging them to the outbox or selecting the Add File(s) / Folder(s) to Library option under the file menu.", "Remove files from Outbox Alert", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				Busy = true;
				foreach(int f in files) { TransferManager.Instance.RemoveFromOutbox(f); }
				documentsGrid.UpdateView();
				Busy = false;
			}
		}

		private void toolEditOutbox_Click(object sender, EventArgs e)
		{
			// One selected record opens in the details panel in edit mode. Several records are
			// classified first to choose between the multi-edit panel and a warning.
			SnapshotSelection sel = documentsGrid.GetSnapshotSelection();
			if (sel != null)
			{
				if (sel.MetadataVersionIdList.Length == 1)
				{
					detailsGrid = documentsGrid;
					detailsMetadataId = sel.MetadataVersionIdList[0];
					detailsDocumentId = sel.DocumentIdList[0];
					UpdateDetailsPanel(true);
				}
				else
				{
					bool anyWithMetadata = false;
					bool anyWithoutMetadata = false;
					bool anyWithPath = false;
					bool anyWithoutPath = false;
					bool anyWithVersion = false;
					bool anyWithoutVersion = false;
					List<int> documentSchemaIds = new List<int>();
					int firstVersionId = -1;
					List<FileInformation> infos = new List<FileInformation>();
					foreach (int fileInfoId in sel.MetadataVersionIdList)
					{
						// Ids no longer in the outbox are skipped and take no part in the
						// classification.
						FileInformation info = TransferManager.Instance.FindFileInOutbox(fileInfoId);
						if (info != null)
						{
							if (info.HasMetadata) { anyWithMetadata = true; }
							else { anyWithoutMetadata = true; }
							if (info.LocalPath != null) { anyWithPath = true; }
							else { anyWithoutPath = true; }
							// A nonzero MetadataVersionId ties the record to an existing server
							// version; the send actions check such records in instead of adding
							// them. The first such version id is kept as a candidate template for
							// multi-edit.
							if (info.MetadataVersionId != 0)
							{
								anyWithVersion = true;
								if (firstVersionId < 0) { firstVersionId = info.MetadataVersionId; }
							}
							else { anyWithoutVersion = true; }
							// Zero schema ids are not collected, so only set schemas are tested
							// for compatibility.
							if (info.DocumentSchemaId != 0) { documentSchemaIds.Add(info.DocumentSchemaId); }
							infos.Add(info);
						}
					}
					// A mix of records with and without metadata is refused, because they cannot
					// share one edit form.
					if (anyWithMetadata && anyWithoutMetadata) 
					{
						MessageBox.Show(this, "You cannot edit metadata for the selected files because some of them have no metadata set yet.", "Edit Metadata", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
					else if (anyWithMetadata)
					{
						detailsPanel.Visible = false;
						multiEditPanel.Visible = true;
						metadataChangesPanel.Visible = false;
						splitDetailsPanel.Panel2Collapsed = false;
						itemViewDetails.Checked = false;

						// When no record has a server version, the call depends on local paths.
						// All without a path pass true, all with a path pass false, and a mix uses
						// the int overload with -1.
						if (anyWithoutVersion && !anyWithVersion)
						{
							if (anyWithoutPath && !anyWithPath)
							{
								multiEditPanel.OpenFiles(infos.ToArray(), true);
							}
							else if (!anyWithoutPath && anyWithPath)
							{
								multiEditPanel.OpenFiles(infos.ToArray(), false);
							}
							else
							{
								multiEditPanel.OpenFiles(infos.ToArray(), -1);
							}
						}
						else
						{
							// When some record has a server version, the collected schema ids are
							// sent to the server. Only a compatible set uses firstVersionId;
							// otherwise -1 is passed. For example, versions 12 and 15 with
							// compatible schemas give OpenFiles(infos, 12).
							Busy = true;

							DocumentSchemaManager schemaManager = new DocumentSchemaManager();
							Connection.AuthenticateService(schemaManager);

							int oldVersion = -1;
							if (schemaManager.AreDocumentTypesCompatible( documentSchemaIds.ToArray() ))
								oldVersion = firstVersionId;

							Busy = false;
							multiEditPanel.OpenFiles(infos.ToArray(), oldVersion);
						}
					}
					else
					{
						// Reached when no found record has metadata, including when none of the
						// selected ids was found in the outbox.
						MessageBox.Show(this, "You cannot add metadata to multiple files at once because they must have unique document numbers.", "Edit Metadata", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}

		private void toolDestination_Click(object sender, EventArgs e)
		{
			// Gives every selected outbox record the folder, cabinet and path picked in the
			// location dialog, and marks it as having a location.
			SnapshotSelection sel = documentsGrid.GetSnapshotSelection();
			if (sel != null)
			{
				LocationPickerForm form = new LocationPickerForm(LocationPickerForm.SelectMode.FolderAddDocument);
				form.Caption = "Select destination folder to add the selected files to.";
				form.Owner = this;
				if (form.ShowDialog(this) == DialogResult.OK)
				{
					// The cabinet's default schema is read once and applied only to records
					// without metadata, so records whose metadata is already set keep their
					// schema.
					int defaultSchemaId = form.GetDefaultSchemaForCabinet();
					Busy = true;
					foreach (int f in sel.MetadataVersionIdList)
					{
						FileInformation info = TransferManager.Instance.FindFileInOutbox(f);
						if (info != null)
						{
							info.FolderId = form.SelectedItemId;
							info.CabinetId = form.GetSelectedNodeId(NodeType.Cabinet);
							info.ServerLocation = form.SelectedItemPath;
							info.HasLocation = true;
							if (!info.HasMetadata)
							{
								info.DocumentSchemaId = defaultSchemaId;
							}
						}
					}
					documentsGrid.UpdateView();
					Busy = false;
				}
			}
		}

		private void toolSend_Click(object sender, EventArgs e)
		{
			// Sends selected outbox records in two passes. Records lacking a location or metadata
			// are left in the outbox untouched.
			SnapshotSelection sel = documentsGrid.GetSnapshotSelection();
			if (sel != null)
			{
				//verify we can add edit any schema types selected
				List<FileInformation> infos = new List<FileInformation>();
				foreach (int f in sel.MetadataVersionIdList)
				{
					FileInformation info = TransferManager.Instance.FindFileInOutbox(f);
					if (info != null)
					{
						if (info.HasLocation && info.HasMetadata)
						{
							// Only records with no server version are new documents, so only they
							// go through the add-permission check.
							if (info.MetadataVersionId == 0) { infos.Add(info); }
						}
					}
				}
				if (infos.Count > 0)
				{
					Busy = true;
					// A false result cancels the whole send before anything is removed from the
					// outbox.
					if (!TransferManager.Instance.CheckIfCanAddDocuments(infos.ToArray()))
					{
						Busy = false;
						return;
					}
					Busy = false;
				}
				//add
				foreach (int f in sel.MetadataVersionIdList)
				{
					FileInformation info = TransferManager.Instance.FindFileInOutbox(f);
					if (info != null)
					{
						if (info.HasLocation && info.HasMetadata)
						{
							Busy = true;
							// Each record leaves the outbox before being handed on. Version 0 adds
							// a new document; any other version checks in a new version of an
							// existing one.
							TransferManager.Instance.RemoveFromOutbox(f);
							if (info.MetadataVersionId == 0) { TransferManager.Instance.AddDocument(info); }
							else { TransferManager.Instance.CheckInFile(info); }
							
						}
					}
				}
				// Busy is set only when at least one record was sent, so it also tells whether the
				// grid needs refreshing.
				if (Busy)
				{
					documentsGrid.UpdateView();
					Busy = false;
				}
			}
		}

		/// <summary>
		/// Does the same two-step send for every ready record in the outbox. No prompt is shown
		/// when no record has both a location and metadata.
		/// </summary>
		private void toolSendAll_Click(object sender, EventArgs e)
		{
			//verify we can add edit any schema types selected
			FileInformation[] infos = TransferManager.Instance.GetOutboxFiles();
			if (Array.Exists(infos, delegate(FileInformation info){ return info.HasLocation && info.HasMetadata; }))
			{
				if (DontShowMessageBox.Show(this, "SendAll", "All of the files in your outbox that are ready to send will now be sent to the TelneTia Library.", " Send Files to TelneTia", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
				{
					Busy = true;
					List<FileInformation> addInfos = new List<FileInformation>();
					foreach (FileInformation info in infos)
					{
						if (info.HasLocation && info.HasMetadata)
						{
							if (info.MetadataVersionId == 0) { addInfos.Add(info); }
						}
					}
					if (addInfos.Count > 0)
					{
						// As in toolSend_Click, a failed permission check on the new documents
						// stops the send with the outbox unchanged.
						if (!TransferManager.Instance.CheckIfCanAddDocuments(addInfos.ToArray()))
						{
							Busy = false;
							return;
						}
					}
					//send everything!
					FileInformation[] sendInfos = Array.FindAll(infos, delegate(FileInformation info) { return info.HasLocation && info.HasMetadata; });
					foreach (FileInformation info in sendInfos)
					{
						TransferManager.Instance.RemoveFromOutbox(info.FileId);
						if (info.MetadataVersionId == 0) { TransferManager.Instance.AddDocument(info); }
						else { TransferManager.Instance.CheckInFile(info); }
					}
					documentsGrid.UpdateView();
					Busy = false;
				}
			}
		}

		#endregion

		#region Events

		private void itemAddFile_Click( object sender, EventArgs e )
		{
			AddFile();
		}

		private void itemAddFolder_Click( object sender, EventArgs e )
		{
			// Keeps reopening the folder dialog while the chosen folder has no files. Cancel ends
			// the loop without adding anything.
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.Description = "Select Folder Containing Files to Add to TelneTia:";
			folderBrowserDialog.ShowNewFolderButton = false;
			while( folderBrowserDialog.ShowDialog(this) == DialogResult.OK )
			{
				Busy = true;
				// Files are gathered from the folder and all its subfolders, with no type filter.
				string[] files = Directory.GetFiles(folderBrowserDialog.SelectedPath, "*.*", SearchOption.AllDirectories);
				Busy = false;

				if (files.Length == 0)
				{
					MessageBox.Show(this, "The folder you have selected does not contain any files. Please select another folder.", "You have selected an empty folder", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					// Only a non-empty folder reaches AddFiles, and the loop ends after it.
					AddFiles( files );
					break;
				}
			}
		}

		private void statusLabelConnection_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// A right click shows the log-off menu when connected and the log-on menu
				// otherwise, at the pointer.
				ContextMenuStrip rightClickMenu = (Connection.IsConnected) ? menuLogoff : menuLogon;
				rightClickMenu.Show(Cursor.Position);
			}
		}

		private void transferTimer_Tick(object sender, EventArgs e)
		{
			// Progress is refreshed on each tick only while the sending view is shown.
			if (folderType == NodeType.Sending) { documentsGrid.RefreshTransfered(); }
		}

		private void toolPause_Click(object sender, EventArgs e)
		{
			// Pause, resume and cancel act on the selected transfers through TransferCommand.
			TransferCommand( DocumentsGrid.TransferCommandType.Pause );
		}

		private void toolResume_Click(object sender, EventArgs e)
		{
			TransferCommand( DocumentsGrid.TransferCommandType.Resume );
		}

		private void toolCancel_Click(object sender, EventArgs e)
		{
			TransferCommand( DocumentsGrid.TransferCommandType.Cancel );
		}

		private void toolClearCompleted_Click(object sender, EventArgs e)
		{
			// Completed sends are always cleared; received items are cleared only when the
			// checkbox is unchecked.
			TransferManager.Instance.ClearCompleted( true, (checkBox.Checked == false) );
			documentsGrid.RefreshTransfered();
		}

		private void documentsGrid_TransferCommand(object sender, DocumentsGrid.TransferCommandEventArgs e)
		{
			// The scope becomes two flags, with All setting both. For example, a Receiving scope
			// with Pause calls PauseAll(false, true).
			bool Sending = (e.Scope == DocumentsGrid.TransferCommandScope.Sending) || (e.Scope == DocumentsGrid.TransferCommandScope.All);
			bool Receiving = (e.Scope == DocumentsGrid.TransferCommandScope.Receiving) || (e.Scope == DocumentsGrid.TransferCommandScope.All);
			switch( e.Type )
			{
				case DocumentsGrid.TransferCommandType.Pause:
					TransferManager.Instance.PauseAll( Sending, Receiving );
					break;
				case DocumentsGrid.TransferCommandType.Resume:
					TransferManager.Instance.ResumeAll( Sending, Receiving );
					break;
				case DocumentsGrid.TransferCommandType.Cancel:
					TransferManager.Instance.CancelAll( Sending, Receiving );
					break;
				case DocumentsGrid.TransferCommandType.CancelPaused:
					TransferManager.Instance.CancelPaused( Sending, Receiving );
					break;
				case DocumentsGrid.TransferCommandType.ClearCompleted:
					TransferManager.Instance.ClearCompleted( Sending, Receiving );
					break;
			}
			
			// The view is refreshed for every command type, including ones not handled by the
			// switch.
			documentsGrid.RefreshTransfered();
		}

		private void TransferCommand( DocumentsGrid.TransferCommandType type )
		{
			// Each selected id is passed to the matching per-transfer call. Types other than
			// Pause, Resume and Cancel only cause a refresh.
			SnapshotSelection sel = documentsGrid.GetSnapshotSelection();
			if (sel != null)
			{
				foreach (int f in sel.MetadataVersionIdList)
				{
					switch (type)
					{
						case DocumentsGrid.TransferCommandType.Pause:
							TransferManager.Instance.Pause( f );
							break;
						case DocumentsGrid.TransferCommandType.Resume:
							TransferManager.Instance.Resume( f );
							break;
						case DocumentsGrid.TransferCommandType.Cancel:
							TransferManager.Instance.Cancel( f );
							break;
					}
				}
				documentsGrid.RefreshTransfered();
			}
		}

		private void toolGetCopy_Click(object sender, EventArgs e)
		{
			// A null selection means nothing is selected, so nothing is downloaded.
			Selection selection = GetAllSelectedDocuments();
			if (selection != null)
			{
				GetCopySelection( selection, "TORRIVAN", false, this );
			}
		}

		/// <summary>
		/// Is public so other forms can start a download under their own owner window; Busy is only
		/// touched when the owner is this form. Copies are plain downloads, not check-outs.
		/// </summary>
		public void GetCopySelection( Selection selection, string appName, bool openAfterDownload, Form owner )
		{
			if (owner == this) { Busy = true; }
			
			// Duplicates are removed first, so the server selection and the download list hold
			// each version once.
			selection = MakeUniqueSelection( selection );
			
			DocumentManager documentManager = new DocumentManager();
			Connection.AuthenticateService(documentManager);

			//create selection
			Guid selectedGuid = documentManager.CreateSelection(selection);

			//check for offline types
			string[] values = null;
			// The server returns up to 10 offline document names in values and the full count. For
			// example, 13 offline documents give 10 names and a line "(and 3 more documents)".
			int totalCount = documentManager.GetDocumentsInSchemaType( selectedGuid, 10, DocumentSchemaType.OfflineDocument, ref values );
			if( totalCount > 0 )
			{
				string msg = "Alert: Some of the documents you have selected to copy hardcopy documents that are stored in an offline storage facility. This means that there electronic versions of this file do not exist and can therefore not be copied to your computer. Offline Documents selected include:\n";
				foreach( string value in values )
				{
					msg += "\n - " + value;
				}
				if( totalCount > 10 )
				{
					msg += String.Format("\n - (and {0} more documents)", totalCount - 10 );
				}
				// The warning is informational; the download still goes on for documents that are
				// not offline.
				MessageBox.Show( owner, msg, "Download Documents", MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}

			DocumentWithType[] documents = documentManager.GetSchemaTypesFromSelection(selectedGuid);
			List<int> versions = new List<int>();
			foreach( DocumentWithType doc in documents)
			{
				// Offline documents have no electronic file, so they are left out of the versions
				// to download.
				if( doc.DocumentSchemaType != DocumentSchemaType.OfflineDocument )
				{
					versions.Add( doc.MetadataVersionId );
				}
			}

			string localPath = null;
			if (versions.Count > 0)
			{
				// Busy is cleared while the folder dialog is up, and set again after it closes.
				if (owner == this) { Busy = false; }
				FolderBrowserDialog fbd = new FolderBrowserDialog();
				fbd.Description = "Select the folder to download the selected files to:";
				fbd.SelectedPath = Connection.Options.DownloadPath;
				// Cancelling removes the server selection before returning, so it is not left
				// registered.
				if (fbd.ShowDialog(owner) != DialogResult.OK) { documentManager.RemoveSelection(selectedGuid); return; }
				localPath = fbd.SelectedPath;
				if (owner == this) { Busy = true; }
			}
			// The selection is removed before downloading because the download works from the
			// collected version ids.
			documentManager.RemoveSelection(selectedGuid);

			//Download:
			if (localPath != null)
			{
				FileInformation[] infos = TransferManager.Instance.CreateFiles( versions.ToArray(), appName );					
				// The third argument is false here and true in CheckOutSelection, the only
				// difference between a copy and a check-out download.
				TransferManager.Instance.DownloadFiles(infos, localPath, false, openAfterDownload);
			}

			if (owner == this) { Busy = false; }
		}

		//Dont allow any document to appear twice.

		private Selection MakeUniqueSelection(Selection selection)
		{
			// Keeps the first occurrence of each metadata version id across all snapshots,
			// together with the document id at the same index. Snapshots left with no ids are
			// dropped. For example, snapshots [5,7] and [7,9] become [5,7] and [9].
			List<int> seenVersionIds = new List<int>();
			List<SnapshotSelection> snapshotSelections = new List<SnapshotSelection>();

			foreach (SnapshotSelection sel in selection.SnapshotSelection)
			{
				List<int> uniqueVersionIds = new List<int>();
				List<int> uniqueDocumentIds = new List<int>();
				for (int i = 0; i < sel.MetadataVersionIdList.Length; i++)
				{
					int versionId = sel.MetadataVersionIdList[i];
					if (!seenVersionIds.Contains(versionId))
					{
						seenVersionIds.Add(versionId);
						uniqueVersionIds.Add(versionId);
						uniqueDocumentIds.Add(sel.DocumentIdList[i]);
					}
				}
				if (uniqueVersionIds.Count > 0)
				{
					SnapshotSelection newSel = new SnapshotSelection();
					newSel.SnapshotId = sel.SnapshotId;
					newSel.MetadataVersionIdList = uniqueVersionIds.ToArray();
					newSel.DocumentIdList = uniqueDocumentIds.ToArray();
					snapshotSelections.Add(newSel);
				}
			}

			Selection newSelection = new Selection();
			newSelection.SnapshotSelection = snapshotSelections.ToArray();

			return newSelection;
		}

		
		private void toolCheckOut_Click(object sender, EventArgs e)
		{
			// Same entry shape as the copy action, but through CheckOutSelection.
			Selection selection = GetAllSelectedDocuments();
			if (selection != null)
			{
				CheckOutSelection( selection, "TORRIVAN", false, this );
			}
		}


		/// <summary>
		/// Runs four warnings in a fixed order: already checked out, electronic records, shortcuts,
		/// then offline documents. Cancelling any of them removes the server selection and stops.
		/// Accepting all of them leads to one server check-out of the whole selection, then a
		/// download marked as a check-out.
		/// </summary>
		public void CheckOutSelection( Selection selection, string appName, bool openAfterDownload, Form owner )
		{
			if (owner == this) { Busy = true; }
			
			selection = MakeUniqueSelection( selection );
						
			DocumentManager documentManager = new DocumentManager();
			Connection.AuthenticateService(documentManager);

			//create selection
			Guid selectedGuid = documentManager.CreateSelection( selection );

			//check for checked out types
			string[] values = null;
			int totalCount = 0;
			// values and totalCount are filled by reference, with at most 10 names listed as in
			// GetCopySelection.
			documentManager.GetCheckedOutDocumentsFromSelection( selectedGuid, 10, ref values, ref totalCount );
			if( totalCount > 0)
			{
				if (owner == this) { Busy = false; }
				string msg = "Warning: You are unable to check out some documents as they are already checked out of the library. If you choose to proceed only the documents you are able to check out shall be checked out on your behalf. Documents that are already checked out include:\n";
				foreach( string value in values )
				{
					msg += "\n - " + value;
				}
				if( totalCount > 10 )
				{
					msg += String.Format("\n - (and {0} more documents)", totalCount - 10 );
				}
				if( MessageBox.Show( owner, msg, "Check Out Documents", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning ) != DialogResult.OK )
					{ documentManager.RemoveSelection( selectedGuid ); return; }

                if (owner == this) { Busy = true; }
			}

			//check for electronic records
			totalCount = documentManager.GetDocumentsInSchemaType( selectedGuid, 10, DocumentSchemaType.ElectronicRecord, ref values );
			if( totalCount > 0 )
			{
				if (owner == this) { Busy = false; }
				string msg = "Alert: Some of the documents you have selected to Check Out are electronic records that you are unable to checked out or updated. If you choose to proceed only the documents you are able to check out shall be checked out on your behalf. These Electronic records include include:\n";
				foreach( string value in values )
				{
					msg += "\n - " + value;
				}
				if( totalCount > 10 )
				{
					msg += String.Format("\n - (and {0} more documents)", totalCount - 10 );
				}
				if( MessageBox.Show( owner, msg, "Check Out Documents", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning ) != DialogResult.OK )
					{ documentManager.RemoveSelection( selectedGuid ); return; }
                
                if (owner == this) { Busy = true; }
			}

			//check for shortcuts
			documentManager.GetShortcutsFromSelection( selectedGuid, 10, ref values, ref totalCount );
			if( totalCount > 0 )
			{
				if (owner == this) { Busy = false; }
				string msg = "Alert: Some of the documents you have selected to Check Out are shortcuts to other documents and cannnot be checked out. Would you like to check out the source document instead? These shotcuts include:\n";
				foreach( string value in values )
				{
					msg += "\n - " + value;
				}
				if( totalCount > 10 )
				{
					msg += String.Format("\n - (and {0} more documents)", totalCount - 10 );
				}
				// The shortcut and offline prompts use DontShowMessageBox under their own keys;
				// the first two checks use a plain MessageBox.
				if( DontShowMessageBox.Show( owner, "CheckOutShortcuts", msg, "Check Out Documents", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning ) != DialogResult.OK )
					{ documentManager.RemoveSelection( selectedGuid ); return; }

				if (owner == this) { Busy = true; }
			}

			//check for offline types
			totalCount = documentManager.GetDocumentsInSchemaType( selectedGuid, 10, DocumentSchemaType.OfflineDocument, ref values );
			if( totalCount > 0 )
			{
				if (owner == this) { Busy = false; }
				// Offline documents can be checked out but are not downloaded, since they are
				// filtered out of versions below.
				string msg = "Alert: Some of the documents you have selected to check-out are stored in an offline storage facility or library. If you check these documents out this means that you have physically removed these documents and are now responsible for their return the storage facility or library. Offline Documents selected include:\n";
				foreach( string value in values )
				{
					msg += "\n - " + value;
				}
				if( totalCount > 10 )
				{
					msg += String.Format("\n - (and {0} more documents)", totalCount - 10 );
				}
				if( DontShowMessageBox.Show( owner, "CheckOutOffline", msg, "Check Out Documents", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning ) != DialogResult.OK )
					{ documentManager.RemoveSelection( selectedGuid ); return; }

                if (owner == this) { Busy = true; }
			}

			DocumentWithType[] documents = documentManager.GetSchemaTypesFromSelection(selectedGuid);
			List<int> versions = new List<int>();
			foreach( DocumentWithType doc in documents)
			{
				if( doc.DocumentSchemaType != DocumentSchemaType.OfflineDocument )
				{
					versions.Add( doc.MetadataVersionId );
				}
			}

			//Ask for a path if there is anything to download
			string localPath = null;
			if (versions.Count > 0)
			{
				if (owner == this) { Busy = false; }
				FolderBrowserDialog fbd = new FolderBrowserDialog();
				fbd.Description = "Select the folder to check out the selected files to:";
				fbd.SelectedPath = Connection.Options.DownloadPath;
				if (fbd.ShowDialog(owner) != DialogResult.OK) { documentManager.RemoveSelection( selectedGuid ); return; }
				localPath = fbd.SelectedPath;
				if (owner == this) { Busy = true; }
			}
			//Now actually perform the check-out
			try
			{
				// The check-out runs on the whole server selection, after every warning has been
				// accepted. Permission and state errors are shown to the user, and then nothing is
				// downloaded as checked out.
				documentManager.CheckOutDocuments( selectedGuid, true );
			}
			catch( DorvoFen.InsufficientPermissionException )
			{
				MessageBox.Show( owner, "Insufficient permissions for requested action.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
				// After a permission or state error the download is skipped, but the server
				// selection is still removed below.
				localPath = null;
			}
			catch( DorvoFen.ObjectInaccessibleException )
			{
				MessageBox.Show( owner, "Requested object has changed it's state and is now inaccessible.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
				localPath = null;
			}
			documentManager.RemoveSelection( selectedGuid );

			//Download:
			if (localPath != null)
			{
				FileInformation[] infos = TransferManager.Instance.CreateFiles( versions.ToArray(), appName );					
				// true marks this download as a check-out.
				TransferManager.Instance.DownloadFiles(infos, localPath, true, openAfterDownload);
			}
			
			if (owner == this)
			{
				// Views are refreshed only for this form, so any checked-out state the views
				// display is current after the check-out.
				UpdateAllViews();
				Busy = false;
			}
		}

		#endregion
	/// <summary>
	/// Reloads the transfer list with the checkbox state, but only while the sending view is shown;
	/// the same checkbox sets the receiving flag in toolClearCompleted_Click.
	/// </summary>
	private void checkBox_CheckedChanged(object sender, EventArgs e)
	{
		if (folderType == NodeType.Sending) { OpenTransfered(checkBox.Checked);}
	}
	}
}
