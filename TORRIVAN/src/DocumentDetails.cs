/*
 * Shows one document's metadata as rows in a virtual-mode grid, with an optional check box column,
 * a header column and a value column. Each Open method fetches field definitions and a
 * DocumentData from a service or TransferManager, sets the shared flags checkBoxes, checkData,
 * highlight and withTitleDate, and then calls PopulateRowsAndColumns to build one row per field.
 * Cell values are never stored in the grid: CellValueNeeded reads them from document.DataColumns,
 * or from editData in edit mode, at each field's ColumnIndex. Turning EditMode on unlocks the
 * editable value cells, and edits come back through CellValuePushed. The SaveMetadata and
 * SaveMultiMetadata overloads then validate and convert them through ExtractFields before sending
 * them to the DocumentManager service or writing them into FileInformation objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORRIVAN.DocumentFinderService;
using DocumentManager = TORRIVAN.DocumentManagerService.DocumentManager;
using FieldWithValue = TORRIVAN.DocumentManagerService.FieldWithValue;
using DocumentSchemaManager = TORRIVAN.DocumentSchemaManagerService.DocumentSchemaManager;
using SyvaZo.TelneTia.DataObjects;
using FieldTypes = TORRIVAN.DocumentFinderService.FieldTypes;

namespace TORRIVAN {
    public partial class DocumentDetails : UserControl {
        /// <summary>
        /// Lets grid_CellEnter queue EditCell with BeginInvoke, so the edit starts after the grid
        /// has finished its own cell change.
        /// </summary>
        private delegate void EditCellDelegate(int rowIndex);

        /// <summary>
        /// Constructs a DocumentDetails.
        /// </summary>
        public DocumentDetails() {
            // The styles are built after InitializeComponent because they copy the grid's designer
            // styles, and those must exist first.
            InitializeComponent();
            // Used for value cells that can be edited in edit mode. The white background marks
            // them against the striped read-only rows.
            this.editableCellStyle = new DataGridViewCellStyle(this.grid.RowsDefaultCellStyle);
            this.editableCellStyle.BackColor = Color.White;
            this.editableCellStyle.SelectionBackColor = Color.White;

            // Each highlight style copies the matching row style and only makes the font bold. A
            // highlighted row therefore keeps its stripe colour.
            this.highlightCellStyle = new DataGridViewCellStyle(this.grid.RowsDefaultCellStyle);
            this.highlightCellStyle.Font = new Font(this.grid.DefaultCellStyle.Font, FontStyle.Bold);

            this.altHighlightCellStyle = new DataGridViewCellStyle(this.grid.AlternatingRowsDefaultCellStyle);
            this.altHighlightCellStyle.Font = new Font(this.grid.DefaultCellStyle.Font, FontStyle.Bold);
        }

        /// <summary>
        /// Opens the specifed document.
        /// </summary>
        /// <param name="metadataVersionId">ID of the metadata version.</param>
        /// <param name="schemaTemplate">Template schema to use. If -1, use the schema of the document.</param>
        public void OpenDocument(int metadataVersionId, int schemaTemplate) {
            // Opens a stored document version. Title and date are not among the service's columns,
            // so they are fetched separately and added as two system rows.
            this.grid.Rows.Clear();
            this.editMode = false;

            DocumentFinder finder = new DocumentFinder();
            Connection.AuthenticateService(finder);

            ColumnsWithValues docData;
            if (schemaTemplate == -1) {
                docData = finder.GetDocumentDetails(metadataVersionId);
            } else {
                docData = finder.GetDocumentDetailsForSchema(metadataVersionId, schemaTemplate);
            }
            // Only the first entry of DocumentValues is used, so the service must return at least
            // one.
            int schemaId = docData.DocumentValues[0].DocumentSchemaId;

            DocumentManager dm = new DocumentManagerService.DocumentManager();
            Connection.AuthenticateService(dm);
            // GetTitleAndDate returns an array with the title at index 0 and the date at index 1.
            object[] titleAndDate = dm.GetTitleAndDate(null, metadataVersionId);
            // DateTime.MinValue is treated as "no date" and becomes null, so the cell shows
            // nothing instead of the minimum date.
            if ((DateTime)titleAndDate[1] == DateTime.MinValue) {
                titleAndDate[1] = null;
            }

            List<FieldDefinition> fieldDefs = new List<FieldDefinition>();

            // The title and date rows are required in the document's own schema. In edit mode
            // their headers get the " *" marker.
            FieldDefinition titleField = new FieldDefinition();
            titleField.AllowEdit = true;
            titleField.DisplayFormat = new DisplayFormat();
            titleField.HeaderText = SystemFieldsInfo.GetHeaderName((int)SystemFieldType.DocumentTitle);
            titleField.InitialValue = titleAndDate[0];
            titleField.IsSystem = true;
            titleField.NotRequiredInSchemas = new int[] { };
            titleField.RequiredInSchemas = new int[] { schemaId };
            titleField.SystemFieldId = (int)SystemFieldType.DocumentTitle;
            titleField.Type = FieldTypes.Text;
            fieldDefs.Add(titleField);

            FieldDefinition dateField = new FieldDefinition();
            dateField.AllowEdit = true;
            dateField.DisplayFormat = new DisplayFormat();
            dateField.DisplayFormat.DateOrNegativeFormat = "MM/dd/yyyy";
            dateField.HeaderText = SystemFieldsInfo.GetHeaderName((int)SystemFieldType.DocumentDate);
            dateField.InitialValue = titleAndDate[1];
            dateField.IsSystem = true;
            dateField.NotRequiredInSchemas = new int[] { };
            dateField.RequiredInSchemas = new int[] { schemaId };
            dateField.SystemFieldId = (int)SystemFieldType.DocumentDate;
            dateField.Type = FieldTypes.Date;
            fieldDefs.Add(dateField);

            // Numbers ColumnIndex by position so that fields[i] reads DataColumns[i]. For example,
            // title is 0, date is 1 and the first schema column becomes 2.
            fieldDefs.AddRange(docData.Columns);
            for (int i = 0; i < fieldDefs.Count; i++) {
                fieldDefs[i].ColumnIndex = i;
            }
            this.fields = fieldDefs.ToArray();

            // Title and date are put in front of the service values in the same order as their
            // definitions, so values and definitions stay aligned.
            List<object> data = new List<object>();
            data.Add(titleAndDate[0]);
            data.Add(titleAndDate[1]);
            data.AddRange(docData.DocumentValues[0].DataColumns);
            docData.DocumentValues[0].DataColumns = data.ToArray();
            this.document = docData.DocumentValues[0];

            // The document name can't be edited here, even when the service marks it editable.
            foreach (FieldDefinition fieldDef in fields) {
                if (fieldDef.IsSystem && fieldDef.SystemFieldId == (int)SystemFieldType.DocumentName) {
                    fieldDef.AllowEdit = false;
                }
            }

            // With a template, the document takes the template's schema id. That changes which
            // fields show as required and which schema id is sent on save.
            if (schemaTemplate != -1) {
                document.DocumentSchemaId = schemaTemplate;
            }

            this.checkBoxes = false;
            this.checkData = null;
            this.highlight = false;
            this.withTitleDate = true;
            PopulateRowsAndColumns();

            // With title and date added, rows 0 and 1 stay hidden until EditMode is turned on.
            // PopulateRowsAndColumns has already left them out of the height.
            this.grid.Rows[0].Visible = false;
            this.grid.Rows[1].Visible = false;
        }

        /// <summary>
        /// Opens the specifed file.
        /// </summary>
        /// <param name="info">Information about the file.</param>
        /// <param name="schemaTemplate">Template schema to use. If -1, use the schema of the file.</param>
        public void OpenFile(FileInformation info, int schemaTemplate) {
            // Reads a file's metadata through TransferManager instead of the document services. No
            // title or date rows are added.
            this.grid.Rows.Clear();
            this.editMode = false;

            ColumnsWithValues docData;
            if (schemaTemplate == -1) {
                docData = TransferManager.Instance.GetFileDetails(info);
            } else {
                docData = TransferManager.Instance.GetFileDetailsForSchema(info, schemaTemplate);
            }
            this.fields = docData.Columns;
            this.document = docData.DocumentValues[0];

            // A document name that is a system field is made required in the file's own schema.
            // This sets the header's " *" marker and the empty-value check in ExtractFields.
            foreach (FieldDefinition fieldDef in fields) {
                if (fieldDef.IsSystem && fieldDef.SystemFieldId == (int)SystemFieldType.DocumentName) {
                    fieldDef.RequiredInSchemas = new int[] { document.DocumentSchemaId };
                }
            }

            this.checkBoxes = false;
            this.checkData = null;
            this.highlight = false;
            this.withTitleDate = false;
            PopulateRowsAndColumns();
        }

        /// <summary>
        /// Opens a blank metadata form.
        /// </summary>
        public void AddFiles(int schemaTemplate, bool offlineMode, string documentName, string dcc) {
            // Builds a blank form for new files from a schema's field list. A schemaTemplate of 0
            // gives an empty form with no fields.
            this.grid.Rows.Clear();
            this.editMode = false;

            DocumentSchemaManager dsm = new DocumentSchemaManager();
            Connection.AuthenticateService(dsm);

            DocumentManager dm = new DocumentManager();
            Connection.AuthenticateService(dm);

            if (schemaTemplate != 0) {
                DocumentSchemaManagerService.FieldDefinition[] schemaFields = dsm.GetDocumentSchemaFields(schemaTemplate);

                // Title and date defaults come from the dcc argument with version 0. A minimum
                // date becomes null, as in OpenDocument.
                object[] titleAndDate = dm.GetTitleAndDate(dcc, 0);
                if ((DateTime)titleAndDate[1] == DateTime.MinValue) {
                    titleAndDate[1] = null;
                }

                List<FieldDefinition> fieldDefs = new List<FieldDefinition>();

                // In offline mode the document name is the first editable row, and documentName is
                // its initial value.
                if (offlineMode) {
                    FieldDefinition nameField = new FieldDefinition();
                    nameField.AllowEdit = true;
                    nameField.DisplayFormat = new DisplayFormat();
                    nameField.HeaderText = SystemFieldsInfo.GetHeaderName((int)SystemFieldType.DocumentName);
                    nameField.InitialValue = documentName;
                    nameField.IsSystem = true;
                    nameField.NotRequiredInSchemas = new int[] { };
                    nameField.RequiredInSchemas = new int[] { schemaTemplate };
                    nameField.SystemFieldId = (int)SystemFieldType.DocumentName;
                    nameField.Type = FieldTypes.Text;
                    fieldDefs.Add(nameField);
                }

                FieldDefinition titleField = new FieldDefinition();
                titleField.AllowEdit = true;
                titleField.DisplayFormat = new DisplayFormat();
                titleField.HeaderText = SystemFieldsInfo.GetHeaderName((int)SystemFieldType.DocumentTitle);
                titleField.InitialValue = titleAndDate[0];
                titleField.IsSystem = true;
                titleField.NotRequiredInSchemas = new int[] { };
                titleField.RequiredInSchemas = new int[] { schemaTemplate };
                titleField.SystemFieldId = (int)SystemFieldType.DocumentTitle;
                titleField.Type = FieldTypes.Text;
                fieldDefs.Add(titleField);

                FieldDefinition dateField = new FieldDefinition();
                dateField.AllowEdit = true;
                dateField.DisplayFormat = new DisplayFormat();
                dateField.DisplayFormat.DateOrNegativeFormat = "MM/dd/yyyy";
                dateField.HeaderText = SystemFieldsInfo.GetHeaderName((int)SystemFieldType.DocumentDate);
                dateField.InitialValue = titleAndDate[1];
                dateField.IsSystem = true;
                dateField.NotRequiredInSchemas = new int[] { };
                dateField.RequiredInSchemas = new int[] { schemaTemplate };
                dateField.SystemFieldId = (int)SystemFieldType.DocumentDate;
                dateField.Type = FieldTypes.Date;
                fieldDefs.Add(dateField);

                // The OLDDCC row is added only when the user has copy_documents access. It allows
                // at most 12 characters and is listed as not required in the template.
                if (Connection.CheckAccess(Common.Operations.copy_documents)) {
                    FieldDefinition oldDCCField = new FieldDefinition();
                    oldDCCField.AllowEdit = true;
                    oldDCCField.DisplayFormat = new DisplayFormat();
                    oldDCCField.MaxCharCount = 12;
                    oldDCCField.HeaderText = SystemFieldsInfo.GetHeaderName((int)SystemFieldType.OLDDCC);
                    oldDCCField.InitialValue = string.Empty;
                    oldDCCField.IsSystem = true;
                    oldDCCField.NotRequiredInSchemas = new int[] { schemaTemplate };
                    oldDCCField.RequiredInSchemas = new int[] { };
                    oldDCCField.SystemFieldId = (int)SystemFieldType.OLDDCC;
                    oldDCCField.Type = FieldTypes.Text;
                    fieldDefs.Add(oldDCCField);
                }

                // Schema fields come from the schema manager service and are converted to
                // finder-service definitions, so every row uses the same type.
                foreach (DocumentSchemaManagerService.FieldDefinition schemaField in schemaFields) {
                    fieldDefs.Add(StructureConverter.ConvertFieldDefinition(schemaField));
                }
                // ColumnIndex is renumbered by position, so each value below lands at its own
                // row's index.
                for (int i = 0; i < fieldDefs.Count; i++) {
                    fieldDefs[i].ColumnIndex = i;
                }
                this.fields = fieldDefs.ToArray();
            } else {
                this.fields = new FieldDefinition[] { };
            }

            // Starts a new document whose values are taken from each field's InitialValue.
            this.document = new DocumentData();
            this.document.DocumentSchemaId = schemaTemplate;
            this.document.DataColumns = new object[fields.Length];
            for (int i = 0; i < fields.Length; i++) {
                object fieldValue = fields[i].InitialValue;
                // An int[] initial value holds dropdown choice ids. They are matched against the
                // menu items for the field, and ids with no match are dropped. For example, ids
                // {3, 9} on a menu that only has 3 give a single choice.
                if (fieldValue is int[]) {
                    int[] ids = (int[])fieldValue;
                    DocumentSchemaManagerService.DropdownFieldChoice[] choices = dsm.GetDropDownMenuItems(fields[i].MetadataFieldId);
                    var filteredChoices = new List<DropdownFieldChoice>();
                    for (int j = 0; j < ids.Length; j++) {
                        var choice = Array.Find(choices, ch => ch.Id == ids[j]);
                        if (choice != null) {
                            var newChoice = new DropdownFieldChoice();
                            newChoice.Id = choice.Id;
                            newChoice.Value = choice.Value;
                            filteredChoices.Add(newChoice);
                        }
                    }
                    fieldValue = filteredChoices.ToArray();
                } else if (fieldValue is DateTime && !fields[i].IsSystem) {
                    fieldValue = DateTime.Now;
                }
                document.DataColumns[fields[i].ColumnIndex] = fieldValue;
            }

            this.checkBoxes = false;
            this.checkData = null;
            this.highlight = false;
            this.withTitleDate = false;
            PopulateRowsAndColumns();
        }

        /// <summary>
        /// Opens the intersection of the documents of the specified selection.
        /// </summary>
        /// <param name="selectionId">Selection to intersect.</param>
        /// <param name="schemaTemplate">Template document schema. Use -1 for no template.</param>
        /// <param name="metadataTemplate">Template metadata version. Use -1 for no template.</param>
        public void OpenSelection(Guid selectionId, int schemaTemplate, int metadataTemplate) {
            // Opens the merged metadata of every document in a selection. Check boxes let the user
            // choose which fields are written back.
            this.grid.Rows.Clear();
            this.editMode = false;

            DocumentFinder finder = new DocumentFinder();
            Connection.AuthenticateService(finder);

            // The schema and metadata templates are passed straight to the service, where -1 means
            // no template.
            ColumnsWithValues docData = finder.GetMergedDocuments(selectionId, schemaTemplate, metadataTemplate);
            this.fields = docData.Columns;
            this.document = docData.DocumentValues[0];

            this.checkBoxes = true;
            // One flag per field, indexed by ColumnIndex. All flags start false, so a field is
            // saved only after its box is ticked.
            this.checkData = new bool[fields.Length];
            this.highlight = false;
            this.withTitleDate = false;
            PopulateRowsAndColumns();
        }

        /// <summary>
        /// Works like OpenSelection, but merges local files through TransferManager instead of a
        /// server selection.
        /// </summary>
        public void OpenFiles(FileInformation[] files, int schemaTemplate, int metadataTemplate) {
            this.grid.Rows.Clear();
            this.editMode = false;

            ColumnsWithValues docData = TransferManager.Instance.GetMultipleFileDetails(files, schemaTemplate, metadataTemplate);
            this.fields = docData.Columns;
            this.document = docData.DocumentValues[0];

            this.checkBoxes = true;
            this.checkData = new bool[fields.Length];
            this.highlight = false;
            this.withTitleDate = false;
            PopulateRowsAndColumns();
        }

        /// <summary>
        /// Populates the grid with rows and columns based on current fields.
        /// </summary>
        private void PopulateRowsAndColumns() {
            // Columns are rebuilt every time because their count depends on checkBoxes. The value
            // column is then at index 2 with check boxes and at 1 without.
            grid.Rows.Clear();
            grid.Columns.Clear();

            if (checkBoxes) {
                DataGridViewColumn checkBoxColumn = new DataGridViewColumn();
                checkBoxColumn.CellTemplate = new DataGridViewCheckBoxCell();
                // The check box column is read-only, so the grid never toggles it itself.
                // grid_CellContentClick flips checkData, and CellValueNeeded shows the new state.
                checkBoxColumn.ReadOnly = true;
                grid.Columns.Add(checkBoxColumn);
            }

            DataGridViewColumn headerColumn = new DataGridViewColumn();
            headerColumn.CellTemplate = new DataGridViewTextBoxCell();
            headerColumn.ReadOnly = true;
            grid.Columns.Add(headerColumn);

            DataGridViewColumn valueColumn = new DataGridViewColumn();
            valueColumn.CellTemplate = new DataGridViewTextBoxCell();
            valueColumn.ReadOnly = true;
            // Only the value column fills the remaining width. The other columns are sized to
            // their content below.
            valueColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            grid.Columns.Add(valueColumn);

            for (int i = 0; i < fields.Length; i++) {
                FieldDefinition def = fields[i];

                // CellFactory picks the cell type for the field's type. EditCell later reads the
                // definition back through IFieldCell.
                DataGridViewCell dataCell = CellFactory.CreateCellForField(def);
                DataGridViewRow dataRow = new DataGridViewRow();

                // Highlighting applies only in OpenMetadataChanges and to fields marked
                // IsHighlighted. Even rows take the plain bold style and odd rows the alternating
                // one, so the stripes still line up.
                if (this.highlight && def.IsHighlighted) {
                    if (i % 2 == 0) {
                        dataRow.DefaultCellStyle = highlightCellStyle;
                    } else {
                        dataRow.DefaultCellStyle = altHighlightCellStyle;
                    }
                }

                if (checkBoxes) {
                    dataRow.Cells.Add(new DataGridViewCheckBoxCell());
                }

                dataRow.Cells.Add(new DataGridViewTextBoxCell());
                dataRow.Cells.Add(dataCell);

                grid.Rows.Add(dataRow);
            }

            // Column 0 is the header column, or the check box column when check boxes are shown.
            // In that case the header column 1 is sized as well.
            grid.AutoResizeColumn(0);
            if (checkBoxes) {
                grid.AutoResizeColumn(1);
            }
            grid.Columns[checkBoxes ? 2 : 1].MinimumWidth = 100;

            // The control is sized to fit every row without scrolling. The two hidden title and
            // date rows are left out. For example, 10 fields with title and date at a row height
            // of 22 give 8 * 22 + 4 = 180.
            int rows = fields.Length;
            if (withTitleDate) {
                rows -= 2;
            }
            this.Height = rows * grid.RowTemplate.Height + 4;
        }

        /// <summary>
        /// Empties the grid only. fields and document keep their last values.
        /// </summary>
        public void Clear() {
            grid.Rows.Clear();
            grid.Columns.Clear();
        }

        #region Grid events

        /// <summary>
        /// In virtual mode the grid asks for each value here while painting.
        /// </summary>
        private void grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e) {
            if (checkBoxes && e.ColumnIndex == 0) {
                // Check box state is read by the field's ColumnIndex, not by the row number.
                e.Value = checkData[fields[e.RowIndex].ColumnIndex];
            } else if (e.ColumnIndex == (checkBoxes ? 1 : 0)) {
                FieldDefinition fieldDef = fields[e.RowIndex];
                string header = fieldDef.HeaderText;
                // The " *" marker appears only in edit mode, on editable fields that are required
                // in the current schema.
                if (fieldDef.AllowEdit && editMode) {
                    if (Array.Exists(fieldDef.RequiredInSchemas, delegate(int id) { return id == document.DocumentSchemaId; })) {
                        header += " *";
                    }
                }
                e.Value = header;
            } else {
                // In edit mode values come from editData, which the EditMode setter points at the
                // same array as document.DataColumns.
                if (editMode) {
                    e.Value = editData[fields[e.RowIndex].ColumnIndex];
                } else {
                    e.Value = document.DataColumns[fields[e.RowIndex].ColumnIndex];
                }
            }
        }

        /// <summary>
        /// Set while EditCell changes CurrentCell. That change raises CellEnter again, and the flag
        /// stops it from queueing a second EditCell.
        /// </summary>
        private bool inEditCell = false;

        private void grid_CellEnter(object sender, DataGridViewCellEventArgs e) {
            if (!this.inEditCell) {
                // A click on the header column also edits the row's value cell. Only the check box
                // column is skipped.
                if (!checkBoxes || e.ColumnIndex != 0) {
                    // Unless edit mode has opened the row's value cell, it is read-only and
                    // nothing happens.
                    if (!this.grid.Rows[e.RowIndex].Cells[checkBoxes ? 2 : 1].ReadOnly) {
                        this.BeginInvoke(new EditCellDelegate(EditCell), e.RowIndex);
                    }
                }
            }
        }

        /// <summary>
        /// When a cell is clicked and no multiline editor is shown, act as if the cell is entered again.
        /// </summary>
        private void grid_CellClick(object sender, DataGridViewCellEventArgs e) {
            // While the multiline editor is open, clicks do not start another edit.
            if (!this.multilineEditShown) {
                grid_CellEnter(sender, e);
            }
        }

        /// <summary>
        /// Starts editing the cell of the specified row. Multiline text fields are edited in a larger editor.
        /// </summary>
        /// <param name="rowIndex">Row of the cell to edit.</param>
        private void EditCell(int rowIndex) {
            // Mono raises CellClick in the same press as CellEnter, so one click queues two calls.
            if (this.multilineEditShown) {
                return;
            }
            // Holds off grid_CellEnter while CurrentCell is moved to the value cell below.
            this.inEditCell = true;

            // Editing always targets the value column, whichever column was clicked.
            this.grid.CurrentCell = this.grid.Rows[rowIndex].Cells[checkBoxes ? 2 : 1];
            bool useMultilineEditor = false;
            IFieldCell cell = this.grid.CurrentCell as IFieldCell;
            if (cell != null) {
                // Text fields whose display format has more than one row get the multiline editor.
                // All other cells are edited in place.
                if (cell.FieldDefinition.Type == FieldTypes.Text) {
                    if (cell.FieldDefinition.DisplayFormat.Rows > 1) {
                        useMultilineEditor = true;
                    }
                }
            }

            if (useMultilineEditor) {
                // The editor opens just under the cell, with its right edge at the cell's right
                // edge and at least the cell's width. For example, a cell ending at x 600 and y
                // 300 with a 300-wide form puts the form at left 300, top 300.
                Rectangle cellRect = this.grid.GetCellDisplayRectangle(this.grid.CurrentCell.ColumnIndex, this.grid.CurrentCell.RowIndex, true);
                cellRect = this.grid.RectangleToScreen(cellRect);

                MultilineEditForm form = new MultilineEditForm();
                if (form.Width < cellRect.Width) {
                    form.Width = cellRect.Width;
                }
                form.Top = cellRect.Bottom;
                form.Left = cellRect.Right - form.Width;
                form.MaxLength = cell.FieldDefinition.MaxCharCount;
                form.Value = (string)this.grid.CurrentCell.Value;
                form.EndEdit += form_EndEdit;
                // The editor is not modal. multilineEditShown blocks further edits until
                // form_EndEdit clears it.
                form.Show();

                this.multilineEditShown = true;
            } else {
                // BeginEdit(false) opens the editing control without selecting its contents.
                this.grid.BeginEdit(false);
            }

            this.inEditCell = false;
        }

        /// <summary>
        /// When the multiline editor closes, set the value in the grid to the new value.
        /// </summary>
        private void form_EndEdit(object sender, EventArgs e) {
            // Setting the value of a virtual-mode cell raises CellValuePushed, so the text reaches
            // editData. This works only while CurrentCell is still the cell that opened the
            // editor.
            MultilineEditForm form = (MultilineEditForm)sender;
            this.grid.CurrentCell.Value = form.Value;
            this.multilineEditShown = false;
        }

        private void grid_CellValuePushed(object sender, DataGridViewCellValueEventArgs e) {
            // Stores the edit at the field's ColumnIndex. Because editData is
            // document.DataColumns, the document's values change directly.
            editData[fields[e.RowIndex].ColumnIndex] = e.Value;
        }

        private void grid_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            // The designer wires this to both the click and the double-click content events. It
            // flips the field's flag in checkData.
            if (checkBoxes && e.ColumnIndex == 0) {
                int index = fields[e.RowIndex].ColumnIndex;
                checkData[index] = !checkData[index];
            }
        }

        /// <summary>
        /// The three styles are created once in the constructor and shared by all rows.
        /// </summary>
        private DataGridViewCellStyle editableCellStyle;
        private DataGridViewCellStyle highlightCellStyle;
        private DataGridViewCellStyle altHighlightCellStyle;

        #endregion

        #region Edit mode

        private bool editMode;
        private object[] editData;

        /// <summary>
        /// Gets or sets whether the metadata can be edited.
        /// </summary>
        public bool EditMode {
            get {
                return editMode;
            }
            set {
                // The setter acts only when the value changes. Setting the current value again
                // does nothing.
                if (value == true && editMode == false) {
                    // Cells are unlocked before editMode is set. The Refresh below then repaints
                    // headers and values in edit form.
                    StartEditMode();
                    this.editMode = true;
                    // editData is the document's own array, not a copy.
                    this.editData = document.DataColumns;

                    // The title and date rows are shown and the height grows by two rows. The
                    // branch below reverses this.
                    if (withTitleDate) {
                        this.grid.Rows[0].Visible = true;
                        this.grid.Rows[1].Visible = true;
                        this.Height += 2 * grid.RowTemplate.Height;
                    }
                    // Required markers change the header widths, so the header column is sized
                    // again.
                    this.grid.AutoResizeColumn(checkBoxes ? 1 : 0);
                    this.grid.Refresh();
                } else if (value == false && editMode == true) {
                    EndEditMode();
                    this.editMode = false;
                    this.editData = null;

                    if (withTitleDate) {
                        this.grid.Rows[0].Visible = false;
                        this.grid.Rows[1].Visible = false;
                        this.Height -= 2 * grid.RowTemplate.Height;
                    }
                    this.grid.AutoResizeColumn(checkBoxes ? 1 : 0);
                    this.grid.Refresh();
                }
            }
        }

        /// <summary>
        /// Returns "&lt;unknown name&gt;" when there is no document name field or its value is
        /// null.
        /// </summary>
        public string ExtractDocumentName() {
            object name = this.ExtractSystemField(SystemFieldType.DocumentName);
            if (name == null) {
                return "<unknown name>";
            }
            return (string)name;
        }

        /// <summary>
        /// Reads DataColumns at the field's position in fields. OpenDocument and AddFiles number
        /// ColumnIndex to match those positions. Returns null when no system field of that kind
        /// exists.
        /// </summary>
        public object ExtractSystemField(SystemFieldType field) {
            for (int i = 0; i < fields.Length; i++) {
                if (fields[i].IsSystem && fields[i].SystemFieldId == (int)field) {
                    return document.DataColumns[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the live document. Values edited in edit mode are already in its DataColumns.
        /// </summary>
        public DocumentData DocumentData {
            get {
                return document;
            }
        }

        public int DocumentSchemaId {
            get {
                return document.DocumentSchemaId;
            }
        }

        /// <summary>
        /// Includes the hidden title and date rows.
        /// </summary>
        public int RowCount {
            get {
                return this.grid.RowCount;
            }
        }

        /// <summary>
        /// Makes the value column editable but keeps non-editable fields locked. Editable cells get
        /// the white style.
        /// </summary>
        private void StartEditMode() {
            int valueColumn = checkBoxes ? 2 : 1;
            // Mono keeps every cell of a read-only column read-only, so the column opens and the
            // cells that stay closed are set one by one.
            this.grid.Columns[valueColumn].ReadOnly = false;
            // Row i matches fields[i], because PopulateRowsAndColumns adds rows in the order of
            // fields.
            for (int i = 0; i < fields.Length; i++) {
                if (fields[i].AllowEdit) {
                    this.grid.Rows[i].Cells[valueColumn].ReadOnly = false;
                    this.grid.Rows[i].Cells[valueColumn].Style = editableCellStyle;
                } else {
                    this.grid.Rows[i].Cells[valueColumn].ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Locks the value column again. Clearing the style lets the row's default or alternating
        /// style show again.
        /// </summary>
        private void EndEditMode() {
            int valueColumn = checkBoxes ? 2 : 1;
            this.grid.Columns[valueColumn].ReadOnly = true;
            for (int i = 0; i < fields.Length; i++) {
                if (fields[i].AllowEdit) {
                    this.grid.Rows[i].Cells[valueColumn].ReadOnly = true;
                    this.grid.Rows[i].Cells[valueColumn].Style = null;
                }
            }
        }

        #endregion

        #region Save

        /// <summary>
        /// Saves a stored document in two service calls: the metadata first, then title and date.
        /// It needs EditMode to be on, because ExtractFields reads editData.
        /// </summary>
        public bool SaveMetadata() {
            FieldWithValue[] metadata = ExtractFields();
            // null means validation failed and the user has already been told.
            if (metadata == null) {
                return false;
            }
            DocumentManager dm = new DocumentManager();
            Connection.AuthenticateService(dm);
            try {
                dm.SetMetadata(document.MetadataVersionId, document.DocumentSchemaId, ExtractDocumentName(), metadata, false);
                // Title and date are read from the system rows that OpenDocument added.
                dm.UpdateTitleAndDate(document.MetadataVersionId, (string)ExtractSystemField(SystemFieldType.DocumentTitle),
                    (DateTime)ExtractSystemField(SystemFieldType.DocumentDate), null);
                return true;
            } catch (Exception e) {
                // An exception from either call is reported and the method returns false.
                DocumentsGrid.ReportSaveError(e);
            }
            return false;
        }

        /// <summary>
        /// Writes the validated metadata into the FileInformation and does not call a service.
        /// </summary>
        public bool SaveMetadata(FileInformation info, string schemaName) {
            FieldWithValue[] metadata = ExtractFields();
            if (metadata == null) {
                return false;
            }
            info.DocumentSchemaId = document.DocumentSchemaId;
            info.TypeName = schemaName;
            info.Metadata = metadata;
            // The name is taken from the form only when the file has no local path.
            if (info.LocalPath == null) {
                info.DocumentName = ExtractDocumentName();
            }
            info.DocumentTitle = (string)ExtractSystemField(SystemFieldType.DocumentTitle);
            info.DocumentDate = (DateTime)ExtractSystemField(SystemFieldType.DocumentDate);
            info.OldDCC = (string)ExtractSystemField(SystemFieldType.OLDDCC);
            info.HasMetadata = true;
            return true;
        }

        /// <summary>
        /// Copies the same validated metadata array and the dcc into every file in the list.
        /// </summary>
        public bool SaveMetadata(FileInformation[] files, string schemaName, string dcc) {
            FieldWithValue[] metadata = ExtractFields();
            if (metadata == null) {
                return false;
            }
            foreach (FileInformation info in files) {
                info.DocumentSchemaId = document.DocumentSchemaId;
                info.TypeName = schemaName;
                info.Metadata = metadata;
                if (info.LocalPath == null) {
                    info.DocumentName = ExtractDocumentName();
                }
                info.DCC = dcc;
                info.DocumentTitle = (string)ExtractSystemField(SystemFieldType.DocumentTitle);
                info.DocumentDate = (DateTime)ExtractSystemField(SystemFieldType.DocumentDate);
                info.OldDCC = (string)ExtractSystemField(SystemFieldType.OLDDCC);
                info.HasMetadata = true;
            }
            return true;
        }

        /// <summary>
        /// Saves the ticked fields to every document in the selection with one service call. Errors
        /// are reported the same way as in the single-document save.
        /// </summary>
        public bool SaveMultiMetadata(Guid selectionId) {
            FieldWithValue[] metadata = ExtractFields();
            if (metadata == null) {
                return false;
            }
            DocumentManager dm = new DocumentManager();
            Connection.AuthenticateService(dm);
            try {
                dm.SetMultiMetadata(selectionId, document.DocumentSchemaId, metadata);
                return true;
            } catch (Exception e) {
                DocumentsGrid.ReportSaveError(e);
            }
            return false;
        }

        public bool SaveMultiMetadata(FileInformation[] files, string typeName) {
            FieldWithValue[] metadata = ExtractFields();
            if (metadata == null) {
                return false;
            }
            // TransferManager returns the first field still missing a value across the files, or
            // null. If a field is missing, a warning is shown and nothing is written.
            FieldDefinition missingField = TransferManager.Instance.CheckMissingMultiMetadata(files,
                fields, document.DocumentSchemaId, metadata);
            if (missingField != null) {
                MessageBox.Show(string.Format("Missing metadata value for field {0}.", missingField.HeaderText), "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            TransferManager.Instance.SetMultiMetadata(files, fields, document.DocumentSchemaId, typeName, metadata);
            return true;
        }

        /// <summary>
        /// Builds the values to save and checks them. Returns null as soon as a required value is
        /// empty or a string fails Connection.IsTextValid.
        /// </summary>
        private FieldWithValue[] ExtractFields() {
            List<FieldWithValue> fieldValues = new List<FieldWithValue>();
            foreach (FieldDefinition fieldDef in fields) {
                // With check boxes, only ticked fields are included.
                if (!checkBoxes || checkData[fieldDef.ColumnIndex]) {
                    FieldWithValue fieldVal = CreateFieldWithValue(fieldDef);
                    object value = fieldVal.FieldValue;
                    // Empty means null, an empty string, or an empty id array. An empty dropdown
                    // becomes an empty array in CreateFieldWithValue before this check.
                    if (value == null || (value is string && (string)value == string.Empty) ||
                            (value is int[] && ((int[])value).Length == 0)) {
                        if (Array.Exists(fieldDef.RequiredInSchemas, schemaId => schemaId == document.DocumentSchemaId)) {
                            MessageBox.Show(string.Format("Missing metadata value for field {0}.", fieldDef.HeaderText), "Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return null;
                        }
                    }
                    if (value is string && !Connection.IsTextValid((string)value)) {
                        return null;
                    }
                    // System fields are checked but left out of the result. The save methods read
                    // title, date and name separately through ExtractSystemField.
                    if (!fieldDef.IsSystem) {
                        fieldValues.Add(fieldVal);
                    }
                }
            }
            return fieldValues.ToArray();
        }

        /// <summary>
        /// Converts a field definition and its edited value to a field with value.
        /// </summary>
        /// <param name="field">Field to convert</param>
        /// <returns>A converted field.</returns>
        private FieldWithValue CreateFieldWithValue(FieldDefinition field) {
            // System fields are identified by SystemFieldId and schema fields by MetadataFieldId.
            FieldWithValue fieldVal = new FieldWithValue();
            if (field.IsSystem) {
                fieldVal.FieldId = field.SystemFieldId;
            } else {
                fieldVal.FieldId = field.MetadataFieldId;
            }
            // Reads from editData, so it must be called while edit mode is on.
            object value = editData[field.ColumnIndex];
            // Dropdown values become just their ids. For example, choices with Id 3 and Id 7 give
            // {3, 7}.
            if (value is DropdownFieldChoice[]) {
                DropdownFieldChoice[] choices = (DropdownFieldChoice[])value;
                int[] ids = new int[choices.Length];
                for (int i = 0; i < choices.Length; i++) {
                    ids[i] = choices[i].Id;
                }
                value = ids;
            }
            fieldVal.FieldValue = value;
            return fieldVal;
        }

        #endregion

        #region Metadata changes

        /// <summary>
        /// Shows a document version with its changed fields in bold. This is the only form that
        /// sets highlight.
        /// </summary>
        public void OpenMetadataChanges(int metadataVersionId) {
            this.grid.Rows.Clear();
            this.editMode = false;

            DocumentFinder finder = new DocumentFinder();
            Connection.AuthenticateService(finder);
            ColumnsWithValues docData = finder.GetDocumentDetailsWithChanges(metadataVersionId);

            this.fields = docData.Columns;
            this.document = docData.DocumentValues[0];

            this.checkBoxes = false;
            this.checkData = null;
            this.highlight = true;
            this.withTitleDate = false;
            PopulateRowsAndColumns();
        }

        #endregion

        #region Fields

        /// <summary>
        /// fields[i] describes grid row i, and its ColumnIndex points into document.DataColumns.
        /// </summary>
        private FieldDefinition[] fields;
        private DocumentData document;

        private bool checkBoxes;
        /// <summary>
        /// Exists only when checkBoxes is set. It is indexed by ColumnIndex and read by
        /// ExtractFields.
        /// </summary>
        private bool[] checkData;

        private bool highlight;
        /// <summary>
        /// When set, rows 0 and 1 are title and date, and they are visible only in edit mode.
        /// </summary>
        private bool withTitleDate;

        /// <summary>
        /// Set when EditCell shows the multiline editor and cleared in form_EndEdit.
        /// </summary>
        private bool multilineEditShown;

        #endregion
    }
}
