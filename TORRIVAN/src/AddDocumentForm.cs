/*
 * Collects the folder, document number and metadata for a file that is open in an Office
 * application, and queues it as a new document through TransferManager. The constructor loads the
 * numbers not yet used into the choice list, then runs the selection handler once so the metadata
 * panel shows that number's schema. Browsing for a folder fills in the folder, its cabinet and the
 * cabinet's default schema. Save checks the choices and the metadata, builds a FileInformation
 * from the fields and controls, and adds it only if CheckIfCanAddDocument agrees.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TORRIVAN.DocumentSchemaManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Adds a file open in an Office application as a new document: the user chooses the folder
    /// and one of his document numbers (which gives the document type) and fills in the metadata,
    /// and the temp copy is sent.
    /// </summary>
    public class AddDocumentForm : NameForm
    {
        private string filePath;
        private string tempPath;
        private string appName;
        /// <summary>
        /// Zero means no folder has been picked yet, and Save refuses that.
        /// </summary>
        private int folderId;
        private int cabinetId;

        /// <param name="filePath">The file in the application; its name becomes the document name.</param>
        /// <param name="tempPath">The copy of the file that is sent.</param>
        /// <param name="appName">The application the document is associated with.</param>
        public AddDocumentForm(string filePath, string tempPath, string appName)
        {
            this.filePath = filePath;
            this.tempPath = tempPath;
            this.appName = appName;
            InitializeComponent();
            ShowChoice("Document Number");

            EnteredName = Path.GetFileName(filePath);
            // The document name always comes from the file and cannot be typed.
            textName.ReadOnly = true;

            DocumentSchemaManager service = new DocumentSchemaManager();
            Connection.AuthenticateService(service);
            comboChoice.DisplayMember = "Name";
            comboChoice.ValueMember = "Id";
            // As on the desktop, a file that is not a PDF or ZIP takes the numbers for all file types.
            comboChoice.DataSource = TransferManager.Instance.FilterAlreadyUsedDCC(service.GetAllFileTypesDCCListWithSchemas());
            // The handler is attached after the list is bound, so it does not run during binding;
            // the direct call then applies the first item's schema.
            comboChoice.SelectedIndexChanged += new EventHandler(this.comboChoice_SelectedIndexChanged);
            comboChoice_SelectedIndexChanged(this, EventArgs.Empty);
        }

        private void comboChoice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is null when the list is empty, and the metadata panel then keeps
            // whatever schema it had.
            if (comboChoice.SelectedValue != null)
            {
                details.SetDocumentSchema((int)comboChoice.SelectedValue);
            }
        }

        /// <summary>
        /// As for files added on the desktop, choosing the folder selects its cabinet's default
        /// document type, and with it the first number of that type.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            LocationPickerForm form = new LocationPickerForm(LocationPickerForm.SelectMode.FolderAddDocument);
            form.Caption = "Select the folder to add the document to.";

            if (form.ShowDialog(this) == DialogResult.OK)
            {
                folderId = form.SelectedItemId;
                // The cabinet id is read from the same picker selection as the folder, so the two
                // always belong to the same path.
                cabinetId = form.GetSelectedNodeId(NodeType.Cabinet);
                textFolder.Text = form.SelectedItemPath;
                comboChoice.SelectedValue = form.GetDefaultSchemaForCabinet();
            }
        }

        protected override bool Save()
        {
            // Both the folder and a number are required before the metadata is checked.
            if (folderId == 0 || comboChoice.SelectedValue == null)
            {
                MessageBox.Show(this, "Please select the folder and the document number.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (!details.VerifyData())
            {
                return false;
            }

            // Each queued file gets a fresh id from the transfer manager.
            FileInformation info = new FileInformation(TransferManager.Instance.GetNextFileId());
            info.LocalPath = filePath;
            info.TempPath = tempPath;
            info.DocumentName = EnteredName;
            info.Application = appName;
            info.FolderId = folderId;
            info.CabinetId = cabinetId;
            info.ServerLocation = textFolder.Text;
            info.HasLocation = true;
            // DCC stores the shown number text, while DocumentSchemaId stores the item's Id value,
            // which the selection handler treats as a schema id.
            info.DCC = comboChoice.Text;
            info.DocumentSchemaId = (int)comboChoice.SelectedValue;
            DocumentSchemaManager service = new DocumentSchemaManager();
            Connection.AuthenticateService(service);
            // The type name is looked up by id in the full schema list, which is fetched again
            // from the server.
            info.TypeName = Array.Find(service.GetSchemaList(false), i => i.Id == info.DocumentSchemaId).Name;
            info.Metadata = details.DocumentMetadata;
            info.HasMetadata = true;

            // A refusal returns false, and nothing is queued.
            if (!TransferManager.Instance.CheckIfCanAddDocument(info))
            {
                return false;
            }

            TransferManager.Instance.AddDocument(info);
            return true;
        }

        #region Windows Form Designer generated code

        private Panel panelFolder;
        private Label labelFolder;
        private TextBox textFolder;
        private Button buttonBrowse;
        private DialogDetails details;

        private void InitializeComponent()
        {
            this.panelFolder = new Panel();
            this.labelFolder = new Label();
            this.textFolder = new TextBox();
            this.buttonBrowse = new Button();
            this.details = new DialogDetails();
            this.panelFolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFolder
            // 
            this.panelFolder.Controls.Add(this.labelFolder);
            this.panelFolder.Controls.Add(this.textFolder);
            this.panelFolder.Controls.Add(this.buttonBrowse);
            this.panelFolder.Dock = DockStyle.Top;
            this.panelFolder.Size = new Size(396, 30);
            this.panelFolder.TabIndex = 1;
            // 
            // labelFolder
            // 
            this.labelFolder.AutoSize = true;
            this.labelFolder.ForeColor = Color.FromArgb(76, 76, 76);
            this.labelFolder.Location = new Point(9, 6);
            this.labelFolder.Text = "Folder";
            // 
            // textFolder
            // 
            this.textFolder.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textFolder.ForeColor = Color.FromArgb(76, 76, 76);
            this.textFolder.Location = new Point(130, 3);
            this.textFolder.ReadOnly = true;
            this.textFolder.Size = new Size(173, 21);
            this.textFolder.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonBrowse.Location = new Point(309, 2);
            this.buttonBrowse.Size = new Size(75, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // details
            // 
            this.details.Dock = DockStyle.Fill;
            this.details.TabIndex = 2;
            // 
            // AddDocumentForm
            // 
            this.ClientSize = new Size(396, 400);
            this.Controls.Add(this.panelFolder);
            this.panelFolder.BringToFront();
            this.Controls.Add(this.details);
            this.details.BringToFront();
            this.Text = "Add Document to TelneTia";
            this.panelFolder.ResumeLayout(false);
            this.panelFolder.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
