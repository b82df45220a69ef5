/*
 * Serves the in-memory store to the document web services. Row bundles a document, version,
 * metadata version and optional log entry, and Catalog turns rows into grid data. Data builds a
 * DocumentData by calling SystemValue for each system column and FieldValue for each metadata
 * column, in column order. It then sets the edit, check-in, shortcut and history flags from who
 * has the original checked out, whether the row is its last version, and the principal's
 * operations. A missing schema, document or selection makes a lookup throw
 * ObjectInaccessibleException with ObjectChanged, while RowOf(int, int) returns null and Selection
 * drops such rows. Selections and Snapshots are static dictionaries keyed by id and shared by
 * every caller. Some values are fixed: Permission is always 0 and CanViewHistory always true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using SyvaZo.TelneTia.DataObjects;
using TORRIVAN.DocumentFinderService;
using ActionType = TORRIVAN.DocumentFinderService.ActionType;
using DocumentSchemaType = DorvoFen.TelneTia.DataObjects.DocumentSchemaType;

namespace TelneTiaServer
{
	// One row of a document view: a document (or a shortcut to one) at a version and metadata version.
	public class Row
	{
		public Document Document;
		public Version Version;
		public Metadata Metadata;
		public LogEntry Log;
		// In a link view: 0 when this version links to the other, 1 when the other links to it.
		public int? LinkRole;

		public Document Original { get { return Document.Original; } }
	}

	// What the documents' web services share: lookups, system field values and columns, selections, the usage log.
	public static class Catalog
	{
		// Selections by id: the rows (document id, metadata version id) they hold.
		public static readonly Dictionary<Guid, List<Tuple<int, int>>> Selections = new Dictionary<Guid, List<Tuple<int, int>>>();
		// Snapshots of views by id: the documents they found.
		public static readonly Dictionary<Guid, HashSet<int>> Snapshots = new Dictionary<Guid, HashSet<int>>();

		public static Schema Schema( int id )
		{
			Schema schema = Store.Data.Schema( id );
			if ( schema == null )
				throw new DorvoFen.ObjectInaccessibleException( DorvoFen.ErrorCode.ObjectChanged, "The schema doesn't exist." );
			return schema;
		}

		public static Document Document( int id )
		{
			Document document = Store.Data.Document( id );
			if ( document == null || document.Original == null )
				throw new DorvoFen.ObjectInaccessibleException( DorvoFen.ErrorCode.ObjectChanged, "The document doesn't exist." );
			return document;
		}

		public static string UserName( Guid id )
		{
			User user = Store.FindUser( id );
			return user == null ? null : ( user.FirstName + " " + user.LastName ).Trim();
		}

		public static string Location( int folderId )
		{
			LibraryDrawer drawer;
			LibraryCabinet cabinet;
			LibraryFolder folder = Library.Folder( folderId, out drawer, out cabinet );
			return Library.Path( cabinet, drawer, folder );
		}

		public static bool IsArchive( int folderId )
		{
			LibraryDrawer drawer;
			LibraryCabinet cabinet;
			Library.Folder( folderId, out drawer, out cabinet );
			return cabinet.Archive;
		}

		public static string Dcc( Row row )
		{
			return row.Original.Number == null ? null : row.Original.Number + "-" + row.Version.Number.ToString( "000" );
		}

		public static void Log( Document document, Version version, ActionType action, User user )
		{
			Store.Data.UsageLog.Add( new LogEntry { DocumentId = document.Original.Id, DocumentVersionId = version.Id, Date = DateTime.Now, User = user.Id, Action = action } );
		}

		// The rows of a selection, in its order; rows whose documents are gone are left out.
		public static List<Row> Selection( Guid selectionId )
		{
			List<Tuple<int, int>> items;
			if ( !Selections.TryGetValue( selectionId, out items ) )
				throw new DorvoFen.ObjectInaccessibleException( DorvoFen.ErrorCode.ObjectChanged, "The selection doesn't exist." );
			return items.Select( i => RowOf( i.Item1, i.Item2 ) ).Where( r => r != null ).ToList();
		}

		public static Row RowOf( int documentId, int metadataVersionId )
		{
			Document document = Store.Data.Document( documentId );
			Metadata metadata = Store.Data.MetadataVersions.FirstOrDefault( m => m.Id == metadataVersionId );
			if ( document == null || document.Original == null || metadata == null )
				return null;
			return new Row { Document = document, Version = metadata.Version, Metadata = metadata };
		}

		// The row of a metadata version in its own document.
		public static Row RowOf( int metadataVersionId )
		{
			Metadata metadata = Store.Data.Metadata( metadataVersionId );
			return new Row { Document = metadata.Version.Document, Version = metadata.Version, Metadata = metadata };
		}

		// A system field's column as SystemFieldsInfo describes it.
		public static FieldDefinition SystemDefinition( int id )
		{
			string header;
			return new FieldDefinition
			{
				AllowEdit = SystemFieldsInfo.GetAllowEdit( id ),
				AllowMultiselection = SystemFieldsInfo.GetAllowMultiselection( id ),
				Description = SystemFieldsInfo.GetDescription( id ),
				DisplayFormat = new DisplayFormat
				{
					CommaSeparator = SystemFieldsInfo.GetCommaSeparator( id ),
					DateOrNegativeFormat = SystemFieldsInfo.GetDateOrNegativeFormat( id ),
					DecimalPlaces = SystemFieldsInfo.GetDecimalPlaces( id ),
					NegativeColor = SystemFieldsInfo.GetNegativeColor( id ),
					Rows = SystemFieldsInfo.GetRows( id )
				},
				HeaderText = Headers.TryGetValue( ( SystemFieldType )id, out header ) ? header : SystemFieldsInfo.GetHeaderName( id ),
				IsSystem = true,
				MaxCharCount = SystemFieldsInfo.GetMaxCharCount( id ),
				RequiredInSchemas = new int[ 0 ],
				NotRequiredInSchemas = new int[ 0 ],
				SystemFieldId = id,
				Type = ( TORRIVAN.DocumentFinderService.FieldTypes )SystemFieldsInfo.GetFieldType( id )
			};
		}

		// Headers SystemFieldsInfo has no text for.
		static readonly Dictionary<SystemFieldType, string> Headers = new Dictionary<SystemFieldType, string>
		{
			{ SystemFieldType.Metadata, "Metadata" }, { SystemFieldType.Progress, "Progress" }, { SystemFieldType.Application, "Application" },
			{ SystemFieldType.UsageLogLinkedVersions, "Linked Versions" }, { SystemFieldType.Type, "Document Type" }, { SystemFieldType.LastModifiedBy, "Last Modified By" }
		};

		// A row's value of a system field, typed as the client's cells read it.
		public static object SystemValue( Row row, SystemFieldType field, User user )
		{
			Document original = row.Original;
			Version version = row.Version;
			switch ( field )
			{
				case SystemFieldType.Starred: return row.Document.IsFavourite( user.Id ) ? 1 : 0;
				case SystemFieldType.AlertDate:
				case SystemFieldType.AlertActionType:
				case SystemFieldType.AlertActionPerformer:
				case SystemFieldType.ReminderDate:
				case SystemFieldType.ReminderFrequency: return UserStore.Value( user.Id, original.Id, field );
				case SystemFieldType.Permission: return 0;
				case SystemFieldType.DocumentIcon: return Store.Data.ExtensionId( version.FileName );
				case SystemFieldType.DocumentName: return row.Metadata.Name;
				case SystemFieldType.Location:
				case SystemFieldType.ComingFrom: return Location( row.Document.Folder );
				case SystemFieldType.Type: return Store.Data.Schema( row.Metadata.Schema ).Name;
				case SystemFieldType.Linked: return Store.Data.Links.Count( l => l.From == version.Id || l.To == version.Id );
				case SystemFieldType.Version: return version.Number;
				case SystemFieldType.Status: return original.CheckedOutBy != Guid.Empty && version == original.Last ? 1 : 0;
				case SystemFieldType.CheckedOutDate: return original.CheckedOutBy == Guid.Empty ? ( object )null : original.CheckedOutDate;
				case SystemFieldType.CheckedOutBy: return UserName( original.CheckedOutBy );
				case SystemFieldType.LastModifiedDate: return version.Created;
				case SystemFieldType.LastModifiedBy:
				case SystemFieldType.Owner: return UserName( original.Owner );
				case SystemFieldType.LastEditedBy: return UserName( row.Metadata.CreatedBy );
				case SystemFieldType.ActionDate: return row.Metadata.Created;
				case SystemFieldType.OriginalFileName: return version.FileName;
				case SystemFieldType.FileSize: return version.FileSize;
				case SystemFieldType.ParentChild: return row.LinkRole ?? -1;
				case SystemFieldType.CreationDate:
				case SystemFieldType.DateTimeAdded: return original.Created;
				case SystemFieldType.CreatedBy: return UserName( original.Versions[ 0 ].CreatedBy );
				case SystemFieldType.DocumentId: return original.Id + "." + version.Number;
				case SystemFieldType.FileType: return System.IO.Path.GetExtension( version.FileName ?? "" ).TrimStart( '.' );
				case SystemFieldType.LogActionDate: return row.Log == null ? ( object )null : row.Log.Date;
				case SystemFieldType.LogActionType: return row.Log == null ? ( object )null : row.Log.Action;
				case SystemFieldType.LogActionPerformer: return row.Log == null ? null : UserName( row.Log.User );
				case SystemFieldType.DCC: return Dcc( row );
				case SystemFieldType.OLDDCC: return version.OldDCC;
				case SystemFieldType.DocumentTitle: return version.Title;
				case SystemFieldType.DocumentDate: return version.Date == DateTime.MinValue ? ( object )null : version.Date;
				case SystemFieldType.IsElectronic: return version.File == null ? "No" : "Yes";
				default: return null;
			}
		}

		// A metadata value as the grids show it: drop-down ids become the field's choices.
		public static object FieldValue( Metadata metadata, MetadataField field )
		{
			object value = metadata[ field.Id ];
			return value is int[] ? DocumentSchemaManager.Choices( field, ( int[] )value ).Select( c => new DropdownFieldChoice { Id = c.Id, Value = c.Value } ).ToArray() : value;
		}

		// The grid row of a document: its values in the columns' order, and what the user may do with it.
		public static DocumentData Data( Row row, FieldDefinition[] columns, User user, Principal principal )
		{
			Document original = row.Original;
			bool checkedOutByUser = original.CheckedOutBy == user.Id;
			return new DocumentData
			{
				DataColumns = columns.Select( c => c.IsSystem ? SystemValue( row, ( SystemFieldType )c.SystemFieldId, user )
					: FieldValue( row.Metadata, Store.Data.Field( c.MetadataFieldId ) ) ).ToArray(),
				DocumentSchemaId = row.Metadata.Schema,
				MetadataVersionId = row.Metadata.Id,
				DocumentId = row.Document.Id,
				SourceDocumentId = original.Id,
				DocumentVersionId = row.Version.Id,
				CanEdit = CanEditMetadata( row, user, principal ) && ( original.CheckedOutBy == Guid.Empty || checkedOutByUser ),
				ShowEdit = CanEditMetadata( row, user, principal ),
				ShowCheckIn = checkedOutByUser,
				CanCheckIn = checkedOutByUser && row.Version == original.Last,
				ShowCreateShortcut = principal.CheckAccess( Operations.create_shortcut_to_document ),
				CanCreateShortcut = !original.Deleted,
				ShowViewHistory = principal.CheckAccess( Operations.view_binary_version_history_for_a_document ),
				CanViewHistory = true,
				AlertMeOfChanges = UserStore.HasAlert( user.Id, original.Id, false )
			};
		}

		public static bool CanEditMetadata( Row row, User user, Principal principal )
		{
			bool owner = row.Version.CreatedBy == user.Id;
			bool electronic = Store.Data.Schema( row.Metadata.Schema ).Type != DocumentSchemaType.OfflineDocument;
			return principal.CheckAccess( owner
				? ( electronic ? Operations.edit_metadata_of_document_is_document_version_owner_electronic_document : Operations.edit_metadata_of_document_is_document_version_owner_offline_document )
				: ( electronic ? Operations.edit_metadata_of_document_is_not_document_version_owner_electronic_document : Operations.edit_metadata_of_document_is_not_document_version_owner_offline_document ) );
		}
	}
}
