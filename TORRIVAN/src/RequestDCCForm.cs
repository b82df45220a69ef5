/*
 * Lets the user pick a document schema and asks DocumentSchemaManager for a new document number
 * for it, which NewDCC returns once the dialog ends with OK. The constructors differ only in which
 * schema list fills the combo, each taken from a freshly authenticated service. The OK handler
 * authenticates another service to make the request. The combo shows Name and passes Id to
 * RequestDCC.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORRIVAN.DocumentSchemaManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Requests a new document number for a schema; the number is then assigned to the user.
    /// </summary>
    public class RequestDCCForm : Form
    {
        /// <summary>
        /// Null until a request succeeds.
        /// </summary>
        private string newDCC;

        private Label labelSchema;
        private ComboBox comboSchema;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>Offers every schema.</summary>
        public RequestDCCForm()
        {
            InitializeComponent();
            comboSchema.DataSource = CreateService().GetSchemaList(false);
        }

        /// <summary>
        /// Offers the schemas whose numbers DetailsPanel lists for these flags, so the new number
        /// shows up there.
        /// </summary>
        public RequestDCCForm(bool offlineMode, bool specialSchema)
        {
            InitializeComponent();
            DocumentSchemaManager service = CreateService();
            // specialSchema takes precedence over offlineMode; with neither flag set, the
            // electronic schemas are listed.
            if (specialSchema)
            {
                comboSchema.DataSource = service.GetAllFileTypesSchemaList();
            }
            else if (offlineMode)
            {
                comboSchema.DataSource = service.GetOfflineSchemaList();
            }
            else
            {
                comboSchema.DataSource = service.GetElectronicSchemaList();
            }
        }

        public string NewDCC
        {
            get { return newDCC; }
        }

        private static DocumentSchemaManager CreateService()
        {
            DocumentSchemaManager service = new DocumentSchemaManager();
            Connection.AuthenticateService(service);
            return service;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // SelectedValue is null when the list is empty or nothing is selected, so no request
            // is made.
            if (comboSchema.SelectedValue == null)
            {
                MessageBox.Show(this, "Select the document type to request a number for.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            // Each click makes a new request, and the returned number is stored before the message
            // shows it.
            newDCC = CreateService().RequestDCC((int)comboSchema.SelectedValue);
            Cursor.Current = Cursors.Default;
            MessageBox.Show(this, "The document number " + newDCC + " has been assigned to you.", "Request Document Number", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Closes the dialog. Because buttonOK is also the AcceptButton, pressing Enter runs
            // this handler too.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            labelSchema = new Label();
            comboSchema = new ComboBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            // labelSchema
            labelSchema.AutoSize = true;
            labelSchema.Location = new Point(9, 15);
            labelSchema.Name = "labelSchema";
            labelSchema.Size = new Size(85, 13);
            labelSchema.TabIndex = 0;
            labelSchema.Text = "Document type";

            // comboSchema
            comboSchema.DisplayMember = "Name";
            comboSchema.DropDownStyle = ComboBoxStyle.DropDownList;
            comboSchema.Location = new Point(100, 12);
            comboSchema.Name = "comboSchema";
            comboSchema.Size = new Size(242, 21);
            comboSchema.TabIndex = 1;
            comboSchema.ValueMember = "Id";

            // buttonOK
            buttonOK.Location = new Point(186, 48);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "Request";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.Click += new EventHandler(buttonOK_Click);

            // buttonCancel
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(267, 48);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;

            // RequestDCCForm
            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(354, 83);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(comboSchema);
            Controls.Add(labelSchema);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RequestDCCForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Request Document Number";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
