/*
 * Shows one of three contexts in a single panel: an existing document (OpenDocument), one local or
 * offline file (OpenFile), or a batch of files being added (AddFiles). Each open method stores one
 * of metadataVersionId, fileInformation or filesToAdd and clears the others. SaveDetails and
 * comboSchema_SelectedIndexChanged check filesToAdd first, then fileInformation, then
 * metadataVersionId, and pass the matching call to the DocumentDetails control. comboSchema is
 * filled from the DocumentSchemaManager web service, and suspendUpdate is raised around
 * programmatic rebinding so the change handler does not reload details. The Edit/Save, Cancel,
 * navigation and close buttons switch details.EditMode and raise events to the hosting code.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using TORRIVAN.DocumentSchemaManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Panel for showing details about a document, viewing the document data directly.
    /// </summary>
    public partial class DetailsPanel : UserControl
    {
        /// <summary>
        /// Gets or sets the ID of the document metadata.
        /// </summary>
        private int metadataVersionId;

        /// <summary>
        /// Gets or sets the ID of the document.
        /// </summary>
        private int documentId;

        /// <summary>
        /// Information about the file currently shown.
        /// </summary>
        private FileInformation fileInformation;

        /// <summary>
        /// Files being added to the repository.
        /// </summary>
        private FileInformation[] filesToAdd;

        /// <summary>Flag indicating when combo update should be suspended.</summary>
        private bool suspendUpdate;

        /// <summary>Flag indicating when files should be sent when saving.</summary>
        private bool autoSend;

        /// <summary>Flag indicating whether files are added in offline mode.</summary>
        private bool offlineMode;

        /// <summary>Flag indicating whether the special schema list is used.</summary>
        private bool specialSchema;

        #region events

        /// <summary>
        /// Event triggered when panel is requested to close
        /// </summary>
        public event EventHandler ClosePanel;

        /// <summary>
        /// Event triggered when files have been added to the repository
        /// </summary>
        public event EventHandler UpdateView;

        /// <summary>
        /// Event triggered when previous file is requested
        /// </summary>
        public event EventHandler PreviousFile;

        /// <summary>
        /// Event triggered when next file is requested
        /// </summary>
        public event EventHandler NextFile;

        /// <summary>Raises the ClosePanel event.</summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event parameters.</param>
        protected void OnClosePanel(object sender, EventArgs e)
        {
            // The null check lets the panel raise the event with no subscribers without throwing;
            // the same pattern is used for the other three events.
            if (this.ClosePanel != null)
            {
                this.ClosePanel(sender, e);
            }
        }

        /// <summary>Raises the UpdateView event.</summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event parameters.</param>
        protected void OnUpdateView(object sender, EventArgs e)
        {
            // Raised by SaveDetails after every successful save, including adds that were queued
            // for sending.
            if (this.UpdateView != null)
            {
                this.UpdateView(sender, e);
            }
        }

        /// <summary>Raises the PreviousFile event.</summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event parameters.</param>
        protected void OnPreviousFile(object sender, EventArgs e)
        {
            // Handlers run synchronously inside buttonPrevious_Click, so any file they open is
            // already loaded when the click handler checks buttonEdit afterwards.
            if (this.PreviousFile != null)
            {
                this.PreviousFile(sender, e);
            }
        }

        /// <summary>Raises the NextFile event.</summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event parameters.</param>
        protected void OnNextFile(object sender, EventArgs e)
        {
            // Raised from buttonNext_Click in the same way as PreviousFile, after any pending save
            // has succeeded.
            if (this.NextFile != null)
            {
                this.NextFile(sender, e);
            }
        }
        #endregion

        #region public propeties

        /// <summary>
        /// Gets or sets a value indicating whether previous file navigation is enabled.
        /// </summary>
        /// <value><c>true</c> if previous file is enabled; otherwise, <c>false</c>.</value>
        public bool PreviousFileEnabled
        {
            // Reads and writes the button's Enabled flag directly; CloseDocument sets it false.
            get { return this.buttonPrevious.Enabled; }
            set { this.buttonPrevious.Enabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether next file navigation is enabled.
        /// </summary>
        /// <value><c>true</c> if next file is enabled; otherwise, <c>false</c>.</value>
        public bool NextFileEnabled
        {
            // Mirrors PreviousFileEnabled for the Next File button.
            get { return this.buttonNext.Enabled; }
            set { this.buttonNext.Enabled = value; }
        }

        /// <summary>
        /// Gets a value indicating whether metadata is in edit or add mode.
        /// </summary>
        public bool EditOrAddMode
        {
            // True while details is editing, and also for any batch added with autoSend even when
            // not in edit mode. For example, AddFiles(files, false, false, true) leaves EditMode
            // false but this property true.
            get { return this.details.EditMode || ((this.filesToAdd != null) && this.autoSend); }
        }
        #endregion

        #region constructor
        /// <summary>Initializes a new instance of the DetailsPanel class.</summary>
        public DetailsPanel()
        {
            // The member names are set after InitializeComponent so every DocumentSchemaItem array
            // bound later shows Name and exposes Id as SelectedValue; the (int) casts on
            // SelectedValue elsewhere depend on Id being an int.
            InitializeComponent();
            comboSchema.DisplayMember = "Name";
            comboSchema.ValueMember = "Id";
        }
        #endregion

        #region controls events

        /// <summary>Called when cancel button is clicked.</summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event parameters.</param>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Does nothing outside edit mode. It switches the panel back to view state without
            // calling SaveDetails.
            if (this.details.EditMode)
            {
                this.details.EditMode = false;
                this.buttonEdit.Text = "Edit";
                this.buttonCancel.Visible = false;
                this.comboSchema.Enabled = false;
                this.linkRequest.Visible = false;

                // For an auto-send add, cancelling closes the panel through ClosePanel, the same
                // as after a successful save in buttonEdit_Click.
                if ((this.filesToAdd != null) && this.autoSend)
                {
                    this.OnClosePanel(this, System.EventArgs.Empty);
                }
            }
        }
        #endregion

        #region private methods

        /// <summary>Populate schema combo.</summary>
        /// <param name='metadataVersionId'>Metadata version id.</param>
        private void PopulateSchemaCombo(int metadataVersionId)
        {
            // A new authenticated proxy is created for each call. Rebinding DataSource can raise
            // SelectedIndexChanged, so both callers set suspendUpdate first.
            DocumentSchemaManager service = new DocumentSchemaManager();
            Connection.AuthenticateService(service);
            this.comboSchema.DataSource = service.GetSchemaListOfDocumentType(metadataVersionId);
        }

            /// <summary>Populate schema combo.</summary>
        /// <param name='offlineMode'>True if in off line mode.</param>
        private void PopulateSchemaCombo(bool offlineMode)
        {
            DocumentSchemaManager service = new DocumentSchemaManager();
            Connection.AuthenticateService(service);
            DocumentSchemaItem[] schemas;
            // OpenFile passes info.LocalPath == null here, so a file with no local path gets the
            // offline list.
            if (offlineMode)
            {
                schemas = service.GetOfflineSchemaList();
            }
            else
            {
                schemas = service.GetElectronicSchemaList();
            }

            this.comboSchema.DataSource = schemas;
        }

        /// <summary>Populate documetn numbers combo.</summary>
        /// <param name='offlineMode'>True if in off line mode.</param>
        /// <param name='specialSchema'>True if special schema needed.</param>
        private void PopulateDocumentNumbersCombo(bool offlineMode, bool specialSchema)
        {
            DocumentSchemaManager service = new DocumentSchemaManager();
            Connection.AuthenticateService(service);
            DocumentSchemaItem[] dccs;
            // specialSchema takes precedence over offlineMode. AddFiles only sets it when online,
            // and linkRequest_LinkClicked reuses the stored flags when the list is rebuilt.
            if (specialSchema)
            {
                dccs = service.GetAllFileTypesDCCListWithSchemas();
            }
            else if (offlineMode)
            {
                dccs = service.GetOfflineDCCListWithSchemas();
            }
            else
            {
                dccs = service.GetElectronicDCCListWithSchemas();
            }

            // The list is passed through TransferManager.Instance.FilterAlreadyUsedDCC before
            // binding. The navigation handlers apply the same filter again to the list already
            // bound.
            dccs = TransferManager.Instance.FilterAlreadyUsedDCC(dccs);
            this.comboSchema.DataSource = dccs;
        }
        #endregion

        #region public methods

        /// <summary>
        /// Displays the details of a document in the panel.
        /// </summary>
        /// <param name="metadataVersionId">The ID of the document metadata.</param>
        /// <param name="documentId">The ID of the document.</param>
        public void OpenDocument(int metadataVersionId, int documentId)
        {
            // Layout is suspended while many controls change visibility, so the table is laid out
            // once at ResumeLayout.
            this.SuspendLayout();
            // Clearing fileInformation and filesToAdd makes SaveDetails and the combo handler take
            // the metadataVersionId branch. documentId is kept for linkDocument.
            this.metadataVersionId = metadataVersionId;
            this.documentId = documentId;
            this.fileInformation = null;
            this.filesToAdd = null;
            // Passes -1 as the schema argument, whereas comboSchema_SelectedIndexChanged passes
            // the id selected by the user.
            this.details.OpenDocument(metadataVersionId, -1);
            this.labelName.Text = this.details.ExtractDocumentName();
            this.labelType.Visible = true;
            this.labelMetadata.Visible = true;
            this.panelType.Visible = true;
            this.details.Visible = true;
            this.checkNotify.Visible = false;
            this.linkDocument.Visible = true;
            this.linkRequest.Visible = false;
            // Must follow details.OpenDocument, because ShowEdit and CanEdit are read from the
            // DocumentData that call loaded.
            this.buttonEdit.Visible = this.details.DocumentData.ShowEdit;
            this.buttonEdit.Enabled = this.details.DocumentData.CanEdit;
            this.buttonEdit.Text = "Edit";
            this.buttonCancel.Visible = false;

            // While suspendUpdate is true the combo handler returns at once, so binding and
            // selecting the schema does not reopen the document a second time. In this file the
            // combo is enabled only in the add context, so here it is left disabled.
            this.suspendUpdate = true;
            this.PopulateSchemaCombo(metadataVersionId);
            this.comboSchema.SelectedValue = this.details.DocumentSchemaId;
            this.suspendUpdate = false;
            this.comboSchema.Enabled = false;

            // Only the existing-document context fills and shows the summary grids; OpenFile and
            // AddFiles hide them.
            this.PopulateSummaryDetails(metadataVersionId);
            this.ResumeLayout();
        }

        /// <summary>
        /// Displays the details of a file in the panel.
        /// </summary>
        /// <param name="info">Information about the file.</param>
        /// <param name="editMode">True to open the file in edit mode.</param>
        public void OpenFile(FileInformation info, bool editMode)
        {
            this.SuspendLayout();
            // A zero metadataVersionId plus a set fileInformation sends saves and schema changes
            // to the file branch. info is dereferenced below, so it must not be null.
            this.metadataVersionId = 0;
            this.fileInformation = info;
            this.filesToAdd = null;
            this.details.OpenFile(info, -1);
            this.labelName.Text = info.DocumentName;
            this.labelType.Visible = true;
            this.labelMetadata.Visible = true;
            this.panelType.Visible = true;
            this.details.Visible = true;
            this.checkNotify.Visible = false;
            this.linkDocument.Visible = false;
            this.linkRequest.Visible = false;

            // Both branches leave the combo disabled; they differ only in the Save/Edit text and
            // whether Cancel is shown.
            this.details.EditMode = editMode;
            this.buttonEdit.Enabled = true;
            if (editMode)
            {
                this.comboSchema.Enabled = false;
                this.buttonEdit.Text = "Save";
                this.buttonEdit.Visible = true;
                this.buttonCancel.Visible = true;
            }
            else
            {
                this.comboSchema.Enabled = false;
                this.buttonEdit.Text = "Edit";
                this.buttonEdit.Visible = true;
                this.buttonCancel.Visible = false;
            }

            this.suspendUpdate = true;
            // A file already tied to a metadata version lists the schemas for that version.
            // Otherwise it gets the general offline or electronic list.
            if (info.MetadataVersionId != 0)
            {
                // Find id for documetn's schema
                this.PopulateSchemaCombo(info.MetadataVersionId);
            }
            else 
            {
                // Populate list of possible metadata
                this.PopulateSchemaCombo(info.LocalPath == null);
            }

            // details.OpenFile above sets DocumentSchemaId, so the combo is synchronised with the
            // loaded file while updates are still suspended.
            this.comboSchema.SelectedValue = this.details.DocumentSchemaId;
            this.suspendUpdate = false;
            this.labelSummary.Visible = false;
            this.summaryDCC.Visible = false;
            this.summary1.Visible = false;
            this.summary2.Visible = false;
            this.summary3.Visible = false;
            this.ResumeLayout();
        }

        /// <summary>
        /// Display the files being added to the repository.
        /// </summary>
        /// <param name="files">Files being added.</param>
        /// <param name="offlineMode">If this is offline mode.</param>
        /// <param name="editMode">True to start in edit mode.</param>
        /// <param name="autoSend">True to send the files when saving.</param>
        public void AddFiles(FileInformation[] files, bool offlineMode, bool editMode, bool autoSend)
        {
            this.SuspendLayout();
            this.metadataVersionId = 0;
            this.fileInformation = null;
            // files must hold at least one element, because files[0] is read for the schema id,
            // extension and offline check.
            this.filesToAdd = files;
            this.autoSend = autoSend;
            this.offlineMode = offlineMode;

            // register schema id
            int schemaId = files[0].DocumentSchemaId;
            // Remains true until the selection below is settled, so binding and selecting do not
            // trigger details.AddFiles through the combo handler; it is called once explicitly
            // further down.
            this.suspendUpdate = true;

            // check is special scheam is needed
            this.specialSchema = false;
            // Only online adds can need the special list, and only the first file's extension
            // decides. For example, "plan.DOCX" gives ".docx", which sets specialSchema, while
            // "scan.PDF" gives ".pdf", which does not.
            if (!offlineMode)
            {
                string ext = Path.GetExtension(files[0].LocalPath).ToLower();
                if (ext != ".pdf" && ext != ".zip")
                {
                    this.specialSchema = true;
                }
            }

            this.PopulateDocumentNumbersCombo(offlineMode, this.specialSchema);
            // A schema id of 0 means nothing is preselected. A nonzero id is only kept if it
            // appears in the filtered list now bound.
            if (schemaId != 0)
            {
                this.comboSchema.SelectedValue = schemaId;
            }

            // If nothing is selected, the first entry is chosen; when the list is empty, schemaId
            // ends up 0.
            if (this.comboSchema.SelectedValue == null)
            {
                if (this.comboSchema.Items.Count > 0)
                {
                    this.comboSchema.SelectedIndex = 0;
                    schemaId = (int)this.comboSchema.SelectedValue;
                }
                else 
                {
                    schemaId = 0;
                }
            }
            else
            {
                schemaId = (int)this.comboSchema.SelectedValue;
            }

            this.suspendUpdate = false;

            // Find Number for file name.
            string docNumber = null;

            // Only a single file passes its DocumentName as the document number; a batch passes
            // null. The combo handler uses the same rule.
            if (files.Length == 1)
            {
                docNumber = files[0].DocumentName;
            }

            // comboSchema.Text is the Name shown for the selected entry, passed along with its id.
            this.details.AddFiles(schemaId, offlineMode, docNumber, comboSchema.Text);
            this.labelName.Text = "Select Existing Document Number Assigned to You";
            this.labelType.Visible = false;
            this.labelMetadata.Visible = true;
            this.panelType.Visible = true;
            this.details.Visible = true;
            this.checkNotify.Visible = true;
            this.checkNotify.Checked = false;
            this.linkDocument.Visible = false;

            // In edit mode the number can be changed and a new one requested; in view mode both
            // are locked until Edit is clicked.
            if (editMode)
            {
                this.details.EditMode = true;
                this.buttonEdit.Enabled = true;
                this.buttonEdit.Text = "Save";
                this.buttonEdit.Visible = true;
                this.buttonCancel.Visible = true;
                this.comboSchema.Enabled = true;
                this.linkRequest.Visible = true;
            }
            else
            {
                this.buttonEdit.Enabled = true;
                this.buttonEdit.Text = "Edit";
                this.buttonEdit.Visible = true;
                this.buttonCancel.Visible = false;
                this.comboSchema.Enabled = false;
                this.linkRequest.Visible = false;
            }

            this.labelSummary.Visible = false;
            this.summaryDCC.Visible = false;
            this.summary1.Visible = false;
            this.summary2.Visible = false;
            this.summary3.Visible = false;
            this.ResumeLayout();
        }

        /// <summary>
        /// Clear the panel.
        /// </summary>
        public void CloseDocument()
        {
            // Clearing all three context fields makes SaveDetails return false and the combo
            // handler do nothing until another open call. documentId is not reset.
            this.SuspendLayout();
            this.metadataVersionId = 0;
            this.fileInformation = null;
            this.filesToAdd = null;
            this.details.Clear();
            this.labelName.Text = "No files currently selected";
            this.labelMetadata.Visible = false;
            this.panelType.Visible = false;
            this.details.Visible = false;
            this.checkNotify.Visible = false;
            this.linkDocument.Visible = false;
            this.linkRequest.Visible = false;
            this.buttonEdit.Visible = false;
            this.buttonCancel.Visible = false;
            this.PreviousFileEnabled = false;
            this.NextFileEnabled = false;
            this.labelSummary.Visible = false;
            this.summaryDCC.Visible = false;
            this.summary1.Visible = false;
            this.summary2.Visible = false;
            this.summary3.Visible = false;
            this.ResumeLayout();
        }

        /// <summary>
        /// Update the small summary.
        /// </summary>
        private void PopulateSummaryDetails(int metadataVersionId)
        {
            // Grids are cleared first so rows do not pile up when another document is opened. A
            // single service call supplies every field below.
            this.summaryDCC.Clear();
            this.summary1.Clear();
            this.summary2.Clear();
            this.summary3.Clear();

            DocumentFinderService.DocumentFinder proxy = new TORRIVAN.DocumentFinderService.DocumentFinder();
            Connection.AuthenticateService(proxy);
            DocumentFinderService.DocumentSystemFields systemFields = proxy.GetDocumentSystemDetails(metadataVersionId);
            this.summaryDCC.AddRow("DCC", systemFields.DCC);
            this.summaryDCC.AddRow("Document Title", systemFields.DocumentTitle);
            // The date is fixed to MM/dd/yyyy in the invariant culture, while the "D" and "F"
            // formats below follow the current culture.
            this.summaryDCC.AddRow("Document Date", systemFields.DocumentDate.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture));
            this.summaryDCC.AddRow("OLD-DCC", systemFields.OldDCC);

            this.summary1.AddRow("Owner", systemFields.Owner);
            this.summary1.AddRow("Location", systemFields.Location);
            this.summary1.AddRow("Version", string.Format("{0} of {1}", systemFields.Version, systemFields.LastAvailableVersion));
            this.summary1.AddRow("Document Number", systemFields.DocumentNumber);
            this.summary1.AddRow("Type of File", systemFields.Type);
            this.summary2.AddRow("Format", systemFields.Format);

            // DateTime.MinValue counts as no schedule. The row is still added with an empty value,
            // so summary2 always has the same rows.
            if (systemFields.ScheduledArchivization != DateTime.MinValue)
            {
                this.summary2.AddRow("Scheduled to be auto-archived", systemFields.ScheduledArchivization.ToString("D"));
            }
            else
            {
                this.summary2.AddRow("Scheduled to be auto-archived", string.Empty);
            }

            if (systemFields.ScheduledDestruction != DateTime.MinValue)
            {
                this.summary2.AddRow("Scheduled to be destroyed", systemFields.ScheduledDestruction.ToString("D"));
            }
            else
            {
                this.summary2.AddRow("Scheduled to be destroyed", string.Empty);
            }

            // Both values use 1024-based units. For example, 512,000 bytes gives about 0.49 MB, so
            // it shows "500 KB". 3,670,016 bytes gives exactly 3.5 MB, so it shows "3.5 MB", and
            // 1,048,576 bytes shows "1 MB" because "#,##0.#" drops a zero decimal.
            double megaBytes = systemFields.FileSize / (1024d * 1024d);
            double kiloBytes = systemFields.FileSize / 1024d;
            if (megaBytes < 1)
            {
                this.summary2.AddRow("Size", kiloBytes.ToString("#,##0") + " KB");
            }
            else
            {
                this.summary2.AddRow("Size", megaBytes.ToString("#,##0.#") + " MB");
            }

            // A null CheckOutBy is taken to mean the document is not checked out, and CheckOutDate
            // is then ignored.
            if (systemFields.CheckOutBy == null)
            {
                this.summary3.AddRow("Checked Out Date", "Document is not checked out.");
            }
            else
            {
                this.summary3.AddRow("Checked Out Date", string.Format("{0} by {1}", systemFields.CheckOutDate.ToString("F"), systemFields.CheckOutBy));
            }

            this.summary3.AddRow("Last Modified On", string.Format("{0} by {1}", systemFields.LastModifiedOn.ToString("F"), systemFields.LastModifiedBy));
            this.summary3.AddRow("Created On", string.Format("{0} by {1}", systemFields.CreatedOn.ToString("F"), systemFields.CreatedBy));
            this.labelSummary.Visible = true;
            this.summaryDCC.Visible = true;
            this.summary1.Visible = true;
            this.summary2.Visible = true;
            this.summary3.Visible = true;

            // Called after the rows are added and the grids made visible.
            this.summaryDCC.UpdateSize();
            this.summary1.UpdateSize();
            this.summary2.UpdateSize();
            this.summary3.UpdateSize();
        }
        #endregion

        #region controls events

        /// <summary>Called when edit button is clicked.</summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event parameters.</param>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            // The same button saves in edit mode and enters edit mode otherwise. Edit mode is left
            // only when SaveDetails returns true, so a failed or refused save keeps the user
            // editing.
            if (this.details.EditMode)
            {
                if (this.SaveDetails())
                {
                    this.details.EditMode = false;
                    this.buttonEdit.Text = "Edit";
                    this.buttonCancel.Visible = false;
                    this.comboSchema.Enabled = false;
                    this.linkRequest.Visible = false;

                    if ((this.filesToAdd != null) && this.autoSend)
                    {
                        this.OnClosePanel(this, EventArgs.Empty);
                    }
                }
            }
            else
            {
                // Entering edit mode unlocks the number combo and the request link only for adds;
                // existing documents and single files keep their schema fixed.
                this.details.EditMode = true;
                this.buttonEdit.Text = "Save";
                this.buttonCancel.Visible = true;

                if (this.filesToAdd != null)
                {
                    this.comboSchema.Enabled = true;
                    this.linkRequest.Visible = true;
                }
            }
        }

        /// <summary>Save file details.</summary>
        /// <returns>True if saved.</returns>
        private bool SaveDetails()
        {
            // The wait cursor is reset to Default before each return.
            Cursor.Current = Cursors.WaitCursor;
            bool ok = false;

            // Dispatch order is adds, then a single file, then an existing document; with none of
            // them set, ok stays false and nothing is raised.
            if (this.filesToAdd != null)
            {
                // An add cannot be saved without a selected number; the user is warned and the
                // save is refused.
                if (this.comboSchema.SelectedValue == null)
                {
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("You have to select a document number before adding a document", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                string schemaName = null;
                DocumentSchemaManager service = new DocumentSchemaManager();
                Connection.AuthenticateService(service);
                // The full schema list is fetched to find the item whose Id matches the selection;
                // schemaName stays null if no match exists. Both that name and the combo's display
                // text are passed on.
                DocumentSchemaItem[] schemas = service.GetSchemaList(false);
                DocumentSchemaItem schema = Array.Find<DocumentSchemaItem>(schemas, delegate(DocumentSchemaItem i)
                {
                    return i.Id == (int)this.comboSchema.SelectedValue;
                });

                if (schema != null)
                {
                    schemaName = schema.Name;
                }

                ok = this.details.SaveMetadata(this.filesToAdd, schemaName, comboSchema.Text);
            }
            else if (this.fileInformation != null)
            {
                ok = this.details.SaveMetadata(this.fileInformation, comboSchema.Text);
            }
            else if (this.metadataVersionId != 0)
            {
                ok = this.details.SaveMetadata();
            }

            // On success, the Email notify checkbox is copied to every file in the batch, whether
            // or not it is sent now.
            if (ok)
            {
                if (this.filesToAdd != null)
                {
                    foreach (FileInformation file in this.filesToAdd)
                    {
                        file.EmailNotify = this.checkNotify.Checked;
                    }
                }

                // With autoSend, a single file is checked with CheckIfCanAddDocument. A batch is
                // checked once with CheckIfCanAddDocuments before any AddDocument call, so a
                // refused check queues none of the files. A refusal returns false after
                // SaveMetadata succeeded, without raising UpdateView.
                if ((this.filesToAdd != null) && this.autoSend)
                {
                    if (this.filesToAdd.Length == 1)
                    {
                        if (!TransferManager.Instance.CheckIfCanAddDocument(this.filesToAdd[0]))
                        {
                            Cursor.Current = Cursors.Default;

                            return false;
                        }

                        TransferManager.Instance.AddDocument(this.filesToAdd[0]);
                    }
                    else
                    {
                        if (!TransferManager.Instance.CheckIfCanAddDocuments(this.filesToAdd))
                        {
                            Cursor.Current = Cursors.Default;

                            return false;
                        }

                        foreach (FileInformation file in this.filesToAdd)
                        {
                            TransferManager.Instance.AddDocument(file);
                        }
                    }
                }

                // Every successful save, whether sent or not, asks subscribers to refresh.
                this.OnUpdateView(this, EventArgs.Empty);
            }

            Cursor.Current = Cursors.Default;

            return ok;
        }


        /// <summary>Called when previous file button is clicked.</summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event parameters.</param>
        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            // Edit mode is read before the event, because the handlers may load another item into
            // details.
            bool editMode = this.details.EditMode;

            // Save current document
            if (editMode)
            {
                // Only the add and single-file contexts are saved before moving; an existing
                // document is not saved here.
                if ((this.filesToAdd != null) || (this.fileInformation != null))
                {
                    if (!this.SaveDetails())
                    {
                        // Something went wrong.
                        return;
                    }
                }
            }

            // Subscribers do the actual move; this panel only tracks the index through
            // PreviousFileEnabled and NextFileEnabled.
            this.OnPreviousFile(this, EventArgs.Empty);

            // Edit mode is carried over to the newly shown item only if its Edit/Save button is
            // visible and enabled.
            if (editMode && this.buttonEdit.Visible && this.buttonEdit.Enabled)
            {
                this.details.EditMode = true;
                this.buttonEdit.Text = "Save";
                this.buttonCancel.Visible = true;

                if (this.filesToAdd != null)
                {
                    // The bound list is filtered again without a new service call, so numbers
                    // affected by the save just made drop out of the list.
                    DocumentSchemaItem[] dccs = (DocumentSchemaItem[])this.comboSchema.DataSource;
                    dccs = TransferManager.Instance.FilterAlreadyUsedDCC(dccs);
                    this.comboSchema.DataSource = dccs;
                    this.comboSchema.Enabled = true;
                    this.linkRequest.Visible = true;
                }
            }
        }


        /// <summary>Called when next file button is clicked.</summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event parameters.</param>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            // Mirrors buttonPrevious_Click, raising NextFile instead of PreviousFile.
            bool editMode = this.details.EditMode;

            // Save current document
            if (editMode)
            {
                if ((this.filesToAdd != null) || (this.fileInformation != null))
                {
                    if (!this.SaveDetails())
                    {
                        // Something went wrong.
                        return;
                    }
                }
            }

            this.OnNextFile(this, EventArgs.Empty);

            // Same carry-over of edit mode and list refiltering as in buttonPrevious_Click.
            if (editMode && this.buttonEdit.Visible && this.buttonEdit.Enabled)
            {
                this.details.EditMode = true;
                this.buttonEdit.Text = "Save";
                this.buttonCancel.Visible = true;

                if (this.filesToAdd != null)
                {
                    DocumentSchemaItem[] dccs = (DocumentSchemaItem[])this.comboSchema.DataSource;
                    dccs = TransferManager.Instance.FilterAlreadyUsedDCC(dccs);
                    this.comboSchema.DataSource = dccs;
                    this.comboSchema.Enabled = true;
                    this.linkRequest.Visible = true;
                }
            }
        }

        /// <summary>Called when combo selection change.</summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event parameters.</param>
        private void comboSchema_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Programmatic rebinding and selection during OpenDocument, OpenFile and AddFiles are
            // ignored here.
            if (this.suspendUpdate)
            {
                return;
            }

            // SelectedValue is null when nothing is selected, for example with an empty list.
            if (this.comboSchema.SelectedValue != null)
            {
                Cursor.Current = Cursors.WaitCursor;
                // Captured and reapplied after the reload, so switching schema does not change
                // whether the user is editing.
                bool editMode = this.details.EditMode;

                // Update metadata fiels
                if (this.filesToAdd != null)
                {
                    // Offline mode is worked out from the first file's missing LocalPath here, not
                    // from the offlineMode field.
                    bool offlineMode = this.filesToAdd[0].LocalPath == null;
                    string docNumber = null;

                    if (this.filesToAdd.Length == 1)
                    {
                        docNumber = this.filesToAdd[0].DocumentName;
                    }

                    this.details.AddFiles((int)this.comboSchema.SelectedValue, offlineMode, docNumber, comboSchema.Text);
                }
                else if (this.fileInformation != null)
                {
                    this.details.OpenFile(this.fileInformation, (int)this.comboSchema.SelectedValue);
                }
                else if (this.metadataVersionId != 0)
                {
                    this.details.OpenDocument(this.metadataVersionId, (int)this.comboSchema.SelectedValue);
                }

                this.details.EditMode = editMode;
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>Called when close panel button is clicked.</summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event parameters.</param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // The close button at the top right only raises ClosePanel and does not save.
            this.OnClosePanel(this, EventArgs.Empty);
        }

        private void linkDocument_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The address is built from documentId, which only OpenDocument sets, and that is the
            // only method that shows this link. Connection.MakeAbsoluteUrl turns the relative page
            // path into a full URL before it is copied.
            string link = @"WebClient/LibraryForm.aspx?docId=" + this.documentId;
            link = Connection.MakeAbsoluteUrl(link);

            Clipboard.SetText(link);
        }

        private void linkRequest_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The dialog is opened with the same offline and special flags used to build the
            // current list. suspendUpdate is not set, so both the rebinding and the selection
            // below can run comboSchema_SelectedIndexChanged and reload details.
            RequestDCCForm form = new RequestDCCForm(this.offlineMode, this.specialSchema);
            form.Owner = MainForm.Instance;
            if (form.ShowDialog() == DialogResult.OK)
            {
                PopulateDocumentNumbersCombo(this.offlineMode, this.specialSchema);
                DocumentSchemaItem[] dccs = (DocumentSchemaItem[])this.comboSchema.DataSource;

                // The new entry is matched by Name equal to form.NewDCC; if no entry matches, the
                // selection left by rebinding stays.
                DocumentSchemaItem dcc = Array.Find<DocumentSchemaItem>(dccs, delegate(DocumentSchemaItem i)
                {
                    return i.Name == form.NewDCC;
                });

                if (dcc != null)
                {
                    this.comboSchema.SelectedItem = dcc;
                }
            }
            // A form shown with ShowDialog is not disposed on close, so it is disposed here
            // whatever the result.
            form.Dispose();
        }
        #endregion
    }
}
