namespace TORRIVAN
{
    public partial class DetailsPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonPrevious = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonNext = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.labelSummary = new System.Windows.Forms.Label();
            this.labelMetadata = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.panelType = new System.Windows.Forms.TableLayoutPanel();
            this.labelType = new System.Windows.Forms.Label();
            this.comboSchema = new System.Windows.Forms.ComboBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.checkNotify = new System.Windows.Forms.CheckBox();
            this.linkDocument = new System.Windows.Forms.LinkLabel();
            this.linkRequest = new System.Windows.Forms.LinkLabel();
            this.summary1 = new TORRIVAN.PropertiesGrid();
            this.details = new TORRIVAN.DocumentDetails();
            this.summary3 = new TORRIVAN.PropertiesGrid();
            this.summary2 = new TORRIVAN.PropertiesGrid();
            this.summaryDCC = new TORRIVAN.PropertiesGrid();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelType.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.buttonPrevious, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonNext, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonEdit, 3, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 233);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(394, 30);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // buttonPrevious
            // 
            this.buttonPrevious.Location = new System.Drawing.Point(3, 3);
            this.buttonPrevious.Name = "buttonPrevious";
            this.buttonPrevious.Size = new System.Drawing.Size(75, 23);
            this.buttonPrevious.TabIndex = 0;
            this.buttonPrevious.Text = "Previous File";
            this.buttonPrevious.UseVisualStyleBackColor = true;
            this.buttonPrevious.Click += new System.EventHandler(this.buttonPrevious_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(336, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(55, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonNext
            // 
            this.buttonNext.Location = new System.Drawing.Point(84, 3);
            this.buttonNext.Name = "buttonNext";
            this.buttonNext.Size = new System.Drawing.Size(75, 23);
            this.buttonNext.TabIndex = 1;
            this.buttonNext.Text = "Next File";
            this.buttonNext.UseVisualStyleBackColor = true;
            this.buttonNext.Click += new System.EventHandler(this.buttonNext_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new System.Drawing.Point(275, 3);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(55, 23);
            this.buttonEdit.TabIndex = 2;
            this.buttonEdit.Text = "Edit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // labelSummary
            // 
            this.labelSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSummary.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelSummary.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.labelSummary.Location = new System.Drawing.Point(3, 284);
            this.labelSummary.Name = "labelSummary";
            this.labelSummary.Size = new System.Drawing.Size(394, 20);
            this.labelSummary.TabIndex = 5;
            this.labelSummary.Text = "Summary Properties";
            this.labelSummary.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelMetadata
            // 
            this.labelMetadata.BackColor = System.Drawing.Color.Transparent;
            this.labelMetadata.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelMetadata.Location = new System.Drawing.Point(3, -3);
            this.labelMetadata.Name = "labelMetadata";
            this.labelMetadata.Size = new System.Drawing.Size(233, 32);
            this.labelMetadata.TabIndex = 1;
            this.labelMetadata.Text = "Metadata && File Properties";
            this.labelMetadata.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelName
            // 
            this.labelName.AutoEllipsis = true;
            this.labelName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.labelName.Location = new System.Drawing.Point(3, 33);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(394, 20);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "labelName";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelType
            // 
            this.panelType.ColumnCount = 3;
            this.panelType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelType.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelType.Controls.Add(this.labelType, 0, 0);
            this.panelType.Controls.Add(this.comboSchema, 1, 0);
            this.panelType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelType.Location = new System.Drawing.Point(3, 56);
            this.panelType.Name = "panelType";
            this.panelType.RowCount = 1;
            this.panelType.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelType.Size = new System.Drawing.Size(394, 24);
            this.panelType.TabIndex = 2;
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelType.Location = new System.Drawing.Point(3, 0);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(82, 24);
            this.labelType.TabIndex = 0;
            this.labelType.Text = "Document Type";
            this.labelType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboSchema
            // 
            this.comboSchema.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboSchema.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSchema.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.comboSchema.FormattingEnabled = true;
            this.comboSchema.Location = new System.Drawing.Point(91, 3);
            this.comboSchema.Name = "comboSchema";
            this.comboSchema.Size = new System.Drawing.Size(200, 21);
            this.comboSchema.TabIndex = 1;
            this.comboSchema.SelectedIndexChanged += new System.EventHandler(this.comboSchema_SelectedIndexChanged);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.buttonClose.BackgroundImage = GridImages.delete;
            this.buttonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonClose.FlatAppearance.BorderSize = 0;
            this.buttonClose.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.Control;
            this.buttonClose.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.Location = new System.Drawing.Point(371, 3);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(20, 20);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // panel5
            // 
            this.panel5.BackgroundImage = LibraryImages.head_back_grey;
            this.panel5.Controls.Add(this.labelMetadata);
            this.panel5.Controls.Add(this.buttonClose);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(394, 27);
            this.panel5.TabIndex = 13;
            // 
            // tableLayoutPanel3
            // 
            // Docked, not anchored: Mono gives an anchored auto-sized table the width of its rows' own
            // (font-scaled) sizes, wider than this panel; docked Top it takes the panel's width.
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.labelName, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.panel5, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.panelType, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.summary1, 0, 11);
            this.tableLayoutPanel3.Controls.Add(this.details, 0, 5);
            this.tableLayoutPanel3.Controls.Add(this.summary3, 0, 15);
            this.tableLayoutPanel3.Controls.Add(this.labelSummary, 0, 8);
            this.tableLayoutPanel3.Controls.Add(this.summary2, 0, 13);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel1, 0, 6);
            this.tableLayoutPanel3.Controls.Add(this.checkNotify, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.linkDocument, 0, 7);
            this.tableLayoutPanel3.Controls.Add(this.linkRequest, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.summaryDCC, 0, 9);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 16;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(400, 600);
            this.tableLayoutPanel3.TabIndex = 14;
            // 
            // checkNotify
            // 
            this.checkNotify.AutoSize = true;
            this.checkNotify.Location = new System.Drawing.Point(3, 104);
            this.checkNotify.Name = "checkNotify";
            this.checkNotify.Size = new System.Drawing.Size(298, 17);
            this.checkNotify.TabIndex = 14;
            this.checkNotify.Text = "Email notify all folder members that this has been added.";
            this.checkNotify.UseVisualStyleBackColor = true;
            // 
            // linkDocument
            // 
            this.linkDocument.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkDocument.Location = new System.Drawing.Point(3, 266);
            this.linkDocument.Name = "linkDocument";
            this.linkDocument.Size = new System.Drawing.Size(394, 18);
            this.linkDocument.TabIndex = 15;
            this.linkDocument.TabStop = true;
            this.linkDocument.Text = "Copy the URL for this document to Clipboard";
            this.linkDocument.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDocument_LinkClicked);
            // 
            // linkRequest
            // 
            this.linkRequest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkRequest.Location = new System.Drawing.Point(3, 83);
            this.linkRequest.Name = "linkRequest";
            this.linkRequest.Size = new System.Drawing.Size(394, 18);
            this.linkRequest.TabIndex = 16;
            this.linkRequest.TabStop = true;
            this.linkRequest.Text = "or Request New Number";
            this.linkRequest.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkRequest_LinkClicked);
            // 
            // summary1
            // 
            this.summary1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summary1.Location = new System.Drawing.Point(3, 371);
            this.summary1.Name = "summary1";
            this.summary1.Size = new System.Drawing.Size(394, 50);
            this.summary1.TabIndex = 6;
            // 
            // details
            // 
            this.details.Dock = System.Windows.Forms.DockStyle.Fill;
            this.details.EditMode = false;
            this.details.Location = new System.Drawing.Point(3, 127);
            this.details.Name = "details";
            this.details.Size = new System.Drawing.Size(394, 100);
            this.details.TabIndex = 3;
            // 
            // summary3
            // 
            this.summary3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summary3.Location = new System.Drawing.Point(3, 499);
            this.summary3.Name = "summary3";
            this.summary3.Size = new System.Drawing.Size(394, 50);
            this.summary3.TabIndex = 10;
            // 
            // summary2
            // 
            this.summary2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summary2.Location = new System.Drawing.Point(3, 435);
            this.summary2.Name = "summary2";
            this.summary2.Size = new System.Drawing.Size(394, 50);
            this.summary2.TabIndex = 8;
            // 
            // summaryDCC
            // 
            this.summaryDCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summaryDCC.Location = new System.Drawing.Point(3, 307);
            this.summaryDCC.Name = "summaryDCC";
            this.summaryDCC.Size = new System.Drawing.Size(394, 50);
            this.summaryDCC.TabIndex = 17;
            // 
            // DetailsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(285, 0);
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Controls.Add(this.tableLayoutPanel3);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "DetailsPanel";
            this.Size = new System.Drawing.Size(400, 600);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelType.ResumeLayout(false);
            this.panelType.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button buttonPrevious;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonNext;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Label labelSummary;
        private System.Windows.Forms.Label labelMetadata;
        private System.Windows.Forms.Label labelName;
        private DocumentDetails details;
        private System.Windows.Forms.TableLayoutPanel panelType;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.ComboBox comboSchema;
        private PropertiesGrid summary1;
        private PropertiesGrid summary2;
        private PropertiesGrid summary3;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.CheckBox checkNotify;
        private System.Windows.Forms.LinkLabel linkDocument;
        private System.Windows.Forms.LinkLabel linkRequest;
        private PropertiesGrid summaryDCC;
    }
}
