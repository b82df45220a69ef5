/*
 * Edits the metadata of many documents at once through the embedded DocumentDetails control, in
 * one of two modes. OpenSelection targets a library selection by id and hides the type picker. The
 * OpenFiles overloads target outbox files, fetch candidate schemas from DocumentSchemaManager, and
 * fill the type combo with a keep-each-type entry first. Changing the type reopens the details for
 * the files with that schema id, and Save passes either the selection id or the files with the
 * combo text to DocumentDetails. A successful save raises UpdateView and then ClosePanel, while
 * Cancel raises only ClosePanel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TORRIVAN.DocumentSchemaManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Panel editing the metadata of several library documents (a server selection) or outbox
    /// files at once. Only the fields ticked in the details are saved. Outbox files may also get
    /// a new document type; the first entry of the list keeps each file's own type.
    /// </summary>
    public class MultiEditPanel : UserControl
    {
        /// <summary>The library selection edited, used when files is null.</summary>
        private Guid selectionId;

        /// <summary>The outbox files edited, or null for a library selection.</summary>
        private FileInformation[] files;

        /// <summary>Set while the type list is filled, so the change is ignored.</summary>
        private bool suspendUpdate;

        /// <summary>
        /// Raised when the host should dismiss the panel, after a successful save or on Cancel.
        /// </summary>
        public event EventHandler ClosePanel;
        /// <summary>
        /// Raised only after a successful save, before ClosePanel, so the host can refresh.
        /// </summary>
        public event EventHandler UpdateView;

        public MultiEditPanel()
        {
            InitializeComponent();
            // Makes SelectedValue return a schema's Id while the list shows its Name.
            this.comboSchema.DisplayMember = "Name";
            this.comboSchema.ValueMember = "Id";
        }

        public void OpenSelection(Guid selectionId, int schemaType)
        {
            this.selectionId = selectionId;
            // A null files is what sends Save to the selection overload.
            this.files = null;
            this.panelType.Visible = false;
            this.details.OpenSelection(selectionId, schemaType, -1);
            this.details.EditMode = true;
        }

        /// <summary>
        /// Opens new outbox files, offering the offline or the electronic document types.
        /// </summary>
        public void OpenFiles(FileInformation[] files, bool offlineMode)
        {
            DocumentSchemaManager service = new DocumentSchemaManager();
            Connection.AuthenticateService(service);
            // Offline mode offers the offline schemas; otherwise it offers the electronic ones.
            OpenFiles(files, offlineMode ? service.GetOfflineSchemaList() : service.GetElectronicSchemaList());
        }

        /// <summary>
        /// Opens outbox files, offering the types of the document of oldMetadataVersionId, or only
        /// their own types when it is -1.
        /// </summary>
        public void OpenFiles(FileInformation[] files, int oldMetadataVersionId)
        {
            // Starts empty, so with -1 the combo holds only the keep entry.
            DocumentSchemaItem[] schemas = new DocumentSchemaItem[0];
            if (oldMetadataVersionId != -1)
            {
                DocumentSchemaManager service = new DocumentSchemaManager();
                Connection.AuthenticateService(service);
                schemas = service.GetSchemaListOfDocumentType(oldMetadataVersionId);
            }
            OpenFiles(files, schemas);
        }

        private void OpenFiles(FileInformation[] files, DocumentSchemaItem[] schemas)
        {
            this.files = files;
            List<DocumentSchemaItem> items = new List<DocumentSchemaItem>(schemas);
            // Its Id of -1 matches the type argument given to details.OpenFiles below, so picking
            // it again reopens the details the same way as the first open.
            DocumentSchemaItem keep = new DocumentSchemaItem();
            keep.Id = -1;
            keep.Name = "(Keep each file's document type)";
            items.Insert(0, keep);
            // Binding the list and setting the index raise SelectedIndexChanged; the flag stops
            // those events from opening the details before files are opened below.
            this.suspendUpdate = true;
            this.comboSchema.DataSource = items;
            this.comboSchema.SelectedIndex = 0;
            this.suspendUpdate = false;
            this.panelType.Visible = true;
            this.details.OpenFiles(files, -1, -1);
            this.details.EditMode = true;
        }

        private void comboSchema_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is null while nothing is selected.
            if (this.suspendUpdate || this.comboSchema.SelectedValue == null)
            {
                return;
            }
            // The cast expects the bound Id to be an int.
            this.details.OpenFiles(this.files, (int)this.comboSchema.SelectedValue, -1);
            this.details.EditMode = true;
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // With a library selection the selection id is saved against. Otherwise the files go
            // with the combo text, which is either the chosen type's name or the keep entry's
            // text.
            bool ok = this.files == null ? this.details.SaveMultiMetadata(this.selectionId) : this.details.SaveMultiMetadata(this.files, this.comboSchema.Text);
            Cursor.Current = Cursors.Default;
            // On failure the panel stays open with the edits in place.
            if (ok)
            {
                if (UpdateView != null)
                {
                    UpdateView(this, EventArgs.Empty);
                }
                // Closing reuses the Cancel handler, so ClosePanel fires once, after UpdateView.
                buttonCancel_Click(sender, e);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (ClosePanel != null)
            {
                ClosePanel(this, EventArgs.Empty);
            }
        }

        private Label labelTitle;
        private TableLayoutPanel panelType;
        private Label labelType;
        private ComboBox comboSchema;
        private DocumentDetails details;
        private FlowLayoutPanel panelButtons;
        private Button buttonSave;
        private Button buttonCancel;

        private void InitializeComponent()
        {
            this.labelTitle = new Label();
            this.panelType = new TableLayoutPanel();
            this.labelType = new Label();
            this.comboSchema = new ComboBox();
            this.details = new DocumentDetails();
            this.panelButtons = new FlowLayoutPanel();
            this.buttonSave = new Button();
            this.buttonCancel = new Button();
            this.panelType.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.BackgroundImage = LibraryImages.head_back_grey;
            this.labelTitle.Dock = DockStyle.Top;
            this.labelTitle.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new Size(400, 27);
            this.labelTitle.Text = "Edit Metadata of the Selected Files";
            this.labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelType
            // 
            this.panelType.ColumnCount = 2;
            this.panelType.ColumnStyles.Add(new ColumnStyle());
            this.panelType.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.panelType.Controls.Add(this.labelType, 0, 0);
            this.panelType.Controls.Add(this.comboSchema, 1, 0);
            this.panelType.Dock = DockStyle.Top;
            this.panelType.Name = "panelType";
            this.panelType.RowCount = 1;
            this.panelType.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.panelType.Size = new Size(400, 27);
            this.panelType.TabIndex = 1;
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Dock = DockStyle.Fill;
            this.labelType.Name = "labelType";
            this.labelType.Text = "Document Type";
            this.labelType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboSchema
            // 
            this.comboSchema.Dock = DockStyle.Fill;
            this.comboSchema.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboSchema.ForeColor = Color.FromArgb(76, 76, 76);
            this.comboSchema.Name = "comboSchema";
            this.comboSchema.TabIndex = 0;
            this.comboSchema.SelectedIndexChanged += new EventHandler(this.comboSchema_SelectedIndexChanged);
            // 
            // details
            // 
            this.details.Dock = DockStyle.Top;
            this.details.Name = "details";
            this.details.TabIndex = 2;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonSave);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = DockStyle.Top;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(400, 30);
            this.panelButtons.TabIndex = 3;
            // 
            // buttonSave
            // 
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new Size(55, 23);
            this.buttonSave.TabIndex = 0;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(55, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // MultiEditPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = SystemColors.ControlLight;
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.details);
            this.Controls.Add(this.panelType);
            this.Controls.Add(this.labelTitle);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Name = "MultiEditPanel";
            this.Size = new Size(400, 600);
            this.panelType.ResumeLayout(false);
            this.panelType.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
