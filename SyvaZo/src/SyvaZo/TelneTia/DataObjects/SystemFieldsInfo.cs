/*
 * Nearly every method here casts a system field id to SystemFieldType without a range check and
 * answers from a switch of constant strings and values, so no state is kept and any call order is
 * fine. GetHeaderName feeds GetDescription, GetFieldType feeds GetDateOrNegativeFormat, and
 * GetColumnName feeds GetSortClause, so editing one of those base switches also changes what its
 * dependant returns. GetTables and GetColumnName form a pair: the first names the join path a
 * field needs and the second returns a SQL expression that reads the tables or aliases on that
 * path. A new field therefore usually needs a matching case in both.
 */
using System;
using System.Collections.Generic;


namespace SyvaZo.TelneTia.DataObjects
{
    using DorvoFen.TelneTia.DataObjects;
    using SyvaZo.TelneTia.DatabaseTools;

    /// <summary>
    /// Static lookups from a system field id to display text, field type, formatting defaults and
    /// the SQL fragments used for searching and sorting.
    /// </summary>
    public class SystemFieldsInfo
    {
        /// <summary>
        /// The private constructor stops instances from being created; every member is static, so
        /// callers use the class name directly.
        /// </summary>
        private SystemFieldsInfo()
        {
        }

        /// <summary>
        /// Get header name for the system field.
        /// </summary>
        /// <param name="systemField">int</param>
        /// <returns>strig</returns>
        public static string GetHeaderName(int systemField)
        {
            string headerName;
            // The int is cast straight to the enum, so an id with no case below, whether or not it
            // is defined, falls to the default branch instead of failing.
            switch ((SystemFieldType)systemField)
            {
                // These three fields get an empty header, so GetDescription gives "A  system
                // field." for them, with two spaces where the name would go.
                case SystemFieldType.DocumentIcon:
                case SystemFieldType.Permission:
                case SystemFieldType.Starred:
                    headerName = "";
                    break;
                case SystemFieldType.DocumentName:
                    headerName = "Document Name";
                    break;
                case SystemFieldType.Version:
                    headerName = "Ver";
                    break;
                case SystemFieldType.ParentChild:
                    headerName = "Parent / Child";
                    break;
                case SystemFieldType.LastModifiedDate:
                    headerName = "Last Modified";
                    break;
                case SystemFieldType.LastEditedBy:
                    headerName = "User";
                    break;
                case SystemFieldType.MetadataFieldsChanges:
                    headerName = "Metadata Fields changes";
                    break;
                case SystemFieldType.ActionDate:
                    headerName = "Date: Time of Edit";
                    break;
                case SystemFieldType.OriginalFileName:
                    headerName = "File Name";
                    break;
                case SystemFieldType.FileSize:
                    headerName = "File Size";
                    break;
                case SystemFieldType.CreationDate:
                    headerName = "Created";
                    break;
                case SystemFieldType.ApproveByDate:
                    headerName = "Approval Date";
                    break;
                case SystemFieldType.ApprovedBy:
                    headerName = "Approved By";
                    break;
                case SystemFieldType.DocumentId:
                    headerName = "Document ID";
                    break;
                case SystemFieldType.BatchId:
                    headerName = "Batch ID";
                    break;
                case SystemFieldType.CheckedOutBy:
                    headerName = "Checked Out By";
                    break;
                case SystemFieldType.CheckedOutDate:
                    headerName = "Checked Out Date";
                    break;
                case SystemFieldType.CheckedOutTo:
                    headerName = "Checked Out To";
                    break;
                case SystemFieldType.CreatedBy:
                    headerName = "Created By";
                    break;
                case SystemFieldType.FileType:
                    headerName = "Type of File";
                    break;
                case SystemFieldType.ComingFrom:
                    headerName = "Coming From";
                    break;
                case SystemFieldType.GoingTo:
                    headerName = "Going To";
                    break;
                case SystemFieldType.TransferStatus:
                    headerName = "Status";
                    break;
                // Alert and usage-log fields share headers in pairs, so a header string does not
                // identify a single field; code that needs the field must keep the id.
                case SystemFieldType.AlertDate:
                case SystemFieldType.LogActionDate:
                    headerName = "Action Date";
                    break;
                case SystemFieldType.AlertActionType:
                case SystemFieldType.LogActionType:
                    headerName = "Action Type";
                    break;
                case SystemFieldType.AlertActionPerformer:
                case SystemFieldType.LogActionPerformer:
                    headerName = "Action Performer";
                    break;
                case SystemFieldType.ReminderDate:
                    headerName = "Reminder Date";
                    break;
                case SystemFieldType.ReminderFrequency:
                    headerName = "Reminder Frequency";
                    break;
                case SystemFieldType.DeletedDate:
                    headerName = "Deleted Date";
                    break;
                case SystemFieldType.DeletedBy:
                    headerName = "Deleted By";
                    break;
                case SystemFieldType.DateTimeAdded:
                    headerName = "Date: Time Added";
                    break;
                case SystemFieldType.OLDDCC:
                    headerName = "OLD DCC";
                    break;
                case SystemFieldType.DocumentTitle:
                    headerName = "Document Title";
                    break;
                case SystemFieldType.DocumentDate:
                    headerName = "Document Date";
                    break;
                case SystemFieldType.IsElectronic:
                    headerName = "Electronic";
                    break;
                default:
                    // Defined members without a case here, such as Type, Status, Owner or DCC,
                    // fall back to their enum name, so SystemFieldType.Owner is shown as "Owner".
                    headerName = ((SystemFieldType)systemField).ToString();
                    break;
            }
            return headerName;
        }

