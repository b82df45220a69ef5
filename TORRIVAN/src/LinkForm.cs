/*
 * Lets the user pick one document as the link source, leaving the rest as targets. The list is
 * filled in the array's order, so a list index is also an index into items, which the properties
 * use after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TORRIVAN.DocumentManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Asks which of the selected documents the other ones are linked from.
    /// </summary>
    public class LinkForm : Form
    {
        private SelectionItem[] items;

        private Label labelInfo;
        private ListBox listDocuments;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>The caller passes at least two documents, and the first one is preselected.</summary>
        public LinkForm(SelectionItem[] items)
        {
            InitializeComponent();
            this.items = items;
            foreach (SelectionItem item in items)
            {
                listDocuments.Items.Add(item.DocumentName);
            }
            // With index 0 preselected, the properties never index with -1. An empty array throws
            // here.
            listDocuments.SelectedIndex = 0;
        }

        public int FromDocumentVersionId
        {
            get { return items[listDocuments.SelectedIndex].DocumentVersionId; }
        }

        public string FromDocumentName
        {
            get { return items[listDocuments.SelectedIndex].DocumentName; }
        }

        public IEnumerable<string> ToDocumentNames
        {
            get
            {
                for (int i = 0; i < items.Length; i++)
                {
                    // With three items and index 1 selected, this yields the names of items 0 and
                    // 2.
                    if (i != listDocuments.SelectedIndex)
                    {
                        yield return items[i].DocumentName;
                    }
                }
            }
        }

        private void InitializeComponent()
        {
            labelInfo = new Label();
            listDocuments = new ListBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();

            // labelInfo
            labelInfo.Location = new Point(9, 9);
            labelInfo.Name = "labelInfo";
            labelInfo.Size = new Size(336, 30);
            labelInfo.TabIndex = 0;
            labelInfo.Text = "Select the document that the other selected documents will be linked from.";

            // listDocuments
            listDocuments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listDocuments.IntegralHeight = false;
            listDocuments.Location = new Point(12, 42);
            listDocuments.Name = "listDocuments";
            listDocuments.Size = new Size(330, 160);
            listDocuments.TabIndex = 1;

            // buttonOK
            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.Location = new Point(186, 212);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "Link";
            buttonOK.UseVisualStyleBackColor = true;

            // buttonCancel
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(267, 212);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;

            // LinkForm
            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(354, 247);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(listDocuments);
            Controls.Add(labelInfo);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LinkForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Link Documents";
            ResumeLayout(false);
        }
    }
}
