/*
 * Shows the watched folders held by TransferManager.Instance in a three-column list and keeps the
 * list and the manager in step. The constructor loads every folder, Add appends a new one to both
 * after a case-insensitive duplicate check, and Remove drops the selected one from both. Each
 * item's Tag holds its WatchedFolder, which is how Remove finds the object to hand back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// Lists, adds and removes the folders whose files are put in the Outbox.
    /// </summary>
    public class WatchedFoldersForm : Form
    {
        private ListView listFolders;
        private ColumnHeader columnPath;
        private ColumnHeader columnAutoDelete;
        private ColumnHeader columnStatus;
        private CheckBox checkAutoDelete;
        private Button buttonAdd;
        private Button buttonRemove;
        private Button buttonClose;

        public WatchedFoldersForm()
        {
            InitializeComponent();
            foreach (WatchedFolder folder in TransferManager.Instance.GetWatchedFolders())
            {
                AddItem(folder);
            }
        }

        private void AddItem(WatchedFolder folder)
        {
            ListViewItem item = new ListViewItem(folder.FolderPath);
            item.SubItems.Add(folder.AutoDelete ? "Yes" : "No");
            // A folder that cannot be watched (e.g. it no longer exists) is kept but not watched.
            item.SubItems.Add(folder.Watching ? "Watching" : "Not watched");
            item.Tag = folder;
            listFolders.Items.Add(item);
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = "Select a folder to watch. Files put in it are added to the Outbox.";
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // A folder watched twice would queue each of its files twice.
                foreach (WatchedFolder existing in TransferManager.Instance.GetWatchedFolders())
                {
                    // The third argument makes the match ignore case, so C:\Data and c:\data count
                    // as the same folder.
                    if (string.Compare(existing.FolderPath, dlg.SelectedPath, true) == 0)
                    {
                        MessageBox.Show(this, "This folder is already watched.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                WatchedFolder folder = new WatchedFolder(dlg.SelectedPath);
                // The checkbox is read only at the moment of adding, so it sets AutoDelete for
                // this one folder and leaves those already listed unchanged.
                folder.AutoDelete = checkAutoDelete.Checked;
                TransferManager.Instance.AddWatchedFolder(folder);
                AddItem(folder);
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // Indexing [0] needs a selection; the Remove button is enabled only while an item is
            // selected, and MultiSelect is off, so exactly one exists here.
            ListViewItem item = listFolders.SelectedItems[0];
            TransferManager.Instance.RemoveWatchedFolder((WatchedFolder)item.Tag);
            item.Remove();
        }

        private void listFolders_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on deselection too, which keeps Remove disabled whenever nothing is selected.
            buttonRemove.Enabled = listFolders.SelectedItems.Count > 0;
        }

        private void InitializeComponent()
        {
            listFolders = new ListView();
            columnPath = new ColumnHeader();
            columnAutoDelete = new ColumnHeader();
            columnStatus = new ColumnHeader();
            checkAutoDelete = new CheckBox();
            buttonAdd = new Button();
            buttonRemove = new Button();
            buttonClose = new Button();
            SuspendLayout();

            // listFolders
            listFolders.Columns.AddRange(new ColumnHeader[] { columnPath, columnAutoDelete, columnStatus });
            listFolders.FullRowSelect = true;
            listFolders.HideSelection = false;
            listFolders.Location = new Point(12, 12);
            listFolders.MultiSelect = false;
            listFolders.Name = "listFolders";
            listFolders.Size = new Size(450, 180);
            listFolders.TabIndex = 0;
            listFolders.UseCompatibleStateImageBehavior = false;
            listFolders.View = View.Details;
            listFolders.SelectedIndexChanged += new EventHandler(listFolders_SelectedIndexChanged);

            // columnPath
            columnPath.Text = "Folder";
            columnPath.Width = 270;

            // columnAutoDelete
            columnAutoDelete.Text = "Delete after sending";
            columnAutoDelete.Width = 110;

            // columnStatus
            columnStatus.Text = "Status";
            columnStatus.Width = 66;

            // checkAutoDelete
            checkAutoDelete.AutoSize = true;
            checkAutoDelete.Location = new Point(12, 204);
            checkAutoDelete.Name = "checkAutoDelete";
            checkAutoDelete.Size = new Size(270, 17);
            checkAutoDelete.TabIndex = 1;
            checkAutoDelete.Text = "Delete the files of an added folder once they are sent";
            checkAutoDelete.UseVisualStyleBackColor = true;

            // buttonAdd
            buttonAdd.Location = new Point(12, 232);
            buttonAdd.Name = "buttonAdd";
            buttonAdd.Size = new Size(75, 23);
            buttonAdd.TabIndex = 2;
            buttonAdd.Text = "Add...";
            buttonAdd.UseVisualStyleBackColor = true;
            buttonAdd.Click += new EventHandler(buttonAdd_Click);

            // buttonRemove
            buttonRemove.Enabled = false;
            buttonRemove.Location = new Point(93, 232);
            buttonRemove.Name = "buttonRemove";
            buttonRemove.Size = new Size(75, 23);
            buttonRemove.TabIndex = 3;
            buttonRemove.Text = "Remove";
            buttonRemove.UseVisualStyleBackColor = true;
            buttonRemove.Click += new EventHandler(buttonRemove_Click);

            // buttonClose
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.Location = new Point(387, 232);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(75, 23);
            buttonClose.TabIndex = 4;
            buttonClose.Text = "Close";
            buttonClose.UseVisualStyleBackColor = true;

            // WatchedFoldersForm
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonClose;
            ClientSize = new Size(474, 267);
            Controls.Add(buttonClose);
            Controls.Add(buttonRemove);
            Controls.Add(buttonAdd);
            Controls.Add(checkAutoDelete);
            Controls.Add(listFolders);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WatchedFoldersForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Watched Folders";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