        /// <summary>
        /// Get description for the system field.
        /// </summary>
        /// <param name="systemField">int</param>
        /// <returns>string</returns>
        public static string GetDescription(int systemField)
        {
            // The text is built from the header, so DocumentName gives "A Document Name system
            // field." and any change in GetHeaderName shows up here as well.
            return string.Format("A {0} system field.", SystemFieldsInfo.GetHeaderName(systemField));
        }

        /// <summary>
        /// Get field type name.
        /// </summary>
        /// <param name="fieldType">int</param>
        /// <param name="isDBLookup">bool</param>
        /// <returns>string</returns>
        public static string GetFieldTypeName(int fieldType, bool isDBLookup)
        {
            // Unlike the other methods, this one takes a FieldTypes value, not a system field id.
            FieldTypes type = (FieldTypes)fieldType;
            // isDBLookup only matters for drop-down menus; for every other type it is ignored and
            // the enum name is returned, so FieldTypes.Number gives "Number".
            if (type == FieldTypes.DropdownMenu)
            {
                if (isDBLookup)
                {
                    return "Drop Down Menu - Database Lookup";
                }
                else
                {
                    return "Drop Down Menu - TelneTia Managed";
                }
            }
            else
            {       
                return type.ToString();
            }
        }
        
        /// <summary>
        /// Anything not listed as number or date is treated as text, including ids that are not
        /// defined in the enum.
        /// </summary>
        public static FieldTypes GetFieldType(int systemField)
        {
            switch (((SystemFieldType)systemField))
            {
                // Each field typed as Number here has a numeric column in GetColumnName: Starred
                // is a 0 or 1 CASE, ParentChild a -1, 0 or 1 CASE, and Permission and
                // TransferStatus the constant 0.
                case SystemFieldType.ParentChild:
                case SystemFieldType.FileSize:
                case SystemFieldType.Relevance:
                case SystemFieldType.ReminderFrequency:
                case SystemFieldType.LogActionType:
                case SystemFieldType.Status:
                case SystemFieldType.Version:
                case SystemFieldType.Linked:
                case SystemFieldType.Permission:
				case SystemFieldType.TransferStatus:
				case SystemFieldType.Starred:
                    return FieldTypes.Number;
                // Every Date field here maps to a date column, but DateTimeAdded and CreationDate
                // read the same dbo.Documents.CreationDate, so the two always hold the same value
                // under different headers.
                case SystemFieldType.LastModifiedDate:
                case SystemFieldType.CheckedOutDate:
                case SystemFieldType.CreationDate:
                case SystemFieldType.DeletedDate:
                case SystemFieldType.ActionDate:
                case SystemFieldType.LogActionDate:
                case SystemFieldType.AlertDate:
                case SystemFieldType.ReminderDate:
                case SystemFieldType.DateTimeAdded:
                case SystemFieldType.DocumentDate:
                    return FieldTypes.Date;
                default:
                    return FieldTypes.Text;
            }
        }

        public static bool GetAllowEdit(int id)
        {
            // This overload gives false for every id; only the overload that also takes a schema
            // type can answer true.
            return false;
        }

