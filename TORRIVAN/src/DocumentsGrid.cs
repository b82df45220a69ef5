/*
 * Shows lists of documents in a virtual-mode grid and turns the user's clicks into events for the
 * host form. Each Open method stores the search criteria, sort key, view type and the menu and
 * command modes. CreateNewSnapshot then fetches columns and rows from the DocumentFinder service,
 * while outbox, transfer and log views build their rows from TransferManager or usage log data,
 * and PopulateColumnsAndRows builds the grid from either. Cell values are not held by the grid:
 * grid_CellValueNeeded reads them from documents, or from editData for the one row in inline edit,
 * and a Save click sends that copy through DocumentManager.SetMetadata. An Open method has to run
 * before the reload, navigation and selection methods, because documents and fields stay null
 * until then, and selection changes reach the host through a short debounce timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TORRIVAN.DocumentManagerService;
using TORRIVAN.DocumentFinderService;
using SyvaZo.TelneTia.DataObjects;
using FieldTypes = TORRIVAN.DocumentFinderService.FieldTypes;
using ActionType = TORRIVAN.DocumentFinderService.ActionType;

namespace TORRIVAN
{
    /// <summary>
    /// User control around a virtual-mode DragDataGridView. documents holds one entry per grid row
    /// and fields one per data column, and both are replaced together on every reload. After the
    /// data columns come two command link columns and one fill column.
    /// </summary>
    public class DocumentsGrid : UserControl
    {
        /// <summary>
        /// None opens the normal view. Normal and CheckIn open it for a dialog, as view FOC or FCC,
        /// without menus or commands.
        /// </summary>
        public enum DialogMode
        {
            None, Normal, CheckIn
        }

        /// <summary>
        /// Only element 0 is ever read or replaced here. GetFieldSortOrder shows a glyph for it,
        /// and a header click overwrites it, while the whole array still goes to the server. It is
        /// null for outbox, transfer and log views, and CreateColumnForField then makes no column
        /// sortable.
        /// </summary>
        private DocumentFinderService.ColumnSelector[] sortOrder;
        /// <summary>
        /// Kept so UpdateView, header sorts and UpdateSnapshot can send the same search again. It
        /// is null for outbox, transfer and log views and for a search opened with null.
        /// </summary>
        private DocumentFinderService.SearchCriteria criteria;
        /// <summary>
        /// Set only by OpenUsageLog and read only by UpdateUsageLog. Other Open methods leave it as
        /// it was, so a later UpdateView on LOG reuses it.
        /// </summary>
        private DocumentFinderService.UsageLogCriteria logCriteria;
        /// <summary>
        /// Short code sent to the server with every fetch. UpdateView, CreateNewSnapshot,
        /// grid_BeginDrag and RefreshTransfered switch on it, and itemEditColumns_Click passes it
        /// out in EditColumnsEventArgs.
        /// </summary>
        private string viewType;
        /// <summary>
        /// Passed to GetDocumentsBySnapshot as the row count after start row 0. SetupFolderView
        /// sets it to 50 for RAC and RAD, and the other Open methods that set it use int.MaxValue.
        /// </summary>
        private int maxCount;
        /// <summary>
        /// Guid.Empty for views not loaded through a snapshot.
        /// </summary>
        private Guid snapshotId;
        /// <summary>
        /// Indexed by grid row: row i shows documents[i], and Rows[i].Tag points at the same
        /// object. It is null until the first view loads, which Results checks for.
        /// </summary>
        private DocumentFinderService.DocumentData[] documents;
        /// <summary>
        /// Grid column i shows fields[i]. Each field's ColumnIndex says where its value sits in
        /// DocumentData.DataColumns, and that position need not equal i, so lookups always go
        /// through the field.
        /// </summary>
        private DocumentFinderService.FieldDefinition[] fields;
        /// <summary>
        /// Index of the row in edit, or -1 when there is none. While it is set, editData holds that
        /// row's working copy.
        /// </summary>
        private int editRow;
        private object[] editData;
        /// <summary>
        /// Besides choosing the row menu, it decides whether a right-click opens a menu at all and
        /// whether a double click raises DetailsCommand.
        /// </summary>
        private ContextMenu contextMenu;
        /// <summary>
        /// Read by grid_CellValueNeeded for the link text and by grid_CellContentClick for what a
        /// click in the command columns does.
        /// </summary>
        private ViewCommands viewCommands;
        /// <summary>
        /// When true, a right-click on a column header shows headerMenu with the Add or Remove
        /// Columns item.
        /// </summary>
        private bool editColumns;
        /// <summary>
        /// Applied as the row's DefaultCellStyle by BeginEditRow. EndEditRow replaces it with the
        /// normal or alternating style by row parity.
        /// </summary>
        private DataGridViewCellStyle editRowCellStyle;
        /// <summary>
        /// Given to each cell BeginEditRow unlocks, so the writable cells show white inside the
        /// gold row. EndEditRow sets those cells' Style back to null.
        /// </summary>
        private DataGridViewCellStyle editableCellStyle;
        /// <summary>
        /// True between the grid's MouseDown and MouseUp. While it is set, grid_SelectionChanged
        /// only notes the change instead of starting the timer.
        /// </summary>
        private bool mouseDown;
        /// <summary>
        /// Records that the selection changed during the press. grid_MouseUp reads it to decide
        /// whether to start the debounce timer.
        /// </summary>
        private bool selectionChanged;

        /// <summary>
        /// Inside this class this name hides System.Windows.Forms.ContextMenu. It selects which
        /// per-row menu grid_RowContextMenuStripNeeded returns.
        /// </summary>
        private enum ContextMenu
        {
            None, Standard, Outbox
        }

        /// <summary>
        /// What the command columns offer: inline Edit/Save/Cancel, nothing (EditNoFields), or a
        /// Show Metadata Edits link.
        /// </summary>
        private enum ViewCommands
        {
            None, EditInline, EditNoFields, ShowMetadataEdits
        }

        /// <summary>
        /// Passes straight through to the inner grid, which InitializeComponent starts with false.
        /// grid_DragOver and grid_DragDrop read it through this property before they accept dropped
        /// files.
        /// </summary>
        public bool DragEnabled
        {
            get
            {
                return grid.DragEnabled;
            }
            set
            {
                grid.DragEnabled = value;
            }
        }

        /// <summary>
        /// The edit styles are copied from RowsDefaultCellStyle after InitializeComponent has set
        /// it, so they keep its font and text colour. Their selection colours equal the normal
        /// ones, so selection doesn't hide the gold row or the white editable cells.
        /// </summary>
        public DocumentsGrid() : base()
        {
            // InitializeComponent has to run first, because the lines that follow read the header
            // and row styles it assigns.
            InitializeComponent();
            // Builds a bold Font from the designer's header font, so the family and size stay and
            // only the style changes.
            grid.ColumnHeadersDefaultCellStyle.Font = new Font(grid.ColumnHeadersDefaultCellStyle.Font, FontStyle.Bold);

            editRowCellStyle = new DataGridViewCellStyle(grid.RowsDefaultCellStyle);
            editRowCellStyle.BackColor = Color.Gold;
            editRowCellStyle.SelectionBackColor = Color.Gold;
            editRowCellStyle.SelectionForeColor = editRowCellStyle.ForeColor;

            editableCellStyle = new DataGridViewCellStyle(grid.RowsDefaultCellStyle);
            editableCellStyle.BackColor = Color.White;
            editableCellStyle.SelectionBackColor = Color.White;
            editableCellStyle.SelectionForeColor = editableCellStyle.ForeColor;
        }

        /// <summary>
        /// Lists one folder's documents sorted by name ascending. The order of steps matters:
        /// sortOrder and criteria are set first, SetupFolderView then sets the view type and modes,
        /// and only after that does CreateNewSnapshot fetch with all of them.
        /// </summary>
        public void OpenFolder(int folderId, DialogMode dialogMode)
        {
            // A single sort key, DocumentName ascending. A header click later replaces this one
            // entry, and every other Open method that sorts builds a similar one-element array.
            sortOrder = new ColumnSelector[] { new ColumnSelector()
                {
                    Id = (int)SystemFieldType.DocumentName,
                    IsSystem = true,
                    IsAsc = true
                }
            };

            criteria = new SearchCriteria()
            {
                searchConditions = new SearchCondition[] { new SearchCondition()
                    {
                        // The folder id is matched with Equal, and the second condition sends
                        // OnlyLastVersion with a single true operand.
                        searchType = SearchType.FolderId,
                        operatorType = Operator.Equal,
                        operands = new object[] { folderId }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.OnlyLastVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { true }
                    }
                }
            };
            // SetupFolderView must come before CreateNewSnapshot. The fetch sends viewType and
            // maxCount, and afterwards it reads viewCommands to settle on EditInline or
            // EditNoFields.
            SetupFolderView("FLD", dialogMode);
            CreateNewSnapshot();
        }

        /// <summary>
        /// DialogMode.None gives the normal browsing view. Any dialog mode switches to a dialog
        /// view type with no row menu, no commands and no column editing.
        /// </summary>
        private void SetupFolderView(string viewType, DialogMode dialogMode)
        {
            if (dialogMode == DialogMode.None)
            {
                this.viewType = viewType;
                contextMenu = ContextMenu.Standard;
                viewCommands = ViewCommands.EditInline;
                // Column editing is offered only for view types listed in
                // GlobalViewForm.EditableViews.
                editColumns = Array.Exists<string>(GlobalViewForm.EditableViews, view =>
                {
                    return view == viewType;
                });
            }
            else
            {
                // Example: OpenCheckedOut(DialogMode.CheckIn) stores FCC, so CreateNewSnapshot
                // then has TransferManager fill the checked-out locations.
                // OpenFavourites(DialogMode.Normal) stores FOC, which gets no such fill.
                this.viewType = (dialogMode == DialogMode.CheckIn) ? "FCC" : "FOC";
                contextMenu = ContextMenu.None;
                viewCommands = ViewCommands.None;
                editColumns = false;
            }
            // This tests the viewType parameter, which hides the field of the same name. RAC and
            // RAD therefore keep the 50-row limit even when a dialog mode has replaced the stored
            // view type with FCC or FOC.
            if (viewType == "RAC" || viewType == "RAD")
            {
                maxCount = 50;
            }
            else
            {
                maxCount = int.MaxValue;
            }
            // Drops any grid-wide menu that OpenTransfered may have set, so after this only the
            // per-row menus chosen through contextMenu can show.
            grid.ContextMenuStrip = null;
        }

        /// <summary>
        /// Unlike OpenFolder, no OnlyLastVersion condition is added.
        /// </summary>
        public void OpenVirtualFolder(int virtualFolderId, DialogMode dialogMode)
        {
            sortOrder = new ColumnSelector[] { new ColumnSelector()
                {
                    Id = (int)SystemFieldType.DocumentName,
                    IsSystem = true,
                    IsAsc = true
                }
            };

            criteria = new SearchCriteria()
            {
                searchConditions = new SearchCondition[] { new SearchCondition()
                    {
                        searchType = SearchType.VirtualFolderId,
                        operatorType = Operator.Equal,
                        operands = new object[] { virtualFolderId }
                    }
                }
            };

            // VRT goes through the same dialog handling as FLD. In normal mode column editing
            // depends on whether GlobalViewForm.EditableViews lists VRT.
            SetupFolderView("VRT", dialogMode);
            CreateNewSnapshot();
        }

        /// <summary>
        /// Reloads the view the way it was opened. Outbox, transfer and log views rebuild from
        /// local or log data, and the rest re-run the stored criteria as a new snapshot. A search
        /// opened with null criteria stays empty.
        /// </summary>
        public void UpdateView()
        {
            // The stored viewType picks the reload path. A dialog view stored as FOC or FCC falls
            // to the default case and re-runs its stored criteria like any server view.
            switch (viewType)
            {
                case "OUT": OpenOutbox(); break;
                case "SND": OpenTransfered(true); break;
                case "TRN": OpenTransfered(false); break;
                case "LOG": UpdateUsageLog(); break;
                default:
                    // criteria is null here only for a search opened with null, or before any view
                    // has been opened. The other null-criteria views are caught by the cases
                    // above.
                    if (criteria != null)
                        CreateNewSnapshot();
                    break;
            }
        }

        public event EventHandler DocumentChanged;
        /// <summary>
        /// Raised only after an inline save succeeds in grid_CellContentClick, with this control as
        /// the sender.
        /// </summary>
        protected void OnDocumentChanged(object sender, EventArgs e)
        {
            if (DocumentChanged != null)
                DocumentChanged(sender, e);
        }

        public event EventHandler SortOrderChanged;
        /// <summary>
        /// Raised after a header click has fetched the rows again in the new order and rebuilt the
        /// grid.
        /// </summary>
        protected void OnSortOrderChanged(object sender, EventArgs e)
        {
            if (SortOrderChanged != null)
                SortOrderChanged(sender, e);
        }

        /// <summary>
        /// Fetches a fresh result set for the stored viewType, criteria and sortOrder, and rebuilds
        /// columns and rows from the server's column list. The old snapshotId goes in as the first
        /// argument, and the ref argument brings the new one back.
        /// </summary>
        void CreateNewSnapshot()
        {
            // The grid is cleared before the call. If the service throws, the grid stays empty
            // while documents and fields keep the previous view's data.
            grid.Rows.Clear();
            grid.Columns.Clear();
            {
                // A new service proxy is made for each fetch and authenticated through Connection
                // before it is used. Every service call in this class follows the same pattern.
                DocumentFinderService.DocumentFinder service = new DocumentFinderService.DocumentFinder();
                Connection.AuthenticateService(service);
                Guid newSnapshotId = Guid.Empty;
                // The arguments after sortOrder are the start row, always 0, and the row limit
                // maxCount.
                DocumentFinderService.ColumnsWithValues results = service.GetDocumentsBySnapshot(
                    snapshotId, ref newSnapshotId, viewType, criteria, sortOrder, 0, maxCount);
                // The server returns the id for the new result set. Later sorts and UpdateSnapshot
                // reuse it.
                snapshotId = newSnapshotId;
                // documents and fields come from the same response, so each row's DataColumns
                // matches the field list the columns are built from.
                documents = results.DocumentValues;
                fields = results.Columns;
            }
            // For these two view types, TransferManager fills in the local checked-out locations
            // before the rows are shown.
            if (viewType == "FCO" || viewType == "FCC")
            {
                TransferManager.Instance.FillCheckedOutLocations(fields, documents);
            }
            // Inline edit views settle on EditInline only when at least one returned field allows
            // editing. Otherwise they use EditNoFields, which shows no Edit link. A later reload
            // can switch back. Views set to None or ShowMetadataEdits keep their mode.
            if (viewCommands == ViewCommands.EditInline || viewCommands == ViewCommands.EditNoFields)
            {
                if (Array.Exists<DocumentFinderService.FieldDefinition>(fields, f =>
                    {
                        return f.AllowEdit;
                    }))
                {
                    viewCommands = ViewCommands.EditInline;
                }
                else
                {
                    viewCommands = ViewCommands.EditNoFields;
                }
            }
            // Runs last because it reads the viewCommands just settled, as well as the new fields
            // and documents.
            PopulateColumnsAndRows();
        }

        /// <summary>
        /// Lists documents linked with one document version. It sets its modes directly instead of
        /// through SetupFolderView, so there is no dialog handling and editColumns keeps whatever
        /// value the previous view left.
        /// </summary>
        public void OpenLinkedDocuments(int documentVersionId)
        {
            sortOrder = new ColumnSelector[] { new ColumnSelector()
                {
                    Id = (int)SystemFieldType.DocumentName,
                    IsSystem = true,
                    IsAsc = true
                }
            };

            criteria = new SearchCriteria()
            {
                searchConditions = new SearchCondition[] { new SearchCondition()
                    {
                        // The OnlyLastVersion operands differ in number and value from view to
                        // view. They are sent to the server exactly as written.
                        searchType = SearchType.IsLinkedWithDocumentVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { documentVersionId }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.OnlyLastVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { false, true }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.IncludeShortcuts,
                        operatorType = Operator.Equal,
                        operands = new object[] { false }
                    }
                }
            };

            viewType = "LNK";
            contextMenu = ContextMenu.Standard;
            viewCommands = ViewCommands.None;
            grid.ContextMenuStrip = null;
            maxCount = int.MaxValue;
            CreateNewSnapshot();
        }

        /// <summary>
        /// Matches documents with the Tray flag set. Like OpenLinkedDocuments, it has a row menu
        /// but no command links, and it leaves editColumns untouched.
        /// </summary>
        public void OpenDocumentTray()
        {
            sortOrder = new ColumnSelector[] { new ColumnSelector()
                {
                    Id = (int)SystemFieldType.DocumentName,
                    IsSystem = true,
                    IsAsc = true
                }
            };

            criteria = new SearchCriteria()
            {
                searchConditions = new SearchCondition[] { new SearchCondition()
                    {
                        searchType = SearchType.Tray,
                        operatorType = Operator.Equal,
                        operands = new object[] { true }
                    }
                }
            };

            viewType = "DTR";
            contextMenu = ContextMenu.Standard;
            viewCommands = ViewCommands.None;
            grid.ContextMenuStrip = null;
            maxCount = int.MaxValue;
            CreateNewSnapshot();
        }

        /// <summary>
        /// Searches sort newest LastModifiedDate first. The criteria object is stored by reference,
        /// so changes the caller makes to it later show up in UpdateView and in header sorts.
        /// </summary>
        public void OpenSearch(DocumentFinderService.SearchCriteria criteria)
        {
            sortOrder = new ColumnSelector[] { new ColumnSelector()
                {
                    Id = (int)SystemFieldType.LastModifiedDate,
                    IsSystem = true,
                    IsAsc = false
                }
            };

            this.criteria = criteria;
            viewType = "SRT";
            contextMenu = ContextMenu.Standard;
            viewCommands = ViewCommands.EditInline;
            grid.ContextMenuStrip = null;
            maxCount = int.MaxValue;

            // With no criteria nothing is fetched. The grid is emptied and documents becomes an
            // empty array, so Results and row lookups see no rows.
            if (criteria != null)
            {
                CreateNewSnapshot();
            }
            else
            {
                grid.Rows.Clear();
                grid.Columns.Clear();
                documents = new DocumentFinderService.DocumentData[] { };
            }
        }

        /// <summary>
        /// Lists documents matching IsCheckedOutByUser, the latest versions only, without
        /// shortcuts, sorted by name.
        /// </summary>
        public void OpenCheckedOut(DialogMode dialogMode)
        {
            sortOrder = new ColumnSelector[] { new ColumnSelector()
                {
                    Id = (int)SystemFieldType.DocumentName,
                    IsSystem = true,
                    IsAsc = true
                }
            };

            criteria = new SearchCriteria()
            {
                searchConditions = new SearchCondition[] { new SearchCondition()
                    {
                        searchType = SearchType.IsCheckedOutByUser,
                        operatorType = Operator.Equal,
                        operands = new object[] { Guid.Empty }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.OnlyLastVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { true, true }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.IncludeShortcuts,
                        operatorType = Operator.Equal,
                        operands = new object[] { false }
                    }
                }
            };
            // A CheckIn dialog turns CHO into FCC here, and that view type also makes
            // CreateNewSnapshot fill in the local checked-out locations.
            SetupFolderView("CHO", dialogMode);
            CreateNewSnapshot();
        }

        public void OpenFavourites(DialogMode dialogMode)
        {
            sortOrder = new ColumnSelector[] { new ColumnSelector()
                {
                    Id = (int)SystemFieldType.DocumentName,
                    IsSystem = true,
                    IsAsc = true
                }
            };

            criteria = new SearchCriteria()
            {
                searchConditions = new SearchCondition[] { new SearchCondition()
                    {
                        searchType = SearchType.IsStarredByUser,
                        operatorType = Operator.Equal,
                        operands = new object[] { true }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.OnlyLastVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { true, true }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.IncludeShortcuts,
                        operatorType = Operator.Equal,
                        operands = new object[] { false }
                    }
                }
            };
            SetupFolderView("FAV", dialogMode);
            CreateNewSnapshot();
        }

        /// <summary>
        /// Sorted by LogActionDate, newest first, so with the 50-row cap from SetupFolderView the
        /// rows come back in that order.
        /// </summary>
        public void OpenRecentlyAccessed(DialogMode dialogMode)
        {
            sortOrder = new ColumnSelector[] { new ColumnSelector()
                {
                    Id = (int)SystemFieldType.LogActionDate,
                    IsSystem = true,
                    IsAsc = false
                }
            };

            // The date cutoff is computed when the view opens. UpdateView re-runs the stored
            // criteria, so the 14-day window does not move until the view is opened again.
            criteria = new SearchCriteria()
            {
                searchConditions = new SearchCondition[] { new SearchCondition()
                    {
                        // The five ActionType values go as one InList operand array. The date
                        // cutoff keeps the time of day: opened at 15:30, the window starts at
                        // 15:30 fourteen days earlier, in local time because DateTime.Now is used.
                        searchType = SearchType.LogAction,
                        operatorType = Operator.InList,
                        operands = new object[] { 
                            ActionType.CheckedIn, ActionType.CheckedInNoChanges, ActionType.CheckedOut,
                            ActionType.Downloaded, ActionType.EditMetadata}
                    }, new SearchCondition()
                    {
                        searchType = SearchType.LogActionPerformer,
                        operatorType = Operator.Equal,
                        operands = new object[] { Guid.Empty }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.LogEntryDate,         //only 14 days
                        operatorType = Operator.GreaterOrEqual,
                        operands = new object[] { DateTime.Now.Subtract(new TimeSpan(14, 0, 0, 0)) }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.OnlyLastVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { true, true }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.IncludeShortcuts,
                        operatorType = Operator.Equal,
                        operands = new object[] { false }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.ReturnLastForBinaryVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { true }
                    }
                }
            };
            SetupFolderView("RAC", dialogMode);
            CreateNewSnapshot();
        }

        public void OpenRecentlyAdded(DialogMode dialogMode)
        {
            sortOrder = new ColumnSelector[] { new ColumnSelector()
                {
                    Id = (int)SystemFieldType.LogActionDate,
                    IsSystem = true,
                    IsAsc = false
                }
            };

            // Same fixed 14-day cutoff as OpenRecentlyAccessed.
            criteria = new SearchCriteria()
            {
                searchConditions = new SearchCondition[] { new SearchCondition()
                    {
                        // Only AddDocument actions are listed. The remaining conditions are the
                        // same as in OpenRecentlyAccessed.
                        searchType = SearchType.LogAction,
                        operatorType = Operator.InList,
                        operands = new object[] { ActionType.AddDocument }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.LogActionPerformer,
                        operatorType = Operator.Equal,
                        operands = new object[] { Guid.Empty }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.LogEntryDate,         //only 14 days
                        operatorType = Operator.GreaterOrEqual,
                        operands = new object[] { DateTime.Now.Subtract(new TimeSpan(14, 0, 0, 0)) }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.OnlyLastVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { true, true }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.IncludeShortcuts,
                        operatorType = Operator.Equal,
                        operands = new object[] { false }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.ReturnLastForBinaryVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { true }
                    }
                }
            };
            SetupFolderView("RAD", dialogMode);
            CreateNewSnapshot();
        }

        /// <summary>
        /// Alerts sort by AlertDate, newest first.
        /// </summary>
        public void OpenAlerts(DialogMode dialogMode)
        {
            sortOrder = new ColumnSelector[] { new ColumnSelector()
                {
                    Id = (int)SystemFieldType.AlertDate,
                    IsSystem = true,
                    IsAsc = false
                }
            };

            criteria = new SearchCriteria()
            {
                searchConditions = new SearchCondition[] { new SearchCondition()
                    {
                        // Unlike the other views, this one adds IncludeDeleted true, and it sends
                        // false for both OnlyLastVersion operands and for
                        // ReturnLastForBinaryVersion.
                        searchType = SearchType.WithAlert,
                        operatorType = Operator.Equal,
                        operands = new object[] { true }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.OnlyLastVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { false, false }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.ReturnLastForBinaryVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { false }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.IncludeShortcuts,
                        operatorType = Operator.Equal,
                        operands = new object[] { false }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.IncludeDeleted,
                        operatorType = Operator.Equal,
                        operands = new object[] { true }
                    }
                }
            };
            SetupFolderView("ALR", dialogMode);
            CreateNewSnapshot();
        }

        public void OpenReminders(DialogMode dialogMode)
        {
            sortOrder = new ColumnSelector[] { new ColumnSelector()
                {
                    // Reminders sort by ReminderDate, newest first, and list the latest versions
                    // without shortcuts.
                    Id = (int)SystemFieldType.ReminderDate,
                    IsSystem = true,
                    IsAsc = false
                }
            };

            criteria = new SearchCriteria()
            {
                searchConditions = new SearchCondition[] { new SearchCondition()
                    {
                        searchType = SearchType.WithReminder,
                        operatorType = Operator.Equal,
                        operands = new object[] { true }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.OnlyLastVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { true, true }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.ReturnLastForBinaryVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { false }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.IncludeShortcuts,
                        operatorType = Operator.Equal,
                        operands = new object[] { false }
                    }
                }
            };
            SetupFolderView("RMD", dialogMode);
            CreateNewSnapshot();
        }

        /// <summary>
        /// Columns come from the server's view definition and rows from local TransferManager data.
        /// No criteria or sort order is kept, so columns don't sort and UpdateSnapshot does nothing
        /// for this view.
        /// </summary>
        public void OpenOutbox()
        {
            criteria = null;
            sortOrder = null;
            viewType = "OUT";
            // The outbox row menu's items raise their events with EventArgs.Empty. The host reads
            // the selection itself, and outboxMenu_Opening checks the selected rows.
            contextMenu = ContextMenu.Outbox;
            viewCommands = ViewCommands.None;
            grid.ContextMenuStrip = null;
            grid.Rows.Clear();
            grid.Columns.Clear();
            // Reset so that UpdateSnapshot does nothing and GetSnapshotSelection reports no server
            // snapshot for this view.
            snapshotId = Guid.Empty;
            DocumentFinderService.DocumentFinder service = new DocumentFinderService.DocumentFinder();
            Connection.AuthenticateService(service);
            // Only the column layout comes from the server, through GetUserViewFields for this
            // view type.
            fields = service.GetUserViewFields(viewType);
            // TransferManager builds the rows from its local outbox, laid out for the fields just
            // fetched.
            documents = TransferManager.Instance.GetOutboxDocuments(fields);
            PopulateColumnsAndRows();
        }

        /// <summary>
        /// sendingOnly picks the SND view with sendingMenu. Otherwise it picks TRN with
        /// transferedMenu, whose submenus choose sending, receiving or both. These menus are set
        /// grid-wide because the view has no per-row menu.
        /// </summary>
        public void OpenTransfered(bool sendingOnly)
        {
            criteria = null;
            sortOrder = null;
            viewType = sendingOnly ? "SND" : "TRN";
            contextMenu = ContextMenu.None;
            viewCommands = ViewCommands.None;
            grid.ContextMenuStrip = sendingOnly ? sendingMenu : transferedMenu;
            grid.Rows.Clear();
            grid.Columns.Clear();
            snapshotId = Guid.Empty;
            DocumentFinderService.DocumentFinder service = new DocumentFinderService.DocumentFinder();
            Connection.AuthenticateService(service);
            fields = service.GetUserViewFields(viewType);
            // The sendingOnly flag goes on to TransferManager. RefreshTransfered later derives the
            // same flag from viewType == SND.
            documents = TransferManager.Instance.GetTransferedDocuments(fields, sendingOnly);
            PopulateColumnsAndRows();
        }

        /// <summary>
        /// Expects the grid to have no columns, because callers clear them first and data columns
        /// must start at index 0 to line up with fields. It adds data columns, then the two command
        /// columns, then rows, and the fill column last.
        /// </summary>
        private void PopulateColumnsAndRows()
        {
            // Row indices are about to change, so any row in edit is dropped without saving.
            editRow = -1;
            editData = null;
            //fields
            foreach (DocumentFinderService.FieldDefinition field in fields)
            {
                // Columns are added in fields order, so grid column i matches fields[i], as
                // grid_CellValueNeeded and the click handlers assume.
                DataGridViewColumn column = CreateColumnForField(field);
                grid.Columns.Add(column);
                if (column.SortMode == DataGridViewColumnSortMode.Programmatic)
                {
                    // Only sortable columns get a glyph. GetFieldSortOrder returns None for every
                    // field but the leading sort key.
                    column.HeaderCell.SortGlyphDirection = GetFieldSortOrder(field);
                }
                if (field.IsSystem)
                {
                    if (field.SystemFieldId == (int)SystemFieldType.DocumentName)
                    {
                        // The grid's DragColumn is pointed at the DocumentName column. A view
                        // without that column leaves the value from the previous view.
                        grid.DragColumn = column.Index;
                    }
                }
            }
            //commands
            for (int i = 0; i < 2; ++i)
            {
                DataGridViewColumn column = new DataGridViewColumn();
                DataGridViewLinkCell cell = new DataGridViewLinkCell();
                // With visited tracking off, a clicked link keeps its normal colour, so Edit, Save
                // and Cancel look the same after each click.
                cell.TrackVisitedState = false;
                column.CellTemplate = cell;
                grid.Columns.Add(column);
            }
            //actual rows and cells
            grid.RowCount = documents.Length;
            for (int i = 0; i < documents.Length; ++i)
            {
                // Tag holds the same DocumentData, but this class itself looks rows up through
                // documents[index], not through Tag.
                grid.Rows[i].Tag = documents[i];
            }
            //automatic width
            grid.AutoResizeColumns();
            AdjustColumns();
            // The fill column is added after AdjustColumns, so it isn't counted there and takes
            // whatever width is left.
            DataGridViewColumn fillColumn = new DataGridViewColumn();
            fillColumn.CellTemplate = new DataGridViewTextBoxCell();
            fillColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            fillColumn.MinimumWidth = 2;
            grid.Columns.Add(fillColumn);
            // Leaves no row selected after a reload.
            ClearSelection();
        }

        /// <summary>
        /// Caps each data column at 250 pixels, then spreads the auto-fit columns (LocalPath and
        /// AddToFolders) over the width the other data columns leave. Example: a 1000-pixel grid
        /// with other columns of 200 and 100 reserves 205 + 105 = 310, leaving 1000 - 310 - 20 =
        /// 670. Auto-fit columns of 250 and 150 (total 400) become 250 * 670 / 400 = 418 and 150 *
        /// 670 / 400 = 251 after integer division. A result under 150 is raised to 150, so on a
        /// narrow grid the columns can be wider than the grid and scroll.
        /// </summary>
        private void AdjustColumns()
        {
            int count = 0;
            int totalWidth = 0;
            int fixedWidth = 0;
            for (int i = 0; i < fields.Length; ++i)
            {
                // Only data columns are capped at 250. The two command columns and the fill
                // column, which comes later, are not touched here.
                if (grid.Columns[i].Width > 250)
                {
                    grid.Columns[i].Width = 250;
                }
            }
            //calculate which columns are adjustable
            for (int i = 0; i < fields.Length; ++i)
            {
                if (IsAutoFitField(fields[i]))
                {
                    totalWidth += grid.Columns[i].Width;
                    count++;
                }
                else
                {
                    // fixedWidth sums the non-auto-fit data columns plus 5 pixels each; the two
                    // command link columns are not among them.
                    fixedWidth += grid.Columns[i].Width + 5;
                }
            }
            // With count > 0, totalWidth is positive because a column is never narrower than its
            // MinimumWidth, so the division below never divides by zero. A negative availableWidth
            // simply drops every auto-fit column to 150.
            if (count > 0)
            {
                // The grid's full width, less the reserved fixed columns and a further 20 pixels,
                // is shared among the auto-fit columns.
                int availableWidth = grid.Width - fixedWidth - 20;
                for (int i = 0; i < fields.Length; ++i)
                {
                    if (IsAutoFitField(fields[i]))
                    {
                        // Multiplying before dividing keeps the proportion exact in integers, so
                        // each auto-fit column gets a share of availableWidth in line with its
                        // current width.
                        int width = grid.Columns[i].Width * availableWidth / totalWidth;
                        if (width < 150)
                        {
                            width = 150;
                        }
                        grid.Columns[i].Width = width;
                    }
                }
            }
        }

        /// <summary>
        /// True only for the system fields ComingFrom and GoingTo. Every non-system field returns
        /// false.
        /// </summary>
        private bool IsAutoFitField(DocumentFinderService.FieldDefinition field)
        {
            if (field.IsSystem)
            {
                if (field.SystemFieldId == (int)SystemFieldType.ComingFrom ||
                    field.SystemFieldId == (int)SystemFieldType.GoingTo)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Every column starts read-only; BeginEditRow unlocks single cells of the row in edit.
        /// </summary>
        private DataGridViewColumn CreateColumnForField(DocumentFinderService.FieldDefinition field)
        {
            DataGridViewColumn result = new DataGridViewColumn();
            result.HeaderText = field.HeaderText;
            // CellFactory picks the cell type from the field. That type decides the alignment
            // below and how grid_CellContentClick treats a click on the cell.
            result.CellTemplate = CellFactory.CreateCellForField(field);
            // Image columns are centred, except IconFlagged.
            if (result.CellTemplate is ImageCell)
            {
                if (field.SystemFieldId != (int)SystemFieldType.Linked)
                {
                    DataGridViewCellStyle cellStyle = new DataGridViewCellStyle(result.DefaultCellStyle);
                    cellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    result.DefaultCellStyle = cellStyle;
                }
            }
            else if (field.Type == FieldTypes.Number || field.Type == FieldTypes.Currency)
            {
                // Size and Version are centred. Other number and currency fields are
                // right-aligned, except the four system fields listed, which keep the default
                // alignment.
                if (field.IsSystem &&
                    (field.SystemFieldId == (int)SystemFieldType.FileSize ||
                    field.SystemFieldId == (int)SystemFieldType.Version))
                {
                    DataGridViewCellStyle cellStyle = new DataGridViewCellStyle(result.DefaultCellStyle);
                    cellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    result.DefaultCellStyle = cellStyle;
                }
                else if (!field.IsSystem ||
                    (field.SystemFieldId != (int)SystemFieldType.ArchiveAfter &&
                    field.SystemFieldId != (int)SystemFieldType.LastModifiedDate &&
                    field.SystemFieldId != (int)SystemFieldType.ActionDate &&
                    field.SystemFieldId != (int)SystemFieldType.ReminderDate))
                {
                    DataGridViewCellStyle cellStyle = new DataGridViewCellStyle(result.DefaultCellStyle);
                    cellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    result.DefaultCellStyle = cellStyle;
                }
            }
            // Sorting is offered only in views that have a sort order, on columns with a header,
            // and never on the Path system field. Outbox, transfer and log views have no sort
            // order, so none of their columns sort.
            if (sortOrder != null && !String.IsNullOrEmpty(field.HeaderText))
            {
                // Columns are made Programmatic, so clicking a header doesn't sort by itself.
                // grid_ColumnHeaderMouseClick fetches the rows again from the server in the new
                // order.
                if (!field.IsSystem || field.SystemFieldId != (int)SystemFieldType.Location)
                {
                    result.SortMode = DataGridViewColumnSortMode.Programmatic;
                }
            }
            result.ReadOnly = true;
            return result;
        }

        /// <summary>
        /// Only the first sort key shows a glyph. Both IsSystem and Id are compared because Id is a
        /// SystemFieldId for system fields and a MetadataFieldId otherwise, so the same number can
        /// name two different fields.
        /// </summary>
        private SortOrder GetFieldSortOrder(DocumentFinderService.FieldDefinition field)
        {
            if (sortOrder != null)
            {
                DocumentFinderService.ColumnSelector selector = CreateSelectorForField(field);
                if (selector.IsSystem == sortOrder[0].IsSystem && selector.Id == sortOrder[0].Id)
                {
                    if (!sortOrder[0].IsAsc)
                        return SortOrder.Descending;
                    else
                        return SortOrder.Ascending;
                }
            }
            return SortOrder.None;
        }

        /// <summary>
        /// Id takes SystemFieldId for system fields and MetadataFieldId otherwise, so a selector
        /// names a column the same way sortOrder does.
        /// </summary>
        private DocumentFinderService.ColumnSelector CreateSelectorForField(DocumentFinderService.FieldDefinition field)
        {
            return new DocumentFinderService.ColumnSelector()
            {
                Id = (field.IsSystem) ? field.SystemFieldId : field.MetadataFieldId,
                IsSystem = field.IsSystem,
                IsAsc = true
            };
        }

        /// <summary>
        /// Removes the columns only; documents and fields keep the last view's data.
        /// </summary>
        public void Clear()
        {
            grid.Columns.Clear();
            grid.DataSource = null;
        }

        public event EventHandler<CommandEventArgs> DetailsCommand;
        public event EventHandler<CommandEventArgs> CheckInCommand;
        public event EventHandler<CommandEventArgs> ViewLinkedCommand;
        public event EventHandler<CommandEventArgs> HistoryCommand;
        public event EventHandler<CommandEventArgs> SetReminderCommand;
        public event EventHandler<CommandEventArgs> ShortcutCommand;
        public event EventHandler<CommandEventArgs> MetadataEditsCommand;
        /// <summary>
        /// These four are plain EventHandler events with no row attached. The outbox menu items
        /// raise them with EventArgs.Empty.
        /// </summary>
        public event EventHandler SetMetadataCommand;
        public event EventHandler SetDestinationCommand;
        public event EventHandler SendCommand;
        public event EventHandler RemoveCommand;

        /// <summary>
        /// Each On method checks for subscribers and then raises its event. With no subscriber the
        /// command has no effect.
        /// </summary>
        protected void OnDetailsCommand(object sender, CommandEventArgs e)
        {
            if (DetailsCommand != null)
                DetailsCommand(sender, e);
        }
        protected void OnCheckInCommand(object sender, CommandEventArgs e)
        {
            if (CheckInCommand != null)
                CheckInCommand(sender, e);
        }
        protected void OnViewLinkedCommand(object sender, CommandEventArgs e)
        {
            if (ViewLinkedCommand != null)
                ViewLinkedCommand(sender, e);
        }
        protected void OnHistoryCommand(object sender, CommandEventArgs e)
        {
            if (HistoryCommand != null)
                HistoryCommand(sender, e);
        }
        protected void OnSetReminderCommand(object sender, CommandEventArgs e)
        {
            if (SetReminderCommand != null)
                SetReminderCommand(sender, e);
        }
        protected void OnShortcutCommand(object sender, CommandEventArgs e)
        {
            if (ShortcutCommand != null)
                ShortcutCommand(sender, e);
        }
        protected void OnMetadataEditsCommand(object sender, CommandEventArgs e)
        {
            if (MetadataEditsCommand != null)
                MetadataEditsCommand(sender, e);
        }
        protected void OnSetMetadataCommand(object sender, EventArgs e)
        {
            if (SetMetadataCommand != null)
                SetMetadataCommand(sender, e);
        }
        protected void OnSetDestinationCommand(object sender, EventArgs e)
        {
            if (SetDestinationCommand != null)
                SetDestinationCommand(sender, e);
        }
        protected void OnSendCommand(object sender, EventArgs e)
        {
            if (SendCommand != null)
                SendCommand(sender, e);
        }
        protected void OnRemoveCommand(object sender, EventArgs e)
        {
            if (RemoveCommand != null)
                RemoveCommand(sender, e);
        }

        /// <summary>
        /// DocumentData is null when the command comes from a menu while there is no current row.
        /// </summary>
        public class CommandEventArgs : EventArgs
        {
            DocumentFinderService.DocumentData data;

            public CommandEventArgs(DocumentFinderService.DocumentData data)
            {
                this.data = data;
            }

            public DocumentFinderService.DocumentData DocumentData
            {
                get
                {
                    return data;
                }
                set
                {
                    data = value;
                }
            }
        }

        /// <summary>
        /// Standard menu commands act on CurrentDocument. When the right-clicked row was not
        /// selected, grid_CellMouseDown made it current before the menu showed.
        /// </summary>
        private void itemDetails_Click(object sender, EventArgs e)
        {
            OnDetailsCommand(this, new CommandEventArgs(CurrentDocument));
        }

        private void itemViewLinked_Click(object sender, EventArgs e)
        {
            OnViewLinkedCommand(this, new CommandEventArgs(CurrentDocument));
        }

        /// <summary>
        /// Follows grid.CurrentRow, which can differ from the selected rows. Returns null when
        /// there is no current row.
        /// </summary>
        public DocumentFinderService.DocumentData CurrentDocument
        {
            get
            {
                // CurrentRow follows the current cell, not the selection, so after ClearSelection
                // it can still return a row.
                DataGridViewRow row = grid.CurrentRow;
                if (row != null)
                {
                    // row.Index is the position in documents, because rows are created in the same
                    // order as the documents array.
                    return documents[row.Index];
                }

                return null;
            }
        }

        /// <summary>
        /// "&lt;unknown name&gt;" covers both null cases. A non-string value throws on the cast.
        /// </summary>
        public string ExtractDocumentName(DocumentFinderService.DocumentData data)
        {
            object result = ExtractSystemField(data, SystemFieldType.DocumentName);
            if (result == null)
            {
                return "<unknown name>";
            }

            return (string)result;
        }

        /// <summary>
        /// Returns null both when the view has no column for the field and when its value is null.
        /// </summary>
        public object ExtractSystemField(DocumentFinderService.DocumentData data, SystemFieldType field)
        {
            // Scans fields for the first system field with that id, then reads the value at that
            // field's ColumnIndex in DataColumns, not at the loop index.
            for (int i = 0; i < fields.Length; ++i)
            {
                if (fields[i].IsSystem && fields[i].SystemFieldId == (int)field)
                {
                    return data.DataColumns[fields[i].ColumnIndex];
                }
            }

            return null;
        }

        /// <summary>
        /// Changes the row's DataColumns in place. If the view has no such column, nothing happens.
        /// </summary>
        private void SetSystemField(DocumentFinderService.DocumentData data, SystemFieldType field, object value)
        {
            for (int i = 0; i < fields.Length; ++i)
            {
                if (fields[i].IsSystem && fields[i].SystemFieldId == (int)field)
                {
                    // The return ends the loop at the first match, so only one slot is written
                    // even if a field appears twice.
                    data.DataColumns[fields[i].ColumnIndex] = value;
                    return;
                }
            }
        }

        /// <summary>
        /// The grid runs in virtual mode, so every visible cell asks here for its value. Columns
        /// below fields.Length are data columns, and the value is read from DataColumns at the
        /// field's own ColumnIndex, not at the grid column index. The row in edit reads from
        /// editData instead, so unsaved changes show without touching documents. Column
        /// fields.Length is the Save/Edit link, fields.Length + 1 the Cancel link, and the fill
        /// column after them gets no value.
        /// </summary>
        private void grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // The row bound is checked for data columns only; the command column branches below
            // index documents directly and expect e.RowIndex to be inside it.
            if (e.ColumnIndex < fields.Length && e.RowIndex < documents.Length)
            {
                object[] rowData;
                if (e.RowIndex == editRow)
                {
                    rowData = editData;
                }
                else
                {
                    rowData = documents[e.RowIndex].DataColumns;
                }

                DocumentFinderService.FieldDefinition info = fields[e.ColumnIndex];
                e.Value = rowData[info.ColumnIndex];
            }
            else if (e.ColumnIndex == fields.Length)
            {
                // Example: with row 0 in edit and row 1 whose CanEdit is false, row 0 shows Save
                // and row 1 shows nothing. EditNoFields and None leave this cell empty on every
                // row.
                if (viewCommands == ViewCommands.EditInline)
                {
                    if (e.RowIndex == editRow)
                    {
                        e.Value = "Save";
                    }
                    else if (documents[e.RowIndex].CanEdit)
                    {
                        e.Value = "Edit";
                    }
                }
                else if (viewCommands == ViewCommands.ShowMetadataEdits)
                {
                    e.Value = "Show Metadata Edits";
                }
            }
            else if (e.ColumnIndex == fields.Length + 1)
            {
                // Only an EditInline click ever sets editRow, so Cancel shows only in that mode.
                if (e.RowIndex == editRow)
                {
                    e.Value = "Cancel";
                }
            }
        }

        /// <summary>
        /// Raised per row because the grid is in virtual mode. More than one selected row gets the
        /// batch menu. With ContextMenu.None no row menu is set, so a grid-wide menu set by
        /// OpenTransfered shows instead.
        /// </summary>
        private void grid_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            switch (contextMenu)
            {
                case ContextMenu.Standard:
                    // Two or more selected rows give batchMenu. One row, or none, gives
                    // standardMenu.
                    if (grid.SelectedRows.Count > 1)
                        e.ContextMenuStrip = batchMenu;
                    else
                        e.ContextMenuStrip = standardMenu;
                    break;
                case ContextMenu.Outbox:
                    e.ContextMenuStrip = outboxMenu;
                    break;
            }
        }

        private void grid_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header clicks arrive with row index -1. They are left to
            // grid_ColumnHeaderMouseClick.
            if (e.RowIndex != -1)
            {
                if (e.Button == MouseButtons.Right && contextMenu != ContextMenu.None)
                {
                    // Right-clicking outside the selection selects only that row, so the menu acts
                    // on it. Right-clicking a row that is already selected keeps a multi-row
                    // selection, and grid_RowContextMenuStripNeeded then picks the batch menu.
                    if (!grid.Rows[e.RowIndex].Selected)
                    {
                        // The selection is cleared and set again after CurrentCell, so exactly
                        // this row ends up selected and current for the menu handlers.
                        grid.CurrentCell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                        ClearSelection();
                        grid.Rows[e.RowIndex].Selected = true;
                        // CaptureSelection is raised here as it is when the grid is entered, after
                        // the new row is selected.
                        OnCaptureSelection(this, EventArgs.Empty);
                    }
                    grid.ContextMenuStrip = null;
                    // Mono's DataGridView never raises RowContextMenuStripNeeded (nor does its rows'
                    // GetContextMenuStrip), so the menu it picks for the row shows here, at the mouse.
                    DataGridViewRowContextMenuStripNeededEventArgs menuNeeded = new DataGridViewRowContextMenuStripNeededEventArgs(e.RowIndex);
                    grid_RowContextMenuStripNeeded(grid, menuNeeded);
                    if (menuNeeded.ContextMenuStrip != null)
                        menuNeeded.ContextMenuStrip.Show(grid, grid.PointToClient(Control.MousePosition));
                }
                else if (e.Button == MouseButtons.Left && e.RowIndex == editRow && e.ColumnIndex < fields.Length)
                {
                    // Only a left click on an editable data cell of the row in edit can start
                    // editing. Because EditMode is EditProgrammatically, no key or click opens an
                    // editor otherwise.
                    if (fields[e.ColumnIndex].AllowEdit)
                    {
                        grid.CurrentCell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                        // ReadOnly is false only for cells BeginEditRow unlocked, which are fields
                        // in the document's schema.
                        if (!grid.CurrentCell.ReadOnly)
                        {
                            bool shouldUseMultilineEdit = false;

                            IFieldCell fieldCell = grid.CurrentCell as IFieldCell;
                            // The is test on the result of as is only a null check. Cells that
                            // don't implement IFieldCell never use the multiline form.
                            if (fieldCell is IFieldCell)
                            {
                                if (fieldCell.FieldDefinition.Type == TORRIVAN.DocumentFinderService.FieldTypes.Text)
                                {
                                    // Text fields formatted with more than one row are edited in
                                    // a separate form instead of the in-cell editor.
                                    if (fieldCell.FieldDefinition.DisplayFormat.Rows > 1)
                                    {
                                        shouldUseMultilineEdit = true;
                                    }
                                }
                            }

                            if (shouldUseMultilineEdit)
                            {
                                // The form opens just below the cell, at least as wide as the
                                // cell, with its right edge on the cell's right edge. The bounds
                                // are converted to screen coordinates because the form is a
                                // top-level window.
                                Rectangle bounds = grid.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, true);
                                bounds = grid.RectangleToScreen(bounds);

                                MultilineEditForm form = new MultilineEditForm();
                                // Example: a cell spanning screen x 300 to 420 and a 300-pixel
                                // form. The form is already wider, so it keeps 300, Left = 420 -
                                // 300 = 120, and Top is the cell's bottom.
                                if (form.Width < bounds.Width)
                                {
                                    form.Width = bounds.Width;
                                }
                                form.Top = bounds.Bottom;
                                form.Left = bounds.Right - form.Width;
                                // MaxCharCount from the field definition limits how many
                                // characters the form accepts.
                                form.MaxLength = fieldCell.FieldDefinition.MaxCharCount;
                                // The cast expects the cell to hold a string or null, which is
                                // what Text fields supply.
                                form.Value = (string)grid.CurrentCell.Value;
                                // A new form is made on each click, and each one gets its own
                                // EndEdit handler.
                                form.EndEdit += new EventHandler(form_EndEdit);
                                // The form is shown modeless, and the value comes back later
                                // through form_EndEdit.
                                form.Show();
                            }
                            else
                            {
                                // With false the editor's text is not all selected on entry. The
                                // committed value comes back through grid_CellValuePushed into
                                // editData.
                                grid.BeginEdit(false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes to whichever cell is current when the form ends editing. In virtual mode, setting
        /// a cell's Value raises CellValuePushed, which stores it in editData.
        /// </summary>
        private void form_EndEdit(object sender, EventArgs e)
        {
            MultilineEditForm form = (MultilineEditForm)sender;
            grid.CurrentCell.Value = form.Value;
        }

        public event EventHandler CaptureSelection;
        protected void OnCaptureSelection(object sender, EventArgs e)
        {
            if (CaptureSelection != null)
                CaptureSelection(sender, e);
        }

        /// <summary>
        /// Unselects only the selected rows and leaves CurrentCell where it is, so CurrentDocument
        /// can still return a row afterwards.
        /// </summary>
        public void ClearSelection()
        {
            foreach (DataGridViewRow row in grid.SelectedRows)
            {
                row.Selected = false;
            }
        }

        /// <summary>
        /// Entering the grid with Ctrl held doesn't raise CaptureSelection.
        /// </summary>
        private void grid_Enter(object sender, EventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == 0)
            {
                OnCaptureSelection(this, EventArgs.Empty);
            }
        }

        private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // This handler is also wired to ColumnHeaderMouseDoubleClick in InitializeComponent,
            // so double clicks arrive here as well.
            if (e.Button == MouseButtons.Left)
            {
                if (grid.Columns[e.ColumnIndex].SortMode == DataGridViewColumnSortMode.Programmatic)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // The column index is valid in fields because only data columns ever get
                    // Programmatic sort mode.
                    DocumentFinderService.FieldDefinition field = fields[e.ColumnIndex];
                    ColumnSelector selector = CreateSelectorForField(field);
                    // Clicking the column that already leads the sort flips its direction. Any
                    // other column starts ascending, because CreateSelectorForField always sets
                    // IsAsc. Only the first sort key is replaced. sortOrder is non-null here,
                    // since only views with a sort order get Programmatic columns.
                    if (selector.IsSystem == sortOrder[0].IsSystem && selector.Id == sortOrder[0].Id)
                    {
                        // Example: the sort is Name ascending. Clicking Name gives Name
                        // descending, and clicking Size next gives Size ascending, with Name no
                        // longer in sortOrder.
                        selector.IsAsc = !sortOrder[0].IsAsc;
                    }
                    sortOrder[0] = selector;
                    // The whole grid is rebuilt from the server's answer, which also drops any row
                    // in edit.
                    grid.Rows.Clear();
                    grid.Columns.Clear();
                    DocumentFinderService.DocumentFinder service = new DocumentFinderService.DocumentFinder();
                    Connection.AuthenticateService(service);
                    // Like UpdateSnapshot, this passes Guid.Empty first and the current snapshotId
                    // by ref. CreateNewSnapshot instead passes the current id first and starts the
                    // ref from Guid.Empty.
                    DocumentFinderService.ColumnsWithValues results = service.GetDocumentsBySnapshot(
                        Guid.Empty, ref snapshotId, viewType, criteria, sortOrder, 0, maxCount);
                    documents = results.DocumentValues;
                    fields = results.Columns;
                    PopulateColumnsAndRows();
                    OnSortOrderChanged(this, EventArgs.Empty);
                    Cursor.Current = Cursors.Default;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (editColumns)
                {
                    // e.X is relative to the header cell, so the column's left edge is added to
                    // get grid coordinates.
                    Rectangle columnRect = grid.GetColumnDisplayRectangle(e.ColumnIndex, false);
                    headerMenu.Show(grid, e.X + columnRect.Left, e.Y);
                }
            }
        }

        private void grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // The command columns are tested first. The final branch handles clicks in the data
            // cells.
            if (viewCommands == ViewCommands.EditInline && e.ColumnIndex == fields.Length) //save or edit
            {
                if (e.RowIndex == editRow) //save
                {
                    Cursor.Current = Cursors.WaitCursor;
                    DocumentManagerService.DocumentManager service = new DocumentManagerService.DocumentManager();
                    Connection.AuthenticateService(service);
                    // The stored row supplies the ids and the schema. The values themselves come
                    // from editData.
                    DocumentFinderService.DocumentData row = documents[e.RowIndex];
                    List<DocumentManagerService.FieldWithValue> values = new List<DocumentManagerService.FieldWithValue>();
                    // Every field in the row's schema is sent, whether the user changed it or not,
                    // so unchanged values are sent back as they were.
                    foreach (DocumentFinderService.FieldDefinition field in fields)
                    {
                        // Only fields in the document's schema are sent. A column the schema lacks
                        // is skipped even if it holds a value.
                        if (IsFieldInSchema(field, row.DocumentSchemaId))
                        {
                            DocumentManagerService.FieldWithValue value = new DocumentManagerService.FieldWithValue();
                            // FieldId follows the same system-or-metadata split as
                            // CreateSelectorForField.
                            if (field.IsSystem)
                            {
                                value.FieldId = field.SystemFieldId;
                            }
                            else
                            {
                                value.FieldId = field.MetadataFieldId;
                            }
                            object edit = editData[field.ColumnIndex];
                            // Multi-choice dropdown values go to the server as an array of choice
                            // ids, not as the choice objects held in the grid.
                            if (edit is TORRIVAN.DocumentFinderService.DropdownFieldChoice[])
                            {
                                TORRIVAN.DocumentFinderService.DropdownFieldChoice[] choices = (TORRIVAN.DocumentFinderService.DropdownFieldChoice[])edit;
                                int[] choiceIds = new int[choices.Length];
                                for (int i = 0; i < choices.Length; i++)
                                {
                                    // Example: two chosen options with Ids 4 and 9 are sent as new
                                    // int[] { 4, 9 }.
                                    choiceIds[i] = choices[i].Id;
                                }
                                edit = choiceIds;
                            }
                            // A string that fails Connection.IsTextValid stops the whole save
                            // before anything is sent. The row stays in edit with editData intact,
                            // so the user can correct the value.
                            if (edit is string)
                            {
                                if (!Connection.IsTextValid((string)edit))
                                {
                                    grid.Cursor = Cursors.Default;
                                    Cursor.Current = Cursors.Default;
                                    return;
                                }
                            }
                            value.FieldValue = edit;
                            values.Add(value);
                        }
                    }
                    try
                    {
                        // The name argument is read from the stored row in documents, not from
                        // editData, so the name sent is the one fetched with the row.
                        service.SetMetadata(row.MetadataVersionId, row.DocumentSchemaId, ExtractDocumentName(row), values.ToArray(), false);
                        // EndEditRow reads grid.Rows[editRow], so it has to run before editRow is
                        // reset.
                        EndEditRow();
                        // documents is not updated with the saved values, so after this the row
                        // shows the stored values again until the view is reloaded.
                        editRow = -1;
                        editData = null;
                        grid.InvalidateRow(e.RowIndex);
                        OnDocumentChanged(this, EventArgs.Empty);
                    }
                    catch (Exception ex)
                    {
                        // On failure the row stays in edit with editData intact, and the user sees
                        // one of the messages from ReportSaveError.
                        ReportSaveError(ex);
                    }
                    grid.Cursor = Cursors.Default;
                    Cursor.Current = Cursors.Default;
                }
                else
                {
                    // Opening another row for edit discards the previous row's unsaved changes
                    // without a prompt.
                    if (editRow != -1)
                    {
                        EndEditRow();
                    }
                    editRow = e.RowIndex;
                    // Edits go to a clone, so documents keeps the fetched values until a save.
                    // Cancel only has to drop the clone.
                    editData = (object[])documents[e.RowIndex].DataColumns.Clone();
                    BeginEditRow();
                    // Redraws the row so the link changes to Save, Cancel appears and the gold and
                    // white styles show.
                    grid.InvalidateRow(e.RowIndex);
                }
            }
            else if (viewCommands == ViewCommands.EditInline && e.ColumnIndex == fields.Length + 1) //cancel
            {
                // A Cancel click on any row other than the one in edit is ignored.
                if (e.RowIndex == editRow)
                {
                    EndEditRow();
                    editRow = -1;
                    editData = null;
                    grid.InvalidateRow(e.RowIndex);
                }
            }
            else if (viewCommands == ViewCommands.ShowMetadataEdits && e.ColumnIndex == fields.Length) //metadata edits
            {
                OnMetadataEditsCommand(this, new CommandEventArgs(documents[e.RowIndex]));
            }
            else if (e.RowIndex >= 0)
            {
                // A negative row index is a header click, which this branch skips.
                DataGridViewCell cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
                // A link cell acts only while it holds no value.
                if (cell is LinkCell && cell.Value == null)
                {
                    // The cast assumes link cells implement IFieldCell to expose their field
                    // definition. The image branch below relies on the same assumption.
                    DocumentFinderService.FieldDefinition field = ((IFieldCell)cell).FieldDefinition;
                    if (field.IsSystem)
                    {
                        switch ((SystemFieldType)field.SystemFieldId)
                        {
                            // SetDestinationCommand and SetMetadataCommand are declared as
                            // EventHandler. From here they carry a CommandEventArgs with the row,
                            // but from the outbox menu they carry EventArgs.Empty, so handlers
                            // must check the type.
                            case SystemFieldType.GoingTo:
                                OnSetDestinationCommand(this, new CommandEventArgs(documents[e.RowIndex]));
                                break;
                            case SystemFieldType.Metadata:
                                OnSetMetadataCommand(this, new CommandEventArgs(documents[e.RowIndex]));
                                break;
                        }
                    }
                }
                else if (cell is ImageCell)
                {
                    DocumentFinderService.FieldDefinition field = ((IFieldCell)cell).FieldDefinition;
                    if (field.IsSystem && field.SystemFieldId == (int)SystemFieldType.Starred)
                    {
                        DocumentManagerService.DocumentManager service = new DocumentManagerService.DocumentManager();
                        Connection.AuthenticateService(service);
                        DocumentFinderService.DocumentData row = documents[e.RowIndex];
                        // This assumes the IconSelected column is present and holds a boxed int of
                        // 0 or 1. The service gets true when the cell held 1. 1 - oldValue then
                        // flips the cell locally (1 becomes 0, 0 becomes 1) without fetching the
                        // row again.
                        int oldValue = (int)ExtractSystemField(row, SystemFieldType.Starred);
                        service.AddRemoveFavourites(row.DocumentId, oldValue == 1);
                        SetSystemField(row, SystemFieldType.Starred, 1 - oldValue);
                        grid.InvalidateRow(e.RowIndex);
                    }
                    else if (field.IsSystem && field.SystemFieldId == (int)SystemFieldType.Linked)
                    {
                        OnViewLinkedCommand(this, new CommandEventArgs(documents[e.RowIndex]));
                        grid.Cursor = Cursors.Default;
                    }
                }
            }
        }

        /// <summary>
        /// Only cells whose field allows editing and belongs to the row's schema become writable.
        /// The command columns are resized because their text changes between Edit and Save/Cancel.
        /// </summary>
        private void BeginEditRow()
        {
            // Reads editRow, so the caller sets editRow before calling this.
            DataGridViewRow row = grid.Rows[editRow];
            int schema = documents[editRow].DocumentSchemaId;
            // The gold row style keeps its colours when selected, so the row in edit stands out.
            row.DefaultCellStyle = editRowCellStyle;
            for (int i = 0; i < fields.Length; ++i)
            {
                if (fields[i].AllowEdit && IsFieldInSchema(fields[i], schema))
                {
                    // Mono keeps every cell of a read-only column read-only, so the column opens and
                    // the cells of the other rows stay closed one by one.
                    grid.Columns[i].ReadOnly = false;
                    foreach (DataGridViewRow other in grid.Rows)
                        other.Cells[i].ReadOnly = true;
                    row.Cells[i].ReadOnly = false;
                    row.Cells[i].Style = editableCellStyle;
                }
            }
            grid.AutoResizeColumn(fields.Length);
            grid.AutoResizeColumn(fields.Length + 1);
        }

        /// <summary>
        /// A field belongs to a schema when the schema id is in either its required or its
        /// not-required list. Both lists must be non-null for the loops.
        /// </summary>
        private bool IsFieldInSchema(DocumentFinderService.FieldDefinition field, int schemaId)
        {
            // Example: schema 7 with RequiredInSchemas {3} and NotRequiredInSchemas {7, 8} is
            // found in the second loop and returns true.
            foreach (int id in field.RequiredInSchemas)
            {
                if (id == schemaId) return true;
            }
            foreach (int id in field.NotRequiredInSchemas)
            {
                if (id == schemaId) return true;
            }
            return false;
        }

        /// <summary>
        /// Restores the striped look by parity: even rows take RowsDefaultCellStyle, odd rows
        /// AlternatingRowsDefaultCellStyle. Every field that allows editing is locked again, which
        /// covers all the cells BeginEditRow opened.
        /// </summary>
        private void EndEditRow()
        {
            DataGridViewRow row = grid.Rows[editRow];
            // Example: row 4 gets RowsDefaultCellStyle and row 5 AlternatingRowsDefaultCellStyle.
            if (editRow % 2 == 0)
            {
                row.DefaultCellStyle = grid.RowsDefaultCellStyle;
            }
            else
            {
                row.DefaultCellStyle = grid.AlternatingRowsDefaultCellStyle;
            }
            // Fields without AllowEdit were never unlocked, so they are skipped.
            for (int i = 0; i < fields.Length; ++i)
            {
                if (fields[i].AllowEdit)
                {
                    grid.Columns[i].ReadOnly = true;
                    row.Cells[i].ReadOnly = true;
                    // A null Style lets the row's restored default style show in these cells
                    // again.
                    row.Cells[i].Style = null;
                }
            }
            grid.AutoResizeColumn(fields.Length);
            grid.AutoResizeColumn(fields.Length + 1);
        }

        /// <summary>
        /// Holds pushed values until Save. editData is non-null only while a row is in edit, and is
        /// indexed, as DataColumns is, by the field's ColumnIndex.
        /// </summary>
        private void grid_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            // e.ColumnIndex is always a data column here, because only data cells of the row in
            // edit are ever unlocked.
            editData[fields[e.ColumnIndex].ColumnIndex] = e.Value;
        }

        /// <summary>
        /// Views with a row menu open details. The metadata history view opens the edits instead.
        /// Other views do nothing.
        /// </summary>
        private void grid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex != -1 && e.RowIndex < documents.Length)
            {
                if (contextMenu == ContextMenu.Standard || contextMenu == ContextMenu.Outbox)
                {
                    OnDetailsCommand(this, new CommandEventArgs(documents[e.RowIndex]));
                }
                else if (viewCommands == ViewCommands.ShowMetadataEdits)
                {
                    OnMetadataEditsCommand(this, new CommandEventArgs(documents[e.RowIndex]));
                }
            }
        }

        public void GotoNextFile(int metadataVersionId, int documentId)
        {
            GotoFile(metadataVersionId, documentId, +1);
        }

        public void GotoPreviousFile(int metadataVersionId, int documentId)
        {
            GotoFile(metadataVersionId, documentId, -1);
        }

        /// <summary>
        /// Finds the row by its MetadataVersionId and DocumentId pair and moves one step by offset.
        /// At the first or last row, or when the pair isn't in the list, nothing changes, and there
        /// is no wrap-around. The new row is selected and opened the way a double click opens it.
        /// </summary>
        private void GotoFile(int metadataVersionId, int documentId, int offset)
        {
            // Example: three rows with the match at index 2 and offset +1 gives 3, which is out of
            // range, so nothing changes. With offset -1 it moves to index 1.
            for (int i = 0; i < documents.Length; ++i)
            {
                if (documents[i].MetadataVersionId == metadataVersionId && documents[i].DocumentId == documentId)
                {
                    int newIndex = i + offset;
                    if (newIndex >= 0 && newIndex < documents.Length)
                    {
                        ClearSelection();
                        // CaptureSelection is raised after clearing and before the new row is
                        // selected, unlike grid_CellMouseDown, which raises it after selecting.
                        OnCaptureSelection(this, EventArgs.Empty);
                        grid.Rows[newIndex].Selected = true;
                        if (contextMenu == ContextMenu.Standard || contextMenu == ContextMenu.Outbox)
                        {
                            OnDetailsCommand(this, new CommandEventArgs(documents[newIndex]));
                        }
                        else if (viewCommands == ViewCommands.ShowMetadataEdits)
                        {
                            OnMetadataEditsCommand(this, new CommandEventArgs(documents[newIndex]));
                        }
                    }
                    // The loop stops at the first matching pair, whether or not a move happened.
                    break;
                }
            }
        }

        /// <summary>
        /// Returns false on an empty list.
        /// </summary>
        public bool IsFirstFile(int metadataVersionId, int documentId)
        {
            if (documents.Length > 0 && documents[0].MetadataVersionId == metadataVersionId && documents[0].DocumentId == documentId)
            {
                return true;
            }
            return false;
        }

        public bool IsLastFile(int metadataVersionId, int documentId)
        {
            // Mirrors IsFirstFile on the last row. On an empty list both return false.
            if (documents.Length > 0 && documents[documents.Length - 1].MetadataVersionId == metadataVersionId && documents[documents.Length - 1].DocumentId == documentId)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null when no row is selected. The two id lists are parallel: entry k of each
        /// comes from the same row, in SelectedRows order. The snapshot id is Guid.Empty for
        /// outbox, transfer and log views.
        /// </summary>
        public DocumentManagerService.SnapshotSelection GetSnapshotSelection()
        {
            // A null return also keeps grid_BeginDrag from starting a drag.
            if (grid.SelectedRows.Count == 0) return null;
            List<int> documentIds = new List<int>();
            List<int> metadataVersionIds = new List<int>();
            foreach (DataGridViewRow row in grid.SelectedRows)
            {
                // Rows are read through documents[row.Index]. The order is that of SelectedRows,
                // which need not be row order.
                DocumentFinderService.DocumentData data = documents[row.Index];
                documentIds.Add(data.DocumentId);
                metadataVersionIds.Add(data.MetadataVersionId);
            }
            // ContainsExcluded is always sent as false, with the selected rows' ids in the two
            // lists.
            return new DocumentManagerService.SnapshotSelection()
            {
                ContainsExcluded = false,
                DocumentIdList = documentIds.ToArray(),
                MetadataVersionIdList = metadataVersionIds.ToArray(),
                SnapshotId = snapshotId
            };
        }

        private void itemHistory_Click(object sender, EventArgs e)
        {
            OnHistoryCommand(this, new CommandEventArgs(CurrentDocument));
        }

        public void OpenVersionHistory(int documentId)
        {
            // Highest Version first. The view keeps the standard menu and inline editing, and
            // leaves editColumns as it was.
            sortOrder = new ColumnSelector[] { new ColumnSelector()
                {
                    Id = (int)SystemFieldType.Version,
                    IsSystem = true,
                    IsAsc = false
                }
            };

            criteria = new SearchCriteria()
            {
                searchConditions = new SearchCondition[] { new SearchCondition()
                    {
                        searchType = SearchType.DocumentId,
                        operatorType = Operator.Equal,
                        operands = new object[] { documentId }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.OnlyLastVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { false }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.IncludeShortcuts,
                        operatorType = Operator.Equal,
                        operands = new object[] { false }
                    }
                }
            };
            // VER is set directly, without SetupFolderView, so no dialog mode applies.
            viewType = "VER";
            contextMenu = ContextMenu.Standard;
            viewCommands = ViewCommands.EditInline;
            grid.ContextMenuStrip = null;
            maxCount = int.MaxValue;
            CreateNewSnapshot();
        }

        /// <summary>
        /// Metadata history rows open their edits on double click and through the Show Metadata
        /// Edits link; there is no row menu.
        /// </summary>
        public void OpenMetadataHistory(int[] documentVersions)
        {
            sortOrder = new ColumnSelector[] { new ColumnSelector()
                {
                    Id = (int)SystemFieldType.ActionDate,
                    IsSystem = true,
                    IsAsc = false
                }
            };

            // operands is object[], and an int[] can't be passed in its place, so the ids are
            // boxed one by one.
            object[] operands = new object[documentVersions.Length];
            for (int i = 0; i < documentVersions.Length; ++i)
            {
                operands[i] = documentVersions[i];
            }
            criteria = new SearchCriteria()
            {
                searchConditions = new SearchCondition[] { new SearchCondition()
                    {
                        searchType = SearchType.DocumentVersionId,
                        operatorType = Operator.InList,
                        operands = operands
                    }, new SearchCondition()
                    {
                        searchType = SearchType.OnlyLastVersion,
                        operatorType = Operator.Equal,
                        operands = new object[] { false, false }
                    }, new SearchCondition()
                    {
                        searchType = SearchType.IncludeShortcuts,
                        operatorType = Operator.Equal,
                        operands = new object[] { false }
                    }
                }
            };
            viewType = "MDH";
            contextMenu = ContextMenu.None;
            viewCommands = ViewCommands.ShowMetadataEdits;
            grid.ContextMenuStrip = null;
            CreateNewSnapshot();
        }

        /// <summary>
        /// Only the first 1000 log entries are loaded, as FirstRow is 0 and PageSize 1000. The view
        /// has no criteria, sort order or snapshot, so UpdateView reloads it through UpdateUsageLog
        /// with the same logCriteria.
        /// </summary>
        public void OpenUsageLog(int[] versions)
        {
            criteria = null;
            sortOrder = null;
            viewType = "LOG";
            contextMenu = ContextMenu.None;
            viewCommands = ViewCommands.None;
            grid.ContextMenuStrip = null;
            grid.Rows.Clear();
            grid.Columns.Clear();
            snapshotId = Guid.Empty;
            logCriteria = new UsageLogCriteria();
            // The versions array is stored as given and sent again on every UpdateUsageLog.
            logCriteria.DocumentVersionIds = versions;
            logCriteria.FirstRow = 0;
            logCriteria.PageSize = 1000;
            logCriteria.SortBy = 6;
            logCriteria.IsAsc = false;

            UpdateUsageLog();
        }

        private void UpdateUsageLog()
        {
            grid.Rows.Clear();
            grid.Columns.Clear();
            DocumentFinderService.DocumentFinder service = new DocumentFinderService.DocumentFinder();
            Connection.AuthenticateService(service);
            // The columns are fetched again before the log entries on every reload, so fields and
            // the built rows always come from the same call.
            fields = service.GetUserViewFields(viewType);
            UsageLogEntry[] logs = service.GetUsageLog(logCriteria);
            documents = new DocumentFinderService.DocumentData[logs.Length];
            for (int i = 0; i < logs.Length; ++i)
            {
                DocumentFinderService.DocumentData d = new DocumentFinderService.DocumentData();
                // Log entries are not documents. DocumentId, SourceDocumentId and
                // MetadataVersionId are set to the row index, so GotoFile, IsFirstFile and
                // IsLastFile can address rows by position. Only DocumentVersionId comes from the
                // server, and GetSelectedDocumentVersions reads it.
                d.DocumentId = i;
                d.SourceDocumentId = i;
                d.DocumentVersionId = logs[i].DocumentVersionId;
                d.MetadataVersionId = i;
                // Values are stored at each field's position in fields. Non-system fields and
                // UsageLogDocumentId stay null.
                d.DataColumns = new object[fields.Length];
                // Example: with fields DocumentName, Version and a metadata field, an entry fills
                // slots 0 and 1, and slot 2 stays null.
                for (int j = 0; j < fields.Length; ++j)
                {
                    if (fields[j].IsSystem)
                    {
                        switch ((SystemFieldType)fields[j].SystemFieldId)
                        {
                            case SystemFieldType.LogActionDate:
                                d.DataColumns[j] = logs[i].ActionDate;
                                break;
                            case SystemFieldType.LogActionPerformer:
                                d.DataColumns[j] = logs[i].PerformedBy;
                                break;
                            case SystemFieldType.LogActionType:
                                d.DataColumns[j] = logs[i].Type;
                                break;
                            case SystemFieldType.Version:
                                d.DataColumns[j] = logs[i].Version;
                                break;
                            case SystemFieldType.UsageLogLinkedVersions:
                                d.DataColumns[j] = logs[i].LinkedVersions;
                                break;
                            case SystemFieldType.Type:
                                d.DataColumns[j] = logs[i].Schema;
                                break;
                            case SystemFieldType.DocumentId:
                                break;
                            case SystemFieldType.DocumentName:
                                d.DataColumns[j] = logs[i].DocumentName;
                                break;
                            case SystemFieldType.DocumentIcon:
                                d.DataColumns[j] = logs[i].DocumentIcon;
                                break;
                        }
                    }
                }
                documents[i] = d;
            }
            PopulateColumnsAndRows();
        }

        /// <summary>
        /// Returns an empty array when nothing is selected; the order follows SelectedRows.
        /// </summary>
        public int[] GetSelectedDocumentVersions()
        {
            List<int> documentVersionIds = new List<int>();
            foreach (DataGridViewRow row in grid.SelectedRows)
            {
                DocumentFinderService.DocumentData data = documents[row.Index];
                documentVersionIds.Add(data.DocumentVersionId);
            }
            return documentVersionIds.ToArray();
        }

        private void itemShortcut_Click(object sender, EventArgs e)
        {
            OnShortcutCommand(this, new CommandEventArgs(CurrentDocument));
        }

        /// <summary>
        /// Makes selected rows look unselected by giving the shared default styles their normal
        /// colours. Nothing here restores them. The edit styles were copied in the constructor and
        /// are not affected.
        /// </summary>
        public void HideSelection()
        {
            grid.RowsDefaultCellStyle.SelectionBackColor = grid.RowsDefaultCellStyle.BackColor;
            grid.RowsDefaultCellStyle.SelectionForeColor = grid.RowsDefaultCellStyle.ForeColor;
            grid.AlternatingRowsDefaultCellStyle.SelectionBackColor = grid.AlternatingRowsDefaultCellStyle.BackColor;
            grid.AlternatingRowsDefaultCellStyle.SelectionForeColor = grid.AlternatingRowsDefaultCellStyle.ForeColor;
        }

        public void SetSingleSelectMode()
        {
            // With one row selectable at most, grid_RowContextMenuStripNeeded never finds more
            // than one selected row, so batchMenu no longer shows.
            grid.MultiSelect = false;
        }

        private void itemEditMetadata_Click(object sender, EventArgs e)
        {
            OnSetMetadataCommand(this, EventArgs.Empty);
        }

        private void itemEditDestination_Click(object sender, EventArgs e)
        {
            OnSetDestinationCommand(this, EventArgs.Empty);
        }

        private void itemSend_Click(object sender, EventArgs e)
        {
            OnSendCommand(this, EventArgs.Empty);
        }

        private void itemRemoveFromOutbox_Click(object sender, EventArgs e)
        {
            OnRemoveCommand(this, EventArgs.Empty);
        }

        /// <summary>
        /// Send is enabled as soon as one selected row has an outbox file with both a location and
        /// metadata. It stays disabled when none has, or when nothing is selected.
        /// </summary>
        private void outboxMenu_Opening(object sender, CancelEventArgs e)
        {
            bool anyFileHasLocationAndMetadata = false;
            foreach (DataGridViewRow row in grid.SelectedRows)
            {
                DocumentFinderService.DocumentData data = documents[row.Index];
                // Rows are matched to outbox files by MetadataVersionId. A row no longer in the
                // outbox returns null and is skipped.
                FileInformation info = TransferManager.Instance.FindFileInOutbox(data.MetadataVersionId);
                if (info != null && info.HasLocation && info.HasMetadata)
                {
                    anyFileHasLocationAndMetadata = true;
                    break;
                }
            }
            itemSend.Enabled = anyFileHasLocationAndMetadata;
        }

        #region Transfered Docs Auto Refresh

        /// <summary>
        /// Replaces rows only; the columns and fields from OpenTransfered stay. firstFill is read
        /// before documents is replaced. Columns are auto-sized only on the first fill that has
        /// rows, so widths the user changes later are kept.
        /// </summary>
        public void RefreshTransfered()
        {
            // Example: going from 0 rows to 3 gives firstFill true and auto-sizes the columns. A
            // later refresh from 3 rows to 5 leaves widths alone.
            bool firstFill = (documents.Length == 0);
            DocumentFinderService.DocumentData[] array = TransferManager.Instance.GetTransferedDocuments(fields, viewType == "SND");
            grid.RowCount = array.Length;
            documents = array;
            for (int i = 0; i < documents.Length; ++i)
            {
                grid.Rows[i].Tag = documents[i];
            }
            if (firstFill && documents.Length > 0)
            {
                grid.AutoResizeColumns(); //only after first fill
            }
            // Repaints the whole control, so every visible row asks for its values again from the
            // new documents.
            Refresh();
        }

        public event EventHandler<TransferCommandEventArgs> TransferCommand;

        public class TransferCommandEventArgs : EventArgs
        {
            TransferCommandType type;
            TransferCommandScope scope;

            public TransferCommandEventArgs(TransferCommandType type, TransferCommandScope scope)
            {
                this.type = type;
                this.scope = scope;
            }

            public TransferCommandType Type
            {
                get
                {
                    return type;
                }
                set
                {
                    type = value;
                }
            }

            public TransferCommandScope Scope
            {
                get
                {
                    return scope;
                }
                set
                {
                    scope = value;
                }
            }
        }
        public enum TransferCommandType
        {
            Pause, Resume, Cancel, CancelPaused, ClearCompleted, Reconnect
        }
        public enum TransferCommandScope
        {
            All, Receiving, Sending
        }
        protected void OnTransferCommand(object sender, TransferCommandEventArgs e)
        {
            if (TransferCommand != null)
                TransferCommand(sender, e);
        }

        /// <summary>
        /// Every item of sendingMenu uses Sending scope; the submenus of transferedMenu set their
        /// own scope.
        /// </summary>
        private void itemPauseAll_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.Pause, TransferCommandScope.Sending));
        }

        private void itemResumeAll_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.Resume, TransferCommandScope.Sending));
        }

        private void itemCancelAll_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.Cancel, TransferCommandScope.Sending));
        }

        private void itemCancelPaused_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.CancelPaused, TransferCommandScope.Sending));
        }

        private void itemClearCompleted_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.ClearCompleted, TransferCommandScope.Sending));
        }

        private void itemReconnect_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.Reconnect, TransferCommandScope.Sending));
        }

        private void itemPauseSendingReceiving_Click(object sender, EventArgs e)
        {
            // In transferedMenu the submenu item picks the scope: All Sending & Receiving gives
            // All, All Receiving gives Receiving, and All Sending gives Sending.
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.Pause, TransferCommandScope.All));
        }

        private void itemPauseReceiving_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.Pause, TransferCommandScope.Receiving));
        }

        private void itemPauseSending_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.Pause, TransferCommandScope.Sending));
        }

        private void itemResumeSendingReceiving_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.Resume, TransferCommandScope.All));
        }

        private void itemResumeReceiving_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.Resume, TransferCommandScope.Receiving));
        }

        private void itemResumeSending_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.Resume, TransferCommandScope.Sending));
        }

        private void itemCancelSendingReceiving_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.Cancel, TransferCommandScope.All));
        }

        private void itemCancelReceiving_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.Cancel, TransferCommandScope.Receiving));
        }

        private void itemCancelSending_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.Cancel, TransferCommandScope.Sending));
        }

        private void itemClearCompleted2_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.ClearCompleted, TransferCommandScope.All));
        }

        private void itemReconnect2_Click(object sender, EventArgs e)
        {
            OnTransferCommand(this, new TransferCommandEventArgs(TransferCommandType.Reconnect, TransferCommandScope.All));
        }

        #endregion

        public class SelectionChangedEventArgs : EventArgs
        {
            DocumentFinderService.DocumentData selectedDocument;
            bool multipleSelected;

            public SelectionChangedEventArgs(DocumentFinderService.DocumentData selectedDocument, bool multipleSelected)
            {
                this.selectedDocument = selectedDocument;
                this.multipleSelected = multipleSelected;
            }

            public DocumentFinderService.DocumentData SelectedDocument
            {
                get
                {
                    return selectedDocument;
                }
                set
                {
                    selectedDocument = value;
                }
            }

            public bool MultipleSelected
            {
                get
                {
                    return multipleSelected;
                }
                set
                {
                    multipleSelected = value;
                }
            }
        }

        /// <summary>
        /// Expects a current row, since CurrentDocument is null otherwise. Each item's visibility
        /// and enabled state come straight from the row's flags, and separatorHistory follows the
        /// history item.
        /// </summary>
        private void standardMenu_Opening(object sender, CancelEventArgs e)
        {
            DocumentFinderService.DocumentData data = CurrentDocument;
            // Each Show flag sets Visible and each Can flag sets Enabled, so an item can be shown
            // but greyed out.
            itemCheckIn.Visible = data.ShowCheckIn;
            itemCheckIn.Enabled = data.CanCheckIn;
            itemShortcut.Visible = data.ShowCreateShortcut;
            itemShortcut.Enabled = data.CanCreateShortcut;
            itemHistory.Visible = data.ShowViewHistory;
            itemHistory.Enabled = data.CanViewHistory;
            if (data.AlertMeOfChanges)
            {
                itemAlert.Text = "Disable Alert";
            }
            else
            {
                itemAlert.Text = "Alert Me Of Changes";
            }
            separatorHistory.Visible = data.ShowViewHistory;
        }

        private void itemCheckIn_Click(object sender, EventArgs e)
        {
            OnCheckInCommand(this, new CommandEventArgs(CurrentDocument));
        }

        /// <summary>
        /// Selection changes are debounced: each change restarts the 250 ms timer, so only the last
        /// change in a burst is reported. While a mouse button is held, the change is only noted,
        /// and grid_MouseUp starts the timer, so a drag selection is reported once.
        /// </summary>
        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            if (mouseDown)
            {
                selectionChanged = true;
                return;
            }
            selectionTimer.Stop();
            selectionTimer.Start();
        }

        private void selectionTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once per restart.
            selectionTimer.Stop();
            DocumentFinderService.DocumentData selected = null;
            if (grid.SelectedRows.Count > 0)
            {
                // Reports the first entry of SelectedRows, plus whether more than one row is
                // selected.
                selected = documents[grid.SelectedRows[0].Index];
            }
            bool multipleSelected = (grid.SelectedRows.Count > 1);
            // selected is null when no row is selected, and multipleSelected is then false.
            OnSelectionChanged(this, new SelectionChangedEventArgs(selected, multipleSelected));
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
        protected void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SelectionChanged != null)
                SelectionChanged(sender, e);
        }

        private void grid_MouseDown(object sender, MouseEventArgs e)
        {
            // Both flags are reset on every press. A press that doesn't change the selection
            // starts no timer when it is released.
            mouseDown = true;
            selectionChanged = false;
        }

        private void grid_MouseUp(object sender, MouseEventArgs e)
        {
            // The release clears mouseDown before the check, so later selection changes go
            // straight to the timer again.
            mouseDown = false;
            if (selectionChanged)
            {
                selectionTimer.Stop();
                selectionTimer.Start();
            }
        }

        /// <summary>
        /// Only file drops are accepted, always as a copy, and only while DragEnabled is set.
        /// </summary>
        private void grid_DragOver(object sender, DragEventArgs e)
        {
            if (DragEnabled)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void grid_DragDrop(object sender, DragEventArgs e)
        {
            if (DragEnabled)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // The dropped paths go to DropFiles listeners as they are; this control
                    // doesn't read the files.
                    DropFilesEventArgs args = new DropFilesEventArgs();
                    args.LocalFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                    OnDropFiles(this, args);
                }
            }
        }

        public event EventHandler<DropFilesEventArgs> DropFiles;
        protected void OnDropFiles(object sender, DropFilesEventArgs e)
        {
            if (DropFiles != null)
                DropFiles(sender, e);
        }

        public class DropFilesEventArgs : EventArgs
        {
            string[] localFiles;

            public DropFilesEventArgs()
            {
            }

            public string[] LocalFiles
            {
                get
                {
                    return localFiles;
                }
                set
                {
                    localFiles = value;
                }
            }
        }

        /// <summary>
        /// Only a row whose DocumentId and SourceDocumentId both equal the id matches, so rows
        /// where the two differ are skipped. The first match is selected.
        /// </summary>
        public void GotoDocumentId(int documentId)
        {
            //highlight document
            for (int i = 0; i < documents.Length; ++i)
            {
                if (documents[i].DocumentId == documentId && documents[i].SourceDocumentId == documentId)
                {
                    //selection
                    ClearSelection();
                    // Unlike GotoFile, this selects the row without raising a details or metadata
                    // command.
                    OnCaptureSelection(this, EventArgs.Empty);
                    grid.Rows[i].Selected = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Static so other screens can show the same messages. The checked-out case is recognised
        /// only by that text in the exception message. A server message worded differently gets the
        /// generic text.
        /// </summary>
        public static void ReportSaveError(Exception ex)
        {
            if (ex is DorvoFen.InsufficientPermissionException)
            {
                MessageBox.Show(
                    "Cannot save metadata because you don't have sufficient permissions.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (ex.Message.Contains("FH: Document is checked out"))
            {
                MessageBox.Show(
                    "Cannot save metadata because one of the documents was checked out.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                MessageBox.Show(
                    "Couldn't update document. Please verify that metadata values entered are correct and try again. It is also possible that a required field, " +
                    "which is not visible in the grid, is empty.  In this case provide the required metadata values using the details panel.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Toggles the alert for the current row. The local AlertMeOfChanges flag changes only
        /// after the service call returns, and standardMenu_Opening reads it for the menu text.
        /// </summary>
        private void itemAlert_Click(object sender, EventArgs e)
        {
            UserPreferencesService.UserPreferences service = new UserPreferencesService.UserPreferences();
            Connection.AuthenticateService(service);
            // Acts on CurrentDocument, so a row has to be current when the menu item is clicked.
            DocumentFinderService.DocumentData data = CurrentDocument;
            if (data.AlertMeOfChanges)
            {
                Cursor.Current = Cursors.WaitCursor;
                service.RemoveAlert(data.DocumentId, false);
                Cursor.Current = Cursors.Default;
                // The flag is changed on the DocumentData object held in documents, so the next
                // standardMenu_Opening shows the new text without a reload.
                data.AlertMeOfChanges = false;
                DontShowMessageBox.Show(this.TopLevelControl, "DisableFileAlert",
                    "You have disabled the alert for this file and will no longer be alerted when a new version of the file is added or the document metadata are edited. " +
                    "You can re-activate this alert by clicking on the 'Alert Me of Changes' option in the document menu.",
                    "You have disabled the alert for this file", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                service.AddAlert(data.DocumentId, false);
                // The alert settings are read after the alert is added, and they choose which
                // message and key are shown.
                UserPreferencesService.AlertSettings settings = service.GetAlertSettings();
                Cursor.Current = Cursors.Default;
                data.AlertMeOfChanges = true;
                string key, message;
                // With neither DocumentIsCheckedIn nor DocumentMetadataUpdated set in the user's
                // alert settings, the subscription exists but no notice will arrive, so a
                // different message and key are used.
                if (!settings.DocumentIsCheckedIn && !settings.DocumentMetadataUpdated)
                {
                    key = "SetFileNoAlert";
                    message = "You have subscribed to be alerted about changes in this document but you won't receive any notification until you set Alert Preferences in My TelneTia menu.";
                }
                else
                {
                    key = "SetFileAlert";
                    message = "You have successfully subscribed to be alerted when a new version of the file is added or the document metadata are edited. " +
                        "To remove this alert you can go to My TelneTia > Manage My Alerts.";
                }
                DontShowMessageBox.Show(this.TopLevelControl, key,
                    message,
                    "You have subscribed to be alerted when this file changes", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void itemSetReminder_Click(object sender, EventArgs e)
        {
            OnSetReminderCommand(this, new CommandEventArgs(CurrentDocument));
        }

        public event EventHandler<EditColumnsEventArgs> EditColumns;
        protected void OnEditColumns(object sender, EditColumnsEventArgs e)
        {
            if (EditColumns != null)
                EditColumns(sender, e);
        }

        public class EditColumnsEventArgs : EventArgs
        {
            string viewType;

            public EditColumnsEventArgs(string viewType)
            {
                this.viewType = viewType;
            }

            public string ViewType
            {
                get
                {
                    return viewType;
                }
                set
                {
                    viewType = value;
                }
            }
        }

        private void itemEditColumns_Click(object sender, EventArgs e)
        {
            // Sends the current viewType. In dialog modes that would be FOC or FCC, but
            // editColumns is false there, so the header menu never opens.
            OnEditColumns(this, new EditColumnsEventArgs(viewType));
        }

        public enum BatchCommandType
        {
            Edit, GetCopy, CheckOut, Link, Transfer, Email, Delete, AddToTray, AddToVirtual
        }

        public event EventHandler<BatchCommandEventArgs> BatchCommand;
        protected void OnBatchCommand(object sender, BatchCommandEventArgs e)
        {
            if (BatchCommand != null)
                BatchCommand(sender, e);
        }

        public class BatchCommandEventArgs : EventArgs
        {
            BatchCommandType type;

            public BatchCommandEventArgs(BatchCommandType type)
            {
                this.type = type;
            }

            public BatchCommandType Type
            {
                get
                {
                    return type;
                }
                set
                {
                    type = value;
                }
            }
        }

        private void itemBatchEdit_Click(object sender, EventArgs e)
        {
            OnBatchCommand(this, new BatchCommandEventArgs(BatchCommandType.Edit));
        }

        private void itemBatchGetCopy_Click(object sender, EventArgs e)
        {
            OnBatchCommand(this, new BatchCommandEventArgs(BatchCommandType.GetCopy));
        }

        private void itemBatchCheckOut_Click(object sender, EventArgs e)
        {
            OnBatchCommand(this, new BatchCommandEventArgs(BatchCommandType.CheckOut));
        }

        private void itemBatchLink_Click(object sender, EventArgs e)
        {
            OnBatchCommand(this, new BatchCommandEventArgs(BatchCommandType.Link));
        }

        private void itemBatchTransfer_Click(object sender, EventArgs e)
        {
            OnBatchCommand(this, new BatchCommandEventArgs(BatchCommandType.Transfer));
        }

        private void itemBatchEmail_Click(object sender, EventArgs e)
        {
            OnBatchCommand(this, new BatchCommandEventArgs(BatchCommandType.Email));
        }

        private void itemBatchDelete_Click(object sender, EventArgs e)
        {
            OnBatchCommand(this, new BatchCommandEventArgs(BatchCommandType.Delete));
        }

        private void itemBatchAddToTray_Click(object sender, EventArgs e)
        {
            OnBatchCommand(this, new BatchCommandEventArgs(BatchCommandType.AddToTray));
        }

        private void itemBatchAddtoVirtual_Click(object sender, EventArgs e)
        {
            OnBatchCommand(this, new BatchCommandEventArgs(BatchCommandType.AddToVirtual));
        }

        /// <summary>
        /// Returns 0 before anything is loaded.
        /// </summary>
        public int Results
        {
            get
            {
                if (documents != null)
                {
                    return documents.Length;
                }
                return 0;
            }
        }

        public Guid SnapshotId
        {
            get
            {
                return snapshotId;
            }
        }

        /// <summary>
        /// Does nothing while snapshotId is Guid.Empty, which holds for outbox, transfer and log
        /// views and before any snapshot was loaded. Columns and fields stay; only the rows are
        /// replaced.
        /// </summary>
        public void UpdateSnapshot()
        {
            if (snapshotId != Guid.Empty)
            {
                DocumentFinderService.DocumentFinder service = new DocumentFinderService.DocumentFinder();
                Connection.AuthenticateService(service);
                DocumentFinderService.ColumnsWithValues results = service.GetDocumentsBySnapshot(
                    Guid.Empty, ref snapshotId, viewType, criteria, sortOrder, 0, maxCount);
                documents = results.DocumentValues;
                grid.RowCount = documents.Length;
                for (int i = 0; i < documents.Length; ++i)
                {
                    grid.Rows[i].Tag = documents[i];
                }
                // Columns are auto-sized on every update here, unlike RefreshTransfered, which
                // sizes them only on the first fill.
                grid.AutoResizeColumns();
                grid.Invalidate();
            }
        }

        /// <summary>
        /// Nothing can be dragged from transfer, metadata history or usage log views. Outbox rows
        /// are dragged as FileInformation objects, skipping rows no longer in the outbox, so the
        /// array can be empty. Other views drag the SnapshotSelection.
        /// </summary>
        private void grid_BeginDrag(object sender, EventArgs e)
        {
            if (viewType != "SND" && viewType != "TRN" && viewType != "MDH" && viewType != "LOG")
            {
                DocumentManagerService.SnapshotSelection selection = GetSnapshotSelection();
                if (selection != null)
                {
                    if (viewType == "OUT")
                    {
                        List<FileInformation> filesList = new List<FileInformation>();
                        foreach (int metadataVersionId in selection.MetadataVersionIdList)
                        {
                            FileInformation info = TransferManager.Instance.FindFileInOutbox(metadataVersionId);
                            if (info != null)
                            {
                                filesList.Add(info);
                            }
                        }
                        // Both copy and move are offered, and the drop target picks the effect.
                        DoDragDrop(filesList.ToArray(), DragDropEffects.Copy | DragDropEffects.Move);
                    }
                    else
                    {
                        DoDragDrop(selection, DragDropEffects.Copy | DragDropEffects.Move);
                    }
                }
            }
        }

        /// <summary>
        /// The separator follows the edit item, so the batch menu never starts with a separator.
        /// Transfer needs both move and download rights.
        /// </summary>
        public void UpdatePermissions()
        {
            // Only the Visible property is set, and the batch click handlers don't check
            // permissions again. itemBatchEmail is not changed here, so it keeps its designer
            // visibility.
            itemBatchEdit.Visible = Connection.CheckAccessAny(Common.Operations.edit_metadata_of_document_is_document_version_owner_electronic_document, Common.Operations.edit_metadata_of_document_is_document_version_owner_offline_document, Common.Operations.edit_metadata_of_document_is_not_document_version_owner_electronic_document, Common.Operations.edit_metadata_of_document_is_not_document_version_owner_offline_document);
            itemBatchSeparator.Visible = itemBatchEdit.Visible;
            itemBatchGetCopy.Visible = Connection.CheckAccessAny(Common.Operations.download_document_electronic_document, Common.Operations.download_document_electronic_record);
            itemBatchCheckOut.Visible = Connection.CheckAccessAny(Common.Operations.check_out_in_a_document_version_electronic_document, Common.Operations.check_out_in_a_document_version_offline_document);
            itemBatchDelete.Visible = Connection.CheckAccessAny(Common.Operations.delete_document_version_is_document_version_owner_electronic_document, Common.Operations.delete_document_version_is_document_version_owner_offline_document, Common.Operations.delete_document_version_is_not_document_version_owner_electronic_document, Common.Operations.delete_document_version_is_not_document_version_owner_offline_document);
            itemBatchLink.Visible = Connection.CheckAccessAny(Common.Operations.link_to_document_electronic_document, Common.Operations.link_to_document_electronic_record, Common.Operations.link_to_document_offline_document);
            itemBatchTransfer.Visible = Connection.CheckAccess(Common.Operations.move_documents) && Connection.CheckAccessAny(Common.Operations.download_document_electronic_document, Common.Operations.download_document_electronic_record);
            itemBatchAddToTray.Visible = Connection.CheckAccess(Common.Operations.use_tray);
            itemBatchAddToVirtual.Visible = Connection.CheckAccess(Common.Operations.use_virtual_folders);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The DragDataGridView that every method drives. Its VirtualMode, EditMode and event
        /// wiring are set in InitializeComponent.
        /// </summary>
        private DragDataGridView grid;
        private System.Windows.Forms.ContextMenuStrip standardMenu;
        private System.Windows.Forms.ToolStripMenuItem itemDetails;
        private System.Windows.Forms.ToolStripMenuItem itemCheckIn;
        private System.Windows.Forms.ToolStripSeparator separatorMetadataCheckin;
        private System.Windows.Forms.ToolStripMenuItem itemViewLinked;
        private System.Windows.Forms.ToolStripMenuItem itemAlert;
        private System.Windows.Forms.ToolStripMenuItem itemSetReminder;
        private System.Windows.Forms.ToolStripMenuItem itemShortcut;
        private System.Windows.Forms.ToolStripSeparator separatorHistory;
        private System.Windows.Forms.ToolStripMenuItem itemHistory;
        private System.Windows.Forms.ContextMenuStrip outboxMenu;
        private System.Windows.Forms.ToolStripMenuItem itemEditMetadata;
        private System.Windows.Forms.ToolStripMenuItem itemEditDestination;
        /// <summary>
        /// itemView is created disabled and has no Click handler.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem itemView;
        private System.Windows.Forms.ToolStripMenuItem itemSend;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem itemRemoveFromOutbox;
        private System.Windows.Forms.ContextMenuStrip sendingMenu;
        private System.Windows.Forms.ToolStripMenuItem itemPauseAll;
        private System.Windows.Forms.ToolStripMenuItem itemResumeAll;
        private System.Windows.Forms.ToolStripMenuItem itemCancelAll;
        private System.Windows.Forms.ToolStripMenuItem itemCancelPaused;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem itemClearCompleted;
        private System.Windows.Forms.ContextMenuStrip transferedMenu;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem itemClearCompleted2;
        private System.Windows.Forms.ToolStripMenuItem itemPauseSendingReceiving;
        private System.Windows.Forms.ToolStripMenuItem itemPauseReceiving;
        private System.Windows.Forms.ToolStripMenuItem itemPauseSending;
        private System.Windows.Forms.ToolStripMenuItem itemResumeSendingReceiving;
        private System.Windows.Forms.ToolStripMenuItem itemResumeReceiving;
        private System.Windows.Forms.ToolStripMenuItem itemResumeSending;
        private System.Windows.Forms.ToolStripMenuItem itemCancelSendingReceiving;
        private System.Windows.Forms.ToolStripMenuItem itemCancelReceiving;
        private System.Windows.Forms.ToolStripMenuItem itemCancelSending;
        private System.Windows.Forms.Timer selectionTimer;
        private System.Windows.Forms.ContextMenuStrip headerMenu;
        private System.Windows.Forms.ToolStripMenuItem itemEditColumns;
        private System.Windows.Forms.ContextMenuStrip batchMenu;
        private System.Windows.Forms.ToolStripMenuItem itemBatchEdit;
        /// <summary>
        /// UpdatePermissions shows or hides this separator together with itemBatchEdit.
        /// </summary>
        private System.Windows.Forms.ToolStripSeparator itemBatchSeparator;
        private System.Windows.Forms.ToolStripMenuItem itemBatchGetCopy;
        private System.Windows.Forms.ToolStripMenuItem itemBatchCheckOut;
        private System.Windows.Forms.ToolStripMenuItem itemBatchLink;
        private System.Windows.Forms.ToolStripMenuItem itemBatchTransfer;
        private System.Windows.Forms.ToolStripMenuItem itemBatchEmail;
        private System.Windows.Forms.ToolStripMenuItem itemBatchDelete;
        private System.Windows.Forms.ToolStripMenuItem itemBatchAddToTray;
        private System.Windows.Forms.ToolStripMenuItem itemBatchAddToVirtual;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;

        protected override void Dispose(bool disposing)
        {
            // components holds the menus and the timer created with it. The grid is a child
            // control and is disposed through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// VirtualMode and EditProgrammatically are what the rest of the class depends on. Values
        /// come from CellValueNeeded and return through CellValuePushed, and cells enter edit only
        /// through grid_CellMouseDown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.grid = new DragDataGridView();
            this.standardMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.itemCheckIn = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorMetadataCheckin = new System.Windows.Forms.ToolStripSeparator();
            this.itemViewLinked = new System.Windows.Forms.ToolStripMenuItem();
            this.itemAlert = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSetReminder = new System.Windows.Forms.ToolStripMenuItem();
            this.itemShortcut = new System.Windows.Forms.ToolStripMenuItem();
            this.separatorHistory = new System.Windows.Forms.ToolStripSeparator();
            this.itemHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.outboxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemEditMetadata = new System.Windows.Forms.ToolStripMenuItem();
            this.itemEditDestination = new System.Windows.Forms.ToolStripMenuItem();
            this.itemView = new System.Windows.Forms.ToolStripMenuItem();
            this.itemSend = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.itemRemoveFromOutbox = new System.Windows.Forms.ToolStripMenuItem();
            this.sendingMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemPauseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemResumeAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemCancelAll = new System.Windows.Forms.ToolStripMenuItem();
            this.itemCancelPaused = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.itemClearCompleted = new System.Windows.Forms.ToolStripMenuItem();
            this.transferedMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.itemPauseSendingReceiving = new System.Windows.Forms.ToolStripMenuItem();
            this.itemPauseReceiving = new System.Windows.Forms.ToolStripMenuItem();
            this.itemPauseSending = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.itemResumeSendingReceiving = new System.Windows.Forms.ToolStripMenuItem();
            this.itemResumeReceiving = new System.Windows.Forms.ToolStripMenuItem();
            this.itemResumeSending = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.itemCancelSendingReceiving = new System.Windows.Forms.ToolStripMenuItem();
            this.itemCancelReceiving = new System.Windows.Forms.ToolStripMenuItem();
            this.itemCancelSending = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.itemClearCompleted2 = new System.Windows.Forms.ToolStripMenuItem();
            this.selectionTimer = new System.Windows.Forms.Timer(this.components);
            this.headerMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemEditColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.batchMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.itemBatchEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.itemBatchSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.itemBatchGetCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.itemBatchCheckOut = new System.Windows.Forms.ToolStripMenuItem();
            this.itemBatchLink = new System.Windows.Forms.ToolStripMenuItem();
            this.itemBatchTransfer = new System.Windows.Forms.ToolStripMenuItem();
            this.itemBatchEmail = new System.Windows.Forms.ToolStripMenuItem();
            this.itemBatchDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.itemBatchAddToTray = new System.Windows.Forms.ToolStripMenuItem();
            this.itemBatchAddToVirtual = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.standardMenu.SuspendLayout();
            this.outboxMenu.SuspendLayout();
            this.sendingMenu.SuspendLayout();
            this.transferedMenu.SuspendLayout();
            this.headerMenu.SuspendLayout();
            this.batchMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.AllowDrop = true;
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(237, 243, 254);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(76, 76, 76);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(124, 183, 224);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.WhiteSmoke;
            this.grid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grid.BackgroundColor = System.Drawing.Color.White;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(216, 216, 215);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.FromArgb(76, 76, 76);
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(216, 216, 215);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.FromArgb(76, 76, 76);
            this.grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grid.ColumnHeadersHeight = 22;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.DragColumn = 0;
            this.grid.DragEnabled = false;
            this.grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.grid.EnableHeadersVisualStyles = false;
            this.grid.GridColor = System.Drawing.Color.FromArgb(210, 210, 209);
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Name = "grid";
            this.grid.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(76, 76, 76);
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(204, 204, 204);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.grid.RowHeadersVisible = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.FromArgb(76, 76, 76);
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(124, 183, 224);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
            this.grid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.Size = new System.Drawing.Size(400, 250);
            this.grid.StandardTab = true;
            this.grid.TabIndex = 0;
            this.grid.VirtualMode = true;
            this.grid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grid_MouseDown);
            this.grid.Enter += new System.EventHandler(this.grid_Enter);
            this.grid.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_CellMouseDown);
            this.grid.DragOver += new System.Windows.Forms.DragEventHandler(this.grid_DragOver);
            this.grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_ColumnHeaderMouseClick);
            this.grid.BeginDrag += new System.EventHandler(this.grid_BeginDrag);
            this.grid.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_CellMouseDoubleClick);
            this.grid.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_ColumnHeaderMouseClick);
            this.grid.RowContextMenuStripNeeded += new System.Windows.Forms.DataGridViewRowContextMenuStripNeededEventHandler(this.grid_RowContextMenuStripNeeded);
            this.grid.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.grid_CellValuePushed);
            this.grid.DragDrop += new System.Windows.Forms.DragEventHandler(this.grid_DragDrop);
            this.grid.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.grid_CellValueNeeded);
            this.grid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.grid_MouseUp);
            this.grid.SelectionChanged += new System.EventHandler(this.grid_SelectionChanged);
            this.grid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellContentClick);
            // 
            // standardMenu
            // 
            this.standardMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemDetails,
            this.itemCheckIn,
            this.separatorMetadataCheckin,
            this.itemViewLinked,
            this.itemAlert,
            this.itemSetReminder,
            this.itemShortcut,
            this.separatorHistory,
            this.itemHistory});
            this.standardMenu.Name = "contextMenu";
            this.standardMenu.Size = new System.Drawing.Size(213, 170);
            this.standardMenu.Opening += new System.ComponentModel.CancelEventHandler(this.standardMenu_Opening);
            // 
            // itemDetails
            // 
            this.itemDetails.Name = "itemDetails";
            this.itemDetails.Size = new System.Drawing.Size(212, 22);
            this.itemDetails.Text = "Metadata && File Properties";
            this.itemDetails.Click += new System.EventHandler(this.itemDetails_Click);
            // 
            // itemCheckIn
            // 
            this.itemCheckIn.Name = "itemCheckIn";
            this.itemCheckIn.Size = new System.Drawing.Size(212, 22);
            this.itemCheckIn.Text = "Check In Document";
            this.itemCheckIn.Click += new System.EventHandler(this.itemCheckIn_Click);
            // 
            // separatorMetadataCheckin
            // 
            this.separatorMetadataCheckin.Name = "separatorMetadataCheckin";
            this.separatorMetadataCheckin.Size = new System.Drawing.Size(209, 6);
            // 
            // itemViewLinked
            // 
            this.itemViewLinked.Name = "itemViewLinked";
            this.itemViewLinked.Size = new System.Drawing.Size(212, 22);
            this.itemViewLinked.Text = "View Linked Documents";
            this.itemViewLinked.Click += new System.EventHandler(this.itemViewLinked_Click);
            // 
            // itemAlert
            // 
            this.itemAlert.Name = "itemAlert";
            this.itemAlert.Size = new System.Drawing.Size(212, 22);
            this.itemAlert.Text = "Alert Me of Changes";
            this.itemAlert.Click += new System.EventHandler(this.itemAlert_Click);
            // 
            // itemSetReminder
            // 
            this.itemSetReminder.Name = "itemSetReminder";
            this.itemSetReminder.Size = new System.Drawing.Size(212, 22);
            this.itemSetReminder.Text = "Set a Reminder";
            this.itemSetReminder.Click += new System.EventHandler(this.itemSetReminder_Click);
            // 
            // itemShortcut
            // 
            this.itemShortcut.Name = "itemShortcut";
            this.itemShortcut.Size = new System.Drawing.Size(212, 22);
            this.itemShortcut.Text = "Create Shortcut in Folder";
            this.itemShortcut.Click += new System.EventHandler(this.itemShortcut_Click);
            // 
            // separatorHistory
            // 
            this.separatorHistory.Name = "separatorHistory";
            this.separatorHistory.Size = new System.Drawing.Size(209, 6);
            // 
            // itemHistory
            // 
            this.itemHistory.Name = "itemHistory";
            this.itemHistory.Size = new System.Drawing.Size(212, 22);
            this.itemHistory.Text = "History of Changes";
            this.itemHistory.Click += new System.EventHandler(this.itemHistory_Click);
            // 
            // outboxMenu
            // 
            this.outboxMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemEditMetadata,
            this.itemEditDestination,
            this.itemView,
            this.itemSend,
            this.toolStripMenuItem3,
            this.itemRemoveFromOutbox});
            this.outboxMenu.Name = "outboxMenu";
            this.outboxMenu.Size = new System.Drawing.Size(191, 120);
            this.outboxMenu.Opening += new System.ComponentModel.CancelEventHandler(this.outboxMenu_Opening);
            // 
            // itemEditMetadata
            // 
            this.itemEditMetadata.Name = "itemEditMetadata";
            this.itemEditMetadata.Size = new System.Drawing.Size(190, 22);
            this.itemEditMetadata.Text = "Edit Metadata";
            this.itemEditMetadata.Click += new System.EventHandler(this.itemEditMetadata_Click);
            // 
            // itemEditDestination
            // 
            this.itemEditDestination.Name = "itemEditDestination";
            this.itemEditDestination.Size = new System.Drawing.Size(190, 22);
            this.itemEditDestination.Text = "Edit Destination";
            this.itemEditDestination.Click += new System.EventHandler(this.itemEditDestination_Click);
            // 
            // itemView
            // 
            this.itemView.Enabled = false;
            this.itemView.Name = "itemView";
            this.itemView.Size = new System.Drawing.Size(190, 22);
            this.itemView.Text = "View Document";
            // 
            // itemSend
            // 
            this.itemSend.Name = "itemSend";
            this.itemSend.Size = new System.Drawing.Size(190, 22);
            this.itemSend.Text = "Send";
            this.itemSend.Click += new System.EventHandler(this.itemSend_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(187, 6);
            // 
            // itemRemoveFromOutbox
            // 
            this.itemRemoveFromOutbox.Name = "itemRemoveFromOutbox";
            this.itemRemoveFromOutbox.Size = new System.Drawing.Size(190, 22);
            this.itemRemoveFromOutbox.Text = "Remove From Outbox";
            this.itemRemoveFromOutbox.Click += new System.EventHandler(this.itemRemoveFromOutbox_Click);
            // 
            // sendingMenu
            // 
            this.sendingMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemPauseAll,
            this.itemResumeAll,
            this.itemCancelAll,
            this.itemCancelPaused,
            this.toolStripMenuItem4,
            this.itemClearCompleted});
            this.sendingMenu.Name = "transferedMenu";
            this.sendingMenu.Size = new System.Drawing.Size(236, 120);
            // 
            // itemPauseAll
            // 
            this.itemPauseAll.Name = "itemPauseAll";
            this.itemPauseAll.Size = new System.Drawing.Size(235, 22);
            this.itemPauseAll.Text = "Pause All Files I'm Sending";
            this.itemPauseAll.Click += new System.EventHandler(this.itemPauseAll_Click);
            // 
            // itemResumeAll
            // 
            this.itemResumeAll.Name = "itemResumeAll";
            this.itemResumeAll.Size = new System.Drawing.Size(235, 22);
            this.itemResumeAll.Text = "Resume All Paused Files";
            this.itemResumeAll.Click += new System.EventHandler(this.itemResumeAll_Click);
            // 
            // itemCancelAll
            // 
            this.itemCancelAll.Name = "itemCancelAll";
            this.itemCancelAll.Size = new System.Drawing.Size(235, 22);
            this.itemCancelAll.Text = "Cancel All Files I'm Sending";
            this.itemCancelAll.Click += new System.EventHandler(this.itemCancelAll_Click);
            // 
            // itemCancelPaused
            // 
            this.itemCancelPaused.Name = "itemCancelPaused";
            this.itemCancelPaused.Size = new System.Drawing.Size(235, 22);
            this.itemCancelPaused.Text = "Cancel All Paused Files";
            this.itemCancelPaused.Click += new System.EventHandler(this.itemCancelPaused_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(232, 6);
            // 
            // itemClearCompleted
            // 
            this.itemClearCompleted.Name = "itemClearCompleted";
            this.itemClearCompleted.Size = new System.Drawing.Size(235, 22);
            this.itemClearCompleted.Text = "Clear Completed And Cancelled";
            this.itemClearCompleted.Click += new System.EventHandler(this.itemClearCompleted_Click);
            // 
            // transferedMenu
            // 
            this.transferedMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripMenuItem7,
            this.toolStripSeparator1,
            this.itemClearCompleted2});
            this.transferedMenu.Name = "transferedMenu";
            this.transferedMenu.Size = new System.Drawing.Size(236, 98);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemPauseSendingReceiving,
            this.itemPauseReceiving,
            this.itemPauseSending});
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItem5.Text = "Pause";
            // 
            // itemPauseSendingReceiving
            // 
            this.itemPauseSendingReceiving.Name = "itemPauseSendingReceiving";
            this.itemPauseSendingReceiving.Size = new System.Drawing.Size(196, 22);
            this.itemPauseSendingReceiving.Text = "All Sending && Receiving";
            this.itemPauseSendingReceiving.Click += new System.EventHandler(this.itemPauseSendingReceiving_Click);
            // 
            // itemPauseReceiving
            // 
            this.itemPauseReceiving.Name = "itemPauseReceiving";
            this.itemPauseReceiving.Size = new System.Drawing.Size(196, 22);
            this.itemPauseReceiving.Text = "All Receiving";
            this.itemPauseReceiving.Click += new System.EventHandler(this.itemPauseReceiving_Click);
            // 
            // itemPauseSending
            // 
            this.itemPauseSending.Name = "itemPauseSending";
            this.itemPauseSending.Size = new System.Drawing.Size(196, 22);
            this.itemPauseSending.Text = "All Sending";
            this.itemPauseSending.Click += new System.EventHandler(this.itemPauseSending_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemResumeSendingReceiving,
            this.itemResumeReceiving,
            this.itemResumeSending});
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItem6.Text = "Resume";
            // 
            // itemResumeSendingReceiving
            // 
            this.itemResumeSendingReceiving.Name = "itemResumeSendingReceiving";
            this.itemResumeSendingReceiving.Size = new System.Drawing.Size(196, 22);
            this.itemResumeSendingReceiving.Text = "All Sending && Receiving";
            this.itemResumeSendingReceiving.Click += new System.EventHandler(this.itemResumeSendingReceiving_Click);
            // 
            // itemResumeReceiving
            // 
            this.itemResumeReceiving.Name = "itemResumeReceiving";
            this.itemResumeReceiving.Size = new System.Drawing.Size(196, 22);
            this.itemResumeReceiving.Text = "All Receiving";
            this.itemResumeReceiving.Click += new System.EventHandler(this.itemResumeReceiving_Click);
            // 
            // itemResumeSending
            // 
            this.itemResumeSending.Name = "itemResumeSending";
            this.itemResumeSending.Size = new System.Drawing.Size(196, 22);
            this.itemResumeSending.Text = "All Sending";
            this.itemResumeSending.Click += new System.EventHandler(this.itemResumeSending_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemCancelSendingReceiving,
            this.itemCancelReceiving,
            this.itemCancelSending});
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(235, 22);
            this.toolStripMenuItem7.Text = "Cancel";
            // 
            // itemCancelSendingReceiving
            // 
            this.itemCancelSendingReceiving.Name = "itemCancelSendingReceiving";
            this.itemCancelSendingReceiving.Size = new System.Drawing.Size(196, 22);
            this.itemCancelSendingReceiving.Text = "All Sending && Receiving";
            this.itemCancelSendingReceiving.Click += new System.EventHandler(this.itemCancelSendingReceiving_Click);
            // 
            // itemCancelReceiving
            // 
            this.itemCancelReceiving.Name = "itemCancelReceiving";
            this.itemCancelReceiving.Size = new System.Drawing.Size(196, 22);
            this.itemCancelReceiving.Text = "All Receiving";
            this.itemCancelReceiving.Click += new System.EventHandler(this.itemCancelReceiving_Click);
            // 
            // itemCancelSending
            // 
            this.itemCancelSending.Name = "itemCancelSending";
            this.itemCancelSending.Size = new System.Drawing.Size(196, 22);
            this.itemCancelSending.Text = "All Sending";
            this.itemCancelSending.Click += new System.EventHandler(this.itemCancelSending_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(232, 6);
            // 
            // itemClearCompleted2
            // 
            this.itemClearCompleted2.Name = "itemClearCompleted2";
            this.itemClearCompleted2.Size = new System.Drawing.Size(235, 22);
            this.itemClearCompleted2.Text = "Clear Completed And Cancelled";
            this.itemClearCompleted2.Click += new System.EventHandler(this.itemClearCompleted2_Click);
            // 
            // selectionTimer
            // 
            this.selectionTimer.Interval = 250;
            this.selectionTimer.Tick += new System.EventHandler(this.selectionTimer_Tick);
            // 
            // headerMenu
            // 
            this.headerMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemEditColumns});
            this.headerMenu.Name = "headerMenu";
            this.headerMenu.Size = new System.Drawing.Size(203, 26);
            // 
            // itemEditColumns
            // 
            this.itemEditColumns.Name = "itemEditColumns";
            this.itemEditColumns.Size = new System.Drawing.Size(202, 22);
            this.itemEditColumns.Text = "Add or Remove Columns";
            this.itemEditColumns.Click += new System.EventHandler(this.itemEditColumns_Click);
            // 
            // batchMenu
            // 
            this.batchMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemBatchEdit,
            this.itemBatchSeparator,
            this.itemBatchGetCopy,
            this.itemBatchCheckOut,
            this.itemBatchLink,
            this.itemBatchTransfer,
            this.itemBatchEmail,
            this.itemBatchDelete,
            this.toolStripMenuItem9,
            this.itemBatchAddToTray,
            this.itemBatchAddToVirtual});
            this.batchMenu.Name = "batchMenu";
            this.batchMenu.Size = new System.Drawing.Size(197, 236);
            // 
            // itemBatchEdit
            // 
            this.itemBatchEdit.Name = "itemBatchEdit";
            this.itemBatchEdit.Size = new System.Drawing.Size(196, 22);
            this.itemBatchEdit.Text = "Edit Metadata";
            this.itemBatchEdit.Click += new System.EventHandler(this.itemBatchEdit_Click);
            // 
            // itemBatchSeparator
            // 
            this.itemBatchSeparator.Name = "itemBatchSeparator";
            this.itemBatchSeparator.Size = new System.Drawing.Size(193, 6);
            // 
            // itemBatchGetCopy
            // 
            this.itemBatchGetCopy.Name = "itemBatchGetCopy";
            this.itemBatchGetCopy.Size = new System.Drawing.Size(196, 22);
            this.itemBatchGetCopy.Text = "Get a Copy";
            this.itemBatchGetCopy.Click += new System.EventHandler(this.itemBatchGetCopy_Click);
            // 
            // itemBatchCheckOut
            // 
            this.itemBatchCheckOut.Name = "itemBatchCheckOut";
            this.itemBatchCheckOut.Size = new System.Drawing.Size(196, 22);
            this.itemBatchCheckOut.Text = "Check Out Documents";
            this.itemBatchCheckOut.Click += new System.EventHandler(this.itemBatchCheckOut_Click);
            // 
            // itemBatchLink
            // 
            this.itemBatchLink.Name = "itemBatchLink";
            this.itemBatchLink.Size = new System.Drawing.Size(196, 22);
            this.itemBatchLink.Text = "Link Documents";
            this.itemBatchLink.Click += new System.EventHandler(this.itemBatchLink_Click);
            // 
            // itemBatchTransfer
            // 
            this.itemBatchTransfer.Name = "itemBatchTransfer";
            this.itemBatchTransfer.Size = new System.Drawing.Size(196, 22);
            this.itemBatchTransfer.Text = "Move/Copy Documents";
            this.itemBatchTransfer.Click += new System.EventHandler(this.itemBatchTransfer_Click);
            // 
            // itemBatchEmail
            // 
            this.itemBatchEmail.Name = "itemBatchEmail";
            this.itemBatchEmail.Size = new System.Drawing.Size(196, 22);
            this.itemBatchEmail.Text = "Email Documents";
            this.itemBatchEmail.Click += new System.EventHandler(this.itemBatchEmail_Click);
            // 
            // itemBatchDelete
            // 
            this.itemBatchDelete.Name = "itemBatchDelete";
            this.itemBatchDelete.Size = new System.Drawing.Size(196, 22);
            this.itemBatchDelete.Text = "Delete Documents";
            this.itemBatchDelete.Click += new System.EventHandler(this.itemBatchDelete_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(193, 6);
            // 
            // itemBatchAddToTray
            // 
            this.itemBatchAddToTray.Name = "itemBatchAddToTray";
            this.itemBatchAddToTray.Size = new System.Drawing.Size(196, 22);
            this.itemBatchAddToTray.Text = "Add to Tray";
            this.itemBatchAddToTray.Click += new System.EventHandler(this.itemBatchAddToTray_Click);
            // 
            // itemBatchAddToVirtual
            // 
            this.itemBatchAddToVirtual.Name = "itemBatchAddToVirtual";
            this.itemBatchAddToVirtual.Size = new System.Drawing.Size(196, 22);
            this.itemBatchAddToVirtual.Text = "Add to Virtual Folder";
            this.itemBatchAddToVirtual.Click += new System.EventHandler(this.itemBatchAddtoVirtual_Click);
            // 
            // DocumentsGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Name = "DocumentsGrid";
            this.Size = new System.Drawing.Size(400, 250);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.standardMenu.ResumeLayout(false);
            this.outboxMenu.ResumeLayout(false);
            this.sendingMenu.ResumeLayout(false);
            this.transferedMenu.ResumeLayout(false);
            this.headerMenu.ResumeLayout(false);
            this.batchMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
