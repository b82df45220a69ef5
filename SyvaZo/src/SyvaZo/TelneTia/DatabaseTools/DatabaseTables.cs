/*
 * Supplies the LEFT OUTER JOIN clauses that attach related tables to a document query. Each
 * private property holds one fixed join fragment. GetTablePath returns every fragment needed to
 * reach the requested table, in the order they must appear, because later joins refer to columns
 * of earlier ones. The fragments expect the query to already contain dbo.Documents,
 * dbo.DocumentVersions, dbo.MetadataVersions and, for the Source joins, a SourceDocuments alias.
 * Some fragments refer to the @currentUserId parameter, which GetTablePath reports through its
 * addUserId flag.
 */
using System.Collections.Generic;

namespace SyvaZo.TelneTia.DatabaseTools
{
    public class DatabaseTables
    {
        /// <summary>
        /// The Favourites and DocumentAlerts fragments spell this name out literally, and only
        /// DocumentReminders builds it from this property, so the name must stay the same in all
        /// three places.
        /// </summary>
        public static string UserIdParameterName
        {
            get
            {
                return "@currentUserId";
            }
        }
        private static string DocumentSchemas
        {
            get
            {
                // Every fragment starts and ends with a space, so fragments can be appended
                // directly after a FROM clause or after one another.
                return " LEFT OUTER JOIN dbo.DocumentSchemas ON dbo.MetadataVersions.DocumentSchemaId = dbo.DocumentSchemas.DocumentSchemaId ";
            }
        }
        private static string Folders
        {
            get
            {
                return " LEFT OUTER JOIN dbo.Folders ON dbo.Folders.FolderId = dbo.Documents.FolderId ";
            }
        }
        private static string Drawers
        {
            get
            {
                return " LEFT OUTER JOIN dbo.Drawers ON dbo.Drawers.DrawerId = dbo.Folders.DrawerId ";
            }
        }
        private static string Categories
        {
            get
            {
                // A category is matched on both the folder and the drawer's cabinet, so this join
                // must come after Drawers.
                return " LEFT OUTER JOIN dbo.Categories ON dbo.Categories.CategoryId = dbo.Folders.CategoryId AND dbo.Categories.CabinetId = dbo.Drawers.CabinetId ";
            }
        }
        private static string Cabinets
        {
            get
            {
                return " LEFT OUTER JOIN dbo.Cabinets ON dbo.Cabinets.CabinetId = dbo.Drawers.CabinetId ";
            }
        }
        private static string SourceFolders
        {
            get
            {
                // The Source joins repeat Folders, Drawers and Cabinets under aliases, so the same
                // tables can be joined a second time for SourceDocuments without name clashes.
                return " LEFT OUTER JOIN dbo.Folders AS SourceFolders ON SourceFolders.FolderId = SourceDocuments.FolderId ";
            }
        }
        private static string SourceDrawers
        {
            get
            {
                return " LEFT OUTER JOIN dbo.Drawers AS SourceDrawers ON SourceDrawers.DrawerId = SourceFolders.DrawerId ";
            }
        }
        private static string SourceCabinets
        {
            get
            {
                return " LEFT OUTER JOIN dbo.Cabinets AS SourceCabinets ON SourceCabinets.CabinetId = SourceDrawers.CabinetId ";
            }
        }
        private static string TrayDocuments
        {
            get
            {
                return " LEFT OUTER JOIN dbo.TrayDocuments ON dbo.Documents.DocumentId = dbo.TrayDocuments.DocumentId ";
            }
        }
        private static string VirtualFolderDocuments
        {
            get
            {
                return " LEFT OUTER JOIN dbo.VirtualFolderDocuments ON dbo.Documents.DocumentId = dbo.VirtualFolderDocuments.DocumentId ";
            }
        }
        private static string VirtualFolders
        {
            get
            {
                return " LEFT OUTER JOIN dbo.VirtualFolders ON dbo.VirtualFolderDocuments.VirtualFolderId = dbo.VirtualFolders.VirtualFolderId ";
            }
        }
        private static string FileExtensions
        {
            get
            {
                return " LEFT OUTER JOIN dbo.FileExtensions ON dbo.FileExtensions.FileExtensionId = dbo.DocumentVersions.FileExtensionId ";
            }
        }
        private static string AdamObjectsCheckedOut
        {
            get
            {
                // AdamObjects gets a separate alias for each role (checked out, owner, creator,
                // editor, usage, alert performer, deleted by), so one query can read several
                // roles.
                return " LEFT OUTER JOIN dbo.AdamObjects AS AdamObjectsCheckedOut ON AdamObjectsCheckedOut.ObjectId = dbo.Documents.CheckedOutUser ";
            }
        }
        private static string AdamObjectsOwnedBy
        {
            get
            {
                return " LEFT OUTER JOIN dbo.AdamObjects AS AdamObjectsOwnedBy ON AdamObjectsOwnedBy.ObjectId = dbo.DocumentVersions.OwnerId ";
            }
        }
        private static string AdamObjectsCreatedBy
        {
            get
            {
                return " LEFT OUTER JOIN dbo.AdamObjects AS AdamObjectsCreatedBy ON AdamObjectsCreatedBy.ObjectId = dbo.Documents.CreatedBy ";
            }
        }
        private static string AdamObjectsEditedBy
        {
            get
            {
                return " LEFT OUTER JOIN dbo.AdamObjects AS AdamObjectsEditedBy ON AdamObjectsEditedBy.ObjectId = dbo.MetadataVersions.CreatedBy ";
            }
        }
        private static string UsageLogSearch
        {
            get
            {
                // UsageLogSearch matches every usage row of the document version, so it can repeat
                // a document row many times. UsageLogValues keeps only rows flagged
                // IsLastForDocument.
                return " LEFT OUTER JOIN dbo.UsageLog AS UsageLogSearch ON UsageLogSearch.DocumentVersionId = dbo.DocumentVersions.DocumentVersionId ";
            }
        }
        private static string UsageLogValues
        {
            get
            {
                return " LEFT OUTER JOIN dbo.UsageLog AS UsageLogValues ON UsageLogValues.DocumentId = dbo.Documents.DocumentId AND UsageLogValues.IsLastForDocument = 1 ";
            }
        }
        private static string AdamObjectsUsageLogSearch
        {
            get
            {
                return " LEFT OUTER JOIN dbo.AdamObjects AS AdamObjectsUsageLogSearch ON AdamObjectsUsageLogSearch.ObjectId = UsageLogSearch.UserId ";
            }
        }
        private static string AdamObjectsUsageLogValues
        {
            get
            {
                return " LEFT OUTER JOIN dbo.AdamObjects AS AdamObjectsUsageLogValues ON AdamObjectsUsageLogValues.ObjectId = UsageLogValues.UserId ";
            }
        }
        private static string Favourites
        {
            get
            {
                // Because the user filter sits in the ON clause, documents this user has not
                // marked still appear, with null Favourites columns, instead of being dropped.
                return " LEFT OUTER JOIN dbo.Favourites ON dbo.Favourites.DocumentId = dbo.Documents.DocumentId AND dbo.Favourites.UserID = @currentUserId ";
            }
        }
        private static string DocumentAlerts
        {
            get
            {
                return " LEFT OUTER JOIN dbo.DocumentAlerts ON dbo.DocumentAlerts.MetadataVersionId = dbo.MetadataVersions.MetadataVersionId AND dbo.DocumentAlerts.UserID = @currentUserId ";
            }
        }
        private static string AdamObjectsDocumentAlerts
        {
            get
            {
                // This join reads dbo.DocumentAlerts, so it works only after the DocumentAlerts
                // fragment.
                return " LEFT OUTER JOIN dbo.AdamObjects AS AdamObjectsDocumentAlerts ON dbo.DocumentAlerts.ActionPerformer = AdamObjectsDocumentAlerts.ObjectId ";
            }
        }
        private static string DocumentReminders
        {
            get
            {
                // The subquery narrows reminders to the current user before the outer join, so
                // documents without such a reminder still appear. Only DocumentId, ActivationDate
                // and Frequency are visible through DocumentRemindersTemp. The line breaks and
                // tabs have no effect on the SQL.
                return " LEFT OUTER JOIN\r\n" +
                            "\t\t\t\t\t\t\t( \r\n" +
                            "\t\t\t\t\t\t\t\tSELECT dbo.Reminders.DocumentId, dbo.DocumentReminders.ActivationDate, dbo.Reminders.Frequency\r\n" +
                            "\t\t\t\t\t\t\t\tFROM dbo.DocumentReminders\r\n" +
                            "\t\t\t\t\t\t\t\tINNER JOIN dbo.Reminders ON dbo.DocumentReminders.ReminderId = dbo.Reminders.ReminderId\r\n" +
                            "\t\t\t\t\t\t\t\t\t\t\tAND dbo.Reminders.UserId = " + DatabaseTables.UserIdParameterName + "\r\n" +
                            "\t\t\t\t\t\t\t) AS DocumentRemindersTemp ON DocumentRemindersTemp.DocumentId = dbo.Documents.DocumentId ";
            }
        }
        private static string AdamObjectsDeletedBy
        {
            get
            {
                return " LEFT OUTER JOIN dbo.AdamObjects AS AdamObjectsDeletedBy ON dbo.DocumentVersions.DeletedBy = AdamObjectsDeletedBy.ObjectId ";
            }
        }  