        /// <summary>
        /// The field id is ignored; editing depends only on the schema type, and only offline
        /// documents allow it.
        /// </summary>
        public static bool GetAllowEdit(int id,DocumentSchemaType schemaType)
        {
            // The switch has a single case and no default, so control reaches the final return
            // false for every schema type other than OfflineDocument.
            switch (schemaType)
            {
                case DocumentSchemaType.OfflineDocument:
                        return true;
            }
            return false;
        }

        public static bool GetAllowMultiselection(int id)
        {
            // The switch has only a default branch, so every id, defined or not, gives false.
            switch ((SystemFieldType)id)
            {
                default:
                    return false;
            }
        }

        public static bool GetCommaSeparator(int id)
        {
            // As in GetAllowMultiselection, only the default branch exists, so every id gives
            // false.
            switch ((SystemFieldType)id)
            {
                default:
                    return false;
            }
        }

        /// <summary>
        /// Numbers get a format with a leading minus sign, dates the general date/time format "g",
        /// and other types an empty string.
        /// </summary>
        public static string GetDateOrNegativeFormat(int id)
        {
            // The format follows the field type, not the id itself: FileSize is Number and gets
            // "-{0}", CreationDate is Date and gets "g", and DocumentName is Text and gets an
            // empty string.
            FieldTypes type = GetFieldType(id);
            switch (type)
            {
                case FieldTypes.Number:
                    return "-{0}";
                case FieldTypes.Date:
                    return "g";
                default:
                    return "";
            }
        }

        public static int GetDecimalPlaces(int id)
        {
            // Only the default branch exists, so every id gets 2 decimal places.
            switch ((SystemFieldType)id)
            {
                default:
                    return 2;
            }
        }

        /// <summary>
        /// Red as a comma-separated RGB triple.
        /// </summary>
        public static string  GetNegativeColor(int id)
        {
            // Only the default branch exists, so every id gets the same triple.
            switch ((SystemFieldType)id)
            {
                default:
                    return "255,0,0";
            }
        }

        public static int GetMaxCharCount(int id)
        {
            // Only the default branch exists, so every id gets a 100-character limit.
            switch ((SystemFieldType)id)
            {
                default:
                    return 100;
            }
        }

