/*
 * Lets the user choose one document view, load its saved column list from the user preferences
 * service, add, remove and reorder columns, and write the list back. Picking a view in the top
 * combo box calls LoadCurrentView, which fills viewColumns, systemColumns and schemaColumns. Each
 * edit changes viewColumns and then rebuilds both the grid and the field picker from it.
 * SaveCurrentView sends the reserved system ids followed by the edited list. Apply also raises
 * ApplyChanges, OK saves and closes, and Cancel closes without saving. Each service call creates
 * and authenticates its own UserPreferences instance.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SyvaZo.TelneTia.DataObjects;
using TORRIVAN.UserPreferencesService;

namespace TORRIVAN {
  /// <summary>
  /// Dialog that edits the user's column list for one document view at a time and saves it to the
  /// user preferences service.
  /// </summary>
  public class GlobalViewForm : Form {
    /// <summary>
    /// The user's editable columns for the selected view, in display order, without the three
    /// reserved ids. The field is null until a view is loaded. Grid event indices refer to
    /// positions in this list.
    /// </summary>
    private List<ViewColumn> viewColumns;
    /// <summary>
    /// The system fields that LoadCurrentView fetched for the selected view. PopulateCombo uses
    /// them to fill the picker.
    /// </summary>
    private ViewColumn[] systemColumns;
    private ViewColumn[] schemaColumns;
    /// <summary>
    /// The backing delegate for the ApplyChanges event. It is null while nothing is subscribed.
    /// </summary>
    private EventHandler applyChanges;

    private IContainer components;
    private Label label1;
    private ComboBox comboView;
    private Label label2;
    private GlobalViewGrid grid;
    private Button buttonReset;
    private Label label3;
    private ComboBox comboField;
    private Button buttonAdd;
    private Button buttonOK;
    private Button buttonCancel;
    private Button buttonApply;
    private Label labelModify;

    public GlobalViewForm(string initialView) {
      InitializeComponent();
      
      // Members are set before DataSource because binding fires SelectedIndexChanged at once, and
      // the handler casts SelectedValue to the string Id.
      comboView.ValueMember = "Id";
      comboView.DisplayMember = "Name";
      comboView.DataSource = ViewItem.ViewItems;

      // comboField gets its DataSource later, in PopulateCombo. The members are set here so each
      // picker item shows its HeaderText and carries its FieldId.
      comboField.ValueMember = "FieldId";
      comboField.DisplayMember = "HeaderText";

      comboField.Enabled = false;
      buttonAdd.Enabled = false;
      buttonReset.Enabled = false;
      buttonApply.Enabled = false;
      // Setting SelectedValue raises SelectedIndexChanged, which loads that view from the service.
      if(initialView != null) {
        comboView.SelectedValue = initialView;
      }
    }

    /// <summary>
    /// Ids of the views this user can see, without the empty-id "Please Select" entry.
    /// </summary>
    public static string[] EditableViews {
      // A new ViewItems array is built on each read, so the access checks run every time this
      // property is used. A user who passes none of the three checks gets 8 ids, and one who
      // passes all of them gets 11.
      get {
        List<string> views = new List<string>();
        foreach(ViewItem viewItem in ViewItem.ViewItems) {
          if(!string.IsNullOrEmpty(viewItem.Id)) {
            views.Add(viewItem.Id);
          }
        }

        return views.ToArray();
      }
    }

    //raised when apply is clicked
    public event EventHandler ApplyChanges {
      add {applyChanges += value;}
      remove {applyChanges -= value;}
    }
		
    /// <summary>
    /// The null check covers the case where no handler has subscribed. The sender is forwarded as
    /// given, and buttonApply_Click passes the form.
    /// </summary>
    protected void OnApplyChanges(object sender, EventArgs e) {
      if(applyChanges != null) {
        applyChanges(sender, e);
      }
    }
		
    private void comboView_SelectedIndexChanged(object sender, EventArgs e) {
      string currentView = (string)comboView.SelectedValue;
      // The empty id marks the "Please Select" entry, so nothing is loaded or saved.
      if(string.IsNullOrEmpty(currentView)) {
        comboField.Enabled = false;
        buttonAdd.Enabled = false;
        buttonReset.Enabled = false;
        buttonApply.Enabled = false;
        labelModify.Text = "No view selected";
        grid.Clear();
        return;
      }

      comboField.Enabled = true;
      buttonAdd.Enabled = true;
      buttonReset.Enabled = true;
      buttonApply.Enabled = true;
      // comboView.Text is the display name of the selected item, so the label reads, for example,
      // "Modify Folder List:".
      labelModify.Text = $"Modify {comboView.Text}:";

      LoadCurrentView();
    }

    /// <summary>
    /// viewColumns is replaced outright. Edits made to a previous view but not applied are dropped
    /// when another view is selected.
    /// </summary>
    private void LoadCurrentView() {
      Cursor.Current = Cursors.WaitCursor;
      string currentView = (string)comboView.SelectedValue;
      UserPreferences prefService = new UserPreferences();
      Connection.AuthenticateService(prefService);
      ViewColumn[] customColumns = prefService.GetCustomView(currentView);
      viewColumns = new List<ViewColumn>();
      // Example: the service returns Starred, Permission, DocumentIcon and five user fields, so
      // viewColumns ends up with those five in their stored order.
      for(int i=0; i<customColumns.Length; i++) {
        int fieldid = customColumns[i].FieldId;
        // Ids -1, -2 and -3 are kept out of the editable list. SaveCurrentView writes them back
        // ahead of the user's columns.
        if(fieldid != (int)SystemFieldType.Starred && fieldid != (int)SystemFieldType.Permission && fieldid != (int)SystemFieldType.DocumentIcon) {
          viewColumns.Add(customColumns[i]);
        }
      }
      systemColumns = prefService.GetSystemFields(currentView);
      // Schema fields are fetched once per form. System fields are fetched again for each view.
      if(schemaColumns == null) {
        schemaColumns = prefService.GetSchemaFields();
      }

      PopulateGrid();
      PopulateCombo();
      Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// Indices passed to the grid are positions in viewColumns. The delete and move handlers use
    /// the grid's indices directly on this list.
    /// </summary>
    private void PopulateGrid() {
      // Collects the positions of columns whose CanChangeOrder is set. For three columns where
      // only the first has it unset, the grid gets {1, 2}.
      List<int> editableColumns = new List<int>();
      for(int i=0; i<viewColumns.Count; i++) {
        if(viewColumns[i].CanChangeOrder) {
          editableColumns.Add(i);
        }
      }
      grid.OpenView(viewColumns.ToArray(), editableColumns.ToArray());
    }

    /// <summary>
    /// The picker offers system and schema fields whose FieldId is not in the view yet, sorted by
    /// header text.
    /// </summary>
    private void PopulateCombo() {
      List<ViewColumn> combo = new List<ViewColumn>();
      bool exists;
      foreach(ViewColumn column in systemColumns) {
        if(column.FieldId != (int)SystemFieldType.Starred && column.FieldId != (int)SystemFieldType.Permission && column.FieldId != (int)SystemFieldType.DocumentIcon) {
          // Matching is by FieldId only, so a field already in the view is hidden from the picker
          // even if its other properties differ.
          exists = viewColumns.Exists(delegate(ViewColumn vc) { return vc.FieldId == column.FieldId; });
          if(!exists) {
            combo.Add(column);
          }
        }
      }
      bool schemaColumnExists;
      // Unlike the system fields, schema fields are not filtered for the reserved ids.
      foreach(ViewColumn column in schemaColumns) {
        schemaColumnExists = viewColumns.Exists(delegate(ViewColumn vc) { return vc.FieldId == column.FieldId; });
        if(!schemaColumnExists) {
          combo.Add(column);
        }
      }
      // string.Compare is culture-aware, and a null HeaderText sorts before any text.
      combo.Sort(delegate(ViewColumn c1, ViewColumn c2) {return string.Compare(c1.HeaderText, c2.HeaderText);});

      // Rebinding selects the first item of the new list, so Add takes the alphabetically first
      // remaining field unless the user picks another.
      comboField.DataSource = combo;
      // With an empty picker, Add stays disabled so buttonAdd_Click never reads a null
      // SelectedItem.
      comboField.Enabled = combo.Count > 0;
      buttonAdd.Enabled = combo.Count > 0;
    }

    private void buttonOK_Click(object sender, EventArgs e) {
      string viewId = (string)comboView.SelectedValue;
      // OK on "Please Select" closes without saving. Apply is disabled in that state.
      if(!string.IsNullOrEmpty(viewId)) {
        SaveCurrentView();
      }
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Apply saves and notifies subscribers but leaves the form open. Its button is enabled only
    /// while a real view is selected.
    /// </summary>
    private void buttonApply_Click(object sender, EventArgs e) {
      SaveCurrentView();
      OnApplyChanges(this, EventArgs.Empty);
    }

    private void SaveCurrentView() {
      Cursor.Current = Cursors.WaitCursor;
      string currentView = (string)comboView.SelectedValue;
      UserPreferences prefService = new UserPreferences();
      Connection.AuthenticateService(prefService);
      List<ViewColumn> columns = new List<ViewColumn>();
      ViewColumn column = new ViewColumn();
      // The three reserved ids always go first, in this order. Only FieldId is sent for every
      // column, so 10 user columns are saved as 13 entries.
      column.FieldId = (int)SystemFieldType.Starred;
      columns.Add(column);
      column = new ViewColumn();
      column.FieldId = (int)SystemFieldType.Permission;
      columns.Add(column);
      column = new ViewColumn();
      column.FieldId = (int)SystemFieldType.DocumentIcon;
      columns.Add(column);
      // Columns are written in viewColumns order, so moves made in the grid become the saved
      // order.
      foreach(ViewColumn viewColumn in viewColumns) {
        column = new ViewColumn();
        column.FieldId = viewColumn.FieldId;
        columns.Add(column);
      }
      // The stored page size is read and sent back so saving columns leaves it unchanged.
      int pageSize = prefService.GetViewPageSize(currentView);
      prefService.SetCustomView(currentView, columns.ToArray(), pageSize);
      Cursor.Current = Cursors.Default;
    }

    private void buttonAdd_Click(object sender, EventArgs e) {
      // The limit counts only user columns because the reserved ids are never in viewColumns.
      if(viewColumns.Count >= 10) {
        MessageBox.Show(this, "You have reached the limit to the maximum number of columns that can be displayed for this view. Please remove an existing column before adding a new one.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }
      // The ViewColumn object from systemColumns or schemaColumns is appended at the end.
      // PopulateCombo then drops it from the picker, because its FieldId is now in viewColumns.
      viewColumns.Add((ViewColumn)comboField.SelectedItem);
      PopulateGrid();
      PopulateCombo();
    }

    private void grid_DeleteColumn(object sender, GlobalViewGrid.DeleteColumnEventArgs e) {
      // After the rebuild, the removed field shows up again in the picker, since nothing in
      // viewColumns matches its FieldId any more.
      viewColumns.RemoveAt(e.ColumnIndex);
      PopulateGrid();
      PopulateCombo();
    }

    private void grid_MoveColumn(object sender, GlobalViewGrid.MoveColumnEventArgs e) {
      // NewIndex is applied to the list after the removal.
      ViewColumn  column = viewColumns[e.OldIndex];
      viewColumns.RemoveAt(e.OldIndex);
      viewColumns.Insert(e.NewIndex, column);
      PopulateGrid();
      PopulateCombo();
    }

    /// <summary>
    /// The reset happens on the service first, then the view is reloaded so the grid and picker
    /// show the defaults.
    /// </summary>
    private void buttonReset_Click(object sender, EventArgs e) {
      // Unsaved edits to this view are discarded, because LoadCurrentView replaces viewColumns
      // with what the service returns after the reset.
      string currentView = (string)comboView.SelectedValue;
      UserPreferences prefService = new UserPreferences();
      Connection.AuthenticateService(prefService);
      prefService.ResetCustomView(currentView);

      LoadCurrentView();
    }

    protected override void Dispose(bool disposing) {
      // Only components is disposed here. base.Dispose handles the controls added to Controls.
      if(disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The comboView SelectedIndexChanged handler is attached here, before the constructor sets
    /// DataSource, which is why binding runs the handler right away. Grid delete and move events go
    /// to the handlers that edit viewColumns by index.
    /// </summary>
    private void InitializeComponent() {
      label1 = new Label();
      comboView = new ComboBox();
      label2 = new Label();
      buttonReset = new Button();
      label3 = new Label();
      comboField = new ComboBox();
      buttonAdd = new Button();
      buttonOK = new Button();
      buttonCancel = new Button();
      buttonApply = new Button();
      labelModify = new Label();
      grid = new GlobalViewGrid();
      SuspendLayout();

      label1.AutoSize = true;
      label1.ForeColor = Color.FromArgb(76, 76, 76);
      label1.Location = new Point(12, 15);
      label1.Name = "label1";
      label1.Size = new Size(122, 13);
      label1.TabIndex = 0;
      label1.Text = "Select a View to Modify:";

      comboView.DropDownHeight = 200;
      comboView.DropDownStyle = ComboBoxStyle.DropDownList;
      comboView.FormattingEnabled = true;
      comboView.IntegralHeight = false;
      comboView.Location = new Point(180, 15);
      comboView.Name = "comboView";
      comboView.Size = new Size(200, 21);
      comboView.TabIndex = 1;
      comboView.SelectedIndexChanged += new EventHandler(comboView_SelectedIndexChanged);

      label2.AutoSize = true;
      label2.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)238);
      label2.ForeColor = Color.FromArgb(76, 76, 76);
      label2.Location = new Point(12, 53);
      label2.Name = "label2";
      label2.Size = new Size(247, 13);
      label2.TabIndex = 2;
      label2.Text = "Current Fields (Columns) Used In This View";

      buttonReset.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      buttonReset.Location = new Point(354, 321);
      buttonReset.Name = "buttonReset";
      buttonReset.Size = new Size(178, 23);
      buttonReset.TabIndex = 4;
      buttonReset.Text = "Reset This View to the Default";
      buttonReset.UseVisualStyleBackColor = true;
      buttonReset.Click += new EventHandler(buttonReset_Click);

      label3.AutoSize = true;
      label3.ForeColor = Color.FromArgb(76, 76, 76);
      label3.Location = new Point(9, 388);
      label3.Name = "label3";
      label3.Size = new Size(162, 13);
      label3.TabIndex = 5;
      label3.Text = "Add a Field (column) to this View";

      comboField.DropDownHeight = 160;
      comboField.DropDownStyle = ComboBoxStyle.DropDownList;
      comboField.FormattingEnabled = true;
      comboField.IntegralHeight = false;
      comboField.Location = new Point(172, 380);
      comboField.Name = "comboField";
      comboField.Size = new Size(200, 21);
      comboField.TabIndex = 6;

      buttonAdd.Location = new Point(377, 378);
      buttonAdd.Name = "buttonAdd";
      buttonAdd.Size = new Size(75, 23);
      buttonAdd.TabIndex = 7;
      buttonAdd.Text = "Add Field";
      buttonAdd.UseVisualStyleBackColor = true;
      buttonAdd.Click += new EventHandler(buttonAdd_Click);

      buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      buttonOK.Location = new Point(297, 430);
      buttonOK.Name = "buttonOK";
      buttonOK.Size = new Size(75, 23);
      buttonOK.TabIndex = 8;
      buttonOK.Text = "OK";
      buttonOK.UseVisualStyleBackColor = true;
      buttonOK.Click += new EventHandler(buttonOK_Click);

      buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      buttonCancel.DialogResult = DialogResult.Cancel;
      buttonCancel.Location = new Point(377, 430);
      buttonCancel.Name = "buttonCancel";
      buttonCancel.Size = new Size(75, 23);
      buttonCancel.TabIndex = 9;
      buttonCancel.Text = "Cancel";
      buttonCancel.UseVisualStyleBackColor = true;

      buttonApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      buttonApply.Location = new Point(457, 430);
      buttonApply.Name = "buttonApply";
      buttonApply.Size = new Size(75, 23);
      buttonApply.TabIndex = 10;
      buttonApply.Text = "Apply";
      buttonApply.UseVisualStyleBackColor = true;
      buttonApply.Click += new EventHandler(buttonApply_Click);

      labelModify.AutoSize = true;
      labelModify.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)238);
      labelModify.ForeColor = Color.FromArgb(76, 76, 76);
      labelModify.Location = new Point(9, 364);
      labelModify.Name = "labelModify";
      labelModify.Size = new Size(101, 13);
      labelModify.TabIndex = 2;
      labelModify.Text = "No view selected";

      grid.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      grid.BorderStyle = BorderStyle.Fixed3D;
      grid.ForeColor = Color.FromArgb(76, 76, 76);
      grid.Location = new Point(12, 69);
      grid.Name = "grid";
      grid.Size = new Size(520, 246);
      grid.TabIndex = 3;
      grid.DeleteColumn += new EventHandler<GlobalViewGrid.DeleteColumnEventArgs>(grid_DeleteColumn);
      grid.MoveColumn += new EventHandler<GlobalViewGrid.MoveColumnEventArgs>(grid_MoveColumn);

      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      BackColor = SystemColors.ControlLight;
      ClientSize = new Size(544, 465);
      Controls.Add(buttonApply);
      Controls.Add(buttonCancel);
      Controls.Add(buttonOK);
      Controls.Add(buttonAdd);
      Controls.Add(comboField);
      Controls.Add(label3);
      Controls.Add(buttonReset);
      Controls.Add(grid);
      Controls.Add(labelModify);
      Controls.Add(label2);
      Controls.Add(comboView);
      Controls.Add(label1);
      Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)238);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "GlobalViewForm";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "My Global View Preferences";
      ResumeLayout(false);
      PerformLayout();
    }

    /// <summary>
    /// An id and display-name pair bound to comboView. The Id and Name property names must match
    /// the ValueMember and DisplayMember strings set in the constructor.
    /// </summary>
    private class ViewItem {
      private string id;
      private string name;

      public ViewItem(string id, string name) {
        this.id = id;
        this.name = name;
      }

      public string Id {
        get { return id;}
        set { id = value;}
      }

      public string Name {
        get { return name;}
        set { name = value;}
      }
      
      /// <summary>
      /// Builds the view list in three steps: views with no condition, then views whose Connection
      /// access check passes, then a sort by Name. With all three checks passing, the result has 11
      /// views plus the placeholder, 12 entries in all.
      /// </summary>
      public static ViewItem[] ViewItems { 
        get {
          List<ViewItem> viewItems = new List<ViewItem>();
          viewItems.Add(new ViewItem("FLD", "Folder List"));
          viewItems.Add(new ViewItem("SRT", "Search Results"));
          if(Connection.CheckAccess(Common.Operations.use_virtual_folders)) {
            viewItems.Add(new ViewItem("VRT", "Virtual Folder"));
          }
          viewItems.Add(new ViewItem("LNK", "Linked Document List"));
          viewItems.Add(new ViewItem("DTR", "Document Tray"));
          viewItems.Add(new ViewItem("FAV", "My Favourites"));
          if(Connection.CheckAccessAny(Common.Operations.check_out_in_a_document_version_electronic_document, Common.Operations.check_out_in_a_document_version_offline_document)) {
            viewItems.Add(new ViewItem("CHO", "Checked Out Documents"));
          }
          viewItems.Add(new ViewItem("ALR", "Document Alerts"));
          viewItems.Add(new ViewItem("RMD", "Document Reminders"));
          viewItems.Add(new ViewItem("RAC", "Recently Accessed"));
          if(Connection.CheckAccessAny(Common.Operations.create_document_electronic_document, Common.Operations.create_document_electronic_record)) {
            viewItems.Add(new ViewItem("RAD", "Recently Added"));
          }
          // The placeholder is inserted after sorting so it stays first and is the initial
          // selection.
          viewItems.Sort(delegate(ViewItem i1, ViewItem i2) {return string.Compare(i1.Name, i2.Name);});
          viewItems.Insert(0, new ViewItem(string.Empty, "Please Select"));

          return viewItems.ToArray();
        }
      }
    }
  }
}
