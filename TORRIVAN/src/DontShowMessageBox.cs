/*
 * Keeps a process-wide list of message keys the user chose to hide and shows a small dialog for
 * any key not on it. Show returns OK at once for a hidden key. Otherwise it shows the dialog and
 * adds the key only when the answer is OK with the box ticked, so Cancel never hides a message.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// A message box with a "Don't show this message again" choice. A key answered OK with the
    /// choice ticked is not shown again, and answers OK, until ClearCache is called.
    /// </summary>
    public class DontShowMessageBox : Form
    {
        /// <summary>
        /// Static, so hidden keys are shared by all callers and last until ClearCache. Show adds a
        /// key only after MustShow found it absent.
        /// </summary>
        private static List<string> hiddenKeys = new List<string>();

        private DontShowMessageBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            InitializeComponent();
            this.Text = caption;
            this.labelText.Text = text;
            // Only Warning gets the warning icon; every other icon value shows the information
            // icon.
            this.pictureIcon.Image = (icon == MessageBoxIcon.Warning ? SystemIcons.Warning : SystemIcons.Information).ToBitmap();
            this.buttonCancel.Visible = buttons == MessageBoxButtons.OKCancel;
            // The label auto-sizes up to 340 pixels wide, so the height is recomputed to leave 52
            // pixels below the text for the bottom-anchored check box and buttons.
            this.ClientSize = new Size(this.ClientSize.Width, this.labelText.Bottom + 52);
        }

        /// <summary>
        /// Forgets every key answered "don't show", so each message shows again.
        /// </summary>
        public static void ClearCache()
        {
            hiddenKeys.Clear();
        }

        public static bool MustShow(string key)
        {
            return !hiddenKeys.Contains(key);
        }

        public static DialogResult Show(IWin32Window owner, string key, string text, string caption)
        {
            return Show(owner, key, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult Show(IWin32Window owner, string key, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (!MustShow(key))
            {
                return DialogResult.OK;
            }
            using (DontShowMessageBox box = new DontShowMessageBox(text, caption, buttons, icon))
            {
                DialogResult result = box.ShowDialog(owner);
                if (result == DialogResult.OK && box.checkDontShow.Checked)
                {
                    hiddenKeys.Add(key);
                }
                return result;
            }
        }

        private PictureBox pictureIcon;
        private Label labelText;
        private CheckBox checkDontShow;
        private Button buttonOK;
        private Button buttonCancel;

        private void InitializeComponent()
        {
            this.pictureIcon = new PictureBox();
            this.labelText = new Label();
            this.checkDontShow = new CheckBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            // 
            // pictureIcon
            // 
            this.pictureIcon.Location = new Point(12, 12);
            this.pictureIcon.Name = "pictureIcon";
            this.pictureIcon.Size = new Size(32, 32);
            // 
            // labelText
            // 
            this.labelText.AutoSize = true;
            this.labelText.Location = new Point(56, 14);
            this.labelText.MaximumSize = new Size(340, 0);
            this.labelText.Name = "labelText";
            // 
            // checkDontShow
            // 
            this.checkDontShow.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.checkDontShow.AutoSize = true;
            this.checkDontShow.Location = new Point(12, 124);
            this.checkDontShow.Name = "checkDontShow";
            this.checkDontShow.TabIndex = 2;
            this.checkDontShow.Text = "Don't show this message again";
            this.checkDontShow.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(246, 120);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(327, 120);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // DontShowMessageBox
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(414, 155);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.checkDontShow);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.pictureIcon);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DontShowMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
