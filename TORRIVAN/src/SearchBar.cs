using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace TORRIVAN
{
    /// <summary>
    /// UI for simple and advanced searches.
    /// Control requires calling of LoadSchemasAndFields() after creating.
    /// </summary>
	public class SearchBar : UserControl
	{
        /// <summary>
        /// Reprexents one row of criterias - a field.
        /// </summary>
        private class Field
        {
            /// <summary>
            /// type, schemaId, metadataFieldId and currentUser together identify a field for
            /// CompareWith; members the chosen constructor does not set keep 0 or false, so common
            /// metadata fields and the In the List form of Document Type carry schema ID 0.
            /// </summary>
            private DocumentFinderService.SearchType type;
            private int schemaId;
            private int metadataFieldId;
            private bool currentUser;

            /// <summary>
            /// For general fields that use only the type property (Document Name, Document ID etc.).
            /// </summary>
            /// <param name="type">Type of the field.</param>
            public Field(DocumentFinderService.SearchType type)
            {
                this.type = type;
            }

            /// <summary>
            /// For custom fields (metadata and document types).
            /// </summary>
            /// <param name="schemaId">Document type ID (if set).</param>
            /// <param name="metadataFieldId">Metadata field ID (if set).</param>
            public Field(DocumentFinderService.SearchType type, int schemaId, int metadataFieldId)
            {
                this.type = type;
                this.schemaId = schemaId;
                this.metadataFieldId = metadataFieldId;
            }

            /// <summary>
            /// For OwnedBy search type.
            /// </summary>
            /// <param name="currentUser">Whether it refers to the current user.</param>
            public Field(DocumentFinderService.SearchType type, bool currentUser)
            {
                this.type = type;
                this.currentUser = currentUser;
            }

            public DocumentFinderService.SearchType Type
            {
                get { return type; }
            }

            public int SchemaId
            {
                get { return schemaId; }
            }

            public int MetadataFieldId
            {
                get { return metadataFieldId; }
            }

            public bool CurrentUser
            {
                get { return currentUser; }
            }

            /// <summary>
            /// Used to disable searches that can be only set once or determine if search
            /// criteria of common metadata field is present in any document type.
            /// </summary>
            /// <param name="usedFields">Fields to search in</param>
            public bool IsUsed(Field[] usedFields)
            {
                // Every other field counts as used when any listed field matches it on all four
                // members, so once chosen for one row it is hidden from the field menu of every
                // row, including the row that already holds it.
                if (type == DocumentFinderService.SearchType.AnywhereInTelneTia) //any search is called File or Metadata
                    return false;
                else
                {
                    foreach (Field field in usedFields)
                    {
                        if (CompareWith(field))
                            return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// Whether this SearchCondition has the same field type as another SearchCondition.
            /// Doesn't check operator and operand.
            /// </summary>
            public bool CompareWith(Field field)
            {
                // Two fields match only when type, schema ID, metadata field ID and current-user
                // flag all agree; for example a common field with ID 7 and schema 0 differs from
                // field 7 under schema 3, so both can be chosen in the same search.
                return type == field.type &&
                       schemaId == field.schemaId &&
                       metadataFieldId == field.metadataFieldId &&
                       currentUser == field.currentUser;
            }
        }

        /// <summary>
        /// Caches filled once by LoadSchemasAndFields; the menus, operand controls, captions and
        /// operator rules all look items up in these arrays by ID, so they reflect the server state
        /// at load time only.
        /// </summary>
        private DocumentSchemaManagerService.DocumentSchema[] schemas;
        private DocumentSchemaManagerService.GlobalFieldDefinition[] fields;
        private UserGroupManagerService.ADAMObject[] users;
        private DocumentManagerService.FileExtension[] extensions;
        /// <summary>
        /// Shared context menus for the field and operator buttons of every row; menuRow records
        /// which row opened a menu so the click handlers know which condition to replace.
        /// </summary>
        private ContextMenuStrip stripField;
        private ContextMenuStrip stripOperator;
        /// <summary>
        /// One condition per criteria row, index-aligned with the grid rows; AddRow, RemoveRow and
        /// the click handlers keep the two in step, and row handlers index this list with the grid
        /// row of the clicked control.
        /// </summary>
        private List<DocumentFinderService.SearchCondition> conditions = new List<DocumentFinderService.SearchCondition>();
        private int menuRow;
        /// <summary>
        /// True while the advanced grid is shown; SearchCriteria uses it to choose between parsing
        /// grid rows and reading the simple text box.
        /// </summary>
        private bool showAdvanced;
        /// <summary>
        /// Set only by NewAdvancedSearch; when it is not null, Hide Advanced raises CloseSearch
        /// with it instead of returning to simple mode.
        /// </summary>
        private string returnPath;

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TextBox textSearch;
        private Button buttonSearch;
        private Label labelRestrict;
        private TableLayoutPanel panelCriteria;
        /// <summary>
        /// The designer row's buttonField, buttonOperator, textOperand and buttonRemove act as
        /// style templates: AddRow and the operand builders copy their colors, images and margins
        /// into every new row.
        /// </summary>
        private Button buttonField;
        private Button buttonOperator;
        private TextBox textOperand;
        private Button buttonRemove;
        private Button buttonAdd;
        private TableLayoutPanel panelOptions;
        private CheckBox checkMetadataOnly;
        private CheckBox checkArchive;
        private CheckBox checkAllVersions;
        private CheckBox checkHistorical;
        private LinkLabel linkAdvanced;
        private LinkLabel linkHideAdvanced;
        private Panel panelSimple;
        private Button buttonSimpleSearch;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// components holds designer-owned components and is disposed only on an explicit
			// dispose, not from a finalizer.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the designer layout: the simple panel docked at the top, and the advanced header,
		/// a criteria grid with one template row, the add and search buttons and the option check
		/// boxes. RemoveAllRows later clears the template row from the grid, but the fields keep
		/// their references, so AddRow can still copy their styling.
		/// </summary>
		private void InitializeComponent()
		{
            this.textSearch = new System.Windows.Forms.TextBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.labelRestrict = new System.Windows.Forms.Label();
            this.panelCriteria = new System.Windows.Forms.TableLayoutPanel();
            this.textOperand = new System.Windows.Forms.TextBox();
            this.panelOptions = new System.Windows.Forms.TableLayoutPanel();
            this.checkMetadataOnly = new System.Windows.Forms.CheckBox();
            this.checkArchive = new System.Windows.Forms.CheckBox();
            this.checkAllVersions = new System.Windows.Forms.CheckBox();
            this.checkHistorical = new System.Windows.Forms.CheckBox();
            this.linkAdvanced = new System.Windows.Forms.LinkLabel();
            this.linkHideAdvanced = new System.Windows.Forms.LinkLabel();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonField = new System.Windows.Forms.Button();
            this.buttonOperator = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.panelSimple = new System.Windows.Forms.Panel();
            this.buttonSimpleSearch = new System.Windows.Forms.Button();
            this.panelCriteria.SuspendLayout();
            this.panelOptions.SuspendLayout();
            this.panelSimple.SuspendLayout();
            this.SuspendLayout();
            // 
            // textSearch
            // 
            this.textSearch.Location = new System.Drawing.Point(8, 5);
            this.textSearch.Name = "textSearch";
            this.textSearch.Size = new System.Drawing.Size(300, 21);
            this.textSearch.TabIndex = 1;
            // 
            // buttonSearch
            // 
            this.buttonSearch.BackColor = System.Drawing.Color.FromArgb(168, 209, 236);
            this.buttonSearch.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(124, 183, 224);
            this.buttonSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(124, 183, 224);
            this.buttonSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(124, 183, 224);
            this.buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSearch.Location = new System.Drawing.Point(526, 52);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonSearch.TabIndex = 2;
            this.buttonSearch.Text = "Search";
            this.buttonSearch.UseVisualStyleBackColor = false;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // labelRestrict
            // 
            this.labelRestrict.AutoSize = true;
            this.labelRestrict.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelRestrict.ForeColor = System.Drawing.ColorTranslator.FromHtml("#4c4c4c");
            this.labelRestrict.Location = new System.Drawing.Point(5, 35);
            this.labelRestrict.Name = "labelRestrict";
            this.labelRestrict.Size = new System.Drawing.Size(105, 13);
            this.labelRestrict.TabIndex = 3;
            this.labelRestrict.Text = "Advanced Search";
            // 
            // panelCriteria
            // 
            this.panelCriteria.ColumnCount = 4;
            this.panelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 180F));
            this.panelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.panelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 210F));
            this.panelCriteria.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.panelCriteria.Controls.Add(this.buttonField, 0, 0);
            this.panelCriteria.Controls.Add(this.buttonOperator, 1, 0);
            this.panelCriteria.Controls.Add(this.textOperand, 2, 0);
            this.panelCriteria.Controls.Add(this.buttonRemove, 3, 0);
            this.panelCriteria.ForeColor = System.Drawing.ColorTranslator.FromHtml("#4c4c4c");
            this.panelCriteria.Location = new System.Drawing.Point(5, 51);
            this.panelCriteria.Name = "panelCriteria";
            this.panelCriteria.RowCount = 1;
            this.panelCriteria.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.panelCriteria.Size = new System.Drawing.Size(497, 25);
            this.panelCriteria.TabIndex = 4;
            // 
            // textOperand
            // 
            this.textOperand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textOperand.Location = new System.Drawing.Point(266, 2);
            this.textOperand.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.textOperand.Name = "textOperand";
            this.textOperand.Size = new System.Drawing.Size(208, 21);
            this.textOperand.TabIndex = 2;
            // 
            // panelOptions
            // 
            this.panelOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.panelOptions.ColumnCount = 5;
            this.panelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.panelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.panelOptions.Controls.Add(this.checkMetadataOnly, 0, 0);
            this.panelOptions.Controls.Add(this.checkArchive, 1, 0);
            this.panelOptions.Controls.Add(this.checkAllVersions, 2, 0);
            this.panelOptions.Controls.Add(this.checkHistorical, 3, 0);
            this.panelOptions.ForeColor = System.Drawing.ColorTranslator.FromHtml("#4c4c4c");
            this.panelOptions.Location = new System.Drawing.Point(3, 75);
            this.panelOptions.Name = "panelOptions";
            this.panelOptions.RowCount = 1;
            this.panelOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelOptions.Size = new System.Drawing.Size(794, 23);
            this.panelOptions.TabIndex = 6;
            // 
            // checkMetadataOnly
            // 
            this.checkMetadataOnly.AutoSize = true;
            this.checkMetadataOnly.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkMetadataOnly.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkMetadataOnly.ForeColor = System.Drawing.ColorTranslator.FromHtml("#4c4c4c");
            this.checkMetadataOnly.Location = new System.Drawing.Point(3, 3);
            this.checkMetadataOnly.Name = "checkMetadataOnly";
            this.checkMetadataOnly.Size = new System.Drawing.Size(133, 17);
            this.checkMetadataOnly.TabIndex = 0;
            this.checkMetadataOnly.Text = "Search Metadata Only";
            this.checkMetadataOnly.UseVisualStyleBackColor = true;
            // 
            // checkArchive
            // 
            this.checkArchive.AutoSize = true;
            this.checkArchive.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkArchive.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkArchive.ForeColor = System.Drawing.ColorTranslator.FromHtml("#4c4c4c");
            this.checkArchive.Location = new System.Drawing.Point(142, 3);
            this.checkArchive.Name = "checkArchive";
            this.checkArchive.Size = new System.Drawing.Size(147, 17);
            this.checkArchive.TabIndex = 1;
            this.checkArchive.Text = "Include Archive in Search";
            this.checkArchive.UseVisualStyleBackColor = true;
            // 
            // checkAllVersions
            // 
            this.checkAllVersions.AutoSize = true;
            this.checkAllVersions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkAllVersions.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkAllVersions.ForeColor = System.Drawing.ColorTranslator.FromHtml("#4c4c4c");
            this.checkAllVersions.Location = new System.Drawing.Point(295, 3);
            this.checkAllVersions.Name = "checkAllVersions";
            this.checkAllVersions.Size = new System.Drawing.Size(169, 17);
            this.checkAllVersions.TabIndex = 2;
            this.checkAllVersions.Text = "Include All Document Versions";
            this.checkAllVersions.UseVisualStyleBackColor = true;
            // 
            // checkHistorical
            // 
            this.checkHistorical.AutoSize = true;
            this.checkHistorical.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkHistorical.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.checkHistorical.ForeColor = System.Drawing.ColorTranslator.FromHtml("#4c4c4c");
            this.checkHistorical.Location = new System.Drawing.Point(470, 3);
            this.checkHistorical.Name = "checkHistorical";
            this.checkHistorical.Size = new System.Drawing.Size(213, 17);
            this.checkHistorical.TabIndex = 3;
            this.checkHistorical.Text = "Search Using Historical Metadata Fields";
            this.checkHistorical.UseVisualStyleBackColor = true;
            // 
            // linkAdvanced
            // 
            this.linkAdvanced.ActiveLinkColor = System.Drawing.Color.White;
            this.linkAdvanced.AutoSize = true;
            this.linkAdvanced.BackColor = System.Drawing.Color.Transparent;
            this.linkAdvanced.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkAdvanced.LinkColor = System.Drawing.Color.White;
            this.linkAdvanced.Location = new System.Drawing.Point(400, 9);
            this.linkAdvanced.Name = "linkAdvanced";
            this.linkAdvanced.Size = new System.Drawing.Size(55, 13);
            this.linkAdvanced.TabIndex = 7;
            this.linkAdvanced.TabStop = true;
            this.linkAdvanced.Text = "Advanced";
            this.linkAdvanced.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkAdvanced_LinkClicked);
            // 
            // linkHideAdvanced
            // 
            this.linkHideAdvanced.ActiveLinkColor = System.Drawing.Color.White;
            this.linkHideAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkHideAdvanced.AutoSize = true;
            this.linkHideAdvanced.ForeColor = System.Drawing.ColorTranslator.FromHtml("#4c4c4c");
            this.linkHideAdvanced.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
            this.linkHideAdvanced.LinkColor = System.Drawing.ColorTranslator.FromHtml("#4c4c4c");
            this.linkHideAdvanced.Location = new System.Drawing.Point(718, 35);
            this.linkHideAdvanced.Name = "linkHideAdvanced";
            this.linkHideAdvanced.Size = new System.Drawing.Size(79, 13);
            this.linkHideAdvanced.TabIndex = 8;
            this.linkHideAdvanced.TabStop = true;
            this.linkHideAdvanced.Text = "Hide Advanced";
            this.linkHideAdvanced.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkHideAdvanced_LinkClicked);
            // 
            // buttonAdd
            // 
            this.buttonAdd.BackColor = System.Drawing.Color.Transparent;
            this.buttonAdd.BackgroundImage = global::TORRIVAN.LibraryImages.i_plus;
            this.buttonAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonAdd.FlatAppearance.BorderSize = 0;
            this.buttonAdd.FlatAppearance.MouseDownBackColor = System.Drawing.ColorTranslator.FromHtml("#cedfeb");
            this.buttonAdd.FlatAppearance.MouseOverBackColor = System.Drawing.ColorTranslator.FromHtml("#cedfeb");
            this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAdd.Location = new System.Drawing.Point(502, 52);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(20, 23);
            this.buttonAdd.TabIndex = 5;
            this.buttonAdd.UseVisualStyleBackColor = false;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonField
            // 
            this.buttonField.AutoEllipsis = true;
            this.buttonField.BackColor = System.Drawing.Color.FromArgb(86, 126, 185);
            this.buttonField.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonField.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonField.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(86, 126, 185);
            this.buttonField.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(86, 126, 185);
            this.buttonField.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonField.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonField.ForeColor = System.Drawing.Color.White;
            this.buttonField.Image = global::TORRIVAN.LibraryImages.arrowdwnwht;
            this.buttonField.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonField.Location = new System.Drawing.Point(1, 1);
            this.buttonField.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.buttonField.Name = "buttonField";
            this.buttonField.Size = new System.Drawing.Size(178, 23);
            this.buttonField.TabIndex = 0;
            this.buttonField.Text = "buttonField";
            this.buttonField.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonField.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.buttonField.UseVisualStyleBackColor = false;
            this.buttonField.Click += new System.EventHandler(this.buttonField_Click);
            // 
            // buttonOperator
            // 
            this.buttonOperator.BackColor = System.Drawing.Color.FromArgb(86, 126, 185);
            this.buttonOperator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOperator.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.buttonOperator.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(86, 126, 185);
            this.buttonOperator.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(86, 126, 185);
            this.buttonOperator.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOperator.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonOperator.ForeColor = System.Drawing.Color.White;
            this.buttonOperator.Image = global::TORRIVAN.LibraryImages.arrowdwnwht;
            this.buttonOperator.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonOperator.Location = new System.Drawing.Point(181, 1);
            this.buttonOperator.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.buttonOperator.Name = "buttonOperator";
            this.buttonOperator.Size = new System.Drawing.Size(83, 23);
            this.buttonOperator.TabIndex = 1;
            this.buttonOperator.Text = "buttonOp";
            this.buttonOperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonOperator.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.buttonOperator.UseVisualStyleBackColor = false;
            this.buttonOperator.Click += new System.EventHandler(this.buttonOperator_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.BackColor = System.Drawing.Color.Transparent;
            this.buttonRemove.BackgroundImage = global::TORRIVAN.LibraryImages.i_minus;
            this.buttonRemove.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonRemove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonRemove.FlatAppearance.BorderSize = 0;
            this.buttonRemove.FlatAppearance.MouseDownBackColor = System.Drawing.ColorTranslator.FromHtml("#cedfeb");
            this.buttonRemove.FlatAppearance.MouseOverBackColor = System.Drawing.ColorTranslator.FromHtml("#cedfeb");
            this.buttonRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemove.Location = new System.Drawing.Point(476, 1);
            this.buttonRemove.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(20, 23);
            this.buttonRemove.TabIndex = 3;
            this.buttonRemove.UseVisualStyleBackColor = false;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // panelSimple
            // 
            this.panelSimple.BackgroundImage = global::TORRIVAN.LibraryImages.search_head_back;
            this.panelSimple.Controls.Add(this.linkAdvanced);
            this.panelSimple.Controls.Add(this.buttonSimpleSearch);
            this.panelSimple.Controls.Add(this.textSearch);
            this.panelSimple.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSimple.Location = new System.Drawing.Point(0, 0);
            this.panelSimple.Name = "panelSimple";
            this.panelSimple.Size = new System.Drawing.Size(800, 32);
            this.panelSimple.TabIndex = 9;
            // 
            // buttonSimpleSearch
            // 
            this.buttonSimpleSearch.BackColor = System.Drawing.Color.FromArgb(168, 209, 236);
            this.buttonSimpleSearch.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(124, 183, 224);
            this.buttonSimpleSearch.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(124, 183, 224);
            this.buttonSimpleSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(124, 183, 224);
            this.buttonSimpleSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSimpleSearch.Location = new System.Drawing.Point(314, 4);
            this.buttonSimpleSearch.Name = "buttonSimpleSearch";
            this.buttonSimpleSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonSimpleSearch.TabIndex = 2;
            this.buttonSimpleSearch.Text = "Search";
            this.buttonSimpleSearch.UseVisualStyleBackColor = false;
            this.buttonSimpleSearch.Click += new System.EventHandler(this.buttonSimpleSearch_Click);
            // 
            // SearchBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(206, 223, 235);
            this.Controls.Add(this.panelSimple);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.linkHideAdvanced);
            this.Controls.Add(this.panelOptions);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.panelCriteria);
            this.Controls.Add(this.labelRestrict);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "SearchBar";
            this.Size = new System.Drawing.Size(800, 97);
            this.panelCriteria.ResumeLayout(false);
            this.panelCriteria.PerformLayout();
            this.panelOptions.ResumeLayout(false);
            this.panelOptions.PerformLayout();
            this.panelSimple.ResumeLayout(false);
            this.panelSimple.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

        /// <summary>
        /// Only builds the designer layout; the menus and caches stay null until
        /// LoadSchemasAndFields runs, so no advanced row can be initialized before then.
        /// </summary>
        public SearchBar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        /// Loads everything the advanced grid needs from three services, each proxy authenticated
        /// through Connection before its first call, and then builds both menus.
        /// </summary>
        public void LoadSchemasAndFields()
        {
            //connect
            var schemaManager = new DocumentSchemaManagerService.DocumentSchemaManager();
            Connection.AuthenticateService(schemaManager);
            // Lists schemas with argument false and then fetches each schema in full by ID, one
            // call per schema, because the menus and captions need every schema's Fields.
            var schemaListItems = schemaManager.GetSchemaList(false);
            List<DocumentSchemaManagerService.DocumentSchema> list = new List<DocumentSchemaManagerService.DocumentSchema>();
            foreach (DocumentSchemaManagerService.DocumentSchemaItem item in schemaListItems)
            {
                list.Add(schemaManager.GetDocumentSchema(item.Id));
            }
            schemas = list.ToArray();

            // Same two-step pattern for global metadata fields: the overview list first, then one
            // GetGlobalField call per ID to get type, choices, display format and schema
            // membership.
            var globalFieldOverview = schemaManager.GetFieldsOverviewList();
            List<DocumentSchemaManagerService.GlobalFieldDefinition> fieldsList = new List<DocumentSchemaManagerService.GlobalFieldDefinition>();
            foreach (DocumentSchemaManagerService.FieldOverview fieldItem in globalFieldOverview)
            {
                fieldsList.Add(schemaManager.GetGlobalField(fieldItem.Id));
            }
            fields = fieldsList.ToArray();

            //get users
            var userGroupManager = new UserGroupManagerService.UserGroupManager();
            Connection.AuthenticateService(userGroupManager);
            // Users are fetched with three empty string filters; their IDs later become Guid
            // operands for Owned By rows.
            users = userGroupManager.GetUserObjects(string.Empty, string.Empty, string.Empty);

            //file extensions
            var manager = new DocumentManagerService.DocumentManager();
            Connection.AuthenticateService(manager);
            // File extensions fill the File Type combo and checked list, keyed by their Id.
            extensions = manager.GetFileExtensions();

            // Menus are built after all caches because CreateFieldMenu walks fields and schemas;
            // InitializeRow then needs both menus for its captions.
            CreateFieldMenu();
            CreateOperatorMenu();
        }

        /// <summary>
        /// Initializes a search for simple or no search.
        /// </summary>
        public void NewSimpleSearch()
        {
            // Returns to the simple bar: rows, options, conditions and the text box are cleared,
            // and the return path is dropped so Hide Advanced will not raise CloseSearch.
            RemoveAllRows();
            ResetOptions();
            showAdvanced = false;
            returnPath = null;
            textSearch.Text = string.Empty;
            conditions.Clear();

            UpdateSize();
        }

        /// <summary>
        /// Initializes an advanced search.
        /// </summary>
        /// <param name="isArchive">Whether the search is in file archive.</param>
        /// <param name="query">Passable search criteria.</param>
        public void NewAdvancedSearch(object[] location, bool isArchive, string query, string returnPath)
        {
            // The grid and options are cleared first so the new rows start at index 0; the archive
            // box is then set from isArchive.
            RemoveAllRows();
            ResetOptions();
            showAdvanced = true;
            this.returnPath = returnPath;
            checkArchive.Checked = isArchive;
            conditions.Clear();

            //add criteria
            DocumentFinderService.SearchCondition condition = new DocumentFinderService.SearchCondition();
            // Row 0 is always a File or Metadata condition carrying the query as its only operand,
            // shown with the Contains caption.
            condition.searchType = DocumentFinderService.SearchType.AnywhereInTelneTia;
            condition.operatorType = DocumentFinderService.Operator.Equal;
            condition.operands = new object[] { query };
            conditions.Add(condition);
            AddRow();
            InitializeRow(0, condition);

            // An optional second row restricts by location; location must follow the layout
            // buttonLocation_Click builds, a SearchType such as CabinetId, DrawerId,
            // DrawerAndFolderGroup or FolderId followed by the IDs, because SetOperand casts
            // operands[0] to SearchType to look up the display name.
            if (location != null)
            {
                condition = new DocumentFinderService.SearchCondition();
                condition.searchType = DocumentFinderService.SearchType.Location;
                condition.operatorType = DocumentFinderService.Operator.Equal;
                condition.operands = location;
                // Each condition is added to the list before its row is initialized, keeping list
                // index and grid row equal for any handler the new controls raise.
                conditions.Add(condition);
                AddRow();
                InitializeRow(1, condition);
            }

            UpdateSize();
        }

        /// <summary>
        /// Clears all four option check boxes; callers then set the ones they need.
        /// </summary>
        private void ResetOptions()
        {
            checkMetadataOnly.Checked = false;
            checkArchive.Checked = false;
            checkAllVersions.Checked = false;
            checkHistorical.Checked = false;
        }

        /// <summary>
        /// Returns current search criteria or sets them.
        /// Resets all controls and then sets criteria.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public DocumentFinderService.SearchCriteria SearchCriteria
        {
            get
            {
                // The getter returns null whenever input is unusable: empty or invalid simple
                // text, or any advanced row that fails to parse.
                if (conditions == null)
                    return null;

                List<DocumentFinderService.SearchCondition> list = new List<DocumentFinderService.SearchCondition>();

                if (showAdvanced)
                {
                    // ParseAllRows rewrites the stored conditions from the current controls, so
                    // the list afterwards holds exactly what the grid shows.
                    if (!ParseAllRows())
                        return null;
                    list.AddRange(conditions);
                }
                else
                {
                    // In simple mode the single text becomes one File or Metadata Equal condition;
                    // empty text yields no criteria at all.
                    if (string.IsNullOrEmpty(textSearch.Text))
                        return null;

                    //search all
                    if (!Connection.IsTextValid(textSearch.Text))
                        return null;
                    DocumentFinderService.SearchCondition condition = new DocumentFinderService.SearchCondition();
                    condition.searchType = DocumentFinderService.SearchType.AnywhereInTelneTia;
                    condition.operatorType = DocumentFinderService.Operator.Equal;
                    condition.operands = new object[] { textSearch.Text };
                    list.Add(condition);
                }

                //document versions
                bool onlyLastVersion = !checkAllVersions.Checked;
                bool onlyLastHistorical = !checkHistorical.Checked;
                bool returnLastForBinary = !onlyLastHistorical;
                bool includeArchive = checkArchive.Checked;

                // The four fixed conditions are appended after the user conditions in both modes;
                // the setter recognizes them by search type and turns them back into check box
                // states.
                DocumentFinderService.SearchCondition lastVersionCondition = new DocumentFinderService.SearchCondition();
                lastVersionCondition.searchType = DocumentFinderService.SearchType.OnlyLastVersion;
                lastVersionCondition.operatorType = DocumentFinderService.Operator.Equal;
                lastVersionCondition.operands = new object[] { onlyLastVersion, onlyLastHistorical };
                list.Add(lastVersionCondition);

                DocumentFinderService.SearchCondition binaryVersionCondition = new DocumentFinderService.SearchCondition();
                binaryVersionCondition.searchType = DocumentFinderService.SearchType.ReturnLastForBinaryVersion;
                binaryVersionCondition.operatorType = DocumentFinderService.Operator.Equal;
                binaryVersionCondition.operands = new object[] { returnLastForBinary };
                list.Add(binaryVersionCondition);

                // Shortcuts are always excluded; no control on the bar changes this condition.
                DocumentFinderService.SearchCondition shortcutsCondition = new DocumentFinderService.SearchCondition();
                shortcutsCondition.searchType = DocumentFinderService.SearchType.IncludeShortcuts;
                shortcutsCondition.operatorType = DocumentFinderService.Operator.Equal;
                shortcutsCondition.operands = new object[] { false }; //shortcuts
                list.Add(shortcutsCondition);

                DocumentFinderService.SearchCondition archiveCondition = new DocumentFinderService.SearchCondition();
                archiveCondition.searchType = DocumentFinderService.SearchType.IncludeArchive;
                archiveCondition.operatorType = DocumentFinderService.Operator.Equal;
                archiveCondition.operands = new object[] { includeArchive };
                list.Add(archiveCondition);

                // OnlyMetadata travels on the criteria object itself rather than as a condition.
                return new DocumentFinderService.SearchCriteria()
                {
                    searchConditions = list.ToArray(),
                    OnlyMetadata = checkMetadataOnly.Checked
                };
            }
            set
            {
                // Setting always switches to advanced mode and clears the return path, even when
                // value is null, which leaves an advanced view with no rows.
                RemoveAllRows();
                ResetOptions();
                showAdvanced = true;
                returnPath = null;

                conditions.Clear();
                if (value != null)
                {
                    foreach (DocumentFinderService.SearchCondition condition in value.searchConditions)
                    {
                        switch (condition.searchType)
                        {
                            // Derived or fixed flags are dropped because the getter recomputes
                            // them from the check boxes.
                            case DocumentFinderService.SearchType.IncludeShortcuts:
                            case DocumentFinderService.SearchType.ReturnLastForBinaryVersion:
                                continue;
                            // OnlyLastVersion carries two booleans, inverted back into the All
                            // Versions and Historical boxes, so operands must hold at least two
                            // entries.
                            case DocumentFinderService.SearchType.OnlyLastVersion:
                                checkAllVersions.Checked = !(bool)condition.operands[0];
                                checkHistorical.Checked = !(bool)condition.operands[1];
                                continue;
                            case DocumentFinderService.SearchType.IncludeArchive:
                                checkArchive.Checked = (bool)condition.operands[0];
                                continue;
                        }

                        // Every other condition becomes a grid row, added to the list first so the
                        // row returned by AddRow matches its list index.
                        conditions.Add(condition);
                        int row = AddRow();
                        InitializeRow(row, condition);
                    }
                    checkMetadataOnly.Checked = value.OnlyMetadata;
                }

                UpdateSize();
            }
        }

        /// <summary>
        /// Creates an operand control for a SearchCondition.
        /// Need for retrieving operand from control with GetOperand() function.
        /// </summary>
        /// <param name="oper">Operator is important for determining whether to return combobox/date.</param>
        private Control CreateOperandControl(Field field, DocumentFinderService.Operator oper)
        {
            // Is Blank has no operand, so the grid cell stays empty and GetOperand returns an
            // empty array for it.
            if (oper == DocumentFinderService.Operator.IsBlank)
                return null;

            // Document Type: In the List shows a checkable tree of every schema, and other
            // operators show a single-choice combo bound to the schemas array by Id.
            if (field.Type == DocumentFinderService.SearchType.SchemaId)
            {
                if (oper == DocumentFinderService.Operator.InList)
                {
                    CheckComboEditingControl control = new CheckComboEditingControl();
                    control.CloseOnClick = false;
                    control.ReadOnly = true;

                    TreeView tree = control.TreeDropDown;
                    foreach (DocumentSchemaManagerService.DocumentSchema schema in schemas)
                    {
                        TreeNode node = new TreeNode(schema.Name);
                        // Node Name holds the ID as text; SetMultiComboValues finds nodes by it
                        // and GetMultiComboIntValues parses it back to int.
                        node.Name = schema.Id.ToString();
                        tree.Nodes.Add(node);
                    }

                    return control;
                }
                else
                {
                    ComboBox combo = new ComboBox();
                    combo.DropDownStyle = ComboBoxStyle.DropDownList;
                    combo.DisplayMember = "Name";
                    combo.ValueMember = "Id";
                    combo.DataSource = schemas;
                    // The combo writes its selected schema ID straight into the row's condition
                    // instead of returning it from GetOperand.
                    combo.SelectedIndexChanged += new EventHandler(comboSchemaId_SelectedIndexChanged);
                    return combo;
                }
            }
            else if (field.Type == DocumentFinderService.SearchType.Location)
            {
                // Location uses a read-only box plus a browse button in a two-column panel; the
                // chosen location lives in the panel's Tag, while the text only shows its name.
                TableLayoutPanel panel = new TableLayoutPanel();
                panel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                panel.ColumnCount = 2;
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 35));

                TextBox text = new TextBox();
                text.ReadOnly = true;
                text.BackColor = textOperand.BackColor;		
                text.Margin = textOperand.Margin;		
                text.Dock = DockStyle.Fill;
                
                Button button = new Button();	
                // The browse button copies the Search button's flat styling.
                button.BackColor = buttonSearch.BackColor;		
                button.UseVisualStyleBackColor = buttonSearch.UseVisualStyleBackColor;		
                button.FlatAppearance.BorderColor = buttonSearch.FlatAppearance.BorderColor;		
                button.FlatAppearance.BorderSize = buttonSearch.FlatAppearance.BorderSize;		
                button.FlatAppearance.MouseDownBackColor = buttonSearch.FlatAppearance.MouseDownBackColor;		
                button.FlatAppearance.MouseOverBackColor = buttonSearch.FlatAppearance.MouseOverBackColor;		
                button.FlatStyle = buttonSearch.FlatStyle;		
                button.Text = "...";
                button.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
                button.Dock = DockStyle.Fill;

                panel.Controls.Add(text, 0, 0);
                panel.Controls.Add(button, 1, 0);
                button.Click += new EventHandler(buttonLocation_Click);

                return panel;
            }
            else if (field.Type == DocumentFinderService.SearchType.OwnedBy)
            {
                // Owned By Me needs no choice, so a read-only box only displays the current user
                // name that SetOperand writes into it.
                if (field.CurrentUser)
                {
                    TextBox text = new TextBox();
                    text.ReadOnly = true;
                    return text;
                }
                else
                {
                    if (oper == DocumentFinderService.Operator.InList)
                    {
                        CheckComboEditingControl control = new CheckComboEditingControl();
                        control.CloseOnClick = false;
                        control.ReadOnly = true;

                        TreeView tree = control.TreeDropDown;
                        foreach (UserGroupManagerService.ADAMObject user in users)
                        {
                            TreeNode node = new TreeNode(user.ObjectName);
                            // User IDs are stored as text so GetMultiComboGuidValues can rebuild
                            // Guids from them.
                            node.Name = user.ID.ToString();
                            tree.Nodes.Add(node);
                        }

                        return control;
                    }
                    else
                    {
                        ComboBox combo = new ComboBox();
                        combo.DropDownStyle = ComboBoxStyle.DropDownList;
                        combo.DisplayMember = "ObjectName";
                        combo.ValueMember = "ID";
                        combo.DataSource = users;
                        return combo;
                    }
                }
            }
            else if (field.Type == DocumentFinderService.SearchType.FileType)
            {
                // File types follow the same pattern as Document Type: a checked tree for In the
                // List, otherwise a combo bound to the extensions by Id.
                if (oper == DocumentFinderService.Operator.InList)
                {
                    CheckComboEditingControl control = new CheckComboEditingControl();
                    control.CloseOnClick = false;
                    control.ReadOnly = true;

                    TreeView tree = control.TreeDropDown;
                    foreach (DocumentManagerService.FileExtension extension in extensions)
                    {
                        TreeNode node = new TreeNode(extension.Name);
                        node.Name = extension.Id.ToString();
                        tree.Nodes.Add(node);
                    }

                    return control;
                }
                else
                {
                    ComboBox combo = new ComboBox();
                    combo.DropDownStyle = ComboBoxStyle.DropDownList;
                    combo.DisplayMember = "Name";
                    combo.ValueMember = "Id";
                    combo.DataSource = extensions;
                    return combo;
                }
            }
            else if (field.Type == DocumentFinderService.SearchType.SchemaFieldValue ||
                     field.Type == DocumentFinderService.SearchType.SchemaWithField)
            {
                // Metadata rows look up the global definition by metadata field ID; without a
                // match no control is created and the cell stays empty.
                foreach (DocumentSchemaManagerService.GlobalFieldDefinition global in fields)
                {
                    if (global.Id == field.MetadataFieldId)
                        return CreateControlFromDefinition(global, oper);
                }
                return null;
            }
            else
            {
                // Built-in fields get a synthetic definition so they reuse the metadata controls;
                // for example File Size gets a number box with no decimals.
                DocumentSchemaManagerService.GlobalFieldDefinition definition = CreateDefinitionFromSearchType(field.Type);
                return CreateControlFromDefinition(definition, oper);
            }
        }

        /// <summary>
        /// Creates a SearchCondition definition from simple SearchType.
        /// </summary>
        private DocumentSchemaManagerService.GlobalFieldDefinition CreateDefinitionFromSearchType(DocumentFinderService.SearchType type)
        {
            // The empty DisplayFormat lets later code read format settings without a null check on
            // DisplayFormat.
            DocumentSchemaManagerService.GlobalFieldDefinition definition = new DocumentSchemaManagerService.GlobalFieldDefinition();
            definition.DisplayFormat = new DocumentSchemaManagerService.DisplayFormat();
            switch (type)
            {
                case DocumentFinderService.SearchType.DocumentName:
                case DocumentFinderService.SearchType.DCC:
                case DocumentFinderService.SearchType.OLDDCC:
                case DocumentFinderService.SearchType.DocumentTitle:
                case DocumentFinderService.SearchType.FolderName:
                // default shares the text branch, so any type not listed, such as File or
                // Metadata, becomes text limited to 100 characters.
                default:
                    definition.Type = DocumentSchemaManagerService.FieldTypes.Text;
                    definition.MaxCharCount = 100;
                    break;
                case DocumentFinderService.SearchType.DateLastModified:
                case DocumentFinderService.SearchType.DateCreated:
                case DocumentFinderService.SearchType.DocumentDate:
                    definition.Type = DocumentSchemaManagerService.FieldTypes.Date;
                    break;
                // Number with zero decimal places, so File Size and Document ID take whole
                // numbers; GetOperand later converts the decimal to long or int.
                case DocumentFinderService.SearchType.DocumentId:
                case DocumentFinderService.SearchType.FileSize:
                    definition.Type = DocumentSchemaManagerService.FieldTypes.Number;
                    definition.DisplayFormat.DecimalPlaces = 0;
                    break;
            }
            return definition;
        }

        /// <summary>
        /// Creates the control for a metadata field.
        /// </summary>
        /// <param name="definition">Can be SearchYype-based GlobalFieldDefinition.</param>
        /// <param name="oper">Operator is important for determining control layout.</param>
        private Control CreateControlFromDefinition(DocumentSchemaManagerService.GlobalFieldDefinition definition,
                                                    DocumentFinderService.Operator oper)
        {
            // Between builds two Equal controls with an & label between them; the operand setters
            // and getters rely on this order, reading Controls[0] as the lower bound and
            // Controls[2] as the upper.
            if (oper == DocumentFinderService.Operator.Between)
            {
                TableLayoutPanel panel = new TableLayoutPanel();
                panel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
                panel.ColumnCount = 3;
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

                Control lowerControl = CreateControlFromDefinition(definition, DocumentFinderService.Operator.Equal);
                lowerControl.Margin = textOperand.Margin;	
                lowerControl.Dock = DockStyle.Fill;

                Label label = new Label();
                label.Text = "&";
                // UseMnemonic is off so the & shows as text instead of marking an access key.
                label.UseMnemonic = false;
                label.TextAlign = ContentAlignment.MiddleCenter;
                label.AutoSize = true;
                label.Dock = DockStyle.Fill;

                Control upperControl = CreateControlFromDefinition(definition, DocumentFinderService.Operator.Equal);
                upperControl.Margin = textOperand.Margin;			
                upperControl.Dock = DockStyle.Fill;

                panel.Controls.Add(lowerControl, 0, 0);
                panel.Controls.Add(label, 1, 0);
                panel.Controls.Add(upperControl, 2, 0);
                return panel;
            }

            // In the List on a dropdown field gives a checkable tree of its choices; on any other
            // type it gives a plain text box for a comma-separated list.
            if (oper == DocumentFinderService.Operator.InList)
            {
                if (definition.Type == DocumentSchemaManagerService.FieldTypes.DropdownMenu)
                {
                    CheckComboEditingControl control = new CheckComboEditingControl();
                    control.CloseOnClick = false;
                    control.ReadOnly = true;

                    TreeView tree = control.TreeDropDown;
                    foreach (DocumentSchemaManagerService.DropdownFieldChoice choice in definition.Choices)
                    {
                        TreeNode node = new TreeNode(choice.Value);
                        node.Name = choice.Id.ToString();
                        tree.Nodes.Add(node);
                    }

                    return control;
                }
                else
                {
                    TextBox text = new TextBox();
                    return text;
                }
            }

            switch (definition.Type)
            {
                case DocumentSchemaManagerService.FieldTypes.Date:
                    DateTimePicker date = new DateTimePicker();
                    // A custom date format from the definition is used when present, otherwise the
                    // short date format.
                    if (definition.DisplayFormat.DateOrNegativeFormat != null)
                    {
                        date.CustomFormat = definition.DisplayFormat.DateOrNegativeFormat;
                        date.Format = DateTimePickerFormat.Custom;
                    }
                    else
                    {
                        date.Format = DateTimePickerFormat.Short;
                    }
                    return date;
                case DocumentSchemaManagerService.FieldTypes.DropdownMenu:
                    ComboBox combo = new ComboBox();
                    combo.DropDownStyle = ComboBoxStyle.DropDownList;

                    List<DocumentSchemaManagerService.DropdownFieldChoice> choices =
                        new List<DocumentSchemaManagerService.DropdownFieldChoice>();
                    // A placeholder with Id -1 heads the list; GetOperandForDefinition treats it
                    // as no value, so a row left on it fails to parse.
                    DocumentSchemaManagerService.DropdownFieldChoice clearChoice =
                        new DocumentSchemaManagerService.DropdownFieldChoice();
                    clearChoice.Id = -1;
                    clearChoice.Value = "Please Select";
                    choices.Add(clearChoice);
                    choices.AddRange(definition.Choices);

                    combo.ValueMember = "Id";
                    combo.DisplayMember = "Value";
                    combo.DataSource = choices;

                    return combo;
                case DocumentSchemaManagerService.FieldTypes.Checkbox:
                    // The check box takes the label color, and its text follows its state through
                    // checkBox_CheckedChanged.
                    CheckBox check = new CheckBox();
                    check.ForeColor = labelRestrict.ForeColor;
                    check.Text = "False";
                    check.CheckedChanged += new EventHandler(checkBox_CheckedChanged);
                    return check;
                case DocumentSchemaManagerService.FieldTypes.Number:
                case DocumentSchemaManagerService.FieldTypes.Currency:
                    // Number and currency share a masked box limited to the definition's decimal
                    // places.
                    MaskedTextBoxEditingControl masked = new MaskedTextBoxEditingControl();
                    masked.DecimalPlaces = definition.DisplayFormat.DecimalPlaces;
                    return masked;
                default: //text
                    // Other types get a text box; only Text fields cap its length at MaxCharCount.
                    TextBox text = new TextBox();
                    if (definition.Type == DocumentSchemaManagerService.FieldTypes.Text)
                        text.MaxLength = definition.MaxCharCount;
                    return text;
            }
        }

        /// <summary>
        /// Sets the checkbox text.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the caption in step with the state: checked shows True, unchecked shows False.
            CheckBox check = (CheckBox)sender;
            check.Text = check.Checked ? "True" : "False";
        }

        private void buttonLocation_Click(object sender, EventArgs e)
        {
            // The clicked button sits inside the Location panel, so its parent is the panel whose
            // Tag stores the location.
            Panel panel = (Panel)((Control)sender).Parent;
            int row = panelCriteria.GetPositionFromControl(panel).Row;

            // The picker runs modal over the main form and takes its archive option from the
            // archive check box.
            LocationPickerForm form = new LocationPickerForm(LocationPickerForm.SelectMode.Any);
            form.Owner = MainForm.Instance;
            form.IncludeArchive = checkArchive.Checked;
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Operands start with the SearchType that names the level, then the IDs: one ID
                // for a cabinet, drawer or folder, and parent ID plus selected ID for a category;
                // for example a folder with ID 42 gives {FolderId, 42}.
                List<object> operands = new List<object>();
                switch (form.SelectedItemType)
                {
                    case NodeType.Cabinet:
                        operands.Add(DocumentFinderService.SearchType.CabinetId);
                        operands.Add(form.SelectedItemId);
                        break;
                    case NodeType.Drawer:
                        operands.Add(DocumentFinderService.SearchType.DrawerId);
                        operands.Add(form.SelectedItemId);
                        break;
                    case NodeType.Category:
                        operands.Add(DocumentFinderService.SearchType.DrawerAndFolderGroup);
                        operands.Add(form.ParentItemId);
                        operands.Add(form.SelectedItemId);
                        break;
                    case NodeType.Folder:
                        operands.Add(DocumentFinderService.SearchType.FolderId);
                        operands.Add(form.SelectedItemId);
                        break;
                }
                // Controls[0] is the read-only text box; Tag holds the operands that GetOperand
                // returns for this row.
                panel.Controls[0].Text = form.SelectedItemName;
                panel.Tag = operands.ToArray();
            }
            // The form is disposed whether or not a location was chosen; cancelling keeps the
            // previous text and Tag.
            form.Dispose();
        }

        private void comboSchemaId_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Finds the row from the combo's grid cell and stores the selected schema as the first
            // operand of that row's condition, the slot where CreateCondition keeps the schema
            // mask.
            int row = panelCriteria.GetPositionFromControl((Control)sender).Row;
            // The combo first selects a schema while InitializeRow adds it to the grid, before it
            // has a row; SetOperand then sets the row's schema.
            if (row < 0)
                return;
            // SelectedValue is the schema Id through ValueMember, and GetFieldFromCondition reads
            // it back from operands[0] when the row is parsed or its menus open.
            conditions[row].operands[0] = ((ComboBox)sender).SelectedValue;
        }

        /// <summary>
        /// Restores the operand control state based on SearchCriteria values.
        /// Determines Field complexity itself and sets values accordingly.
        /// </summary>
        private void SetOperand(Control control, Field field, DocumentFinderService.Operator oper, object[] operands)
        {
            // Is Blank rows have no control to fill.
            if (oper == DocumentFinderService.Operator.IsBlank)
                return;

            // For a single schema, assigning SelectedValue raises SelectedIndexChanged while the
            // combo is already in the grid, which copies the ID into the row's condition.
            if (field.Type == DocumentFinderService.SearchType.SchemaId)
            {
                if (oper == DocumentFinderService.Operator.InList)
                    SetMultiComboValues(control, operands);
                // A row coming back from In the List has schema 0, which the combo does not list;
                // it keeps the combo's own choice instead.
                else if (field.SchemaId == 0)
                    comboSchemaId_SelectedIndexChanged(control, EventArgs.Empty);
                else
                    ((ComboBox)control).SelectedValue = field.SchemaId;
            }
            else if (field.Type == DocumentFinderService.SearchType.OwnedBy && field.CurrentUser)
            {
                // Owned By Me always shows the signed-in user name, whatever the operands hold.
                control.Text = Connection.UserName;
            }
            else if (operands == null || operands.Length == 0)
            {
                //do nothing
            }
            else if (field.Type == DocumentFinderService.SearchType.Location)
            {
                // Tag keeps the raw operands so an unchanged location is returned as is by
                // GetOperand.
                control.Tag = operands;

                // The display name is looked up from the library structure service using the level
                // in operands[0] and the IDs after it; an unknown level leaves ??? in the box.
                LibraryStructureManagerService.LibraryStructureManager client =
                    new TORRIVAN.LibraryStructureManagerService.LibraryStructureManager();
                Connection.AuthenticateService(client);
                string text = "???";
                switch ((DocumentFinderService.SearchType)operands[0])
                {
                    case DocumentFinderService.SearchType.CabinetId:
                        text = client.GetCabinetStructure((int)operands[1]).CabinetName; break;
                    case DocumentFinderService.SearchType.DrawerId:
                        text = client.GetDrawerStructure((int)operands[1]).DrawerName; break;
                    case DocumentFinderService.SearchType.DrawerAndFolderGroup:
                        text = client.GetCategoryStructure((int)operands[1], (int)operands[2]).CategoryName; break;
                    case DocumentFinderService.SearchType.FolderId:
                        text = client.GetFolderStructure((int)operands[1]).FolderName; break;
                }
                control.Controls[0].Text = text;
            }
            else if (field.Type == DocumentFinderService.SearchType.OwnedBy)
            {
                // Owned By Someone Else and File Type restore either the checked nodes or the
                // combo selection, depending on the operator.
                if (oper == DocumentFinderService.Operator.InList)
                    SetMultiComboValues(control, operands);
                else
                    ((ComboBox)control).SelectedValue = operands[0];
            }
            else if (field.Type == DocumentFinderService.SearchType.FileType)
            {
                if (oper == DocumentFinderService.Operator.InList)
                    SetMultiComboValues(control, operands);
                else
                    ((ComboBox)control).SelectedValue = operands[0];
            }
            else if (field.Type == DocumentFinderService.SearchType.SchemaFieldValue ||
                     field.Type == DocumentFinderService.SearchType.SchemaWithField)
            {
                // Metadata values are restored through the field's global definition; if the
                // definition is gone the control keeps its defaults.
                foreach (DocumentSchemaManagerService.GlobalFieldDefinition global in fields)
                {
                    if (global.Id == field.MetadataFieldId)
                    {
                        SetOperandForDefinition(control, global, oper, operands);
                        return;
                    }
                }
            }
            else
            {
                // Built-in fields reuse the same synthetic definition CreateOperandControl used,
                // so control and setter agree on the type.
                DocumentSchemaManagerService.GlobalFieldDefinition definition = CreateDefinitionFromSearchType(field.Type);
                SetOperandForDefinition(control, definition, oper, operands);
            }
        }

        /// <summary>
        /// Sets the operand on the control created for a field definition.
        /// </summary>
        private void SetOperandForDefinition(Control control, DocumentSchemaManagerService.GlobalFieldDefinition definition,
                                             DocumentFinderService.Operator oper, object[] operands)
        {
            // Between splits the two operands onto the lower and upper controls of the panel built
            // by CreateControlFromDefinition.
            if (oper == DocumentFinderService.Operator.Between)
            {
                SetOperandForDefinition(control.Controls[0], definition, DocumentFinderService.Operator.Equal, new object[] { operands[0] });
                SetOperandForDefinition(control.Controls[2], definition, DocumentFinderService.Operator.Equal, new object[] { operands[1] });
                return;
            }

            if (oper == DocumentFinderService.Operator.InList)
            {
                if (definition.Type == DocumentSchemaManagerService.FieldTypes.DropdownMenu)
                {
                    SetMultiComboValues(control, operands);
                }
                else
                {
                    // Non-dropdown lists are shown as text joined by comma and space; decimals use
                    // the invariant culture, matching the parse in GetOperandForDefinition, so
                    // {1.5m, 2m} becomes 1.5, 2 and reads back unchanged.
                    string[] strings = new string[operands.Length];

                    for (int i = 0; i < operands.Length; i++)
                    {
                        if (operands[i] is decimal)
                            strings[i] = ((decimal)operands[i]).ToString(CultureInfo.InvariantCulture);
                        else
                            strings[i] = operands[i].ToString();
                    }

                    control.Text = string.Join(", ", strings);
                }
                return;
            }

            switch (definition.Type)
            {
                case DocumentSchemaManagerService.FieldTypes.Date:
                    ((DateTimePicker)control).Value = (DateTime)operands[0];
                    break;
                case DocumentSchemaManagerService.FieldTypes.DropdownMenu:
                    ((ComboBox)control).SelectedValue = operands[0];
                    break;
                case DocumentSchemaManagerService.FieldTypes.Checkbox:
                    ((CheckBox)control).Checked = (bool)operands[0];
                    break;
                // Convert.ToDecimal accepts the long and int values GetOperand stores for File
                // Size and Document ID, for example 1024L becomes 1024m; a null operand clears the
                // box.
                case DocumentSchemaManagerService.FieldTypes.Number:
                case DocumentSchemaManagerService.FieldTypes.Currency:
                    ((MaskedTextBoxEditingControl)control).DecimalValue = operands[0] == null ? (decimal?)null : Convert.ToDecimal(operands[0]);
                    break;
                default: //text
                    // Text and any other type show the first operand through ToString.
                    control.Text = operands[0].ToString();
                    break;
            }
        }

        /// <summary>
        /// Specifies Checked state for nodes of CheckComboEditingControl.
        /// </summary>
        private void SetMultiComboValues(Control control, object[] operands)
        {
            ((CheckComboEditingControl)control).UnCheckAll();
            // All nodes are unchecked first; then each operand is matched by its text form against
            // top-level node Names, and operands with no matching node are ignored.
            TreeView tree = ((CheckComboEditingControl)control).TreeDropDown;
            for (int i = 0; i < operands.Length; i++)
            {
                TreeNode[] found = tree.Nodes.Find(operands[i].ToString(), false);
                if (found.Length > 0)
                    found[0].Checked = true;
            }
        }

        /// <summary>
        /// Extracts the operand from the control.
        /// SeachBar has no knowledge of controls themselves.
        /// </summary>
        private object[] GetOperand(Control control, Field field, DocumentFinderService.Operator oper)
        {
            // An Is Blank row or an empty cell contributes no operands but still counts as parsed.
            if (oper == DocumentFinderService.Operator.IsBlank || control == null)
                return new object[0];

            // A single Document Type returns no operands because the schema ID already sits in the
            // condition's mask; In the List returns the checked schema IDs, or null when none are
            // checked.
            if (field.Type == DocumentFinderService.SearchType.SchemaId)
            {
                if (oper == DocumentFinderService.Operator.InList)
                    return GetMultiComboIntValues(control);
                else
                    return new object[0];
            }
            else if (field.Type == DocumentFinderService.SearchType.Location)
            {
                // Location returns the Tag set by the picker or by SetOperand; it is null until a
                // location is chosen, which makes the row fail to parse.
                return (object[])control.Tag;
            }
            else if (field.Type == DocumentFinderService.SearchType.OwnedBy)
            {
                // Owned By Me needs no value, since CreateCondition adds Guid.Empty as its mask.
                if (field.CurrentUser)
                    return new object[0];
                if (oper == DocumentFinderService.Operator.InList)
                    return GetMultiComboGuidValues(control);
                else
                    return new object[] { ((ComboBox)control).SelectedValue };
            }
            else if (field.Type == DocumentFinderService.SearchType.FileType)
            {
                if (oper == DocumentFinderService.Operator.InList)
                    return GetMultiComboIntValues(control);
                else
                    return new object[] { ((ComboBox)control).SelectedValue };
            }
            else if (field.Type == DocumentFinderService.SearchType.SchemaFieldValue ||
                     field.Type == DocumentFinderService.SearchType.SchemaWithField)
            {
                // Metadata fields read through their global definition; a missing definition makes
                // the row fail to parse.
                foreach (DocumentSchemaManagerService.GlobalFieldDefinition global in fields)
                {
                    if (global.Id == field.MetadataFieldId)
                        return GetOperandForDefinition(control, global, oper);
                }
                return null;
            }
            else
            {
                DocumentSchemaManagerService.GlobalFieldDefinition definition = CreateDefinitionFromSearchType(field.Type);
                object[] ops = GetOperandForDefinition(control, definition, oper);
                if (ops == null)
                    return null;

                //convert some values
                if (field.Type == DocumentFinderService.SearchType.FileSize)
                {
                    for (int i = 0; i < ops.Length; i++)
                        ops[i] = (long)(decimal)ops[i];
                }
                else if (field.Type == DocumentFinderService.SearchType.DocumentId)
                {
                    for (int i = 0; i < ops.Length; i++)
                        ops[i] = (int)(decimal)ops[i];
                }
                return ops;
            }
        }

        /// <summary>
        /// Gets the operand from an operand control.
        /// </summary>
        /// <param name="oper">Operator is important for determining control layout.</param>
        /// <param name="control">Control created for the field definition.</param>
        private object[] GetOperandForDefinition(Control control, DocumentSchemaManagerService.GlobalFieldDefinition definition,
			                                     DocumentFinderService.Operator oper)
        {
            // Between needs both bounds; if either side is empty the whole row fails.
            if (oper == DocumentFinderService.Operator.Between)
            {
                object[] lower = GetOperandForDefinition(control.Controls[0], definition,
                                                           DocumentFinderService.Operator.Equal);
                object[] upper = GetOperandForDefinition(control.Controls[2], definition,
                                                           DocumentFinderService.Operator.Equal);
                if (lower == null || upper == null)
                    return null;
                return new object[] { lower[0], upper[0] };
            }

            if (oper == DocumentFinderService.Operator.InList)
            {
                if (definition.Type == DocumentSchemaManagerService.FieldTypes.DropdownMenu)
                {
                    return GetMultiComboIntValues(control);
                }
                else
                {
                    // A comma-separated list is split and each part parsed by type: dates with the
                    // current culture, numbers and currency with the invariant culture and
                    // NumberStyles.Number, which allows surrounding spaces; for example 1, 2.5
                    // gives {1m, 2.5m}.
                    string[] strings = control.Text.Split(new char[] { ',' });
                    object[] operands = new object[strings.Length];
                    for (int i = 0; i < strings.Length; i++)
                    {
                        object operand = null;
                        switch (definition.Type)
                        {
                            case DocumentSchemaManagerService.FieldTypes.Date:
                                DateTime date;
                                if (!DateTime.TryParse(strings[i], out date))
                                    return null;
                                operand = date;
                                break;
                            case DocumentSchemaManagerService.FieldTypes.Number:
                            case DocumentSchemaManagerService.FieldTypes.Currency:
                                decimal dec;
                                if (!decimal.TryParse(strings[i],
                                    NumberStyles.Number, CultureInfo.InvariantCulture, out dec))
                                    return null;
                                operand = dec;
                                break;
                        }
                        // Any part that does not parse, and any type without a parse case here,
                        // makes the whole list null.
                        if (operand == null)
                            return null;
                        operands[i] = operand;	
                    }
                    return operands;
                }
            }

            object singleOperand = null;
            switch (definition.Type)
            {
                case DocumentSchemaManagerService.FieldTypes.Date:
                    // A date picker always holds a value, so a single date row never fails here.
                    singleOperand = ((DateTimePicker)control).Value;
                    break;
                case DocumentSchemaManagerService.FieldTypes.DropdownMenu:
                    // The combo's SelectedValue is the choice Id through ValueMember, so the
                    // placeholder shows up as -1.
                    singleOperand = ((ComboBox)control).SelectedValue;
                    // if the placeholder item is selected then return blank
                    if ((int)singleOperand == -1)
                        return null;
                    break;
                case DocumentSchemaManagerService.FieldTypes.Checkbox:
                    // A check box always yields true or false.
                    singleOperand = ((CheckBox)control).Checked;
                    break;
                case DocumentSchemaManagerService.FieldTypes.Number:
                case DocumentSchemaManagerService.FieldTypes.Currency:
                    // An empty number box gives a null DecimalValue, which fails the row.
                    singleOperand = ((MaskedTextBoxEditingControl)control).DecimalValue;
                    if (singleOperand == null)
                        return null;
                    else
                        singleOperand = (decimal)singleOperand;
                    break;
                case DocumentSchemaManagerService.FieldTypes.Text:
                    // Empty text fails the row; types not handled in this switch return a single
                    // null operand.
                    if (string.IsNullOrEmpty(control.Text))
                        return null;
                    singleOperand = control.Text;
                    break;
            }
            return new object[] { singleOperand };
        }

        /// <summary>
        /// Gets the IDs stored in the Name of all checked items of CheckComboEditingControl's treeview.
        /// </summary>
        private object[] GetMultiComboIntValues(Control control)
        {
            // Collects checked node Names parsed as ints; with nothing checked it returns null, so
            // an empty In the List row fails to parse.
            List<object> operands = new List<object>();
            ArrayList checks = ((CheckComboEditingControl)control).CheckedItems;

            foreach (TreeNode node in checks)
            {
                operands.Add(int.Parse(node.Name));
            }

            if (operands.Count == 0)
                return null;
            else
                return operands.ToArray();
        }

        /// <summary>
        /// Gets the GUIDs stored in the Name of all checked items of CheckComboEditingControl's treeview.
        /// </summary>
        private object[] GetMultiComboGuidValues(Control control)
        {
            // Same as the int version, but node Names hold user Guids.
            List<object> operands = new List<object>();
            ArrayList checks = ((CheckComboEditingControl)control).CheckedItems;

            foreach (TreeNode node in checks)
            {
                operands.Add(new Guid(node.Name));
            }

            if (operands.Count == 0)
                return null;
            else
                return operands.ToArray();
        }

        /// <summary>
        /// Adds a blank row to search criteria.
        /// Didn't use SuspendLayout() or ResumeLayout() because
        /// it caused the whole application to become unresponsive.
        /// </summary>
        private int AddRow()
        {
            // The new row index is the current RowCount, so on an empty grid the first row is 0.
            int row = panelCriteria.RowCount;

            panelCriteria.RowCount = row + 1;
            // Every row is 25 pixels high; UpdateSize relies on this to size the grid.
            panelCriteria.RowStyles.Add(new RowStyle(SizeType.Absolute, 25));

            // The field, operator and remove buttons copy the designer template buttons; column 2
            // stays empty until InitializeRow creates the operand control.
            Button fieldButton = new Button();
            fieldButton.BackColor = buttonField.BackColor;		
            fieldButton.UseVisualStyleBackColor = buttonField.UseVisualStyleBackColor;		
            fieldButton.ForeColor = buttonField.ForeColor;		
            fieldButton.FlatAppearance.BorderColor = buttonField.FlatAppearance.BorderColor;		
            fieldButton.FlatAppearance.BorderSize = buttonField.FlatAppearance.BorderSize;		
            fieldButton.FlatAppearance.MouseDownBackColor = buttonField.FlatAppearance.MouseDownBackColor;		
            fieldButton.FlatAppearance.MouseOverBackColor = buttonField.FlatAppearance.MouseOverBackColor;		
            fieldButton.FlatStyle = buttonField.FlatStyle;		
            fieldButton.Image = buttonField.Image;		
            fieldButton.ImageAlign = buttonField.ImageAlign;		
            fieldButton.TextAlign = buttonField.TextAlign;		
            fieldButton.TextImageRelation = buttonField.TextImageRelation;		
            fieldButton.Margin = buttonField.Margin;		
            fieldButton.Dock = DockStyle.Fill;

            Button operatorButton = new Button();
            operatorButton.BackColor = buttonOperator.BackColor;		
            operatorButton.UseVisualStyleBackColor = buttonOperator.UseVisualStyleBackColor;		
            operatorButton.ForeColor = buttonOperator.ForeColor;		
            operatorButton.FlatAppearance.BorderColor = buttonOperator.FlatAppearance.BorderColor;		
            operatorButton.FlatAppearance.BorderSize = buttonOperator.FlatAppearance.BorderSize;		
            operatorButton.FlatAppearance.MouseDownBackColor = buttonOperator.FlatAppearance.MouseDownBackColor;		
            operatorButton.FlatAppearance.MouseOverBackColor = buttonOperator.FlatAppearance.MouseOverBackColor;		
            operatorButton.FlatStyle = buttonOperator.FlatStyle;		
            operatorButton.Image = buttonOperator.Image;		
            operatorButton.ImageAlign = buttonOperator.ImageAlign;		
            operatorButton.TextAlign = buttonOperator.TextAlign;		
            operatorButton.TextImageRelation = buttonOperator.TextImageRelation;		
            operatorButton.Margin = buttonOperator.Margin;		
            operatorButton.Dock = DockStyle.Fill;
            
            Button removeButton = new Button();
            removeButton.BackColor = buttonRemove.BackColor;                        
            removeButton.UseVisualStyleBackColor = buttonRemove.UseVisualStyleBackColor;		
            removeButton.BackgroundImage = buttonRemove.BackgroundImage;		
            removeButton.BackgroundImageLayout = buttonRemove.BackgroundImageLayout;		
            removeButton.FlatAppearance.BorderColor = buttonRemove.FlatAppearance.BorderColor;		
            removeButton.FlatAppearance.BorderSize = buttonRemove.FlatAppearance.BorderSize;		
            removeButton.FlatAppearance.MouseDownBackColor = buttonRemove.FlatAppearance.MouseDownBackColor;		
            removeButton.FlatAppearance.MouseOverBackColor = buttonRemove.FlatAppearance.MouseOverBackColor;		
            removeButton.FlatStyle = buttonRemove.FlatStyle;		
            removeButton.Margin = buttonRemove.Margin;		
            removeButton.Dock = DockStyle.Fill;

            panelCriteria.Controls.Add(fieldButton, 0, row);
            panelCriteria.Controls.Add(operatorButton, 1, row);
            panelCriteria.Controls.Add(removeButton, 3, row);

            // All rows share the same click handlers; each handler finds its row from the sender's
            // grid position.
            fieldButton.Click += new EventHandler(buttonField_Click);
            operatorButton.Click += new EventHandler(buttonOperator_Click);
            removeButton.Click += new EventHandler(buttonRemove_Click);

            return row;
        }

        /// <summary>
        /// Removes the specified row from search criteria.
        /// Didn't use SuspendLayout() or ResumeLayout() because
        /// it caused the whole application to become unresponsive.
        /// </summary>
        private void RemoveRow(int row)
        {	
            // For each of the four columns the row's control is removed and every control below
            // moves up one row; for example removing row 1 of three puts row 2's controls in row
            // 1. The caller removes the matching condition.
            for (int column = 0; column < 4; column++)
            {
                panelCriteria.Controls.Remove(panelCriteria.GetControlFromPosition(column, row));

                for (int nextRow = row + 1; nextRow < panelCriteria.RowCount; nextRow++)
                {
                    Control control = panelCriteria.GetControlFromPosition(column, nextRow);
                    if (control != null)
                        panelCriteria.Controls.Add(control, column, nextRow - 1);
                }
            }

            // The row style is dropped and RowCount shrinks by one only after all controls have
            // moved.
            panelCriteria.RowStyles.RemoveAt(row);

            panelCriteria.RowCount--;
        }

        /// <summary>
        /// Removes all search criteria rows.
        /// </summary>
        private void RemoveAllRows()
        {
            // Clears all controls, including the designer template row, and all row styles; the
            // template controls stay referenced by their fields for AddRow to copy.
            panelCriteria.Controls.Clear();
            panelCriteria.RowStyles.Clear();
            panelCriteria.RowCount = 0;
        }
            
        /// <summary>
        /// Populates a row of criteria with data.
        /// </summary>
        private void InitializeRow(int row, DocumentFinderService.SearchCondition condition)
        {
            // Cells are read by position, so the field and operator buttons must already exist
            // from AddRow; the operand cell may be empty.
            Control fieldButton = panelCriteria.GetControlFromPosition(0, row);		
            Control operatorButton = panelCriteria.GetControlFromPosition(1, row);		
            Control operand = panelCriteria.GetControlFromPosition(2, row);			

            // The Field is rebuilt from the condition's search type and masks, and both captions
            // come from the menus.
            Field f = GetFieldFromCondition(condition);

            fieldButton.Text = GetFieldCaption(f);
            operatorButton.Text = GetOperatorCaption(condition.searchType, condition.operatorType);

            // Any previous operand control is removed and disposed, because a new field or
            // operator may need a different control type.
            if (operand != null)
            {
                panelCriteria.Controls.Remove(operand);
                operand.Dispose();
            }
            Control control = CreateOperandControl(f, condition.operatorType);
            if (control != null)
            {
                // Panel-based controls, built for Location and for Between, keep their own zero
                // margin; other controls take the operand text box's margin.
                if (!(control is TableLayoutPanel)) //this only happens to location field 
                    control.Margin = textOperand.Margin;
                control.Dock = DockStyle.Fill;
                panelCriteria.Controls.Add(control, 2, row);
                // Only the values without masks are written into the new control; a condition
                // fresh from a menu has none, so the control keeps its defaults.
                SetOperand(control, f, condition.operatorType, GetOperandsFromCondition(condition));
            }
        }

        /// <summary>
        /// Gets search criteria information from one row.
        /// </summary>
        /// <param name="row">Row to parse.</param>
        /// <param name="fromCondition">Used to avoid duplicates in operands.</param>
        /// <returns>Null if the row could not be parsed.</returns>
        private DocumentFinderService.SearchCondition ParseRow(int row, DocumentFinderService.SearchCondition fromCondition)
        {
            // The Field comes from the stored condition's masks and the operands from the live
            // control; CreateCondition merges them back into one condition.
            Field f = GetFieldFromCondition(fromCondition);
            Control control = panelCriteria.GetControlFromPosition(2, row);
            object[] operands = GetOperand(control, f, fromCondition.operatorType);		

            if (operands == null)
                return null;

            // Every string operand is also checked with Connection.IsTextValid, and any rejected
            // string fails the row.
            foreach (object operand in operands)
            {
                if (operand is string && !Connection.IsTextValid((string)operand))
                    return null;
            }

            return CreateCondition(f, fromCondition.operatorType, operands);
        }

        /// <summary>
        /// Gets search criteria information from all rows.
        /// </summary>
        private bool ParseAllRows()
        {
            // Rows are parsed in order and each parsed condition replaces the stored one; the
            // first failing row stops parsing with false, leaving earlier rows already replaced.
            for (int i = 0; i < conditions.Count; i++)
            {
                DocumentFinderService.SearchCondition condition = ParseRow(i, conditions[i]);
                if (condition == null)
                    return false;
                else
                    conditions[i] = condition;
            }
            return true;
        }

        /// <summary>
        /// Builds the field menu once: fixed entries, Person and File Date groups, Library
        /// Location, common metadata fields, one submenu per document type, and Special Fields.
        /// Each selectable item carries a Field in its Tag, while group items carry none.
        /// </summary>
        private void CreateFieldMenu()
        {
            stripField = new ContextMenuStrip();
            //basic
            ToolStripMenuItem item = new ToolStripMenuItem("File or Metadata");
            item.Tag = new Field(DocumentFinderService.SearchType.AnywhereInTelneTia);
            stripField.Items.Add(item);
            item = new ToolStripMenuItem("Document Name");
            item.Tag = new Field(DocumentFinderService.SearchType.DocumentName);
            stripField.Items.Add(item);
            item = new ToolStripMenuItem("DCC");
            item.Tag = new Field(DocumentFinderService.SearchType.DCC);
            stripField.Items.Add(item);
            item = new ToolStripMenuItem("OLD-DCC");
            item.Tag = new Field(DocumentFinderService.SearchType.OLDDCC);
            stripField.Items.Add(item);
            item = new ToolStripMenuItem("Document Title");
            item.Tag = new Field(DocumentFinderService.SearchType.DocumentTitle);
            stripField.Items.Add(item);
            item = new ToolStripMenuItem("Document Date");
            item.Tag = new Field(DocumentFinderService.SearchType.DocumentDate);
            stripField.Items.Add(item);

            //people
            item = new ToolStripMenuItem("Person");
            stripField.Items.Add(item);
            ToolStripMenuItem subitem = new ToolStripMenuItem("Owned By Me");
            subitem.Tag = new Field(DocumentFinderService.SearchType.OwnedBy, true);
            item.DropDownItems.Add(subitem);
            subitem = new ToolStripMenuItem("Owned By Someone Else");
            subitem.Tag = new Field(DocumentFinderService.SearchType.OwnedBy, false);
            item.DropDownItems.Add(subitem);
            // Submenu clicks reach stripField_ItemClicked through each parent's
            // DropDownItemClicked; clicks on group items also reach it through the strip's
            // ItemClicked but carry no Field and are ignored.
            item.DropDownItemClicked += new ToolStripItemClickedEventHandler(stripField_ItemClicked);

            //file date
            item = new ToolStripMenuItem("File Date");
            stripField.Items.Add(item);
            subitem = new ToolStripMenuItem("Date Last Modified");
            subitem.Tag = new Field(DocumentFinderService.SearchType.DateLastModified);
            item.DropDownItems.Add(subitem);
            subitem = new ToolStripMenuItem("Creation Date");
            subitem.Tag = new Field(DocumentFinderService.SearchType.DateCreated);
            item.DropDownItems.Add(subitem);
            item.DropDownItemClicked += new ToolStripItemClickedEventHandler(stripField_ItemClicked);

            //location
            item = new ToolStripMenuItem("Library Location");
            item.Tag = new Field(DocumentFinderService.SearchType.Location);
            stripField.Items.Add(item);

            //custom
            stripField.Items.Add(new ToolStripSeparator());
            item = new ToolStripMenuItem("Common MD Fields");
            stripField.Items.Add(item);
            // Common fields are those found in two or more schemas, counting hidden ones; they use
            // SchemaFieldValue with schema ID 0.
            foreach (DocumentSchemaManagerService.GlobalFieldDefinition field in fields)
            {
                if (IsCommonField(field.Id, true))
                {
                    // Doubling & keeps it literal in a menu caption instead of marking an access
                    // key.
                    subitem = new ToolStripMenuItem(field.Name.Replace("&", "&&"));
                    subitem.Tag = new Field(DocumentFinderService.SearchType.SchemaFieldValue, 0, field.Id);
                    item.DropDownItems.Add(subitem);
                }
            }
            item.DropDownItemClicked += new ToolStripItemClickedEventHandler(stripField_ItemClicked);
            foreach (DocumentSchemaManagerService.DocumentSchema schema in schemas)
            {
                item = new ToolStripMenuItem(schema.Name.Replace("&", "&&"));
                stripField.Items.Add(item);

                // Each schema submenu starts with a Document Type entry for that schema and a
                // separator, then the schema's own fields as SchemaWithField entries.
                subitem = new ToolStripMenuItem("Document Type");
                subitem.Tag = new Field(DocumentFinderService.SearchType.SchemaId, schema.Id, 0);
                item.DropDownItems.Add(subitem);
                item.DropDownItems.Add(new ToolStripSeparator());

                foreach (DocumentSchemaManagerService.FieldInfo field in schema.Fields)
                {
                    subitem = new ToolStripMenuItem(field.Name.Replace("&", "&&"));
                    subitem.Tag = new Field(DocumentFinderService.SearchType.SchemaWithField, schema.Id, field.Id);
                    item.DropDownItems.Add(subitem);
                }

                item.DropDownItemClicked += new ToolStripItemClickedEventHandler(stripField_ItemClicked);
            }

            //advanced
            item = new ToolStripMenuItem("Special Fields");
            stripField.Items.Add(item);
            subitem = new ToolStripMenuItem("Folder Name");
            subitem.Tag = new Field(DocumentFinderService.SearchType.FolderName);
            item.DropDownItems.Add(subitem);
            subitem = new ToolStripMenuItem("File Size");
            subitem.Tag = new Field(DocumentFinderService.SearchType.FileSize);
            item.DropDownItems.Add(subitem);
            subitem = new ToolStripMenuItem("File Type");
            subitem.Tag = new Field(DocumentFinderService.SearchType.FileType);
            item.DropDownItems.Add(subitem);
            subitem = new ToolStripMenuItem("Document ID");
            subitem.Tag = new Field(DocumentFinderService.SearchType.DocumentId);
            item.DropDownItems.Add(subitem);
            item.DropDownItemClicked += new ToolStripItemClickedEventHandler(stripField_ItemClicked);

            stripField.ItemClicked += new ToolStripItemClickedEventHandler(stripField_ItemClicked);
        }

        private void UpdateFieldMenu(Field[] usedFields, bool includeInvisible)
        {
            UpdateFieldMenuItems(stripField.Items, usedFields, includeInvisible);
        }

        /// <summary>
        /// Updates the menu items before showing it.
        /// Disables searchable only once criterias by recursion.
        /// Recursion called only for submenu items.
        /// </summary>
        private bool UpdateFieldMenuItems(ToolStripItemCollection items, Field[] usedFields, bool includeInvisible)
        {
            // Walks one menu level and returns whether any item stayed visible, so a group with no
            // visible children is hidden by its parent.
            bool hasSubItems = false;
            bool previousVisible = false;
            ToolStripItem lastSeparator = null;
            foreach (ToolStripItem item in items)
            {
                if (item is ToolStripSeparator)
                {
                    // A separator shows only when an item before it is visible, and restarts the
                    // check for the items after it.
                    item.Visible = previousVisible;
                    previousVisible = false;
                    lastSeparator = item;
                    continue;
                }

                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem == null)
                    continue;

                bool visible = true;
                // Group items take their visibility from their children.
                if (menuItem.DropDownItems.Count > 0)
                    visible = UpdateFieldMenuItems(menuItem.DropDownItems, usedFields, includeInvisible);
                else if (menuItem.Tag is Field)
                {
                    Field field = (Field)menuItem.Tag;
                    // Leaf items are hidden once their field is used by any row.
                    visible = !field.IsUsed(usedFields);

                    //metadata could be deleted from schema
                    //global metadata can be invisible when advanced search is created
                    if (visible && !includeInvisible)
                    {
                        // Unless hidden fields are included, a common field must still belong to
                        // more than one schema by its global definition, and a schema field must
                        // be visible in that schema.
                        if (field.Type == DocumentFinderService.SearchType.SchemaFieldValue)
                            visible = IsCommonField(field.MetadataFieldId, false);
                        else if (field.Type == DocumentFinderService.SearchType.SchemaWithField)
                            visible = IsFieldVisibleInSchema(field.MetadataFieldId, field.SchemaId);
                    }
                }
                else
                {
                    // Items with neither a Field nor children are hidden.
                    visible = false;
                }

                item.Visible = visible;
                if (visible)
                {
                    hasSubItems = true;
                    previousVisible = true;
                }
            }

            // A trailing separator with no visible item after it is hidden.
            if (!previousVisible && lastSeparator != null)
                lastSeparator.Visible = false;

            return hasSubItems;
        }

        /// <summary>
        /// Common means used in two or more schemas.
        /// </summary>
        /// <param name="includeInvisible">Whether to include invisible (hidden) metadata fields.</param>
        private bool IsCommonField(int metadataFieldId, bool includeInvisible)
        {
            if (includeInvisible)
            {
                // With hidden fields included, occurrences in the cached schemas' field lists are
                // counted and the search stops at the second; for example field 7 in two schemas
                // returns true.
                int matches = 0;
                foreach (DocumentSchemaManagerService.DocumentSchema schema in schemas)
                {
                    foreach (DocumentSchemaManagerService.FieldInfo field in schema.Fields)
                    {
                        if (field.Id == metadataFieldId)
                        {
                            matches++;
                            if (matches > 1)
                                return true;
                        }
                    }
                }
            }
            else
            {
                // Otherwise the global definition's Schemas list decides, and it must have more
                // than one entry.
                foreach (DocumentSchemaManagerService.GlobalFieldDefinition field in fields)
                {
                    if (field.Id == metadataFieldId)
                        return field.Schemas.Length > 1;
                }
            }

            return false;
        }

        private bool IsFieldVisibleInSchema(int metadataFieldId, int schemaId)
        {
            // Returns the field's IsVisible flag in the given schema; an unknown schema or a field
            // no longer in it gives false.
            foreach (DocumentSchemaManagerService.DocumentSchema schema in schemas)
            {
                if (schema.Id == schemaId)
                {
                    foreach (DocumentSchemaManagerService.FieldInfo field in schema.Fields)
                    {
                        if (field.Id == metadataFieldId)
                            return field.IsVisible;
                    }
                    break;
                }
            }
            return false;
        }

        private void CreateOperatorMenu()
        {
            // Builds the eight operator items once; each Tag holds its Operator, read by
            // UpdateOperatorMenu, GetOperatorCaption and stripOperator_ItemClicked.
            stripOperator = new ContextMenuStrip();
            ToolStripMenuItem item = new ToolStripMenuItem("Equals");
            item.Tag = DocumentFinderService.Operator.Equal;
            stripOperator.Items.Add(item);
            item = new ToolStripMenuItem("In the List");
            item.Tag = DocumentFinderService.Operator.InList;
            stripOperator.Items.Add(item);
            item = new ToolStripMenuItem("Between");
            item.Tag = DocumentFinderService.Operator.Between;
            stripOperator.Items.Add(item);
            item = new ToolStripMenuItem(">");
            item.Tag = DocumentFinderService.Operator.Greater;
            stripOperator.Items.Add(item);
            item = new ToolStripMenuItem("<");
            item.Tag = DocumentFinderService.Operator.Smaller;
            stripOperator.Items.Add(item);
            item = new ToolStripMenuItem(">=");
            item.Tag = DocumentFinderService.Operator.GreaterOrEqual;
            stripOperator.Items.Add(item);
            item = new ToolStripMenuItem("<=");
            item.Tag = DocumentFinderService.Operator.SmallerOrEqual;
            stripOperator.Items.Add(item);
            item = new ToolStripMenuItem("Is Blank");
            item.Tag = DocumentFinderService.Operator.IsBlank;
            stripOperator.Items.Add(item);

            stripOperator.ItemClicked += new ToolStripItemClickedEventHandler(stripOperator_ItemClicked);
        }

        /// <summary>
        /// Updates which operator items are visible with regard to
        /// the field.
        /// </summary>
        private void UpdateOperatorMenu(Field field)
        {
            // The first item reads Contains for File or Metadata and Equals elsewhere, while its
            // operator stays Equal.
            if (field.Type == DocumentFinderService.SearchType.AnywhereInTelneTia)
                stripOperator.Items[0].Text = "Contains";
            else
                stripOperator.Items[0].Text = "Equals";

            // Equal is allowed for every field; other operators are added per field type.
            List<DocumentFinderService.Operator> allowed = new List<DocumentFinderService.Operator>();
            allowed.Add(DocumentFinderService.Operator.Equal);

            DocumentFinderService.Operator[] comparisons = new DocumentFinderService.Operator[]
            { DocumentFinderService.Operator.Between, DocumentFinderService.Operator.Greater,
              DocumentFinderService.Operator.Smaller, DocumentFinderService.Operator.GreaterOrEqual,
              DocumentFinderService.Operator.SmallerOrEqual };

            // For example a built-in date gets Equal, In the List and all comparisons; Owned By Me
            // gets only Equal; Location and built-in text fields fall through with only Equal.
            switch (field.Type)
            {
                case DocumentFinderService.SearchType.DocumentDate:
                case DocumentFinderService.SearchType.DateLastModified:
                case DocumentFinderService.SearchType.DateCreated:
                case DocumentFinderService.SearchType.DocumentId:
                case DocumentFinderService.SearchType.FileSize:
                    allowed.Add(DocumentFinderService.Operator.InList);
                    allowed.AddRange(comparisons);
                    break;
                case DocumentFinderService.SearchType.SchemaId:
                    allowed.Add(DocumentFinderService.Operator.InList);
                    break;
                case DocumentFinderService.SearchType.OwnedBy:
                    if (!field.CurrentUser)
                        allowed.Add(DocumentFinderService.Operator.InList);
                    break;
                case DocumentFinderService.SearchType.FileType:
                    allowed.Add(DocumentFinderService.Operator.InList);
                    break;
                case DocumentFinderService.SearchType.SchemaFieldValue:
                case DocumentFinderService.SearchType.SchemaWithField:
                    // Metadata rules follow the global definition's type: Text adds Is Blank,
                    // while checkbox fields and fields with no definition keep only Equal.
                    foreach (DocumentSchemaManagerService.GlobalFieldDefinition global in fields)
                    {
                        if (global.Id == field.MetadataFieldId)
                        {
                            switch (global.Type)
                            {
                                case DocumentSchemaManagerService.FieldTypes.Text:
                                    allowed.Add(DocumentFinderService.Operator.IsBlank);
                                    break;
                                case DocumentSchemaManagerService.FieldTypes.DropdownMenu:
                                    allowed.Add(DocumentFinderService.Operator.InList);
                                    allowed.Add(DocumentFinderService.Operator.IsBlank);
                                    break;
                                case DocumentSchemaManagerService.FieldTypes.Number:
                                case DocumentSchemaManagerService.FieldTypes.Date:
                                case DocumentSchemaManagerService.FieldTypes.Currency:
                                    allowed.Add(DocumentFinderService.Operator.InList);
                                    allowed.Add(DocumentFinderService.Operator.IsBlank);
                                    allowed.AddRange(comparisons);
                                    break;
                            } //inner switch
                            break;
                        } //if (global.Id
                    } //foreach
                    break;
            } //switch
            
            // Items are hidden, not removed, so one strip with a fixed order serves every row.
            foreach (ToolStripItem item in stripOperator.Items)
            {
                DocumentFinderService.Operator oper = (DocumentFinderService.Operator)item.Tag;
                item.Visible = allowed.Contains(oper);
            }
        }

        /// <summary>
        /// Gets caption for the corresponding field (SearchType).
        /// </summary>
        /// <remarks>It should return cloth fields storeds in .Tag of Fields, but called only in initialization, so it is fast enough.</remarks>
        private string GetFieldCaption(Field field)
        {
            // Metadata captions come from the cached definitions: a common field shows its name, a
            // schema field shows schema name, backslash, field name.
            switch (field.Type)
            {
                case DocumentFinderService.SearchType.SchemaFieldValue:
                    foreach (DocumentSchemaManagerService.GlobalFieldDefinition global in fields)
                    {
                        if (global.Id == field.MetadataFieldId)
                            return global.Name;
                    }
                    break;
                case DocumentFinderService.SearchType.SchemaWithField:
                    foreach (DocumentSchemaManagerService.DocumentSchema schema in schemas)
                    {
                        if (schema.Id == field.SchemaId)
                        {
                            foreach (DocumentSchemaManagerService.FieldInfo schemaField in schema.Fields)
                            {
                                if (schemaField.Id == field.MetadataFieldId)
                                    return schema.Name + " \\ " + schemaField.Name;
                            }
                        }
                    }
                    break;
                case DocumentFinderService.SearchType.SchemaId:
                    // Document Type shows the same caption whatever schema is chosen; the combo
                    // shows the schema.
                    return "Document Type";
                default:
                    // Other fields are matched with CompareWith against top-level items and one
                    // level of submenus, so Owned By Me and Owned By Someone Else get their own
                    // captions.
                    foreach (ToolStripItem item in stripField.Items)
                    {
                        Field subField = item.Tag as Field;
                        if (subField != null && field.CompareWith(subField))
                            return item.Text;

                        ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                        if (menuItem != null && menuItem.DropDownItems.Count > 0)
                        {
                            foreach (ToolStripItem subItem in menuItem.DropDownItems)
                            {
                                subField = subItem.Tag as Field;
                                if (subField != null && field.CompareWith(subField))
                                    return subItem.Text;
                            }
                        }
                    }
                    break;
            }
            // ??? marks a field that matches no cached definition or menu item.
            return "???";
        }

        /// <summary>
        ///  Gets caption for the corresponding operator of the stripOperator menu.
        /// </summary>
        private string GetOperatorCaption(DocumentFinderService.SearchType type, DocumentFinderService.Operator oper)
        {
            // File or Metadata with Equal reads Contains, matching UpdateOperatorMenu.
            if (type == DocumentFinderService.SearchType.AnywhereInTelneTia &&
                oper == DocumentFinderService.Operator.Equal)
                return "Contains";

            // Other captions come from the operator menu by Tag; an unknown operator gives ???.
            foreach (ToolStripItem item in stripOperator.Items)
            {
                if (item.Tag is DocumentFinderService.Operator && (DocumentFinderService.Operator)item.Tag == oper)
                    return item.Text;
            }
            return "???";
        }

        /// <summary>
        /// Initializes new criteria with right masks in case
        /// an open SearchBar row field or operator is changed.
        /// </summary>
        private DocumentFinderService.SearchCondition CreateCondition(Field field, DocumentFinderService.Operator oper, object[] operands)
        {
            // Builds the operand layout that GetFieldFromCondition and GetOperandsFromCondition
            // read back: masks first, then values; for example schema 3 and metadata ID 7 using
            // Between with 1 and 5 gives {3, 7, 1, 5}.
            DocumentFinderService.SearchCondition condition = new DocumentFinderService.SearchCondition();
            condition.searchType = field.Type;
            condition.operatorType = oper;

            List<object> masks = new List<object>();

            switch (field.Type)
            {
                case DocumentFinderService.SearchType.SchemaFieldValue:
                    masks.Add(field.MetadataFieldId);
                    break;
                // A single Document Type keeps its schema ID as its only operand; In the List
                // keeps no mask, since the IDs arrive as values.
                case DocumentFinderService.SearchType.SchemaId: //avoid duplicates
                    if (oper != DocumentFinderService.Operator.InList)
                        masks.Add(field.SchemaId);
                    break;
                case DocumentFinderService.SearchType.SchemaWithField:
                    masks.Add(field.SchemaId);
                    masks.Add(field.MetadataFieldId);
                    break;
                case DocumentFinderService.SearchType.OwnedBy:
                    // Owned By Me is marked by a Guid.Empty operand, which GetFieldFromCondition
                    // reads back as the current-user flag.
                    if (field.CurrentUser)
                        masks.Add(Guid.Empty);
                    break;
            }

            // Null operands, as from a menu click, leave only the masks.
            if (operands != null)
                masks.AddRange(operands);

            condition.operands = masks.ToArray();

            return condition;
        }

        /// <summary>
        /// Converts SearchCondition into FleldInfo for menu 
        /// manipulations. Used only for initialization.
        /// </summary>
        private Field GetFieldFromCondition(DocumentFinderService.SearchCondition condition)
        {
            // Reads the masks CreateCondition wrote to rebuild the Field, so the two methods must
            // change together.
            switch (condition.searchType)
            {
                case DocumentFinderService.SearchType.SchemaFieldValue:
                    // Common fields carry schema ID 0 and take the metadata field ID from
                    // operands[0].
                    return new Field(DocumentFinderService.SearchType.SchemaFieldValue,
                                     0, (int)condition.operands[0]);
                case DocumentFinderService.SearchType.SchemaId:
                    // In the List on Document Type has no schema mask, so its Field has schema ID
                    // 0.
                    if (condition.operatorType == DocumentFinderService.Operator.InList)
                        return new Field(DocumentFinderService.SearchType.SchemaId);
                    else
                        return new Field(DocumentFinderService.SearchType.SchemaId,
                                         (int)condition.operands[0], 0);
                case DocumentFinderService.SearchType.SchemaWithField:
                    return new Field(DocumentFinderService.SearchType.SchemaWithField,
                                     (int)condition.operands[0], (int)condition.operands[1]);
                case DocumentFinderService.SearchType.OwnedBy:
                    // A first operand equal to Guid.Empty means the current user; any other Guid
                    // or an empty operand list means someone else.
                    if (condition.operands.Length > 0 && (Guid)condition.operands[0] == Guid.Empty)
                        return new Field(DocumentFinderService.SearchType.OwnedBy, true);
                    else
                        return new Field(DocumentFinderService.SearchType.OwnedBy, false);
                default:
                    return new Field(condition.searchType);
            }
        }

        /// <summary>
        /// Cuts only argument masks from SearchCondition.
        /// </summary>
        private object[] GetOperandsFromCondition(DocumentFinderService.SearchCondition condition)
        {
            // Strips the masks again, leaving only the values the operand control shows.
            List<object> operands = new List<object>();
            switch (condition.searchType)
            {
                case DocumentFinderService.SearchType.SchemaFieldValue:
                    // Skips the metadata field ID at index 0; SchemaWithField below skips the two
                    // IDs at 0 and 1.
                    for (int i = 1; i < condition.operands.Length; i++)
                        operands.Add(condition.operands[i]);
                    break;
                case DocumentFinderService.SearchType.SchemaId:
                    // A single Document Type yields nothing, since its only operand is the schema
                    // mask shown through the combo.
                    if (condition.operatorType == DocumentFinderService.Operator.InList)
                        operands.AddRange(condition.operands);
                    break;
                case DocumentFinderService.SearchType.SchemaWithField:
                    for (int i = 2; i < condition.operands.Length; i++)
                        operands.Add(condition.operands[i]);
                    break;
                case DocumentFinderService.SearchType.OwnedBy:
                    // Owned By Me yields nothing; other users' Guids pass through.
                    if (condition.operands.Length > 0 && (Guid)condition.operands[0] != Guid.Empty)
                        operands.AddRange(condition.operands);
                    break;
                default:
                    operands.AddRange(condition.operands);
                    break;
            }
            return operands.ToArray();
        }

        /// <summary>
        /// Shows the controls of the current mode, then positions them from the row count; callers
        /// run it after every change to rows or mode.
        /// </summary>
        public void UpdateSize()
        {
            if (showAdvanced)
            {
                panelSimple.Visible = false;
                linkHideAdvanced.Visible = true;
                labelRestrict.Visible = true;
                panelCriteria.Visible = true;
                buttonAdd.Visible = true;
                buttonSearch.Visible = true;
                panelOptions.Visible = true;
            }
            else
            {
                panelSimple.Visible = true;
                // The Advanced link appears only when Connection.CheckAccess passes for
                // Common.Operations.advanced_search_options.
                linkAdvanced.Visible = Connection.CheckAccess(Common.Operations.advanced_search_options);
                linkHideAdvanced.Visible = false;
                labelRestrict.Visible = false;
                panelCriteria.Visible = false;
                buttonAdd.Visible = false;
                buttonSearch.Visible = false;
                panelOptions.Visible = false;
            }

            //ui shifting stuff
            if (showAdvanced)
            {
                // Each row is 25 pixels; for example two rows give a 50-pixel grid, options at 76,
                // add and search buttons at 49 and a control height of 101.
                labelRestrict.Top = 6;
                linkHideAdvanced.Top = 6;
                panelCriteria.Top = 23;
                panelCriteria.Height = panelCriteria.RowCount * 25;
                panelOptions.Top = 26 + panelCriteria.Height;
                buttonAdd.Top = -1 + panelCriteria.Height;
                buttonSearch.Top = -1 + panelCriteria.Height;
                this.Height = 51 + panelCriteria.Height;
            }
            else
            {
                // The simple bar is only the top strip.
                this.Height = 33;
            }

            if (showAdvanced)
            {
                if (panelCriteria.RowCount > 0)
                {
                    // The first row's remove button shows only while more than one row exists, and
                    // the add button hides once five rows exist.
                    Control control = panelCriteria.GetControlFromPosition(3, 0);
                    if (control != null)
                        control.Visible = panelCriteria.RowCount > 1;
                }
                buttonAdd.Visible = panelCriteria.RowCount < 5;
            }
        }

        private void linkAdvanced_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens advanced mode with one empty File or Metadata row; the grid is expected to be
            // empty here, as the simple-mode paths leave it, so InitializeRow can address row 0.
            showAdvanced = true;
            returnPath = null;
            conditions.Clear();

            //add criteria
            DocumentFinderService.SearchCondition condition = new DocumentFinderService.SearchCondition();
            condition.searchType = DocumentFinderService.SearchType.AnywhereInTelneTia;
            condition.operatorType = DocumentFinderService.Operator.Equal;
            condition.operands = new object[] { "" };
            conditions.Add(condition);
            AddRow();
            InitializeRow(0, condition);

            UpdateSize();
        }

        private void linkHideAdvanced_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Without a return path the bar goes back to simple mode; with one, the host is asked
            // through CloseSearch to go back to that path.
            if (returnPath == null)
            {
                RemoveAllRows();
                ResetOptions();
                showAdvanced = false;
                conditions.Clear();

                UpdateSize();
            }
            else
            {
                // to search and include criteria of metadata fields
                // we need return to the submit action
                OnCloseSearch(this, new CloseSearchEventArgs(returnPath));
            }
        }

        /// <summary>
        /// Occurs when the Hide Advanced command is clicked
        /// and the search should return to a complex metadata listing.
        /// </summary>
        public event EventHandler<CloseSearchEventArgs> CloseSearch;
        /// <summary>
        /// Raises CloseSearch only when a handler is attached.
        /// </summary>
        protected void OnCloseSearch(object sender, CloseSearchEventArgs e)
        {
            if (CloseSearch != null)
                CloseSearch(sender, e);
        }

        /// <summary>
        /// Carries the return path given to NewAdvancedSearch to CloseSearch handlers.
        /// </summary>
        public class CloseSearchEventArgs : EventArgs
        {
            private string returnPath;

            public CloseSearchEventArgs(string returnPath)
            {
                this.returnPath = returnPath;
            }

            public string ReturnPath
            {
                get { return returnPath; }
                set { returnPath = value; }
            }
        }

        #region Click stuff

        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            // Appends an empty File or Metadata row; the condition is added before the row so
            // InitializeRow and later handlers find it at the same index.
            DocumentFinderService.SearchCondition condition = new DocumentFinderService.SearchCondition();
            condition.searchType = DocumentFinderService.SearchType.AnywhereInTelneTia;
            condition.operatorType = DocumentFinderService.Operator.Equal;
            condition.operands = new object[] { "" };
            conditions.Add(condition);

            int row = AddRow();
            InitializeRow(row, condition);

            UpdateSize();
        }

        private void buttonRemove_Click(object sender, System.EventArgs e)
        {
            // The last remaining row cannot be removed; otherwise the condition and grid row at
            // the button's position are removed together.
            if (panelCriteria.RowCount > 1)
            {
                int row = panelCriteria.GetPositionFromControl((Control)sender).Row;
                conditions.RemoveAt(row);
                RemoveRow(row);

                UpdateSize();
            }
        }

        private void buttonField_Click(object sender, System.EventArgs e)
        {
            // Remembers the row for stripField_ItemClicked, then hides fields already used by any
            // row, including this one, before showing the menu under the button.
            menuRow = panelCriteria.GetPositionFromControl((Control)sender).Row;

            //fill the field menu
            List<Field> usedFields = new List<Field>();
            foreach (DocumentFinderService.SearchCondition condition in conditions)
            {
                usedFields.Add(GetFieldFromCondition(condition));
            }
            // The Historical box decides whether hidden or removed metadata fields stay offered.
            UpdateFieldMenu(usedFields.ToArray(), this.checkHistorical.Checked);

            stripField.Show((Control)sender, 0, ((Control)sender).Height);
        }

        private void buttonOperator_Click(object sender, System.EventArgs e)
        {
            // The operator menu is trimmed to the operators this row's field allows before it
            // opens under the button.
            menuRow = panelCriteria.GetPositionFromControl((Control)sender).Row;
            Field field = GetFieldFromCondition(conditions[menuRow]);
            
            UpdateOperatorMenu(field);

            stripOperator.Show((Control)sender, 0, ((Control)sender).Height);
        }

        #endregion

        #region Context menu stuff

        /// <summary>
        /// Fires when field has been chosen in the menu.
        /// Creates a route to determine a new operator menu options.
        /// </summary>
        private void stripField_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Choosing a field resets the row to Equal with no values and rebuilds its controls; a
            // Document Type item preselects its own schema through the schema mask.
            if (e.ClickedItem.Tag is Field)
            {
                Field field = (Field)e.ClickedItem.Tag;
                DocumentFinderService.SearchCondition condition = CreateCondition(field, DocumentFinderService.Operator.Equal, null);
                conditions[menuRow] = condition;

                InitializeRow(menuRow, condition);
            }
        }

        /// <summary>
        /// Fires when operator has been chosen in the menu.
        /// </summary>
        private void stripOperator_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Tag is DocumentFinderService.Operator)
            {
                DocumentFinderService.Operator newOper = (DocumentFinderService.Operator)e.ClickedItem.Tag;
                DocumentFinderService.SearchCondition condition = conditions[menuRow];
                
                // Choosing the operator the row already has does nothing.
                if (condition.operatorType != newOper)
                {
                    // Switching among Equal and the single-value comparisons keeps the same kind
                    // of operand control, so only the operator and caption change and the entered
                    // value stays.
                    if (IsComparisonOperator(condition.operatorType) && IsComparisonOperator(newOper))
                    {
                        //just change the comparison operator
                        //we display and extract operands from controls, so we don't need to preserve them
                        conditions[menuRow].operatorType = newOper;
                        Control control = panelCriteria.GetControlFromPosition(1, menuRow);
                        control.Text = GetOperatorCaption(condition.searchType, newOper);
                        return;
                    }

                    //update the operand control
                    //cuts operands
                    Field field = GetFieldFromCondition(condition);
                    // Any other switch drops the values but keeps the masks, then rebuilds the
                    // operand control for the new operator.
                    condition = CreateCondition(field, newOper, null);
                    conditions[menuRow] = condition;

                    InitializeRow(menuRow, condition);
                }
            } //operator
        }

        /// <summary>
        /// Whether the specified operator is able to swap between numeric comparisons.
        /// </summary>
        private static bool IsComparisonOperator(DocumentFinderService.Operator oper)
        {
            // Between is left out because it uses a two-control panel, and In the List and Is
            // Blank use different controls.
            return oper == DocumentFinderService.Operator.Equal || oper == DocumentFinderService.Operator.Greater ||
                   oper == DocumentFinderService.Operator.Smaller || oper == DocumentFinderService.Operator.GreaterOrEqual ||
                   oper == DocumentFinderService.Operator.SmallerOrEqual;
        }

        #endregion

        #region Clicks - Search Stuff

        /// <summary>
        /// Fires when the Search command is clicked.
        /// </summary>
        public event EventHandler SearchClick;
        protected void OnSearchClick(object sender, EventArgs e)
        {
            // Raises SearchClick only when a handler is attached.
            if (SearchClick != null)
                SearchClick(sender, e);
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // The advanced Search button only raises SearchClick; the rows are parsed when
            // SearchCriteria is read.
            OnSearchClick(this, EventArgs.Empty);
        }

        private void buttonSimpleSearch_Click(object sender, EventArgs e)
        {
            // The simple search first turns the text into an advanced search with one File or
            // Metadata row and no return path, so the bar is in advanced mode before SearchClick
            // is raised.
            NewAdvancedSearch(null, false, textSearch.Text, null);
            OnSearchClick(this, EventArgs.Empty);
        }

        #endregion
	}
}