        public static int GetRows(int id)
        {
            // Only the default branch exists, so every id gets one row.
            switch ((SystemFieldType)id)
            {
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Returns an empty list for fields needing no extra join, such as Permission,
        /// TransferStatus or Relevance. addUserId is passed through to DatabaseTables.GetTablePath,
        /// which may change it.
        /// </summary>
        public static List<string> GetTables(int systemField, ref bool addUserId)
        {
            // Each case below replaces this list with the one GetTablePath returns; ids with no
            // case, such as ParentChild or DocumentId, return the empty list created here.
            List<string> tables = new List<string>();
            switch ((SystemFieldType)systemField)
            {
                case SystemFieldType.Starred:
                    // GetColumnName tests dbo.Favourites.DocumentId for NULL, so this join must
                    // leave that column NULL when the document is not a favourite for Starred to
                    // give 0.
                    tables = DatabaseTables.GetTablePath(TableName.Favourites, ref addUserId);
                    break;
                case SystemFieldType.DocumentIcon:
                    // DocumentIcon and FileType both ask for the FileExtensions path and read
                    // ImageId and FileExtension from it.
                    tables = DatabaseTables.GetTablePath(TableName.FileExtensions, ref addUserId);
                    break;
                case SystemFieldType.DocumentName:
                    tables = DatabaseTables.GetTablePath(TableName.MetadataVersions, ref addUserId);
                    break;
                // ComingFrom and Location share the cabinet path, so they also share one column
                // expression in GetColumnName.
                case SystemFieldType.ComingFrom:
                case SystemFieldType.Location:
                    // The path must reach Drawers, Categories and Folders as well as Cabinets,
                    // because the column expression for these two fields reads all four tables.
                    tables = DatabaseTables.GetTablePath(TableName.Cabinets, ref addUserId);
                    break;
                case SystemFieldType.Type:
                    tables = DatabaseTables.GetTablePath(TableName.DocumentSchemas, ref addUserId);
                    break;
                case SystemFieldType.Version:
                    // Version, LastModifiedDate, OriginalFileName, FileSize, OLDDCC,
                    // DocumentTitle, DocumentDate and IsElectronic all ask for the same
                    // DocumentVersions path; each of their column expressions reads
                    // dbo.DocumentVersions.
                    tables = DatabaseTables.GetTablePath(TableName.DocumentVersions, ref addUserId);
                    break;
                case SystemFieldType.Status:
                    tables = DatabaseTables.GetTablePath(TableName.Documents, ref addUserId);
                    break;
                case SystemFieldType.LastModifiedDate:
                    tables = DatabaseTables.GetTablePath(TableName.DocumentVersions, ref addUserId);
                    break;
                // LastModifiedBy uses the owner join, the same as Owner, and not the editor join.
                case SystemFieldType.LastModifiedBy:
                    // Owner below uses the same table name, and GetColumnName gives both fields
                    // the same expression, so they always show the same user name.
                    tables = DatabaseTables.GetTablePath(TableName.AdamObjectsOwnedBy, ref addUserId);
                    break;
                case SystemFieldType.OriginalFileName:
                    tables = DatabaseTables.GetTablePath(TableName.DocumentVersions, ref addUserId);
                    break;
                case SystemFieldType.FileSize:
                    tables = DatabaseTables.GetTablePath(TableName.DocumentVersions, ref addUserId);
                    break;
                case SystemFieldType.CreationDate:
                    tables = DatabaseTables.GetTablePath(TableName.Documents, ref addUserId);
                    break;
                case SystemFieldType.Linked:
                    tables = DatabaseTables.GetTablePath(TableName.Documents, ref addUserId);
                    break;
                case SystemFieldType.CheckedOutBy:
                    // Each user-name field asks for its own AdamObjects table name (CheckedOut,
                    // CreatedBy, OwnedBy, EditedBy, UsageLogValues, DocumentAlerts, DeletedBy),
                    // and GetColumnName reads ObjectName through an alias of the same name.
                    tables = DatabaseTables.GetTablePath(TableName.AdamObjectsCheckedOut, ref addUserId);
                    break;
                case SystemFieldType.CheckedOutDate:
                    tables = DatabaseTables.GetTablePath(TableName.Documents, ref addUserId);
                    break;
                case SystemFieldType.CreatedBy:
                    tables = DatabaseTables.GetTablePath(TableName.AdamObjectsCreatedBy, ref addUserId);
                    break;
                case SystemFieldType.FileType:
                    tables = DatabaseTables.GetTablePath(TableName.FileExtensions, ref addUserId);
                    break;
                case SystemFieldType.Owner:
                    tables = DatabaseTables.GetTablePath(TableName.AdamObjectsOwnedBy, ref addUserId);
                    break;
                case SystemFieldType.LastEditedBy:
                    tables = DatabaseTables.GetTablePath(TableName.AdamObjectsEditedBy, ref addUserId);
                    break;
                case SystemFieldType.ActionDate:
                    tables = DatabaseTables.GetTablePath(TableName.MetadataVersions, ref addUserId);
                    break;
                case SystemFieldType.LogActionDate:
                    // GetColumnName reads both log fields as UsageLogValues.ActionDate and
                    // UsageLogValues.ActionId, without the dbo prefix, so the path must expose the
                    // table under that name.
                    tables = DatabaseTables.GetTablePath(TableName.UsageLogValues, ref addUserId);
                    break;
                case SystemFieldType.LogActionType:
                    tables = DatabaseTables.GetTablePath(TableName.UsageLogValues, ref addUserId);
                    break;
                case SystemFieldType.LogActionPerformer:
                    tables = DatabaseTables.GetTablePath(TableName.AdamObjectsUsageLogValues, ref addUserId);
                    break;
                case SystemFieldType.AlertDate:
                    tables = DatabaseTables.GetTablePath(TableName.DocumentAlerts, ref addUserId);
                    break;
                case SystemFieldType.AlertActionType:
                    tables = DatabaseTables.GetTablePath(TableName.DocumentAlerts, ref addUserId);
                    break;
                case SystemFieldType.AlertActionPerformer:
                    tables = DatabaseTables.GetTablePath(TableName.AdamObjectsDocumentAlerts, ref addUserId);
                    break;
                case SystemFieldType.ReminderDate:
                    // Both reminder fields ask for the DocumentReminders path, yet GetColumnName
                    // reads them from DocumentRemindersTemp, so the path must provide that name.
                    tables = DatabaseTables.GetTablePath(TableName.DocumentReminders, ref addUserId);
                    break;
                case SystemFieldType.ReminderFrequency:
                    tables = DatabaseTables.GetTablePath(TableName.DocumentReminders, ref addUserId);
                    break;
                case SystemFieldType.DeletedBy:
                    tables = DatabaseTables.GetTablePath(TableName.AdamObjectsDeletedBy, ref addUserId);
                    break;
                case SystemFieldType.DateTimeAdded:
                    // DateTimeAdded asks for the same Documents path as CreationDate, matching its
                    // column expression, which is the same dbo.Documents.CreationDate.
                    tables = DatabaseTables.GetTablePath(TableName.Documents, ref addUserId);
                    break;
                case SystemFieldType.DCC:
                    // DCC asks for the Documents path because its value starts with
                    // dbo.Documents.DocId; the version part is read from dbo.DocumentVersions.
                    tables = DatabaseTables.GetTablePath(TableName.Documents, ref addUserId);
                    break;
                case SystemFieldType.OLDDCC:
                    tables = DatabaseTables.GetTablePath(TableName.DocumentVersions, ref addUserId);
                    break;
                case SystemFieldType.DocumentTitle:
                    tables = DatabaseTables.GetTablePath(TableName.DocumentVersions, ref addUserId);
                    break;
                case SystemFieldType.DocumentDate:
                    tables = DatabaseTables.GetTablePath(TableName.DocumentVersions, ref addUserId);
                    break;
                case SystemFieldType.IsElectronic:
                    tables = DatabaseTables.GetTablePath(TableName.DocumentVersions, ref addUserId);
                    break;
            }
            return tables;
        }

        /// <summary>
        /// Column name for the specific field.
        /// </summary>
        /// <param name="systemField">int</param>
        /// <returns>
        /// string
        /// </returns>
        public static string GetColumnName(int systemField)
        {
            // Every expression is padded with spaces, so callers can join it to other SQL text
            // without adding separators; the embedded \r\n\t sequences are only whitespace inside
            // the SQL.
            string columnName;
            switch ((SystemFieldType)systemField)
            {
                case  SystemFieldType.Starred :
                    // Yields 1 when the user's favourites join found a row for the document,
                    // otherwise 0.
                    columnName = "(SELECT CASE \r\n\t\t\t\t\t\t\t\t\tWHEN dbo.Favourites.DocumentId IS NOT NULL THEN 1 \r\n\t\t\t\t\t\t\t\t\tELSE 0 END) ";
                    break;
                case SystemFieldType.Permission:
                    // Permission and TransferStatus are not read from a column; every row gets the
                    // constant 0.
                    columnName = " 0 ";
                    break;
                case SystemFieldType.DocumentIcon:
                    columnName = " dbo.FileExtensions.ImageId ";
                    break;
                case SystemFieldType.DocumentName:
                    columnName = " dbo.MetadataVersions.DocumentName ";
                    break;
                case SystemFieldType.ComingFrom:
                case SystemFieldType.Location:
                    // Builds "Cabinet / Drawer / Category / Folder"; the category part and its
                    // slash are left out when the category is NULL. A NULL in the other parts
                    // makes the whole path NULL.
                    columnName = " (dbo.Cabinets.CabinetName + ' / '\r\n\t\t\t\t\t\t\t\t\t+ dbo.Drawers.DrawerName + ' / '\r\n\t\t\t\t\t\t\t\t\t+ (SELECT CASE WHEN dbo.Categories.CategoryName IS NULL THEN '' ELSE dbo.Categories.CategoryName + ' / ' END)\r\n\t\t\t\t\t\t\t\t\t+ dbo.Folders.Name) ";
                    break;
                case SystemFieldType.Type:
                    columnName = " dbo.DocumentSchemas.Name ";
                    break;
                case SystemFieldType.Version:
                    columnName = " dbo.DocumentVersions.DocumentVersion ";
                    break;
                case SystemFieldType.Status:
                    // The checked-out user is shown only for the latest document version and the
                    // latest metadata version; every other row gets 0.
                    columnName = "(SELECT CASE \r\n\t\t\t\t\t\t\t\t\tWHEN dbo.DocumentVersions.IsLast=1 AND dbo.MetadataVersions.IsLastForDocumentVersion=1 \r\n\t\t\t\t\t\t\t\t\t\tTHEN dbo.Documents.CheckedOutUser \r\n\t\t\t\t\t\t\t\t\tELSE 0 END) ";
                    break;
                // Last modified is the DateCreated of the version row, so a new version moves this
                // date but a metadata-only edit does not.
                case SystemFieldType.LastModifiedDate :
                    columnName = " dbo.DocumentVersions.DateCreated ";
                    break;
                case SystemFieldType.LastModifiedBy :
                    // This is the same expression as Owner, so the Last Modified By and Owner
                    // columns always show the same name.
                    columnName = " AdamObjectsOwnedBy.ObjectName ";
                    break;
                case SystemFieldType.OriginalFileName:
                    columnName = " dbo.DocumentVersions.OriginalFileName ";
                    break;
                case SystemFieldType.FileSize:
                    columnName = " dbo.DocumentVersions.FileSize ";
                    break;
                case SystemFieldType.ParentChild:
                    // 1 when this version is the link target, 0 when it is the link source, -1
                    // otherwise; this needs the DocumentVersionLinks join that only the link view
                    // provides.
                    columnName = "(SELECT CASE \r\n\t\t\t\t\t\t\t\t\tWHEN dbo.DocumentVersions.DocumentVersionId = dbo.DocumentVersionLinks.LinkToDocumentVersionId THEN 1 \r\n\t\t\t\t\t\t\t\t\tWHEN dbo.DocumentVersions.DocumentVersionId = dbo.DocumentVersionLinks.LinkFromDocumentVersionId THEN 0 \r\n\t\t\t\t\t\t\t\t\tELSE -1 END) ";
					break;
                case SystemFieldType.CreationDate :
                    columnName = " dbo.Documents.CreationDate ";
                    break;
                case SystemFieldType.CheckedOutDate:
                    columnName = " dbo.Documents.CheckedOutDate ";
                    break;
                case SystemFieldType.DocumentId:
                    // Example: document 42 at version 3 gives "42.3".
                    columnName = " (CAST(dbo.Documents.DocumentId AS varchar(20)) + '.' + CAST(dbo.DocumentVersions.DocumentVersion AS varchar(20))) ";
                    break;
                case SystemFieldType.Linked:
                    columnName = " dbo.DocumentVersions.NumberOfLinkedVersions ";
                    break;
                case SystemFieldType.CheckedOutBy:
                    // The ObjectName columns are read through aliases such as
                    // AdamObjectsCheckedOut, without dbo, so these expressions only work when
                    // GetTables has supplied the path with those aliases.
                    columnName = " AdamObjectsCheckedOut.ObjectName ";
                    break;
                case SystemFieldType.CreatedBy:
                    columnName = " AdamObjectsCreatedBy.ObjectName ";
                    break;
                case SystemFieldType.FileType:
                    columnName = " dbo.FileExtensions.FileExtension ";
                    break;
				case SystemFieldType.TransferStatus:
                    columnName = " 0 ";
                    break;
                case SystemFieldType.Owner:
                    columnName = " AdamObjectsOwnedBy.ObjectName ";
                    break;
                case SystemFieldType.LastEditedBy:
                    columnName = " AdamObjectsEditedBy.ObjectName ";
                    break;
                case SystemFieldType.ActionDate:
                    // ActionDate is the creation time of the metadata version row, so each
                    // metadata edit has its own date, while LastModifiedDate follows the document
                    // version.
                    columnName = " dbo.MetadataVersions.DateCreated ";
                    break;
                case SystemFieldType.LogActionDate:
                    // Both log columns use the UsageLogValues alias that the UsageLogValues path
                    // from GetTables supplies.
                    columnName = " UsageLogValues.ActionDate ";
                    break;
                case SystemFieldType.LogActionType:
                    columnName = " UsageLogValues.ActionId ";
                    break;
                case SystemFieldType.LogActionPerformer:
                    columnName = " AdamObjectsUsageLogValues.ObjectName ";
                    break;
                case SystemFieldType.Relevance:
                    // Rank comes from the search query itself, so no table needs to be joined for
                    // it.
                    columnName = " Rank ";
                    break;
                case SystemFieldType.AlertDate:
                    columnName = " dbo.DocumentAlerts.ActionDate ";
                    break;
                case SystemFieldType.AlertActionType:
                    columnName = " dbo.DocumentAlerts.ActionType ";
                    break;
                case SystemFieldType.AlertActionPerformer:
                    columnName = " AdamObjectsDocumentAlerts.ObjectName ";
                    break;
                case SystemFieldType.ReminderDate:
                    // Both reminder columns read the DocumentRemindersTemp alias, not
                    // dbo.DocumentReminders.
                    columnName = " DocumentRemindersTemp.ActivationDate ";
                    break;
                case SystemFieldType.ReminderFrequency:
                    columnName = " DocumentRemindersTemp.Frequency ";
                    break;
                case SystemFieldType.DeletedDate:
                    columnName = " dbo.DocumentVersions.DateDeleted ";
                    break;
                case SystemFieldType.DeletedBy :
                    columnName = " AdamObjectsDeletedBy.ObjectName ";
                    break;
                case SystemFieldType.DateTimeAdded:
                    // This is the same column as CreationDate, so the two fields differ only in
                    // header.
                    columnName = " dbo.Documents.CreationDate ";
                    break;
                case SystemFieldType.DCC:
                    // The version is zero-padded to three digits: DocId "AB" at version 7 gives
                    // "AB-007", at 42 gives "AB-042", at 123 gives "AB-123".
                    columnName = " CASE WHEN dbo.DocumentVersions.DocumentVersion < 10 THEN dbo.Documents.DocId + '-00' + CAST(dbo.DocumentVersions.DocumentVersion AS nchar(1))\r\n\t\t\t\t\t\t\t\t\tWHEN dbo.DocumentVersions.DocumentVersion < 100 THEN dbo.Documents.DocId + '-0' + CAST(dbo.DocumentVersions.DocumentVersion AS nchar(2))\r\n\t\t\t\t\t\t\t\t\tELSE dbo.Documents.DocId + '-' + CAST(dbo.DocumentVersions.DocumentVersion AS nvarchar(20)) END ";
                    break;
                case SystemFieldType.OLDDCC:
                    // The square brackets are needed because the column name contains a hyphen,
                    // which SQL would otherwise read as subtraction.
                    columnName = " dbo.DocumentVersions.[OLD-DCC] ";
                    break;
                case SystemFieldType.DocumentTitle:
                    columnName = " dbo.DocumentVersions.Title ";
                    break;
                case SystemFieldType.DocumentDate:
                    columnName = " dbo.DocumentVersions.DocumentDate ";
                    break;
                case SystemFieldType.IsElectronic:
                    // A RepFileId of 0 is reported as "No", any other value as "Yes".
                    columnName = " CASE WHEN dbo.DocumentVersions.RepFileId = 0 THEN 'No'\r\n\t\t\t\t\t\t\t\t\tELSE 'Yes' END ";
                    break;
                default:
                    // Unknown fields produce a constant string literal, so the query still runs
                    // and every row shows N/A.
                    columnName = " 'N/A' ";
                    break;
            }
            return columnName;
        }


		/// <summary>
		/// Returns the column expression, plus DESC when descending. ParentChild is allowed only in
		/// the link view because its expression depends on the link table join, and
		/// MetadataFieldsChanges can never be sorted.
		/// </summary>
		public static string GetSortClause(int systemFieldId, bool isAsc, bool isNotForLinkedView)
		{
			// ParentChild is rejected only when isNotForLinkedView is true; in the link view it
			// passes through to GetColumnName.
			if (systemFieldId == (int)SystemFieldType.ParentChild)
			{
				if (isNotForLinkedView)
					throw new DorvoFen.ArgumentException("Invalid usage: ParentChild field can be used only in 'Link View'.");
			}
			if (systemFieldId == (int)SystemFieldType.MetadataFieldsChanges)
			{
				// GetColumnName has no case for MetadataFieldsChanges either, so this check stops
				// it before the column lookup.
				throw new DorvoFen.ArgumentException("Cannot sort by 'MetadataFieldsChanges' field.");
			}
			// The column expression is returned as is, with " DESC " added for descending order
			// and nothing for ascending, since SQL sorts ascending by default: FileSize descending
			// gives " dbo.DocumentVersions.FileSize  DESC ".
			return SystemFieldsInfo.GetColumnName(systemFieldId) + (isAsc ? "" : " DESC ");
		}
    }
}
