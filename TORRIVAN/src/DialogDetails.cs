using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TORRIVAN.DocumentFinderService;
using FieldWithValue = TORRIVAN.DocumentManagerService.FieldWithValue;
using DocumentSchemaManager = TORRIVAN.DocumentSchemaManagerService.DocumentSchemaManager;

namespace TORRIVAN
{
    /// <summary>
    /// Represents the widget that is used in document properties dialogs
    /// to display and edit metadata.
    /// </summary>
public partial class DialogDetails : UserControl
{
    /// <summary>
    /// The id of the document schema the document currently being displayed
    /// belongs to. See <see cref="PopulateRows"/> where this is used for
    /// highlighting fields as required.
    /// </summary>
    private int documentSchemaId;

    /// <summary>
    /// The definitions of the fields in the document schema. The order
    /// corresponds to the order of fields as they are displayed on the
    /// widget.
    /// </summary>
    private FieldDefinition[] fields;

    /// <summary>
    /// The information to display in and read from the fields, indexed by
    /// the fields' column index.
    /// </summary>
    private object[] editData;

    /// <summary>
    /// The normal style except with white background and black text, used
    /// for cells being edited.
    /// </summary>
    DataGridViewCellStyle editableCellStyle;

    // These fields prevent excessive re-entrance of the event handler for
    // the CellEnter event which would otherwise occur repeatedly when a
    // multi-line editing form is shown below the control.

    private bool inEditCell;
    private bool multilineEditShown;

    /// <summary>
    /// The tabular area of the widget showing fields and values.
    /// </summary>
    private DataGridView grid;

    /// <summary>
    /// Initializes the control by setting up its style and adding grid
    /// columns for field names and values.
    /// </summary>
    public DialogDetails()
    {
        // This must run first, because it creates the grid whose style is copied below.
        InitializeComponent();

        // Prepare an editable style from the base style. Since the base style
        // object is shared, operate on a copy.
        editableCellStyle = new DataGridViewCellStyle(grid.RowsDefaultCellStyle);
        editableCellStyle.BackColor = Color.White;
        // The selection colours match the normal ones, so a cell being edited looks the same
        // whether or not it is selected.
        editableCellStyle.SelectionBackColor = Color.White;
        editableCellStyle.ForeColor = Color.Black;
        editableCellStyle.SelectionForeColor = Color.Black;

        // Add two pairs of columns. In each pair, the first column displays
        // field names and the second one displays values and fills the
        // remaining width, with a minimum width.
        for (int j = 0; j < 2; j++)
        {
            DataGridViewColumn c = new DataGridViewColumn();
            c.CellTemplate = new DataGridViewTextBoxCell();
            // The column order is name, value, name, value, and all index arithmetic on columns
            // depends on it.
            grid.Columns.Add(c);

            c = new DataGridViewColumn();
            c.CellTemplate = new DataGridViewTextBoxCell();
            c.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            c.MinimumWidth = 100;
            grid.Columns.Add(c);
        }
    }

