/*
 * Shows the library's folders in a tree and the selected folder's documents in a single-select
 * grid. The OK button, labelled Get Copy, and the added Check Out button both go through Download.
 * Download wraps the grid's snapshot selection in a Selection and hands it to the main form's
 * get-copy or check-out path, with the application name and this form as owner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORRIVAN.DocumentManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Browses the library for an Office application and gets a copy of, or checks out, the chosen
    /// document, which is opened once downloaded.
    /// </summary>
    public class GetDocumentForm : NameForm
    {
        private string appName;

        /// <param name="appName">The application the downloaded document is associated with.</param>
        public GetDocumentForm(string appName)
        {
            this.appName = appName;
            InitializeComponent();
            panelTop.Visible = false;
            grid.SetSingleSelectMode();
        }

        private void GetDocumentForm_Load(object sender, EventArgs e)
        {
            libraryTree.PopulateLibrary(NodeType.Folder);
            libraryTree.ExpandRootNodes();
        }

        private void libraryTree_NodeSelected(object sender, LibraryTree.NodeSelectedEventArgs e)
        {
            // Only folder nodes change the grid; other node types are ignored.
            if (e.Type == NodeType.Folder)
            {
                grid.OpenFolder(e.Id, DocumentsGrid.DialogMode.Normal);
            }
        }

        protected override bool Save()
        {
            return Download(false);
        }

        private void buttonCheckOut_Click(object sender, EventArgs e)
        {
            if (Download(true))
            {
                // Check Out is not the form's OK button, so it sets DialogResult itself to close
                // the form once a document was chosen.
                DialogResult = DialogResult.OK;
            }
        }

        private bool Download(bool checkOut)
        {
            SnapshotSelection snapshot = grid.GetSnapshotSelection();
            if (snapshot == null)
            {
                MessageBox.Show(this, "Please select a document.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // With no selection the result is false, so buttonCheckOut_Click leaves
                // DialogResult unset.
                return false;
            }

            Selection selection = new Selection();
            selection.SnapshotSelection = new SnapshotSelection[] { snapshot };

            if (checkOut)
            {
                MainForm.Instance.CheckOutSelection(selection, appName, true, this);
            }
            else
            {
                MainForm.Instance.GetCopySelection(selection, appName, true, this);
            }

            // true means only that a document was selected and passed to the main form.
            return true;
        }

        #region Windows Form Designer generated code

        private SplitContainer split;
        private LibraryTree libraryTree;
        private DocumentsGrid grid;
        private Button buttonCheckOut;

        private void InitializeComponent()
        {
            this.split = new SplitContainer();
            this.libraryTree = new LibraryTree();
            this.grid = new DocumentsGrid();
            this.buttonCheckOut = new Button();
            this.split.Panel1.SuspendLayout();
            this.split.Panel2.SuspendLayout();
            this.split.SuspendLayout();
            this.SuspendLayout();
            // 
            // split
            // 
            this.split.Dock = DockStyle.Fill;
            this.split.Size = new Size(700, 439);
            this.split.Panel1.Controls.Add(this.libraryTree);
            this.split.Panel2.Controls.Add(this.grid);
            this.split.SplitterDistance = 200;
            this.split.TabIndex = 1;
            // 
            // libraryTree
            // 
            this.libraryTree.Dock = DockStyle.Fill;
            this.libraryTree.NodeSelected += new EventHandler<LibraryTree.NodeSelectedEventArgs>(this.libraryTree_NodeSelected);
            // 
            // grid
            // 
            this.grid.Dock = DockStyle.Fill;
            // 
            // buttonCheckOut
            // 
            this.buttonCheckOut.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCheckOut.Location = new Point(147, 9);
            this.buttonCheckOut.Size = new Size(75, 23);
            this.buttonCheckOut.TabIndex = 2;
            this.buttonCheckOut.Text = "Check Out";
            this.buttonCheckOut.Click += new EventHandler(this.buttonCheckOut_Click);
            // 
            // panelButtons, buttonOK
            // 
            this.panelButtons.Controls.Add(this.buttonCheckOut);
            this.buttonOK.Text = "Get Copy";
            // 
            // GetDocumentForm
            // 
            this.ClientSize = new Size(700, 480);
            this.Controls.Add(this.split);
            this.split.BringToFront();
            this.Text = "Get Document from TelneTia";
            this.Load += new EventHandler(this.GetDocumentForm_Load);
            this.split.Panel1.ResumeLayout(false);
            this.split.Panel2.ResumeLayout(false);
            this.split.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
