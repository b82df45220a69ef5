using System;
using System.Drawing;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// Asks whether the selected documents are copied or moved, and into which folder.
    /// </summary>
    public class TransferForm : Form
    {
        private int folderId;

        private RadioButton radioCopy;
        private RadioButton radioMove;
        private Label labelFolder;
        private TextBox textFolder;
        private Button buttonBrowse;
        private Button buttonOK;
        private Button buttonCancel;

        public TransferForm()
        {
            InitializeComponent();
        }

        public bool CopyFiles
        {
            get { return radioCopy.Checked; }
        }

        public int FolderId
        {
            get { return folderId; }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            LocationPickerForm form = new LocationPickerForm(LocationPickerForm.SelectMode.FolderAddDocument);
            form.Caption = "Select the folder to copy or move the selected documents to.";
            form.Owner = this;
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                folderId = form.SelectedItemId;
                textFolder.Text = form.SelectedItemPath;
                // OK stays disabled until a folder has been chosen.
                buttonOK.Enabled = true;
            }
        }

        private void InitializeComponent()
        {
            radioCopy = new RadioButton();
            radioMove = new RadioButton();
            labelFolder = new Label();
            textFolder = new TextBox();
            buttonBrowse = new Button();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            // radioCopy
            radioCopy.AutoSize = true;
            radioCopy.Checked = true;
            radioCopy.Location = new Point(12, 12);
            radioCopy.Name = "radioCopy";
            radioCopy.Size = new Size(199, 17);
            radioCopy.TabIndex = 0;
            radioCopy.TabStop = true;
            radioCopy.Text = "Copy the selected documents";
            radioCopy.UseVisualStyleBackColor = true;

            // radioMove
            radioMove.AutoSize = true;
            radioMove.Location = new Point(12, 35);
            radioMove.Name = "radioMove";
            radioMove.Size = new Size(198, 17);
            radioMove.TabIndex = 1;
            radioMove.Text = "Move the selected documents";
            radioMove.UseVisualStyleBackColor = true;

            // labelFolder
            labelFolder.AutoSize = true;
            labelFolder.Location = new Point(9, 66);
            labelFolder.Name = "labelFolder";
            labelFolder.Size = new Size(100, 13);
            labelFolder.TabIndex = 2;
            labelFolder.Text = "Destination folder";

            // textFolder
            textFolder.Location = new Point(12, 84);
            textFolder.Name = "textFolder";
            textFolder.ReadOnly = true;
            textFolder.Size = new Size(249, 21);
            textFolder.TabIndex = 3;

            // buttonBrowse
            buttonBrowse.Location = new Point(267, 83);
            buttonBrowse.Name = "buttonBrowse";
            buttonBrowse.Size = new Size(75, 23);
            buttonBrowse.TabIndex = 4;
            buttonBrowse.Text = "Browse...";
            buttonBrowse.UseVisualStyleBackColor = true;
            buttonBrowse.Click += new EventHandler(buttonBrowse_Click);

            // buttonOK
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Enabled = false;
            buttonOK.Location = new Point(186, 122);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 5;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;

            // buttonCancel
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(267, 122);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 6;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;

            // TransferForm
            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(354, 157);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(buttonBrowse);
            Controls.Add(textFolder);
            Controls.Add(labelFolder);
            Controls.Add(radioMove);
            Controls.Add(radioCopy);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TransferForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Copy or Move Documents";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