    /// <summary>
    /// Prepares the field setup to display the default metadata for this
    /// schema. Initial values of the schema's fields are filled in; dropdown
    /// ids are converted to choice objects and date fields default to the
    /// current date.
    /// <para>
    /// Preserves values between calls to this function if these values
    /// belong to fields that are shared between the schemas.
    /// </para>
    /// </summary>
    public void SetDocumentSchema(int documentSchemaId)
    {
        // Keep the previous schema's fields and values so they can be carried over. On the first
        // call both are null and nothing is shared.
        FieldDefinition[] sharedFields = fields;
        object[] sharedData = editData;

        grid.Rows.Clear();
        // Schema defaults are always shown as editable.
        grid.ReadOnly = false;

        DocumentSchemaManager documentSchemaManager = new DocumentSchemaManager();
        Connection.AuthenticateService(documentSchemaManager);
        TORRIVAN.DocumentSchemaManagerService.FieldDefinition[] destFields = documentSchemaManager.GetDocumentSchemaFields(documentSchemaId);

        fields = new FieldDefinition[destFields.Length];
        for (int i = 0; i < destFields.Length; i++)
        {
            fields[i] = StructureConverter.ConvertFieldDefinition(destFields[i]);
        }

        // Values are stored by ColumnIndex, so each ColumnIndex must be below the number of
        // fields.
        editData = new object[destFields.Length];
        for (int i = 0; i < destFields.Length; i++)
        {
            bool shared = false;
            if (sharedFields != null)
            {
                FieldDefinition sharedField = Array.Find<FieldDefinition>(sharedFields, delegate (FieldDefinition f)
                {
                    // Fields are matched by MetadataFieldId, not by position, so a shared field
                    // keeps its value even if it moves.
                    return f.MetadataFieldId == destFields[i].MetadataFieldId;
                });
                if (sharedField != null)
                {
                    // The old value is looked up by the old field's ColumnIndex, because editData
                    // is indexed by ColumnIndex.
                    var sharedValue = sharedData[sharedField.ColumnIndex];
                    // A null old value does not count as shared, so the field falls back to the
                    // schema's initial value.
                    if (sharedValue != null)
                    {
                        editData[destFields[i].ColumnIndex] = sharedValue;
                        shared = true;
                    }
                }
            }

            if (!shared)
            {
                var initialValue = destFields[i].InitialValue;

                // Convert dropdown menu ids to the choice objects used by
                // the document finder service, looking them up among the
                // menu items of the field.

                if (initialValue is int[])
                {
                    int[] ids = (int[])initialValue;
                    TORRIVAN.DocumentSchemaManagerService.DropdownFieldChoice[] menuItems = documentSchemaManager.GetDropDownMenuItems(destFields[i].MetadataFieldId);
                    List<TORRIVAN.DocumentFinderService.DropdownFieldChoice> chosen = new List<DropdownFieldChoice>();

                    for (int j = 0; j < ids.Length; j++)
                    {
                        TORRIVAN.DocumentSchemaManagerService.DropdownFieldChoice dfc = Array.Find<TORRIVAN.DocumentSchemaManagerService.DropdownFieldChoice>(menuItems, delegate (TORRIVAN.DocumentSchemaManagerService.DropdownFieldChoice ch)
                        {
                            return ch.Id == ids[j];
                        });
                        // Ids that are not among the field's menu items are dropped. If none
                        // match, the field gets an empty array.
                        if (dfc != null)
                        {
                            TORRIVAN.DocumentFinderService.DropdownFieldChoice copy = new TORRIVAN.DocumentFinderService.DropdownFieldChoice();
                            copy.Id = dfc.Id;
                            copy.Value = dfc.Value;
                            chosen.Add(copy);
                        }
                    }

                    initialValue = chosen.ToArray();
                }
                else if (initialValue is DateTime)
                {
                    // Date fields default to the current date.

                    initialValue = DateTime.Now;
                }

                editData[destFields[i].ColumnIndex] = initialValue;
            }
        }

        // This must be set before PopulateRows, which reads it to mark required fields.
        this.documentSchemaId = documentSchemaId;
        PopulateRows();
    }

    /// <summary>
    /// Clears the contents to make room for the next use.
    /// </summary>
    public void Clear()
    {
        // Only the rows are cleared. fields and editData stay, so a later SetDocumentSchema can
        // still carry values over.
        grid.Rows.Clear();
    }

    /// <summary>
    /// Prepares the field setup to display information from the specified
    /// document version.
    /// </summary>
    public void SetDocumentDetails(int metadataVersionId, bool readOnly)
    {
        grid.Rows.Clear();
        grid.ReadOnly = readOnly;

        // Fetch all metadata and remove the fields that cannot be edited.

        DocumentFinder documentFinder = new DocumentFinder();
        Connection.AuthenticateService(documentFinder);
        ColumnsWithValues columnsWithValues = documentFinder.GetDocumentDetails(metadataVersionId);

        fields = columnsWithValues.Columns;
        // Only the first document value set in the response is used.
        editData = columnsWithValues.DocumentValues[0].DataColumns;
        documentSchemaId = columnsWithValues.DocumentValues[0].DocumentSchemaId;

        // This must run before PopulateRows so that the rows and indices match the reduced list.
        RemoveNonEditableFields();
        PopulateRows();
    }

