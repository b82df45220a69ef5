/*
 * Lists the names of the given documents and takes a recipient, subject and message. On Send it
 * passes the documents' metadata version ids with the text to the document service. The dialog
 * closes with OK only after that call returns, and Cancel closes it without sending.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORRIVAN.DocumentManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Sends the selected documents by e-mail through the server.
    /// </summary>
    public class EmailForm : Form
    {
        private EmailDocumentInfo[] files;

        private Label labelTo;
        private TextBox textTo;
        private Label labelSubject;
        private TextBox textSubject;
        private Label labelMessage;
        private TextBox textMessage;
        private Label labelFiles;
        private ListBox listFiles;
        private Button buttonSend;
        private Button buttonCancel;

        public EmailForm(EmailDocumentInfo[] files)
        {
            InitializeComponent();
            this.files = files;
            foreach (EmailDocumentInfo file in files)
            {
                listFiles.Items.Add(file.DocumentName);
            }
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            // Only the recipient is required. It is checked after trimming, so spaces alone count
            // as empty.
            if (textTo.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Enter the e-mail address to send the documents to.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textTo.Focus();
                return;
            }
            // Subject and message may be empty. If Connection.IsTextValid rejects either one, Send
            // stops here and the form stays open.
            if (!Connection.IsTextValid(textSubject.Text) || !Connection.IsTextValid(textMessage.Text))
            {
                return;
            }

            // The ids keep the order of the files array.
            int[] ids = new int[files.Length];
            for (int i = 0; i < files.Length; i++)
            {
                ids[i] = files[i].MetadataVersionId;
            }

            Cursor.Current = Cursors.WaitCursor;
            DocumentManager service = new DocumentManager();
            Connection.AuthenticateService(service);
            service.SendDocuments(textTo.Text.Trim(), textSubject.Text, textMessage.Text, ids);
            Cursor.Current = Cursors.Default;
            // Setting DialogResult closes the modal form.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            labelTo = new Label();
            textTo = new TextBox();
            labelSubject = new Label();
            textSubject = new TextBox();
            labelMessage = new Label();
            textMessage = new TextBox();
            labelFiles = new Label();
            listFiles = new ListBox();
            buttonSend = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            // labelTo
            labelTo.AutoSize = true;
            labelTo.Location = new Point(9, 15);
            labelTo.Name = "labelTo";
            labelTo.Size = new Size(19, 13);
            labelTo.TabIndex = 0;
            labelTo.Text = "To";

            // textTo
            textTo.Location = new Point(70, 12);
            textTo.Name = "textTo";
            textTo.Size = new Size(332, 21);
            textTo.TabIndex = 1;

            // labelSubject
            labelSubject.AutoSize = true;
            labelSubject.Location = new Point(9, 42);
            labelSubject.Name = "labelSubject";
            labelSubject.Size = new Size(43, 13);
            labelSubject.TabIndex = 2;
            labelSubject.Text = "Subject";

            // textSubject
            textSubject.Location = new Point(70, 39);
            textSubject.Name = "textSubject";
            textSubject.Size = new Size(332, 21);
            textSubject.TabIndex = 3;

            // labelMessage
            labelMessage.AutoSize = true;
            labelMessage.Location = new Point(9, 69);
            labelMessage.Name = "labelMessage";
            labelMessage.Size = new Size(49, 13);
            labelMessage.TabIndex = 4;
            labelMessage.Text = "Message";

            // textMessage
            textMessage.AcceptsReturn = true;
            textMessage.Location = new Point(70, 66);
            textMessage.Multiline = true;
            textMessage.Name = "textMessage";
            textMessage.ScrollBars = ScrollBars.Vertical;
            textMessage.Size = new Size(332, 100);
            textMessage.TabIndex = 5;

            // labelFiles
            labelFiles.AutoSize = true;
            labelFiles.Location = new Point(9, 175);
            labelFiles.Name = "labelFiles";
            labelFiles.Size = new Size(60, 13);
            labelFiles.TabIndex = 6;
            labelFiles.Text = "Documents";

            // listFiles
            listFiles.IntegralHeight = false;
            listFiles.Location = new Point(70, 175);
            listFiles.Name = "listFiles";
            listFiles.SelectionMode = SelectionMode.None;
            listFiles.Size = new Size(332, 80);
            listFiles.TabIndex = 7;

            // buttonSend
            buttonSend.Location = new Point(246, 266);
            buttonSend.Name = "buttonSend";
            buttonSend.Size = new Size(75, 23);
            buttonSend.TabIndex = 8;
            buttonSend.Text = "Send";
            buttonSend.UseVisualStyleBackColor = true;
            buttonSend.Click += new EventHandler(buttonSend_Click);

            // buttonCancel
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(327, 266);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 9;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;

            // EmailForm
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(414, 301);
            Controls.Add(buttonCancel);
            Controls.Add(buttonSend);
            Controls.Add(listFiles);
            Controls.Add(labelFiles);
            Controls.Add(textMessage);
            Controls.Add(labelMessage);
            Controls.Add(textSubject);
            Controls.Add(labelSubject);
            Controls.Add(textTo);
            Controls.Add(labelTo);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EmailForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "E-mail Documents";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
