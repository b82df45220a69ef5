/*
 * Shows a fixed, centered dialog with one line of text and no buttons or close box, so the user
 * has no control for dismissing it; other code must close it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// WaitForm is the modal notice shown while active transfers pause. It has no close box;
    /// TransferManager closes it once no transfer is still pausing.
    /// </summary>
    public class WaitForm : Form
    {
        public WaitForm()
        {
            InitializeComponent();
        }

        #region Windows Form Designer generated code

        private Label label1;

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.FromArgb(76, 76, 76);
            this.label1.Location = new Point(12, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(250, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please wait while the active transfers are paused...";
            // 
            // WaitForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(294, 53);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "WaitForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "TelneTia";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
