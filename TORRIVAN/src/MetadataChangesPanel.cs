/*
 * Side panel that shows one metadata version through a DocumentDetails control, with the document
 * name above it and Previous File, Next File and Close buttons below. The panel does no navigation
 * itself: each button raises an event for the host to handle. The host sets PreviousFileEnabled
 * and NextFileEnabled and calls OpenMetadataChanges for the file it moves to.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TORRIVAN
{
    /// <summary>
    /// Panel showing a document's metadata with the fields changed in its version in bold, and
    /// stepping to the previous or next file of the grid.
    /// </summary>
    public class MetadataChangesPanel : UserControl
    {
        public event EventHandler ClosePanel;
        public event EventHandler PreviousFile;
        public event EventHandler NextFile;

        public MetadataChangesPanel()
        {
            InitializeComponent();
        }

        public bool PreviousFileEnabled
        {
            get { return this.buttonPrevious.Enabled; }
            set { this.buttonPrevious.Enabled = value; }
        }

        public bool NextFileEnabled
        {
            get { return this.buttonNext.Enabled; }
            set { this.buttonNext.Enabled = value; }
        }

        public void OpenMetadataChanges(int metadataVersionId)
        {
            // The details control must load the version first, because the name label is read back
            // from what it loaded.
            this.details.OpenMetadataChanges(metadataVersionId);
            this.labelName.Text = this.details.ExtractDocumentName();
        }

        private void Raise(EventHandler handler)
        {
            // A null handler means nothing has subscribed, so clicking a button with no listener
            // does nothing.
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Raise(ClosePanel);
        }

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            Raise(PreviousFile);
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            Raise(NextFile);
        }

        private Label labelTitle;
        private Label labelName;
        private DocumentDetails details;
        private FlowLayoutPanel panelButtons;
        private Button buttonPrevious;
        private Button buttonNext;
        private Button buttonClose;

        private void InitializeComponent()
        {
            this.labelTitle = new Label();
            this.labelName = new Label();
            this.details = new DocumentDetails();
            this.panelButtons = new FlowLayoutPanel();
            this.buttonPrevious = new Button();
            this.buttonNext = new Button();
            this.buttonClose = new Button();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.BackgroundImage = LibraryImages.head_back_grey;
            this.labelTitle.Dock = DockStyle.Top;
            this.labelTitle.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new Size(400, 27);
            this.labelTitle.Text = "Metadata Changes";
            this.labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelName
            // 
            this.labelName.AutoEllipsis = true;
            this.labelName.Dock = DockStyle.Top;
            this.labelName.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            this.labelName.ForeColor = Color.FromArgb(76, 76, 76);
            this.labelName.Name = "labelName";
            this.labelName.Size = new Size(400, 20);
            this.labelName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // details
            // 
            this.details.Dock = DockStyle.Top;
            this.details.Name = "details";
            this.details.TabIndex = 1;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonPrevious);
            this.panelButtons.Controls.Add(this.buttonNext);
            this.panelButtons.Controls.Add(this.buttonClose);
            this.panelButtons.Dock = DockStyle.Top;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new Size(400, 30);
            this.panelButtons.TabIndex = 2;
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new Size(75, 23);
            this.buttonPrevious.TabIndex = 0;
            this.buttonPrevious.Text = "Previous File";
            this.buttonPrevious.UseVisualStyleBackColor = true;
            this.buttonPrevious.Click += new EventHandler(this.buttonPrevious_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new Size(75, 23);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Text = "Next File";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new EventHandler(this.buttonNext_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(55, 23);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            // 
            // MetadataChangesPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = SystemColors.ControlLight;
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.details);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelTitle);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.Name = "MetadataChangesPanel";
            this.Size = new Size(400, 600);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
