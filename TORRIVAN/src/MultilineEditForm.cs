using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// MultilineEditForm is the pop-up editor for text fields shown on more than one row. The
    /// caller places it under the cell and shows it modeless; it closes when it loses focus or a
    /// mouse press lands outside it, and then raises EndEdit so the caller can take the Value.
    /// </summary>
    public class MultilineEditForm : Form, IMessageFilter
    {
        /// <summary>
        /// Raised once the form closes, with the form as sender.
        /// </summary>
        public event EventHandler EndEdit;

        public MultilineEditForm()
        {
            InitializeComponent();
            // Under Mono the pop-up never becomes the active form, so Deactivate never comes, and
            // without a window manager the focus never leaves it: a mouse press outside it ends the edit too.
            Application.AddMessageFilter(this);
        }

        public bool PreFilterMessage(ref Message m)
        {
            // WM_LBUTTONDOWN, WM_RBUTTONDOWN, WM_MBUTTONDOWN and their non-client forms.
            if (m.Msg == 0x201 || m.Msg == 0x204 || m.Msg == 0x207 || m.Msg == 0xA1 || m.Msg == 0xA4 || m.Msg == 0xA7)
            {
                Control target = Control.FromHandle(m.HWnd);
                if (target != this && !Contains(target))
                    Close();
            }
            return false;
        }

        public int MaxLength
        {
            set { textValue.MaxLength = value; }
        }

        public string Value
        {
            get { return textValue.Text; }
            set { textValue.Text = value; }
        }

        private void MultilineEditForm_Deactivate(object sender, EventArgs e)
        {
            Close();
        }

        private void MultilineEditForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.RemoveMessageFilter(this);
            if (EndEdit != null)
                EndEdit(this, EventArgs.Empty);
        }

        #region Windows Form Designer generated code

        private TextBox textValue;

        private void InitializeComponent()
        {
            this.textValue = new TextBox();
            this.SuspendLayout();
            // 
            // textValue
            // 
            this.textValue.AcceptsReturn = true;
            this.textValue.Dock = DockStyle.Fill;
            this.textValue.ForeColor = Color.FromArgb(76, 76, 76);
            this.textValue.Multiline = true;
            this.textValue.Name = "textValue";
            this.textValue.ScrollBars = ScrollBars.Vertical;
            this.textValue.TabIndex = 0;
            // 
            // MultilineEditForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(300, 120);
            this.Controls.Add(this.textValue);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Name = "MultilineEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Deactivate += new EventHandler(this.MultilineEditForm_Deactivate);
            this.FormClosed += new FormClosedEventHandler(this.MultilineEditForm_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