    /// <summary>
    /// Essentially the same as <see cref="SetDocumentDetails"/> except that
    /// metadata is fetched as if the document belonged to the specified
    /// schema, which may be a different one from what it actually belongs
    /// to, and that the fields are always editable.
    /// </summary>
    public void SetDocumentDetailsForSchema(int metadataVersionId, int documentSchemaId)
    {
        grid.Rows.Clear();
        grid.ReadOnly = false;

        DocumentFinder documentFinder = new DocumentFinder();
        Connection.AuthenticateService(documentFinder);
        ColumnsWithValues columnsWithValues = documentFinder.GetDocumentDetailsForSchema(metadataVersionId, documentSchemaId);

        fields = columnsWithValues.Columns;
        editData = columnsWithValues.DocumentValues[0].DataColumns;
        // The schema id comes from the response, not from the parameter.
        this.documentSchemaId = columnsWithValues.DocumentValues[0].DocumentSchemaId;

        RemoveNonEditableFields();
        PopulateRows();
    }

    /// <summary>
    /// Reduces <see cref="fields"/> and the corresponding values in
    /// <see cref="editData"/> to the fields that may be edited.
    /// </summary>
    /// <seealso cref="FieldDefinition.AllowEdit"/>
    void RemoveNonEditableFields()
    {
        List<FieldDefinition> fields = new List<FieldDefinition>();
        List<object> data = new List<object>();

        for (int i = 0; i < this.fields.Length; i++)
        {
            if (this.fields[i].AllowEdit)
            {
                // The ColumnIndex property is changed to refer to the
                // position of the value in the reduced list.

                this.fields[i].ColumnIndex = fields.Count;
                fields.Add(this.fields[i]);
                data.Add(editData[i]);
            }
        }

        // From here on, fields[k].ColumnIndex equals k, matching the reduced editData.
        this.fields = fields.ToArray();
        this.editData = data.ToArray();
    }

    /// <summary>
    /// Gathers system data from the document finder service and displays
    /// it read-only in the same grid as that used for metadata. The document
    /// schema id is set to -1, so no field is highlighted as required.
    /// </summary>
    public void SetSystemDetails(int metadataVersionId)
    {
        grid.Rows.Clear();
        grid.ReadOnly = true;

        DocumentFinder documentFinder = new DocumentFinder();
        Connection.AuthenticateService(documentFinder);
        DocumentSystemFields info = documentFinder.GetDocumentSystemDetails(metadataVersionId);

        // Convert the data to field and value arrays suited for the PopulateRows function.

        List<FieldDefinition> fields = new List<FieldDefinition>();
        List<object> values = new List<object>();

        AddFieldAndValue(fields, values, "Owner", info.Owner);
        AddFieldAndValue(fields, values, "Location", info.Location);
        // This shows, for example, "3 of 5".
        AddFieldAndValue(fields, values, "Version", String.Format("{0} of {1}", info.Version, info.LastAvailableVersion));
        AddFieldAndValue(fields, values, "Document Number", info.DocumentNumber);
        AddFieldAndValue(fields, values, "Type of File", info.Type);
        AddFieldAndValue(fields, values, "Size", info.FileSize.ToString());
        // Check-out rows appear only while someone has the document checked out.
        if (info.CheckOutBy != null)
        {
            AddFieldAndValue(fields, values, "Checked Out Date", info.CheckOutDate.ToString("F"));
            AddFieldAndValue(fields, values, "Checked Out By", info.CheckOutBy);
        }
        AddFieldAndValue(fields, values, "Last Modified On", info.LastModifiedOn.ToString("F"));
        AddFieldAndValue(fields, values, "Last Modified By", info.LastModifiedBy);
        AddFieldAndValue(fields, values, "Created On", info.CreatedOn.ToString("F"));
        AddFieldAndValue(fields, values, "Created By", info.CreatedBy);

        this.fields = fields.ToArray();
        this.editData = values.ToArray();
        this.documentSchemaId = -1;

        PopulateRows();
    }

