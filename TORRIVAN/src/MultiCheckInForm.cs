/*
 * Lets the user choose, for a batch of checked-out documents, to check them in, send them to the
 * Outbox for metadata editing, or undo the check-out, and gathers each document's local file and
 * link choices. The constructor adds one grid row per entry of files and reads isOffline at the
 * same index. Browse writes the chosen path into the files array, and OK copies the link
 * checkboxes into it unless undo is chosen. The caller reads UndoCheckOut and EditMetadata once
 * the dialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// Checks in the listed checked-out documents now, sends them to the Outbox to edit their
    /// metadata first, or undoes their check-out. Each row shows the local file that goes back and
    /// the document's link options.
    /// </summary>
    public class MultiCheckInForm : Form
    {
        /// <summary>
        /// The caller's array; chosen paths and link flags are written into its entries, so the
        /// caller sees them after the dialog closes.
        /// </summary>
        private FileInformation[] files;
        /// <summary>
        /// Parallel to files. An offline entry has no local file, so Browse stays disabled for it
        /// and OK skips its file check.
        /// </summary>
        private bool[] isOffline;

        private DataGridView gridFiles;
        private DataGridViewTextBoxColumn columnDocument;
        private DataGridViewTextBoxColumn columnLocalFile;
        private DataGridViewCheckBoxColumn columnMoveLinks;
        private DataGridViewCheckBoxColumn columnAllVersions;
        private Button buttonBrowse;
        private RadioButton radioCheckIn;
        private RadioButton radioEditMetadata;
        private RadioButton radioUndo;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>The flag arrays are indexed in step with files.</summary>
        public MultiCheckInForm(FileInformation[] files, bool[] isOffline, bool[] canMarkCritical)
        {
            InitializeComponent();
            this.files = files;
            this.isOffline = isOffline;
            for (int i = 0; i < files.Length; i++)
            {
                // Values follow column order: name, local file text, then the two checkbox values
                // that OK reads back by column index.
                gridFiles.Rows.Add(files[i].DocumentName, isOffline[i] ? "(offline document, no file)" : files[i].LocalPath,
                    files[i].MoveLinks, files[i].MoveLinksAllVersions);
            }
        }

        public bool UndoCheckOut
        {
            get { return radioUndo.Checked; }
        }

        public bool EditMetadata
        {
            get { return radioEditMetadata.Checked; }
        }

        private void gridFiles_SelectionChanged(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid has no current cell, and Browse stays off then.
            buttonBrowse.Enabled = gridFiles.CurrentRow != null && !isOffline[gridFiles.CurrentRow.Index];
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            int row = gridFiles.CurrentRow.Index;
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Select the local file of " + files[row].DocumentName;
            dlg.FileName = files[row].LocalPath;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                // Set as FillCheckedOutLocations sets a recorded checked-out copy.
                files[row].LocalPath = dlg.FileName;
                files[row].HasLocation = true;
                // Row indexes match files indexes because the rows were added in files order and
                // users cannot add or delete rows.
                gridFiles.Rows[row].Cells[columnLocalFile.Index].Value = dlg.FileName;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Undoing needs neither local files nor link choices, so OK closes at once.
            if (!UndoCheckOut)
            {
                // Commits a checkbox the user just clicked, so the cell values read below hold its
                // new state.
                gridFiles.EndEdit();
                for (int i = 0; i < files.Length; i++)
                {
                    // An electronic document goes back with its local file; an offline one has none.
                    if (!isOffline[i] && (files[i].LocalPath == null || !File.Exists(files[i].LocalPath)))
                    {
                        // The check stops at the first missing file, makes that row current, which
                        // also fires SelectionChanged and enables Browse for it, and keeps the
                        // dialog open.
                        MessageBox.Show(this, "Select the local file of " + files[i].DocumentName + " to check in.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        gridFiles.CurrentCell = gridFiles.Rows[i].Cells[columnDocument.Index];
                        return;
                    }
                    // The casts expect bool cell values, as seeded by the constructor. Entries
                    // before a failing row already have their flags copied.
                    files[i].MoveLinks = (bool)gridFiles.Rows[i].Cells[columnMoveLinks.Index].Value;
                    files[i].MoveLinksAllVersions = (bool)gridFiles.Rows[i].Cells[columnAllVersions.Index].Value;
                }
            }
            // Setting DialogResult closes the modal dialog; Cancel closes it through its own
            // DialogResult.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            gridFiles = new DataGridView();
            columnDocument = new DataGridViewTextBoxColumn();
            columnLocalFile = new DataGridViewTextBoxColumn();
            columnMoveLinks = new DataGridViewCheckBoxColumn();
            columnAllVersions = new DataGridViewCheckBoxColumn();
            buttonBrowse = new Button();
            radioCheckIn = new RadioButton();
            radioEditMetadata = new RadioButton();
            radioUndo = new RadioButton();
            buttonOK = new Button();
            buttonCancel = new Button();
            ((ISupportInitialize)gridFiles).BeginInit();
            SuspendLayout();

            // gridFiles
            gridFiles.AllowUserToAddRows = false;
            gridFiles.AllowUserToDeleteRows = false;
            gridFiles.AllowUserToResizeRows = false;
            gridFiles.BackgroundColor = SystemColors.Window;
            gridFiles.Columns.AddRange(new DataGridViewColumn[] { columnDocument, columnLocalFile, columnMoveLinks, columnAllVersions });
            gridFiles.Location = new Point(12, 12);
            gridFiles.MultiSelect = false;
            gridFiles.Name = "gridFiles";
            gridFiles.RowHeadersVisible = false;
            gridFiles.Size = new Size(560, 180);
            gridFiles.TabIndex = 0;
            gridFiles.SelectionChanged += new EventHandler(gridFiles_SelectionChanged);

            // columnDocument
            columnDocument.HeaderText = "Document";
            columnDocument.Name = "columnDocument";
            columnDocument.ReadOnly = true;
            columnDocument.Width = 150;

            // columnLocalFile
            columnLocalFile.HeaderText = "Local file";
            columnLocalFile.Name = "columnLocalFile";
            columnLocalFile.ReadOnly = true;
            columnLocalFile.Width = 240;

            // columnMoveLinks
            columnMoveLinks.HeaderText = "Move links";
            columnMoveLinks.Name = "columnMoveLinks";
            columnMoveLinks.Width = 80;

            // columnAllVersions
            columnAllVersions.HeaderText = "Of all versions";
            columnAllVersions.Name = "columnAllVersions";
            columnAllVersions.Width = 87;

            // buttonBrowse
            buttonBrowse.Enabled = false;
            buttonBrowse.Location = new Point(472, 198);
            buttonBrowse.Name = "buttonBrowse";
            buttonBrowse.Size = new Size(100, 23);
            buttonBrowse.TabIndex = 1;
            buttonBrowse.Text = "Local file...";
            buttonBrowse.UseVisualStyleBackColor = true;
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);

            // radioCheckIn
            radioCheckIn.AutoSize = true;
            radioCheckIn.Checked = true;
            radioCheckIn.Location = new Point(12, 206);
            radioCheckIn.Name = "radioCheckIn";
            radioCheckIn.Size = new Size(200, 17);
            radioCheckIn.TabIndex = 2;
            radioCheckIn.TabStop = true;
            radioCheckIn.Text = "Check in the documents now";
            radioCheckIn.UseVisualStyleBackColor = true;

            // radioEditMetadata
            radioEditMetadata.AutoSize = true;
            radioEditMetadata.Location = new Point(12, 229);
            radioEditMetadata.Name = "radioEditMetadata";
            radioEditMetadata.Size = new Size(330, 17);
            radioEditMetadata.TabIndex = 3;
            radioEditMetadata.Text = "Put the documents in the Outbox to edit their metadata first";
            radioEditMetadata.UseVisualStyleBackColor = true;

            // radioUndo
            radioUndo.AutoSize = true;
            radioUndo.Location = new Point(12, 252);
            radioUndo.Name = "radioUndo";
            radioUndo.Size = new Size(330, 17);
            radioUndo.TabIndex = 4;
            radioUndo.Text = "Undo the check-out and leave the library versions unchanged";
            radioUndo.UseVisualStyleBackColor = true;

            // buttonOK
            buttonOK.Location = new Point(416, 282);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 5;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new EventHandler(buttonOK_Click);

            // buttonCancel
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(497, 282);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 6;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;

            // MultiCheckInForm
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(584, 317);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(radioUndo);
            Controls.Add(radioEditMetadata);
            Controls.Add(radioCheckIn);
            Controls.Add(buttonBrowse);
            Controls.Add(gridFiles);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MultiCheckInForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Check In Documents";
            ((ISupportInitialize)gridFiles).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
