/*
 * Lays out the main document area and runs the actions that act on the user's selection. Three
 * grids share the area: the main list, the linked-documents list and the document tray. The fields
 * detailsGrid, detailsMetadataId and detailsDocumentId record which grid and row the side panels
 * are showing, so previous/next navigation knows where it is. Actions on several documents first
 * gather the selection from the visible grids. They send it to the document service with
 * CreateSelection and pass the returned snapshot id to later service calls. folderType, folderId,
 * folderName and searchCriteria record the current listing so that BackToFolder can reopen it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Web;
using System.Windows.Forms;

namespace TORRIVAN
{
  public partial class MainForm : Form
  {
    /// <summary>
    /// Resets the area to the plain folder layout. Callers such as OpenMetadata and OpenSearch call
    /// this first and then override the header, icon and action buttons, so it must come before
    /// their changes. The toolbar search appears only when it is requested and the user has search
    /// access. The advanced button also needs advanced-search access.
    /// </summary>
    private void SetupDefaultView
      (bool withSearchBar
      ,bool withQuickSearch
    )
    {
      searchBar.Visible = withSearchBar;

      // Hide search unless enabled
      bool viewSearch = (withQuickSearch && Connection.CheckAccess(Common.Operations.search));
      toolSearchBox.Visible = viewSearch;
      toolSearch.Visible = viewSearch;
      toolAdvanced.Visible = viewSearch && Connection.CheckAccess(Common.Operations.advanced_search_options);

      // Hide relevant toolbar menus
      toolStripLibrary.Visible = true;
      toolStripOutbox.Visible = false;
      toolStripTransfered.Visible = false;
      panelFolder.Visible = true;
      
      // Basic view
      toolCheckOut.Visible = Connection.CheckAccessAny(Common.Operations.check_out_in_a_document_version_electronic_document, Common.Operations.check_out_in_a_document_version_offline_document);
      // Check-out is offered when the user may check out either electronic or offline versions.
      documentsGrid.DragEnabled = false;
      labelIcon.Image = LargeImages.folder_32;
      labelIcon.Visible = true;
      checkBox.Visible = false;

      // Reset action buttons
      buttonAction1.Visible = false;
      buttonAction2.Visible = false;
      buttonAction3.Visible = false;
      // Enabled is reset because OpenSearch can disable buttonAction1 when it has no criteria.
      // Without this reset, the next view would inherit a disabled button.
      buttonAction1.Enabled = true;
      buttonAction2.Enabled = true;
      buttonAction3.Enabled = true;

      // Open/close regions
      if (splitDocumentTray.Panel2Collapsed && Connection.CheckAccess(Common.Operations.use_tray))
      {
        // The tray opener is reopened only while the tray itself is collapsed and the user may use
        // the tray. An open tray is left as it is.
        splitOpenTray.Panel1Collapsed = false;
      }
      splitLinkedDocuments.Panel2Collapsed = true;
      splitDetailsPanel.Panel2Collapsed = true;
      // Clearing detailsGrid detaches previous/next from a grid whose contents are about to
      // change. panel_NextFile and panel_PreviousFile then do nothing.
      detailsGrid = null;

      // View menu
      itemViewDetails.Enabled = true;
      itemViewTray.Enabled = true;
      itemViewDetails.Checked = detailsPanel.Visible;
      // The menu checks follow each panel's actual visibility rather than forcing a state.
      itemViewTray.Checked = documentTrayGrid.Visible;

      // Stop transfer checker
      transferTimer.Stop();
    }

    /// <summary>
    /// Blanks the whole area. Unlike SetupDefaultView it also collapses the tray and disables the
    /// View menu items, so nothing can be reopened until a real view is set up.
    /// </summary>
    private void SetupEmptyView()
    {
      searchBar.Visible = false;
      toolStripLibrary.Visible = false;
      toolStripOutbox.Visible = false;
      toolStripTransfered.Visible = false;
      panelFolder.Visible = false;

      // The main grid is emptied so its rows can't be selected or acted on while the view is
      // blank.
      documentsGrid.Clear();
      documentsGrid.DragEnabled = false;

      splitOpenTray.Panel1Collapsed = true;
      splitDocumentTray.Panel2Collapsed = true;
      splitLinkedDocuments.Panel2Collapsed = true;
      splitDetailsPanel.Panel2Collapsed = true;
      detailsGrid = null;

      itemViewDetails.Enabled = false;
      itemViewTray.Enabled = false;
      itemViewDetails.Checked = false;
      itemViewTray.Checked = false;
      
      transferTimer.Stop();
    }

    /// <summary>
    /// Each of the three DetailsCommand handlers differs only in the grid it records. detailsGrid
    /// must be the grid the row came from, because later previous/next calls ask that grid for
    /// first/last and neighbouring rows.
    /// </summary>
    private void documentsGrid_DetailsCommand
      (object sender
      ,DocumentsGrid.CommandEventArgs e
    )
    {
      detailsGrid = documentsGrid;
      detailsMetadataId = e.DocumentData.MetadataVersionId;
      detailsDocumentId = e.DocumentData.DocumentId;
      // false opens the panel for viewing, not in edit mode.
      UpdateDetailsPanel(false);
    }

    private void linkedDocumentsGrid_DetailsCommand
      (object sender
      ,DocumentsGrid.CommandEventArgs e
    )
    {
      detailsGrid = linkedDocumentsGrid;
      detailsMetadataId = e.DocumentData.MetadataVersionId;
      detailsDocumentId = e.DocumentData.DocumentId;
      UpdateDetailsPanel(false);
    }

    private void documentTrayGrid_DetailsCommand
      (object sender
      ,DocumentsGrid.CommandEventArgs e
    )
    {
      detailsGrid = documentTrayGrid;
      detailsMetadataId = e.DocumentData.MetadataVersionId;
      detailsDocumentId = e.DocumentData.DocumentId;
      UpdateDetailsPanel(false);
    }

    /// <summary>
    /// Chooses where the details come from, by grid and folder type. Outbox rows load from
    /// TransferManager's local outbox. Rows in the Sending folder show an empty panel. All other
    /// rows load from the server by the stored ids. Only the last branch marks the form Busy.
    /// </summary>
    private void UpdateDetailsPanel(bool editMode)
    {
      if (detailsGrid == documentsGrid && (folderType == NodeType.Outbox))
      {
        // The outbox is searched by the metadata version id. If no file matches, the method does
        // nothing and the panel keeps its previous state.
        FileInformation file = TransferManager.Instance.FindFileInOutbox(detailsMetadataId);
        if (file != null)
        {
          // Open detailsPanel from Outbox
          detailsPanel.Visible = true;
          multiEditPanel.Visible = false;
          metadataChangesPanel.Visible = false;
          splitDetailsPanel.Panel2Collapsed = false;
          itemViewDetails.Checked = true;

          // Set previous/next
          UpdatePreviousNextButtons();
         
          // Load files from Outbox
          if (file.HasMetadata)
          {
            // A file that already carries metadata is opened as it is. Otherwise it is added as a
            // new entry so its metadata can be filled in.
            detailsPanel.OpenFile(file, editMode);
          }
          else
          {
            // A file with no local path is treated as offline when it is added to the panel.
            bool offlineMode = (file.LocalPath == null);
            detailsPanel.AddFiles(new FileInformation[]{file}, offlineMode, editMode, false);
          }
        }
      }
      else if ((detailsGrid == documentsGrid) && (folderType == NodeType.Sending))
      {
        // Open detailsPanel from Outbox
        detailsPanel.Visible = true;
        multiEditPanel.Visible = false;
        metadataChangesPanel.Visible = false;
        splitDetailsPanel.Panel2Collapsed = false;
        itemViewDetails.Checked = true;

        // Files being sent are shown with an empty panel, so previous/next buttons are not updated
        // in this branch.
        detailsPanel.CloseDocument();
      }
      else
      {
        Busy = true;
        // Open detailsPanel from database
        // or documentTray
        detailsPanel.Visible = true;
        multiEditPanel.Visible = false;
        metadataChangesPanel.Visible = false;
        splitDetailsPanel.Panel2Collapsed = false;
        itemViewDetails.Checked = true;

				// Set previous/next
        UpdatePreviousNextButtons();
        
				// Do load
        detailsPanel.OpenDocument(detailsMetadataId, detailsDocumentId);
        Busy = false;
      }
    }

    /// <summary>
    /// Requires detailsGrid to be set. UpdateDetailsPanel and documentsGrid_MetadataEditsCommand
    /// set it just before calling, and grid_SortOrderChanged calls only when the sender is
    /// detailsGrid. For a grid holding a single row, isFirst and isLast are both true, so both
    /// buttons are disabled. The multi-edit panel has no such buttons and is left alone.
    /// </summary>
    private void UpdatePreviousNextButtons()
    {
      // Set previous/next
      bool isFirst = detailsGrid.IsFirstFile(detailsMetadataId, detailsDocumentId);
      bool isLast = detailsGrid.IsLastFile(detailsMetadataId, detailsDocumentId);
      // The details panel is tested first. documentsGrid_MetadataEditsCommand hides it beforehand
      // so that the changes-panel branch runs.
      if (detailsPanel.Visible)
      {
        detailsPanel.PreviousFileEnabled = !isFirst;
        detailsPanel.NextFileEnabled = !isLast;
      }
      else if (metadataChangesPanel.Visible)
      {
        metadataChangesPanel.PreviousFileEnabled = !isFirst;
        metadataChangesPanel.NextFileEnabled = !isLast;
      }
    }

    /// <summary>
    /// Shows the documents linked to one row. The version id and name stored here are reused by
    /// buttonClearLinked_Click to know which document the links are removed from.
    /// </summary>
    private void grid_ViewLinkedCommand
      (object sender
      ,DocumentsGrid.CommandEventArgs e
    )
    {
      Busy = true;

      linkDocumentVersionId = e.DocumentData.DocumentVersionId;
      DocumentsGrid grid = (DocumentsGrid)sender;
      linkDocumentName = grid.ExtractDocumentName(e.DocumentData);

      // The header names the source document, using the name as the sending grid extracts it.
      labelLinked.Text = "Documents Linked to " + linkDocumentName;
      splitLinkedDocuments.Panel2Collapsed = false;
      linkedDocumentsGrid.OpenLinkedDocuments(linkDocumentVersionId);

      Busy = false;
    }

    /// <summary>
    /// Collapsing the panel alone would leave the old rows in the grid. Clearing them leaves
    /// nothing to select there.
    /// </summary>
    private void buttonCloseLinked_Click
      (object sender
      ,EventArgs e
    )
    {
      splitLinkedDocuments.Panel2Collapsed = true;
      linkedDocumentsGrid.Clear();
    }

    /// <summary>
    /// Shared close handler for the side panels. Nulling detailsGrid stops previous/next from
    /// moving a grid the user no longer sees in the panel.
    /// </summary>
    private void panel_ClosePanel
      (object sender
      ,EventArgs e
    )
    {
      splitDetailsPanel.Panel2Collapsed = true;
      itemViewDetails.Checked = false;
      detailsGrid = null;
    }

    /// <summary>
    /// The three CaptureSelection handlers keep selected rows in one grid at a time. Each clears
    /// the other two when its grid takes the selection, so selection-wide actions don't mix rows
    /// the user selected at different moments.
    /// </summary>
    private void documentsGrid_CaptureSelection(object sender, EventArgs e)
    {
      linkedDocumentsGrid.ClearSelection();
      documentTrayGrid.ClearSelection();
    }

    private void linkedDocumentsGrid_CaptureSelection(object sender, EventArgs e)
    {
      documentsGrid.ClearSelection();
      documentTrayGrid.ClearSelection();
    }

    private void documentTrayGrid_CaptureSelection(object sender, EventArgs e)
    {
      documentsGrid.ClearSelection();
      linkedDocumentsGrid.ClearSelection();
    }

    /// <summary>
    /// Side panels raise this after a change on the server so the lists show the new state.
    /// </summary>
    private void panel_UpdateView
      (object sender
      ,EventArgs e
    )
    {
      Busy = true;
      UpdateAllViews();
      Busy = false;
    }

    /// <summary>
    /// The main grid is always refreshed. The linked and tray grids are refreshed only when shown,
    /// which avoids server calls for hidden lists.
    /// </summary>
    private void UpdateAllViews()
    {
      documentsGrid.UpdateView();
      if (linkedDocumentsGrid.Visible)
      {
        linkedDocumentsGrid.UpdateView();
      }
      if (documentTrayGrid.Visible)
      {
        documentTrayGrid.UpdateView();
      }
    }

    /// <summary>
    /// The grid is given the current ids so it can find the row to move from. The null check covers
    /// a closed panel or a reset view.
    /// </summary>
    private void panel_NextFile
      (object sender
      ,EventArgs e
    )
    {
      if (detailsGrid != null)
      {
        detailsGrid.GotoNextFile(detailsMetadataId, detailsDocumentId);
      }
    }
    private void panel_PreviousFile
      (object sender
      ,EventArgs e
    )
    {
      if (detailsGrid != null)
      {
        detailsGrid.GotoPreviousFile(detailsMetadataId, detailsDocumentId);
      }
    }

    /// <summary>
    /// Re-sorting changes which row is first or last, so the buttons are recomputed. This happens
    /// only for the grid the panel is navigating.
    /// </summary>
    private void grid_SortOrderChanged
      (object sender
      ,EventArgs e
    )
    {
      if (sender == detailsGrid)
      {
        UpdatePreviousNextButtons();
      }
    }

    /// <summary>
    /// Opens the multi-edit panel for the whole selection. The server snapshot is built first, then
    /// its schema type and content flags are read by ref. Any checked-out file in the selection
    /// blocks the edit.
    /// </summary>
    private void toolEdit_Click
      (object sender
      ,EventArgs e
    )
    {
      TORRIVAN.DocumentManagerService.Selection selection = GetAllSelectedDocuments();
      if (selection != null)
      {
        Busy = true;

        TORRIVAN.DocumentManagerService.DocumentManager service = new TORRIVAN.DocumentManagerService.DocumentManager();
        Connection.AuthenticateService(service);
        Guid snapshotId = service.CreateSelection(selection);

        // Find the schematype 
        int schemaType = -1;
        // -1 is what schemaType holds if the service returns no type for the snapshot.
        service.CheckSelectionSchemaType(snapshotId, ref schemaType);

        // Check state of files
        bool hasSource = true;
        bool hasShortcuts = false;
        bool hasCheckedOut = false;
        bool hasNonArchive = false;
        bool hasArchive = false;
        service.CheckSelectionContent
          (snapshotId
          ,ref hasSource
          ,ref hasShortcuts
          ,ref hasCheckedOut
          ,ref hasNonArchive
          ,ref hasArchive
        );

        // Refuse to edit checked out files
        if (hasCheckedOut)
        {
          MessageBox.Show
            (this
            ,"You are attempting to edit metadata of files that have been checked out of the library."
            ,"Warning, Checked Out files selected"
            ,MessageBoxButtons.OK
            ,MessageBoxIcon.Warning
          );
          // Busy is reset by hand because this method has no finally block.
          Busy = false;
          return;
        }

        // Show the multi-edit panel to make the changes
        detailsPanel.Visible = false;
        multiEditPanel.Visible = true;
        metadataChangesPanel.Visible = false;
        splitDetailsPanel.Panel2Collapsed = false;
        // The View › Details check is cleared because the details panel itself is hidden while
        // multi-edit is shown.
        itemViewDetails.Checked = false;
        multiEditPanel.OpenSelection(snapshotId, schemaType);
        Busy = false;
      }
    }

    /// <summary>
    /// Builds one SnapshotSelection for each grid that has a selection. The main grid is always
    /// asked; the linked and tray grids only when visible. For example, selected rows in the main
    /// grid and the tray give an array of two. It returns null when nothing is selected, and every
    /// caller's null check relies on that.
    /// </summary>
    private TORRIVAN.DocumentManagerService.Selection GetAllSelectedDocuments()
    {
      List<TORRIVAN.DocumentManagerService.SnapshotSelection> list = new List<TORRIVAN.DocumentManagerService.SnapshotSelection>();

      TORRIVAN.DocumentManagerService.SnapshotSelection ssel = documentsGrid.GetSnapshotSelection();
      if (ssel != null)
      {
        list.Add(ssel);
      }
      if (linkedDocumentsGrid.Visible)
      {
        ssel = linkedDocumentsGrid.GetSnapshotSelection();
        if (ssel != null)
        {
          list.Add(ssel);
        }
      }
      if (documentTrayGrid.Visible)
      {
        ssel = documentTrayGrid.GetSnapshotSelection();
        if (ssel != null)
        {
          list.Add(ssel);
        }
      }
      if (list.Count == 0)
      {
        return null;
      }
      return new TORRIVAN.DocumentManagerService.Selection
        {SnapshotSelection = list.ToArray()
      };
    }

    /// <summary>
    /// Same grid order and visibility rule as GetAllSelectedDocuments, but it flattens the version
    /// ids into one array. With nothing selected it returns an empty array, not null, so callers
    /// test Length.
    /// </summary>
    int[] GetSelectedDocumentVersions()
    {
      List<int> list = new List<int>();
      list.AddRange(documentsGrid.GetSelectedDocumentVersions());
      if (linkedDocumentsGrid.Visible)
      {
        list.AddRange(linkedDocumentsGrid.GetSelectedDocumentVersions());
      }
      if (documentTrayGrid.Visible)
      {
        list.AddRange(documentTrayGrid.GetSelectedDocumentVersions());
      }

      return list.ToArray();
    }

    /// <summary>
    /// History is opened for the source document id, with the display name the grid extracts.
    /// </summary>
    private void grid_HistoryCommand(object sender, DocumentsGrid.CommandEventArgs e)
    {
      DocumentsGrid grid = (DocumentsGrid)sender;
      string docName = grid.ExtractDocumentName(e.DocumentData);

      OpenHistory(e.DocumentData.SourceDocumentId, docName);
    }

    /// <summary>
    /// Values stored in the Tag of the three action buttons. Each view sets a button's Text, Width
    /// and Tag together, and buttonAction_Click casts the Tag back. Only BackToFolder is given an
    /// explicit value; the rest follow in declaration order.
    /// </summary>
    private enum Action
    {
      BackToFolder = 0
      ,ChangesToMetadata
      ,UsageOfFile
      ,VersionHistory
      ,Clear
      ,AddFile
      ,CheckIn
      ,SaveSearch
      ,Manage
      ,MarkAsRead
    }

    private void buttonAction_Click
      (object sender
      ,EventArgs e
    )
    {
      Button b = (Button)sender;
      // Every visible action button must carry an Action in its Tag, or this cast fails.
      Action action = (Action)b.Tag;
      switch (action)
      {
        case Action.BackToFolder:
          {
            BackToFolder();
            break;
          }
        case Action.ChangesToMetadata:
          {
            OpenMetadata();
            break;
          }
        case Action.UsageOfFile:
          {
            OpenUsageLog();
            break;
          }
        case Action.VersionHistory:
          {
            // Uses the stored history document fields rather than the current selection. This lets
            // metadata and usage views, which reuse buttonAction1, return to the same document's
            // history.
            OpenHistory(historyDocumentId, historyDocumentName);
            break;
          }
        case Action.Clear:
          {
            ClearVirtualFolder();
            break;
          }
        case Action.SaveSearch:
          {
            SaveSearch();
            break;
          }
        case Action.AddFile:
          {
            AddFile();
            break;
          }
        case Action.CheckIn:
          {
            CheckIn(documentsGrid);
            break;
          }
        case Action.Manage:
          {
            // Manage acts only in the Alerts and Reminders folders. In any other folder type the
            // click does nothing.
            if (folderType == NodeType.Alerts)
            {
              ManageAlerts();
            }
            else if (folderType == NodeType.Reminders)
            {
              ManageReminders();
            }
            break;
          }
        case Action.MarkAsRead:
          {
            MarkAsRead();
            break;
          }
      }
    }

    /// <summary>
    /// Reopens the listing recorded in folderType. Search reruns the criteria that OpenSearch
    /// stored. Smart, virtual, library, archive, cabinet and drawer nodes have no listing to return
    /// to, so they do nothing.
    /// </summary>
    private void BackToFolder()
    {
      switch (folderType)
      {
        // Back to IsFolder nodes
        case NodeType.Folder:
          {
            OpenFolder(folderId, folderName);
            break;
          }

        // Back to VirtualFolders
        case NodeType.VirtualFolder:
          {
            OpenVirtualFolder(folderId, folderName);
            break;
          }

        // Back to search
        case NodeType.Search:
          {
            OpenSearch(searchCriteria);
            break;
          }

        // Back to non-IsFolder nodes
        case NodeType.SmartFolder:
        case NodeType.Virtual:
        case NodeType.Library:
        case NodeType.Archive:
        case NodeType.Cabinet:
        case NodeType.Drawer:
        {
          break;
        }

        // Back to special nodes
        case NodeType.CheckedOut:
        {
          OpenCheckedOut();
          break;
        }
        case NodeType.Favourites:
        {
          OpenFavourites();
          break;
        }
        case NodeType.RecentlyAccessed:
        {
          OpenRecentlyAccessed();
          break;
        }
        case NodeType.RecentlyAdded:
        {
          OpenRecentlyAdded();
          break;
        }
        case NodeType.Reminders:
        {
          OpenReminders();
          break;
        }
        case NodeType.Alerts:
        {
          OpenAlerts();
          break;
        }
      }
    }

    /// <summary>
    /// Shows the metadata change history of every selected version, and does nothing when none is
    /// selected. The header uses historyDocumentName, not the selection. buttonAction1 is turned
    /// into a way back to version history.
    /// </summary>
    private void OpenMetadata()
    {
      // Take current selection
      // Or the first one in the list
      int[] selection = GetSelectedDocumentVersions();
      if (selection.Length > 0)
      {
        Busy = true;
        // Both search options are off, so this view shows neither the search bar nor toolbar
        // search. The lines after it then hide the library toolbar and icon.
        SetupDefaultView(false, false);
        toolStripLibrary.Visible = false;
        labelIcon.Visible = false;
        labelHeader.Text = "MetaData Change History for " + historyDocumentName;
        buttonAction1.Text = "Version History";
        buttonAction1.Width = 90;
        buttonAction1.Tag = Action.VersionHistory;
        buttonAction1.Visible = true;

        documentsGrid.OpenMetadataHistory(selection);
        Busy = false;
      }
    }

    /// <summary>
    /// Same layout as OpenMetadata, but it lists file usage for the selected versions.
    /// </summary>
    private void OpenUsageLog()
    {
      // Take current selection
      // Or the first one in the list
      int[] selection = GetSelectedDocumentVersions();
      if (selection.Length > 0)
      {
        Busy = true;
        SetupDefaultView(false, false);
        toolStripLibrary.Visible = false;
        labelIcon.Visible = false;
        labelHeader.Text = "File Usage for " + historyDocumentName;
        buttonAction1.Text = "Version History";
        buttonAction1.Width = 90;
        buttonAction1.Tag = Action.VersionHistory;
        buttonAction1.Visible = true;

        documentsGrid.OpenUsageLog(selection);
        Busy = false;
      }
    }

    /// <summary>
    /// Works like the details handlers but shows the metadata-changes panel for the main grid's
    /// row. The details panel is hidden before UpdatePreviousNextButtons so the buttons are set on
    /// the changes panel.
    /// </summary>
    private void documentsGrid_MetadataEditsCommand
      (object sender
      ,DocumentsGrid.CommandEventArgs e
    )
    {
      Busy = true;

      detailsGrid = documentsGrid;
      detailsMetadataId = e.DocumentData.MetadataVersionId;
      detailsDocumentId = e.DocumentData.DocumentId;

      detailsPanel.Visible = false;
      multiEditPanel.Visible = false;
      metadataChangesPanel.Visible = true;
      splitDetailsPanel.Panel2Collapsed = false;
      itemViewDetails.Checked = false;
      metadataChangesPanel.OpenMetadataChanges(detailsMetadataId);
      UpdatePreviousNextButtons();
      
      Busy = false;
    }

    /// <summary>
    /// Links two or more documents. The count comes from the server's resolved selection content,
    /// not from grid rows, and fewer than two is refused. Selected shortcuts need confirmation,
    /// since the link goes to their source. LinkForm picks the document the links start from.
    /// AddVersionLinks is then called with the snapshot and that version.
    /// </summary>
    private void toolLink_Click
      (object sender
      ,EventArgs e
    )
    {
      TORRIVAN.DocumentManagerService.Selection selection = GetAllSelectedDocuments();
      if (selection != null)
      {
        Busy = true;

        TORRIVAN.DocumentManagerService.DocumentManager service = new TORRIVAN.DocumentManagerService.DocumentManager();
        Connection.AuthenticateService(service);

        Guid ssid = service.CreateSelection(selection);

        // Empty values
        bool hasSource = false;
        bool hasShortcuts = false;
        bool hasCheckedOut = false;
        bool hasNonArchive = false;
        bool hasArchive = false;

        service.CheckSelectionContent
          (ssid
          ,ref hasSource
          ,ref hasShortcuts
          ,ref hasCheckedOut
          ,ref hasNonArchive
          ,ref hasArchive
        ); 

        TORRIVAN.DocumentManagerService.SelectionItem[] retrieved = service.GetSelectionContent(ssid);

        int selectionCount = retrieved.Length;

        // Busy is cleared before any dialog so the form is not shown as busy while waiting for the
        // user.
        Busy = false;

        if (selectionCount < 2)
        {
          MessageBox.Show(this, "You have to select at least two different documents to link.", "Warning", 
            MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }
        if (hasShortcuts)
        {
          // Warn about linking to shortcuts
          string msg = "You have selected document shortcuts to link to. ";
          msg = msg + "You are unable to link to shortcuts but are able to link to the source document. ";
          msg = msg + "If you choose to continue you will link to the original document the shortcut refers to. ";
          msg = msg + "Do you wish to continue?";
          DialogResult result = MessageBox.Show(
            this, msg, "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
          if (result != DialogResult.OK)
          {
            return;
          }
        }
        LinkForm lf = new LinkForm(retrieved);
        lf.Owner = this;
        if (lf.ShowDialog(this) == DialogResult.OK)
        {
          int fromDocumentVersionId = lf.FromDocumentVersionId;

          Busy = true;

          try
          {
            service.AddVersionLinks(ssid, fromDocumentVersionId);
            if (linkedDocumentsGrid.Visible)
            {
              // The linked list is closed because it may no longer match the new links. The user
              // reopens it to see the current set.
              splitLinkedDocuments.Panel2Collapsed = true;
              linkedDocumentsGrid.Clear();
            }
            UpdateAllViews();
            Busy = false;
            // The key "DocumentsLinked" is the same one passed to Show below, so the confirmation
            // obeys the user's "don't show again" choice. The message lists the from document and
            // then each linked name, one per line.
            if (DontShowMessageBox.MustShow("DocumentsLinked"))
            {
              string msg = "To view links associated with a document click on the View Linked Documents option associated with any file.\n";
              msg = msg +"\n - "+ lf.FromDocumentName;
              foreach (string file in lf.ToDocumentNames)
              {
                msg = msg+ "\n - "+ file;
              }
              DontShowMessageBox.Show
                (this
                ,"DocumentsLinked"
                ,msg
                ,"Links created successfully"
              );
            }
          }
          catch (DorvoFen.InsufficientPermissionException)
          {
            MessageBox.Show(this, "Insufficient permissions for requested action.", "Error", 
              MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          catch (DorvoFen.ObjectInaccessibleException)
          {
            MessageBox.Show(this, "Requested object has changed it's state and is now inaccessible.", "Error", 
              MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          finally
          {
            Busy = false;
          }
        }
      }
    }

    /// <summary>
    /// Removes links between the rows selected in the linked grid and the document stored by
    /// grid_ViewLinkedCommand. Because of the &amp;&amp;, the confirmation is shown only when
    /// something is selected.
    /// </summary>
    private void buttonClearLinked_Click(object sender, EventArgs e)
    {
      TORRIVAN.DocumentManagerService.SnapshotSelection snapshotSelection = linkedDocumentsGrid.GetSnapshotSelection();
      if (snapshotSelection != null
        && DontShowMessageBox.Show
        (this
        ,"RemoveLinks"
        ,"The files you have selected will no longer be linked to "+ linkDocumentName 
          + ". The documents themselves will not be deleted. You can re-link these files by using the link control in the top toolbar."
        ,"Remove document links"
        ,MessageBoxButtons.OKCancel
        ,MessageBoxIcon.Warning
      ) == DialogResult.OK)
      {
        Busy = true;

        try
        {
          TORRIVAN.DocumentManagerService.Selection selection = new TORRIVAN.DocumentManagerService.Selection();
          selection.SnapshotSelection = new TORRIVAN.DocumentManagerService.SnapshotSelection[]{snapshotSelection};
          TORRIVAN.DocumentManagerService.DocumentManager sws = new TORRIVAN.DocumentManagerService.DocumentManager();
          Connection.AuthenticateService(sws);
          Guid snapshotId = sws.CreateSelection(selection);
          // The links are removed from linkDocumentVersionId, so this needs the linked panel to
          // have been opened for that document.
          sws.RemoveVersionLinks(snapshotId, linkDocumentVersionId);
          UpdateAllViews();
        }
        catch (DorvoFen.InsufficientPermissionException)
        {
          MessageBox.Show(this, "Insufficient permissions for requested action.", "Error", 
            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        catch (DorvoFen.ObjectInaccessibleException)
        {
          MessageBox.Show(this, "Requested object has changed it's state and is now inaccessible.", "Error", 
            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
          Busy = false;
        }
      }
    }

    /// <summary>
    /// The selection is read before the dialog, so the rows selected at click time are the ones
    /// moved or copied. CopyFiles picks Copy or Move to the chosen folder.
    /// </summary>
    private void toolTransfer_Click
      (object sender
      ,EventArgs e
    )
    {
      TORRIVAN.DocumentManagerService.Selection selection = GetAllSelectedDocuments();
      if (selection != null)
      {
        TransferForm tf = new TransferForm();
        tf.Owner = this;
        if (tf.ShowDialog(this) == DialogResult.OK)
        {
          Busy = true;

          try
          {
            TORRIVAN.DocumentManagerService.DocumentManager sws = new TORRIVAN.DocumentManagerService.DocumentManager();
            Connection.AuthenticateService(sws);
            Guid snapshotSelectionId = sws.CreateSelection(selection);
            if (tf.CopyFiles)
            {
              sws.Copy(snapshotSelectionId, tf.FolderId);
            }
            else
            {
              sws.Move(snapshotSelectionId, tf.FolderId);
            }
            UpdateAllViews();
          }
          catch (DorvoFen.InsufficientPermissionException)
          {
            MessageBox.Show(this, "Insufficient permissions for requested action.", "Error", 
              MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          catch (DorvoFen.ObjectInaccessibleException)
          {
            MessageBox.Show(this, "Requested object has changed it's state and is now inaccessible.", "Error", 
              MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          finally
          {
            Busy = false;
          }
        }
      }
    }

    /// <summary>
    /// Deletes the selection after a dialog whose mode matches its content. With no shortcuts the
    /// mode is Files. With shortcuts and no sources it is Shortcuts. With both it stays Both.
    /// AllVersions from the dialog decides how much of each document is removed.
    /// </summary>
    private void toolDelete_Click
      (object sender
      ,EventArgs e
    )
    {
      TORRIVAN.DocumentManagerService.Selection selection = GetAllSelectedDocuments();
      if (selection != null)
      {
        TORRIVAN.DocumentManagerService.DocumentManager sws = new TORRIVAN.DocumentManagerService.DocumentManager();
        Connection.AuthenticateService(sws);
        Busy = true;
        Guid snapshotSelectionId = sws.CreateSelection(selection);
        // Empty values
        bool hasSource = false;
        bool hasShortcuts = false;
        bool hasCheckedOut = false;
        bool hasNonArchive = false;
        bool hasArchive = false;
        sws.CheckSelectionContent
          (snapshotSelectionId
          ,ref hasSource
          ,ref hasShortcuts
          ,ref hasCheckedOut
          ,ref hasNonArchive
          ,ref hasArchive
        );
        Busy = false;
        // Delete
        DeleteForm.DeleteMode mode = DeleteForm.DeleteMode.Both;
        if (!hasShortcuts)
        {
          mode = DeleteForm.DeleteMode.Files;
        }
        else if (!hasSource)
        {
          mode = DeleteForm.DeleteMode.Shortcuts;
        }
        DeleteForm delf = new DeleteForm(mode);
        delf.Owner = this;
        if (delf.ShowDialog(this) == DialogResult.OK)
        {
          Busy = true;
          try
          {
            sws.DeleteDocuments(snapshotSelectionId, delf.AllVersions);
            UpdateAllViews();
          }
          catch (DorvoFen.InsufficientPermissionException)
          {
            MessageBox.Show(this, "Insufficient permissions for requested action.", "Error", 
              MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          catch (DorvoFen.ObjectInaccessibleException)
          {
            MessageBox.Show(this, "Requested object has changed it's state and is now inaccessible.", "Error", 
              MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          finally
          {
            Busy = false;
          }
        }
      }
    }

    /// <summary>
    /// The snapshot id from the document service is handed to the virtual folder service, so both
    /// services work on the same server-side selection. The tray is then reopened to show the
    /// additions.
    /// </summary>
    private void toolAddToTray_Click
      (object sender
      ,EventArgs e
    )
    {
      TORRIVAN.DocumentManagerService.Selection selection
        = GetAllSelectedDocuments();
      if (selection != null)
      {
        Busy = true;
        TORRIVAN.DocumentManagerService.DocumentManager dms
          = new TORRIVAN.DocumentManagerService.DocumentManager();
        Connection.AuthenticateService(dms);
        Guid id = dms.CreateSelection(selection);
        // Add
        TORRIVAN.VirtualFolderManagerService.VirtualFolderManager vms
          = new TORRIVAN.VirtualFolderManagerService.VirtualFolderManager();
        Connection.AuthenticateService(vms);
        vms.AddToTray(id);
        OpenDocumentTray();
        Busy = false;
      }
    }

    /// <summary>
    /// Removes only the tray's own selected rows from the tray, so only the tray grid is refreshed.
    /// </summary>
    private void buttonClearTray_Click
      (object sender
      ,EventArgs e
    )
    {
      TORRIVAN.DocumentManagerService.SnapshotSelection item
        = documentTrayGrid.GetSnapshotSelection();
      if (item != null)
      {
        Busy = true;
        TORRIVAN.DocumentManagerService.Selection selection
          = new TORRIVAN.DocumentManagerService.Selection();
        selection.SnapshotSelection
          = new TORRIVAN.DocumentManagerService.SnapshotSelection[]{item};
        TORRIVAN.DocumentManagerService.DocumentManager cws
          = new TORRIVAN.DocumentManagerService.DocumentManager();
        Connection.AuthenticateService(cws);
        Guid id = cws.CreateSelection(selection);
        TORRIVAN.VirtualFolderManagerService.VirtualFolderManager vws
          = new TORRIVAN.VirtualFolderManagerService.VirtualFolderManager();
        Connection.AuthenticateService(vws);
        vws.RemoveFromTray(id);
        documentTrayGrid.UpdateView();
        Busy = false;
      }
    }

    /// <summary>
    /// Adds the selection to an existing virtual folder or to one created here. The library tree is
    /// reloaded only for a new folder, because existing folders are already listed.
    /// </summary>
    private void toolAddToVirtual_Click
      (object sender
      ,EventArgs e
    )
    {
      TORRIVAN.DocumentManagerService.Selection selection
        = GetAllSelectedDocuments();
      if (selection != null)
      {
        AddVirtualForm af = new AddVirtualForm();
        af.Owner = this;
        if (af.ShowDialog(this) == DialogResult.OK)
        {
          Busy = true;
          // Create selection
          TORRIVAN.DocumentManagerService.DocumentManager cws
            = new TORRIVAN.DocumentManagerService.DocumentManager();
          Connection.AuthenticateService(cws);
          Guid srid = cws.CreateSelection(selection);
          // Get folder
          TORRIVAN.VirtualFolderManagerService.VirtualFolderManager vws
            = new TORRIVAN.VirtualFolderManagerService.VirtualFolderManager();
          Connection.AuthenticateService(vws);
          int vid;
          if (af.CreateNew)
          {
            TORRIVAN.VirtualFolderManagerService.VirtualFolder vf
              = new TORRIVAN.VirtualFolderManagerService.VirtualFolder();
            vf.Name = af.FolderName;
            vid = vws.AddVirtualFolder(vf);
          }
          else
          {
            vid = af.SelectedFolderId;
          }
          // Add
          vws.AddToVirtualFolder(srid, vid);
          if (af.CreateNew)
          {
            libraryTree.ReloadVirtualFolders();
          }
          Busy = false;
        }
      }
    }

    /// <summary>
    /// Removes the main grid's selected rows from the virtual folder whose id is in folderId. It is
    /// reached through the Clear action, so folderId must be the open virtual folder.
    /// </summary>
    private void ClearVirtualFolder()
    {
      TORRIVAN.DocumentManagerService.SnapshotSelection item
        = documentsGrid.GetSnapshotSelection();
      if (item != null)
      {
        Busy = true;
        TORRIVAN.DocumentManagerService.Selection selection
          = new TORRIVAN.DocumentManagerService.Selection();
        selection.SnapshotSelection
          = new TORRIVAN.DocumentManagerService.SnapshotSelection[]{item};
        TORRIVAN.DocumentManagerService.DocumentManager cws
          = new TORRIVAN.DocumentManagerService.DocumentManager();
        Connection.AuthenticateService(cws);
        Guid id = cws.CreateSelection(selection);
        TORRIVAN.VirtualFolderManagerService.VirtualFolderManager vws
          = new TORRIVAN.VirtualFolderManagerService.VirtualFolderManager();
        Connection.AuthenticateService(vws);
        vws.RemoveFromVirtualFolder(id, folderId);
        documentsGrid.UpdateView();
        Busy = false;
      }
    }

    /// <summary>
    /// The server copies the folder into the tray, then the tray is shown and its opener collapsed.
    /// This is the reverse of the opener state SetupDefaultView may set.
    /// </summary>
    public void LoadVirtualFolder(int virtualFolderId)
    {
      Busy = true;
      TORRIVAN.VirtualFolderManagerService.VirtualFolderManager vws 
        = new TORRIVAN.VirtualFolderManagerService.VirtualFolderManager();
      Connection.AuthenticateService(vws);
      vws.LoadVirtualFolderToTray(virtualFolderId);

      splitDocumentTray.Panel2Collapsed = false;
      splitOpenTray.Panel1Collapsed = true;
      itemViewTray.Checked = true;

      documentTrayGrid.OpenDocumentTray();

      Busy = false;
    }

    /// <summary>
    /// Creates a shortcut to the row's source document in a folder the user picks. The tree then
    /// moves to that folder so the new shortcut is visible.
    /// </summary>
    private void grid_ShortcutCommand(object sender, DocumentsGrid.CommandEventArgs e)
    {
      LocationPickerForm lp 
        = new LocationPickerForm(LocationPickerForm.SelectMode.FolderAddDocument);
      lp.Caption = "Select a folder in which you want to create the shortcut.";
      lp.Owner = this;
      if (lp.ShowDialog(this) == DialogResult.OK)
      {
        int id = lp.SelectedItemId;
        Busy = true;
        try
        {
          TORRIVAN.DocumentManagerService.DocumentManager dws 
            = new TORRIVAN.DocumentManagerService.DocumentManager();
          Connection.AuthenticateService(dws);
          dws.AddShortcut(e.DocumentData.SourceDocumentId, id);
          libraryTree.GotoLocation(lp.SelectedItemLocation);
        }
        catch (DorvoFen.InsufficientPermissionException)
        {
          MessageBox.Show(this, "Insufficient permissions for requested action.", "Error", 
            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        catch (DorvoFen.ObjectInaccessibleException)
        {
          MessageBox.Show(this, "Requested object has changed it's state and is now inaccessible.", "Error", 
            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
          Busy = false;
        }
      }
    }

    /// <summary>
    /// A null SearchCriteria from the search bar is how invalid input shows up here. The warning is
    /// shown without an owner window.
    /// </summary>
    private void searchBar_SearchClick(object sender, EventArgs e)
    {
      TORRIVAN.DocumentFinderService.SearchCriteria criteria = searchBar.SearchCriteria;
      if (criteria == null)
      {
        MessageBox.Show("Error in search criteria. Please check entered values if they are of correct type.", "Error", 
          MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      OpenSearch(criteria);
    }

    /// <summary>
    /// folderName being null marks an ad-hoc search; otherwise the results are shown as that smart
    /// folder. Saving is offered only with the save-searches permission and is disabled when
    /// criteria is null.
    /// </summary>
    private void OpenSearch(TORRIVAN.DocumentFinderService.SearchCriteria criteria)
    {
      Busy = true;

      SetupDefaultView(true, false);

      if (folderName == null)
      {
        labelIcon.Image = LargeImages.search_32;
        labelHeader.Text = "Search Results";
      }
      else
      {
        labelIcon.Image = LargeImages.smart_folder_32;
        labelHeader.Text = folderName + " Smart Folder";
      }
      if (Connection.CheckAccess(Common.Operations.save_searches))
      {
        buttonAction1.Text = "Save as Smart Folder";
        buttonAction1.Width = 140;
        buttonAction1.Visible = true;
        // With null criteria the button stays visible but can't be used.
        buttonAction1.Enabled = (criteria != null);
        buttonAction1.Tag = Action.SaveSearch;
      }
      
      documentsGrid.OpenSearch(criteria);
      int res = documentsGrid.Results;
      // An ad-hoc search's header is replaced by the result count; a smart folder keeps its name.
      // For example, 25 results gives "Search Results 1-25 of 25".
      if (folderName == null && res != 0)
      {
        labelHeader.Text = string.Format("Search Results 1-{0} of {1}", res, res);
      }
      else if (folderName == null)
      {
        labelHeader.Text = "No Search Results";
      }
      
      // Recorded after the grid opens, so BackToFolder from a later view reruns this same search.
      folderType = NodeType.Search;
      searchCriteria = criteria;
      
      Busy = false;
    }
  }
}