    void AddFieldAndValue(List<FieldDefinition> fields, List<object> values, string header, string value)
    {
        FieldDefinition f = new FieldDefinition();
        f.HeaderText = header;
        f.Type = FieldTypes.Text;
        f.DisplayFormat = new DisplayFormat();
        // This is an empty array rather than null, because Array.Exists in PopulateRows and
        // grid_CellValueNeeded throws on null.
        f.RequiredInSchemas = new int[] { };
        // ColumnIndex equals the position in the list, so editData lookups by ColumnIndex hit the
        // matching value.
        f.ColumnIndex = fields.Count;

        fields.Add(f);
        values.Add(value);
    }

    /// <summary>
    /// Populates the row set of the datagrid based on the contents of
    /// <see cref="fields"/>.
    /// </summary>
    void PopulateRows()
    {
        // Each grid row shows two fields, each as a pair of a name cell and
        // a value cell created for the field's type. At the end of the list
        // of fields, the second pair of cells remains blank if the number
        // of fields is odd.

        for (int i = 0; i < (fields.Length + 1) / 2; i++)
        {
            DataGridViewRow row = new DataGridViewRow();
            for (int j = 0; j < 2; j++)
            {
                // For example, row 2 and pair 1 give field 5. With 5 fields there are (5+1)/2 = 3
                // rows, and the second pair of the last row is blank.
                int k = 2 * i + j;
                FieldDefinition field = k < fields.Length ? fields[k] : null;

                // The name cell stays empty here, because the grid is in virtual mode and asks
                // grid_CellValueNeeded for its text.
                row.Cells.Add(new DataGridViewTextBoxCell());
                if (field != null)
                {
                    DataGridViewCell cell = CellFactory.CreateCellForField(field);
                    // A cell from the factory that does not implement IFieldCell is never
                    // highlighted.
                    IFieldCell fieldCell = cell as IFieldCell;
                    if (fieldCell != null)
                    {
                        // Highlight missing values of fields that are required
                        // in the current schema.

                        if (Array.Exists<int>(field.RequiredInSchemas, delegate(int id) { return id == documentSchemaId; }))
                        {
                            fieldCell.HighlightMissing = true;
                        }
                    }
                    row.Cells.Add(cell);

                    // Cells stay read-only until editing is started on them.

                    cell.ReadOnly = true;
                }
                else
                {
                    row.Cells.Add(new DataGridViewTextBoxCell());
                }
            }

            grid.Rows.Add(row);
        }

        // Columns 0 and 2 show names and are sized to their content. The value columns fill the
        // remaining width.
        grid.AutoResizeColumn(0);
        grid.AutoResizeColumn(2);
    }

    /// <summary>
    /// The data grid wants to update values of the even column indices (which
    /// display field names) and the odd column indices (which need be pulled
    /// out of <see cref="editData"/>).
    /// </summary>
    private void grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
        // Each grid row holds two fields: columns 0 and 1 belong to field 2*row and columns 2 and
        // 3 to field 2*row+1. For example, row 1, column 3 gives 2*1 + 3/2 = 3.
        int index = 2 * e.RowIndex + e.ColumnIndex / 2;
        if (index < fields.Length)
        {
            FieldDefinition field = fields[index];

            if (e.ColumnIndex % 2 == 0)
            {
                string header = field.HeaderText;

                // This uses the same test as PopulateRows, so every highlighted field also gets
                // the asterisk.
                if (Array.Exists<int>(field.RequiredInSchemas, delegate(int id) { return id == documentSchemaId; }))
                {
                    header += " *";
                }

                e.Value = header;
            }
            else
            {
                e.Value = editData[field.ColumnIndex];
            }
        }
        else
        {
            // This covers the blank second pair in the last row when the number of fields is odd.
            e.Value = null;
        }
    }

