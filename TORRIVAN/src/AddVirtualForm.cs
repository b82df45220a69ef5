/*
 * Lets the user pick one of their virtual folders or type a name for a new one. The form adds
 * nothing itself: it only reports the choice through CreateNew, FolderName and SelectedFolderId.
 * LoadFolders is virtual, and labelInfo and comboFolders are protected, so a subclass can reuse
 * the dialog for another kind of folder. On load, the radio buttons are set by whether any folders
 * came back. OK closes the dialog only when the new name is non-empty and passes
 * Connection.IsTextValid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORRIVAN.VirtualFolderManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Picks one of the user's virtual folders, or names a new one. SaveSearchForm does the same
    /// for smart folders.
    /// </summary>
    public class AddVirtualForm : Form
    {
        protected Label labelInfo;
        private RadioButton radioExisting;
        protected ComboBox comboFolders;
        private RadioButton radioNew;
        private TextBox textName;
        private Button buttonOK;
        private Button buttonCancel;

        public AddVirtualForm()
        {
            InitializeComponent();
        }

        public bool CreateNew
        {
            get { return radioNew.Checked; }
        }

        public string FolderName
        {
            // Trimmed, so a name of only spaces counts as empty.
            get { return textName.Text.Trim(); }
        }

        public int SelectedFolderId
        {
            // This only has meaning when CreateNew is false; it unboxes the selected value
            // directly.
            get { return (int)comboFolders.SelectedValue; }
        }

        /// <summary>Fills the folder list with the user's virtual folders.</summary>
        protected virtual void LoadFolders()
        {
            VirtualFolderManager service = new VirtualFolderManager();
            Connection.AuthenticateService(service);
            comboFolders.ValueMember = "VirtualFolderId";
            comboFolders.DataSource = service.GetVirtualFoldersForUser();
        }

        private void AddVirtualForm_Load(object sender, EventArgs e)
        {
            LoadFolders();
            // Without folders of the user only a new one can be chosen.
            radioExisting.Enabled = comboFolders.Items.Count > 0;
            radioExisting.Checked = radioExisting.Enabled;
            radioNew.Checked = !radioExisting.Enabled;
            // Called directly because setting Checked to the value it already has raises no
            // CheckedChanged, which would leave the enabled state of the combo and text box unset.
            radio_CheckedChanged(this, EventArgs.Empty);
        }

        private void radio_CheckedChanged(object sender, EventArgs e)
        {
            comboFolders.Enabled = radioExisting.Checked;
            textName.Enabled = radioNew.Checked;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (CreateNew)
            {
                if (FolderName.Length == 0)
                {
                    MessageBox.Show(this, "Enter a name for the new folder.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    textName.Focus();
                    return;
                }
                if (!Connection.IsTextValid(FolderName))
                {
                    // An invalid name leaves the dialog open and no result set.
                    return;
                }
            }
            // Only this assignment closes the modal dialog with OK; the OK button has no
            // DialogResult of its own.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            labelInfo = new Label();
            radioExisting = new RadioButton();
            comboFolders = new ComboBox();
            radioNew = new RadioButton();
            textName = new TextBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            // labelInfo
            labelInfo.AutoSize = true;
            labelInfo.Location = new Point(9, 9);
            labelInfo.Name = "labelInfo";
            labelInfo.Size = new Size(250, 13);
            labelInfo.TabIndex = 0;
            labelInfo.Text = "Add the selected documents to a virtual folder.";

            // radioExisting
            radioExisting.AutoSize = true;
            radioExisting.Location = new Point(12, 36);
            radioExisting.Name = "radioExisting";
            radioExisting.Size = new Size(99, 17);
            radioExisting.TabIndex = 1;
            radioExisting.Text = "Existing folder";
            radioExisting.UseVisualStyleBackColor = true;
            radioExisting.CheckedChanged += new EventHandler(radio_CheckedChanged);

            // comboFolders
            comboFolders.DisplayMember = "Name";
            comboFolders.DropDownStyle = ComboBoxStyle.DropDownList;
            comboFolders.Location = new Point(130, 34);
            comboFolders.Name = "comboFolders";
            comboFolders.Size = new Size(212, 21);
            comboFolders.TabIndex = 2;

            // radioNew
            radioNew.AutoSize = true;
            radioNew.Location = new Point(12, 64);
            radioNew.Name = "radioNew";
            radioNew.Size = new Size(106, 17);
            radioNew.TabIndex = 3;
            radioNew.Text = "New folder named";
            radioNew.UseVisualStyleBackColor = true;
            radioNew.CheckedChanged += new EventHandler(radio_CheckedChanged);

            // textName
            textName.Location = new Point(130, 62);
            textName.MaxLength = 255;
            textName.Name = "textName";
            textName.Size = new Size(212, 21);
            textName.TabIndex = 4;

            // buttonOK
            buttonOK.Location = new Point(186, 98);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 5;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new EventHandler(buttonOK_Click);

            // buttonCancel
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(267, 98);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 6;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;

            // AddVirtualForm
            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(354, 133);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(textName);
            Controls.Add(radioNew);
            Controls.Add(comboFolders);
            Controls.Add(radioExisting);
            Controls.Add(labelInfo);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AddVirtualForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Add to Virtual Folder";
            Load += new EventHandler(AddVirtualForm_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
