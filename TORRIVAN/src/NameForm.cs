using System;
using System.Drawing;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// Base of the library and Office dialogs: a name row and an optional choice row at the top, OK
    /// and Cancel at the bottom. Derived forms fill the space between and hide what they do not use.
    /// </summary>
    public class NameForm : Form
    {
        public NameForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The name as entered, trimmed.
        /// </summary>
        protected string EnteredName
        {
            get { return textName.Text.Trim(); }
            set { textName.Text = value; }
        }

        /// <summary>
        /// Shows the choice row under the name row, with the given label.
        /// </summary>
        protected void ShowChoice(string label)
        {
            labelChoice.Text = label;
            labelChoice.Visible = true;
            comboChoice.Visible = true;
            panelTop.Height = 66;
        }

        /// <summary>
        /// Fills the space between the top rows and the buttons with the given control, in a form
        /// of the given client size.
        /// </summary>
        protected void AddContent(Control content, int width, int height)
        {
            content.Dock = DockStyle.Fill;
            Controls.Add(content);
            content.BringToFront();
            ClientSize = new Size(width, height);
        }

        /// <summary>
        /// For an object the user may not edit: nothing can be changed and OK is disabled.
        /// </summary>
        protected void SetReadOnly()
        {
            textName.ReadOnly = true;
            comboChoice.Enabled = false;
            buttonOK.Enabled = false;
        }

        /// <summary>
        /// A hidden or read-only name box is not checked. Otherwise the name must not be empty and
        /// must pass Connection.IsTextValid, which shows its own message.
        /// </summary>
        protected bool CheckName()
        {
            if (!textName.Visible || textName.ReadOnly)
            {
                return true;
            }

            if (EnteredName.Length == 0)
            {
                MessageBox.Show(this, "Please enter a name.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textName.Focus();
                return false;
            }

            return Connection.IsTextValid(EnteredName);
        }

        /// <summary>
        /// Runs when OK is clicked and the name has passed its check. The form closes only when
        /// this gives true.
        /// </summary>
        protected virtual bool Save()
        {
            return true;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (CheckName() && Save())
            {
                DialogResult = DialogResult.OK;
            }
        }

        #region Windows Form Designer generated code

        protected Panel panelTop;
        protected Label labelName;
        protected TextBox textName;
        private Label labelChoice;
        protected ComboBox comboChoice;
        protected Panel panelButtons;
        protected Button buttonOK;
        protected Button buttonCancel;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTop = new Panel();
            this.labelName = new Label();
            this.textName = new TextBox();
            this.labelChoice = new Label();
            this.comboChoice = new ComboBox();
            this.panelButtons = new Panel();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.panelTop.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelName);
            this.panelTop.Controls.Add(this.textName);
            this.panelTop.Controls.Add(this.labelChoice);
            this.panelTop.Controls.Add(this.comboChoice);
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Size = new Size(396, 40);
            this.panelTop.TabIndex = 0;
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.ForeColor = Color.FromArgb(76, 76, 76);
            this.labelName.Location = new Point(9, 15);
            this.labelName.Text = "Name";
            // 
            // textName
            // 
            this.textName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.textName.ForeColor = Color.FromArgb(76, 76, 76);
            this.textName.Location = new Point(130, 12);
            this.textName.Size = new Size(254, 21);
            this.textName.TabIndex = 0;
            // 
            // labelChoice
            // 
            this.labelChoice.AutoSize = true;
            this.labelChoice.ForeColor = Color.FromArgb(76, 76, 76);
            this.labelChoice.Location = new Point(9, 42);
            this.labelChoice.Visible = false;
            // 
            // comboChoice
            // 
            this.comboChoice.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboChoice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboChoice.Location = new Point(130, 39);
            this.comboChoice.Size = new Size(254, 21);
            this.comboChoice.TabIndex = 1;
            this.comboChoice.Visible = false;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.Size = new Size(396, 41);
            this.panelButtons.TabIndex = 2;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonOK.Location = new Point(228, 9);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(309, 9);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            // 
            // NameForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(396, 81);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelButtons);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
