/*
 * A fixed dialog whose message depends on whether the selection holds files, shortcuts or both.
 * The caller reads the dialog result and AllVersions after it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// Confirms the deletion of the selected files, shortcuts or both, and asks whether all
    /// versions of the files go.
    /// </summary>
    public class DeleteForm : Form
    {
        /// <summary>What the selection holds.</summary>
        public enum DeleteMode
        {
            Both,
            Files,
            Shortcuts
        }

        private Label labelInfo;
        private CheckBox checkAllVersions;
        private Button buttonOK;
        private Button buttonCancel;

        public DeleteForm(DeleteMode mode)
        {
            InitializeComponent();
            switch (mode)
            {
                case DeleteMode.Files:
                    labelInfo.Text = "The selected documents will be deleted.";
                    break;
                case DeleteMode.Shortcuts:
                    labelInfo.Text = "The selected shortcuts will be deleted. The documents they refer to are kept.";
                    // A shortcut has no versions of its own.
                    checkAllVersions.Visible = false;
                    break;
                // Both lands here, and the all-versions box stays visible because files are
                // included.
                default:
                    labelInfo.Text = "The selected documents and shortcuts will be deleted.";
                    break;
            }
        }

        public bool AllVersions
        {
            // In Shortcuts mode the box is hidden and starts unchecked, so this stays false.
            get { return checkAllVersions.Checked; }
        }

        /// <summary>
        /// OK and Cancel close the dialog through their DialogResult values alone. There are no
        /// click handlers, so nothing is deleted by this form.
        /// </summary>
        private void InitializeComponent()
        {
            labelInfo = new Label();
            checkAllVersions = new CheckBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            // labelInfo
            labelInfo.Location = new Point(9, 9);
            labelInfo.Name = "labelInfo";
            labelInfo.Size = new Size(336, 30);
            labelInfo.TabIndex = 0;

            // checkAllVersions
            checkAllVersions.AutoSize = true;
            checkAllVersions.Location = new Point(12, 46);
            checkAllVersions.Name = "checkAllVersions";
            checkAllVersions.Size = new Size(290, 17);
            checkAllVersions.TabIndex = 1;
            checkAllVersions.Text = "Delete all versions, not only the selected ones";
            checkAllVersions.UseVisualStyleBackColor = true;

            // buttonOK
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(186, 76);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "Delete";
            buttonOK.UseVisualStyleBackColor = true;

            // buttonCancel
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(267, 76);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;

            // DeleteForm
            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(354, 111);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(checkAllVersions);
            Controls.Add(labelInfo);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DeleteForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Delete";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
