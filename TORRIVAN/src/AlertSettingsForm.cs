/*
 * Loads the user's alert settings from the preferences service when the form opens and shows five
 * of their flags as check boxes. On OK it writes the boxes back into the same AlertSettings object
 * and sends it to the service. Any other values that object holds are sent back unchanged. Cancel
 * closes the form without calling the service.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TORRIVAN.UserPreferencesService;

namespace TORRIVAN
{
    /// <summary>
    /// AlertSettingsForm edits which changes the user's folder and document alerts report.
    /// </summary>
    public class AlertSettingsForm : Form
    {
        /// <summary>
        /// Filled in Load and reused by buttonOK_Click, so OK depends on Load having run first.
        /// </summary>
        private AlertSettings settings;

        public AlertSettingsForm()
        {
            InitializeComponent();
        }

        private void AlertSettingsForm_Load(object sender, EventArgs e)
        {
            UserPreferences service = new UserPreferences();
            Connection.AuthenticateService(service);
            settings = service.GetAlertSettings();

            checkAddedToFolder.Checked = settings.AddedToFolder;
            checkTransferedToFolder.Checked = settings.TransferedToFolder;
            checkDeletedFromFolder.Checked = settings.DeletedFromFolder;
            checkDocumentIsCheckedIn.Checked = settings.DocumentIsCheckedIn;
            checkDocumentMetadataUpdated.Checked = settings.DocumentMetadataUpdated;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The object loaded earlier is changed in place instead of building a new one.
            settings.AddedToFolder = checkAddedToFolder.Checked;
            settings.TransferedToFolder = checkTransferedToFolder.Checked;
            settings.DeletedFromFolder = checkDeletedFromFolder.Checked;
            settings.DocumentIsCheckedIn = checkDocumentIsCheckedIn.Checked;
            settings.DocumentMetadataUpdated = checkDocumentMetadataUpdated.Checked;

            UserPreferences service = new UserPreferences();
            Connection.AuthenticateService(service);
            service.SetAlertSettings(settings);

            // The result is set only after SetAlertSettings returns, so an exception from the
            // service leaves it unset.
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        private Label label1;
        private CheckBox checkAddedToFolder;
        private CheckBox checkTransferedToFolder;
        private CheckBox checkDeletedFromFolder;
        private Label label2;
        private CheckBox checkDocumentIsCheckedIn;
        private CheckBox checkDocumentMetadataUpdated;
        private Button buttonOK;
        private Button buttonCancel;

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.checkAddedToFolder = new CheckBox();
            this.checkTransferedToFolder = new CheckBox();
            this.checkDeletedFromFolder = new CheckBox();
            this.label2 = new Label();
            this.checkDocumentIsCheckedIn = new CheckBox();
            this.checkDocumentMetadataUpdated = new CheckBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label1.ForeColor = Color.FromArgb(76, 76, 76);
            this.label1.Location = new Point(6, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(200, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Alert me about my folders when";
            // 
            // checkAddedToFolder
            // 
            this.checkAddedToFolder.AutoSize = true;
            this.checkAddedToFolder.ForeColor = Color.FromArgb(76, 76, 76);
            this.checkAddedToFolder.Location = new Point(12, 32);
            this.checkAddedToFolder.Name = "checkAddedToFolder";
            this.checkAddedToFolder.Size = new Size(220, 17);
            this.checkAddedToFolder.TabIndex = 1;
            this.checkAddedToFolder.Text = "a document is added to the folder";
            this.checkAddedToFolder.UseVisualStyleBackColor = true;
            // 
            // checkTransferedToFolder
            // 
            this.checkTransferedToFolder.AutoSize = true;
            this.checkTransferedToFolder.ForeColor = Color.FromArgb(76, 76, 76);
            this.checkTransferedToFolder.Location = new Point(12, 55);
            this.checkTransferedToFolder.Name = "checkTransferedToFolder";
            this.checkTransferedToFolder.Size = new Size(220, 17);
            this.checkTransferedToFolder.TabIndex = 2;
            this.checkTransferedToFolder.Text = "a document is moved to the folder";
            this.checkTransferedToFolder.UseVisualStyleBackColor = true;
            // 
            // checkDeletedFromFolder
            // 
            this.checkDeletedFromFolder.AutoSize = true;
            this.checkDeletedFromFolder.ForeColor = Color.FromArgb(76, 76, 76);
            this.checkDeletedFromFolder.Location = new Point(12, 78);
            this.checkDeletedFromFolder.Name = "checkDeletedFromFolder";
            this.checkDeletedFromFolder.Size = new Size(220, 17);
            this.checkDeletedFromFolder.TabIndex = 3;
            this.checkDeletedFromFolder.Text = "a document is deleted from the folder";
            this.checkDeletedFromFolder.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.label2.ForeColor = Color.FromArgb(76, 76, 76);
            this.label2.Location = new Point(6, 108);
            this.label2.Name = "label2";
            this.label2.Size = new Size(200, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Alert me about my documents when";
            // 
            // checkDocumentIsCheckedIn
            // 
            this.checkDocumentIsCheckedIn.AutoSize = true;
            this.checkDocumentIsCheckedIn.ForeColor = Color.FromArgb(76, 76, 76);
            this.checkDocumentIsCheckedIn.Location = new Point(12, 131);
            this.checkDocumentIsCheckedIn.Name = "checkDocumentIsCheckedIn";
            this.checkDocumentIsCheckedIn.Size = new Size(220, 17);
            this.checkDocumentIsCheckedIn.TabIndex = 5;
            this.checkDocumentIsCheckedIn.Text = "a new version of the file is checked in";
            this.checkDocumentIsCheckedIn.UseVisualStyleBackColor = true;
            // 
            // checkDocumentMetadataUpdated
            // 
            this.checkDocumentMetadataUpdated.AutoSize = true;
            this.checkDocumentMetadataUpdated.ForeColor = Color.FromArgb(76, 76, 76);
            this.checkDocumentMetadataUpdated.Location = new Point(12, 154);
            this.checkDocumentMetadataUpdated.Name = "checkDocumentMetadataUpdated";
            this.checkDocumentMetadataUpdated.Size = new Size(220, 17);
            this.checkDocumentMetadataUpdated.TabIndex = 6;
            this.checkDocumentMetadataUpdated.Text = "the document metadata are edited";
            this.checkDocumentMetadataUpdated.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(134, 190);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 7;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(215, 190);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // AlertSettingsForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(302, 225);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkDocumentMetadataUpdated);
            this.Controls.Add(this.checkDocumentIsCheckedIn);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkDeletedFromFolder);
            this.Controls.Add(this.checkTransferedToFolder);
            this.Controls.Add(this.checkAddedToFolder);
            this.Controls.Add(this.label1);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AlertSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "My Alert Preferences";
            this.Load += new EventHandler(this.AlertSettingsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