    /// <summary>
    /// Starts editing the value cell of the newly entered field unless
    /// editing is already being started, a multi-line edit form is shown
    /// or the control is in read-only mode.
    /// </summary>
    private void grid_CellEnter(object sender, DataGridViewCellEventArgs e)
    {
        // Editing is started later through BeginInvoke rather than directly
        // from within the event handler.

        if (!inEditCell && !multilineEditShown && ! grid.ReadOnly)
        {
            int index = 2 * e.RowIndex + e.ColumnIndex / 2;
            // Entering the blank pair starts no editing.
            if (index < fields.Length)
            {
                // Setting the lowest bit always targets the value column of the pair, so entering
                // name column 0 or 2 edits column 1 or 3.
                this.BeginInvoke(new EditCellDelegate(EditCell), e.RowIndex, e.ColumnIndex | 1);
            }
        }
    }

    /// <summary>
    /// Treats a click on a cell like entering it, so that editing starts
    /// unless a multi-line edit form is shown.
    /// </summary>
    void grid_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        // Clicking the cell that is already current does not raise CellEnter, so a click has to
        // start editing itself.
        if (! multilineEditShown)
        {
            grid_CellEnter(sender, e);
        }
    }

    /// <summary>
    /// Used to start editing a cell through BeginInvoke.
    /// </summary>
    delegate void EditCellDelegate(int rowIndex, int columnIndex);
    void EditCell(int rowIndex, int columnIndex)
    {
        // Assigning CurrentCell below raises CellEnter again, and this flag stops that handler
        // from queuing another EditCell.
        inEditCell = true;
        grid.CurrentCell = grid.Rows[rowIndex].Cells[columnIndex];

        // Special case multi-line text fields: Bypass editing the selected
        // cell as usual and instead show a multi-line edit control at the
        // location of the selected cell.

        bool multiLine = false;
        IFieldCell current = grid.CurrentCell as IFieldCell;
        // A text field whose display format has more than one row counts as multi-line.
        if (current != null && current.FieldDefinition.Type == FieldTypes.Text
         && current.FieldDefinition.DisplayFormat.Rows > 1)
        {
            multiLine = true;
        }

        if (multiLine)
        {
            // Show the form with its top edge at the bottom of the cell,
            // its right edge at the right edge of the cell, and its width
            // at least as wide as the cell.

            System.Drawing.Rectangle r = grid.GetCellDisplayRectangle(
                grid.CurrentCell.ColumnIndex, grid.CurrentCell.RowIndex, true
            );
            // The form is placed in screen coordinates, not in the grid's client coordinates.
            r = grid.RectangleToScreen(r);

            MultilineEditForm f = new MultilineEditForm();
            if (f.Width < r.Width) {
                f.Width = r.Width;
            }
            f.Top = r.Bottom;
            // The form's right edge lines up with the cell, so a form wider than the cell extends
            // to the left.
            f.Left = r.Right - f.Width;
            f.MaxLength = current.FieldDefinition.MaxCharCount;
            f.Value = (string)grid.CurrentCell.Value;
            f.EndEdit += new EventHandler(form_EndEdit);

            // Show modelessly so that users can see the context while typing.

            f.Show();
            // Until form_EndEdit clears this flag, CellEnter and CellClick start no new edit, so
            // only one form is open at a time.
            multilineEditShown = true;
        }
        else
        {
            // Enable editing on the cell and give it the editing style.
            grid.CurrentCell.ReadOnly = false;
            grid.CurrentCell.Style = editableCellStyle;
            // Passing false leaves the existing text unselected when editing begins.
            grid.BeginEdit(false);
        }

        inEditCell = false;
    }

    /// <summary>
    /// Moves the final value of the multi-line edit form back to the data
    /// grid and lets cell enter events start editing again.
    /// </summary>
    void form_EndEdit(object sender, EventArgs e)
    {
        MultilineEditForm f = (MultilineEditForm)sender;
        // In virtual mode this assignment raises CellValuePushed, which stores the text in
        // editData.
        grid.CurrentCell.Value = f.Value;
        multilineEditShown = false;
    }

    /// <summary>
    /// Restores the row's default style on the cell when editing ends and
    /// makes the cell read-only again.
    /// </summary>
    void grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
        DataGridViewCell cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
        // Even rows use the default style and odd rows use the alternating one, matching what the
        // grid applies.
        if (e.RowIndex % 2 == 0)
        {
            cell.Style = grid.RowsDefaultCellStyle;
        }
        else
        {
            cell.Style = grid.AlternatingRowsDefaultCellStyle;
        }

        // With EditMode set to EditProgrammatically, the cell can only be edited again through
        // EditCell.
        cell.ReadOnly = true;
    }

    /// <summary>
    /// Saves the value of the current cell in <see cref="editData"/>,
    /// because this is a virtual grid.
    /// </summary>
    void grid_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
    {
        int index = 2 * e.RowIndex + e.ColumnIndex / 2;
        // The value is stored under the field's ColumnIndex, the same slot grid_CellValueNeeded
        // reads.
        editData[fields[index].ColumnIndex] = e.Value;
    }
    
    /// <summary>
    /// Converts the instance state of the widget to a meaningful array of
    /// metadata fields that can be used by clients, as in creating new
    /// documents. Dropdown choices are converted to arrays of their ids.
    /// </summary>
    public FieldWithValue[] DocumentMetadata
    {
        get
        {
            List<FieldWithValue> metadata = new List<FieldWithValue>();
            for (int i = 0; i < fields.Length; i++)
            {
                FieldWithValue current = new FieldWithValue();
                current.FieldId = fields[i].MetadataFieldId;

                object value = editData[fields[i].ColumnIndex];
                // This reverses the id-to-choice conversion in SetDocumentSchema, so the client
                // receives plain ids.
                if (value is DropdownFieldChoice[])
                {
                    // Convert to array of ids.

                    DropdownFieldChoice[] choices = (DropdownFieldChoice[])value;

                    int[] ids = new int[choices.Length];
                    for (int j = 0; j < choices.Length; j++)
                    {
                        ids[j] = choices[j].Id;
                    }

                    value = ids;
                }

                current.FieldValue = value;
                metadata.Add(current);
            }

            return metadata.ToArray();
        }
    }

    /// <summary>
    /// Ensures that all required fields are filled in and that all text
    /// values are valid.
    /// </summary>
    /// <returns>Whether to let the client continue with this data.</returns>
    public bool VerifyData()
    {
        // Ensure that all necessary fields are filled in. For that, iterate
        // over the value cells and ask each of them whether a value is
        // still needed.

        for (int i = 0; i < grid.RowCount; i++) {
            for (int j = 0; j < 2; j++) {
                // Columns 1 and 3 are the value cells. The blank filler cells are plain text box
                // cells and are skipped.
                DataGridViewCell cell = grid.Rows[i].Cells[2 * j + 1];
                IFieldCell fieldCell = cell as IFieldCell;
                if (fieldCell != null && fieldCell.IsValueNeeded)
                {
                    // Only the first missing field is reported before returning.
                    MessageBox.Show(String.Format("Missing value for field {0}", fieldCell.FieldDefinition.HeaderText), "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }
        }

        // Check the text values for characters that are not allowed.

        foreach (object current in editData)
        {
            if (current is String) {
                // This returns false at the first invalid string, without showing a message here.
                if (! Connection.IsTextValid((string)current)) {
                    return false;
                }
            }
        }

        return true;
    }
}
}
