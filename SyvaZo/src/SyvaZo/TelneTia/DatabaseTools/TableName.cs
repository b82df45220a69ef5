/*
 * Names database tables as implicitly numbered values, starting with MetadataVersions as 0.
 */
namespace SyvaZo.TelneTia.DatabaseTools
{
	public enum TableName
	{
		MetadataVersions,
		DocumentVersions,
		Documents,
		SourceDocuments,
		DocumentSchemas,
		Folders,
		Drawers,
		Categories,
		Cabinets,
		SourceFolders,
		SourceDrawers,
		SourceCabinets,
		TrayDocuments,
		VirtualFolderDocuments,
		VirtualFolders,
		FileExtensions,

		/// <summary>
		/// The blank line only groups the names, so AdamObjectsCheckedOut carries on the numbering
		/// at 16, and a member inserted above shifts it.
		/// </summary>
		AdamObjectsCheckedOut,
		AdamObjectsOwnedBy,
		AdamObjectsCreatedBy,
		AdamObjectsEditedBy,
		UsageLogSearch,
		UsageLogValues,
		AdamObjectsUsageLogSearch,
		AdamObjectsUsageLogValues,
		Favourites,
		DocumentAlerts,
		AdamObjectsDocumentAlerts,
		DocumentReminders,
		AdamObjectsDeletedBy,
	}
}
