/*
 * Lists the checked-out documents in a single-select grid and preselects the one the transfer
 * manager links to the open file. Details are shown for whichever row is selected. On save it
 * builds the transfer record for the selected version, points it at the application's file and the
 * copy to send, and passes it to the transfer manager to check in.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// Checks in a file open in an Office application as a new version of the checked-out document
    /// it came from. When that document is not known, the user picks it among the checked-out ones.
    /// </summary>
    public class CheckInDocumentForm : NameForm
    {
        private string filePath;
        private string tempPath;
        private string appName;
        private DocumentFinderService.DocumentData selectedDocument;

        /// <param name="filePath">The file in the application.</param>
        /// <param name="tempPath">The copy of the file that is sent.</param>
        /// <param name="appName">The application the document is associated with.</param>
        public CheckInDocumentForm(string filePath, string tempPath, string appName)
        {
            this.filePath = filePath;
            this.tempPath = tempPath;
            this.appName = appName;
            InitializeComponent();

            EnteredName = Path.GetFileName(filePath);
            // The shown name is the local file name and cannot be edited; only the grid choice
            // matters.
            textName.ReadOnly = true;
        }

        private void CheckInDocumentForm_Load(object sender, EventArgs e)
        {
            grid.SetSingleSelectMode();
            grid.OpenCheckedOut(DocumentsGrid.DialogMode.CheckIn);

            int documentId = TransferManager.Instance.FindCheckedOutDocument(filePath);
            // -1 means the file is linked to no checked-out document, so nothing is preselected
            // and the user must pick one.
            if (documentId != -1)
            {
                grid.GotoDocumentId(documentId);
            }
        }

        private void grid_SelectionChanged(object sender, DocumentsGrid.SelectionChangedEventArgs e)
        {
            // Save uses the latest selection. A null selection clears the details pane.
            selectedDocument = e.SelectedDocument;

            if (selectedDocument != null)
            {
                details.SetDocumentDetails(selectedDocument.MetadataVersionId, true);
            }
            else
            {
                details.Clear();
            }
        }

        protected override bool Save()
        {
            if (selectedDocument == null)
            {
                MessageBox.Show(this, "Please select the document to check in.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // CreateFiles takes an array of version ids. Only one is passed, so the first result
            // is used, and its paths are then replaced with the application's file and the copy to
            // send.
            FileInformation info = TransferManager.Instance.CreateFiles(new int[] { selectedDocument.MetadataVersionId }, appName)[0];
            info.LocalPath = filePath;
            info.TempPath = tempPath;
            TransferManager.Instance.CheckInFile(info);
            return true;
        }

        #region Windows Form Designer generated code

        private DocumentsGrid grid;
        private DialogDetails details;

        private void InitializeComponent()
        {
            this.grid = new DocumentsGrid();
            this.details = new DialogDetails();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Dock = DockStyle.Fill;
            this.grid.TabIndex = 1;
            this.grid.SelectionChanged += new EventHandler<DocumentsGrid.SelectionChangedEventArgs>(this.grid_SelectionChanged);
            // 
            // details
            // 
            this.details.Dock = DockStyle.Bottom;
            this.details.Size = new Size(600, 160);
            this.details.TabIndex = 2;
            // 
            // CheckInDocumentForm
            // 
            this.ClientSize = new Size(600, 480);
            this.Controls.Add(this.details);
            this.details.BringToFront();
            this.Controls.Add(this.grid);
            this.grid.BringToFront();
            this.Text = "Check In Document to TelneTia";
            this.Load += new EventHandler(this.CheckInDocumentForm_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
