/*
 * A fixed About dialog that fills its two labels from the application's product name and version;
 * OK is both accept and cancel button, so Enter and Escape close it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// AboutForm shows the product's name and version.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();

            labelProduct.Text = Application.ProductName;
            labelVersion.Text = "Version " + Application.ProductVersion;
        }

        #region Windows Form Designer generated code

        private Label labelProduct;
        private Label labelVersion;
        private Button buttonOK;

        private void InitializeComponent()
        {
            this.labelProduct = new Label();
            this.labelVersion = new Label();
            this.buttonOK = new Button();
            this.SuspendLayout();
            // 
            // labelProduct
            // 
            this.labelProduct.AutoSize = true;
            this.labelProduct.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.labelProduct.ForeColor = Color.FromArgb(76, 76, 76);
            this.labelProduct.Location = new Point(12, 15);
            this.labelProduct.Name = "labelProduct";
            this.labelProduct.Size = new Size(60, 13);
            this.labelProduct.TabIndex = 0;
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.ForeColor = Color.FromArgb(76, 76, 76);
            this.labelVersion.Location = new Point(12, 38);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(60, 13);
            this.labelVersion.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(187, 70);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // AboutForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new Size(274, 105);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelProduct);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