        public static List<string> GetTablePath( TableName table, ref bool addUserId )
        {
            List<string> result = new List<string>();

            switch ( table )
            {
                case TableName.DocumentSchemas:
                    result.Add( DocumentSchemas );
                    break;
                case TableName.Folders:
                    result.Add( Folders );
                    break;
                case TableName.Drawers:
                    // Paths for different tables share fragments, so a caller merging several
                    // lists has to drop repeats, because SQL rejects the same table name exposed
                    // twice in one FROM clause.
                    result.Add( Folders );
                    result.Add( Drawers );
                    break;
                case TableName.Categories:
                    result.Add( Folders );
                    result.Add( Drawers );
                    result.Add( Categories );
                    break;
                case TableName.Cabinets:
                    result.Add( Folders );
                    result.Add( Drawers );
                    result.Add( Categories );
                    result.Add( Cabinets );
                    break;
                case TableName.SourceFolders:
                    result.Add( SourceFolders );
                    break;
                case TableName.SourceDrawers:
                    result.Add( SourceFolders );
                    result.Add( SourceDrawers );
                    break;
                case TableName.SourceCabinets:
                    result.Add( SourceFolders );
                    result.Add( SourceDrawers );
                    result.Add( SourceCabinets );
                    break;
                case TableName.TrayDocuments:
                    result.Add( TrayDocuments );
                    break;
                case TableName.VirtualFolderDocuments:
                    result.Add( VirtualFolderDocuments );
                    break;
                case TableName.VirtualFolders:
                    result.Add( VirtualFolderDocuments );
                    result.Add( VirtualFolders );
                    break;
                case TableName.FileExtensions:
                    result.Add( FileExtensions );
                    break;
                case TableName.AdamObjectsCheckedOut:
                    result.Add( AdamObjectsCheckedOut );
                    break;
                case TableName.AdamObjectsOwnedBy:
                    result.Add( AdamObjectsOwnedBy );
                    break;
                case TableName.AdamObjectsCreatedBy:
                    result.Add( AdamObjectsCreatedBy );
                    break;
                case TableName.AdamObjectsEditedBy:
                    result.Add( AdamObjectsEditedBy );
                    break;
                case TableName.UsageLogSearch:
                    result.Add( UsageLogSearch );
                    break;
                case TableName.UsageLogValues:
                    result.Add( UsageLogValues );
                    break;
                case TableName.AdamObjectsUsageLogSearch:
                    result.Add( UsageLogSearch );
                    result.Add( AdamObjectsUsageLogSearch );
                    break;
                case TableName.AdamObjectsUsageLogValues:
                    result.Add( UsageLogValues );
                    result.Add( AdamObjectsUsageLogValues );
                    break;
                case TableName.Favourites:
                    result.Add( Favourites );
                    // These joins refer to @currentUserId, so the caller must add that parameter
                    // to the command.
                    addUserId = true;
                    break;
                case TableName.DocumentAlerts:
                    result.Add( DocumentAlerts );
                    addUserId = true;
                    break;
                case TableName.AdamObjectsDocumentAlerts:
                    result.Add( DocumentAlerts );
                    result.Add( AdamObjectsDocumentAlerts );
                    addUserId = true;
                    break;
                case TableName.DocumentReminders:
                    result.Add( DocumentReminders );
                    addUserId = true;
                    break;
                case TableName.AdamObjectsDeletedBy:
                    result.Add( AdamObjectsDeletedBy );
                    break;
                // The fragments refer to these tables directly, so the query must already contain
                // them, and nothing is added.
                case TableName.MetadataVersions:
                    break;
                case TableName.DocumentVersions:
                    break;
                case TableName.Documents:
                    break;
                case TableName.SourceDocuments:
                    break;
			}

            return result;
        }
    }
}
