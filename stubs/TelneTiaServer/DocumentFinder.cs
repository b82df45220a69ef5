using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using Common;
using SyvaZo.TelneTia.DataObjects;
using TORRIVAN.DocumentFinderService;
using S = SyvaZo.TelneTia.DataObjects.SystemFieldType;

namespace TelneTiaServer
{
	[WebService( Namespace = "http://tempuri.org/" )]
	public partial class DocumentFinder : Service
	{
		static readonly S[] DocumentColumns = { S.Starred, S.DocumentIcon, S.DocumentName, S.Linked, S.Version, S.Status, S.DCC, S.DocumentTitle, S.DocumentDate, S.Type, S.LastModifiedDate, S.Owner, S.FileSize, S.Location };
		static readonly S[] TransferColumns = { S.DocumentName, S.TransferStatus, S.Progress, S.ComingFrom, S.GoingTo, S.Type, S.FileType, S.Application };

		// The system columns of each view the client asks for by name; views not listed show documents.
		static readonly Dictionary<string, S[]> Views = new Dictionary<string, S[]>
		{
			{ "CHO", DocumentColumns.Concat( new[] { S.CheckedOutDate } ).ToArray() },
			{ "FCC", DocumentColumns.Concat( new[] { S.CheckedOutTo } ).ToArray() },
			{ "FCO", DocumentColumns.Concat( new[] { S.CheckedOutTo } ).ToArray() },
			{ "LNK", new[] { S.ParentChild }.Concat( DocumentColumns ).ToArray() },
			{ "RAC", new[] { S.Starred, S.DocumentIcon, S.DocumentName, S.LogActionDate, S.LogActionType, S.Version, S.DCC, S.Type, S.Location } },
			{ "RAD", new[] { S.Starred, S.DocumentIcon, S.DocumentName, S.LogActionDate, S.Version, S.DCC, S.Type, S.Location } },
			{ "ALR", new[] { S.DocumentIcon, S.DocumentName, S.AlertDate, S.AlertActionType, S.AlertActionPerformer, S.Version, S.Location } },
			{ "RMD", new[] { S.DocumentIcon, S.DocumentName, S.ReminderDate, S.ReminderFrequency, S.Version, S.Location } },
			{ "VER", new[] { S.DocumentIcon, S.DocumentName, S.Version, S.Status, S.DCC, S.DocumentTitle, S.LastModifiedDate, S.LastEditedBy, S.FileSize, S.OriginalFileName } },
			{ "MDH", new[] { S.ActionDate, S.LastEditedBy, S.DocumentName, S.Version, S.Type } },
			{ "LOG", new[] { S.LogActionDate, S.LogActionPerformer, S.LogActionType, S.Version, S.UsageLogLinkedVersions, S.Type, S.DocumentName, S.DocumentIcon } },
			{ "OUT", new[] { S.Metadata, S.GoingTo, S.DocumentName, S.TransferStatus, S.ComingFrom, S.Type, S.FileType } },
			{ "SND", TransferColumns },
			{ "TRN", TransferColumns }
		};

		[WebMethod]
		public ColumnsWithValues GetDocumentDetails( int metadataVersionId )
		{
			lock ( Store.Sync )
				return Details( Catalog.RowOf( metadataVersionId ), Store.Data.Metadata( metadataVersionId ).Schema, false );
		}

		[WebMethod]
		public ColumnsWithValues GetDocumentDetailsForSchema( int metadataVersionId, int documentSchemaId )
		{
			lock ( Store.Sync )
				return Details( Catalog.RowOf( metadataVersionId ), documentSchemaId, false );
		}

		// The details with the fields this metadata version changed (against the one before it) highlighted.
		[WebMethod]
		public ColumnsWithValues GetDocumentDetailsWithChanges( int metadataVersionId )
		{
			lock ( Store.Sync )
				return Details( Catalog.RowOf( metadataVersionId ), Store.Data.Metadata( metadataVersionId ).Schema, true );
		}

		// One row of the values the selected documents share (null where they differ), in the template schema's fields or all of theirs.
		[WebMethod]
		public ColumnsWithValues GetMergedDocuments( Guid selectionId, int schemaTemplate, int metadataTemplate )
		{
			lock ( Store.Sync )
			{
				List<Row> rows = Catalog.Selection( selectionId );
				IEnumerable<int> schemas = schemaTemplate == -1 ? rows.Select( r => r.Metadata.Schema ).Distinct() : new[] { schemaTemplate };
				FieldDefinition[] columns = Indexed( MetadataColumns( schemas ) );
				Metadata template = metadataTemplate == -1 ? null : Store.Data.Metadata( metadataTemplate );
				object[] values = columns.Select( c =>
				{
					MetadataField field = Store.Data.Field( c.MetadataFieldId );
					if ( template != null )
						return Catalog.FieldValue( template, field );
					string[] distinct = rows.Select( r => Text( Catalog.FieldValue( r.Metadata, field ) ) ).Distinct().ToArray();
					return distinct.Length == 1 && rows.Count > 0 ? Catalog.FieldValue( rows[ 0 ].Metadata, field ) : null;
				} ).ToArray();
				return new ColumnsWithValues { Columns = columns, DocumentValues = new[] { new DocumentData { DataColumns = values, DocumentSchemaId = schemaTemplate } } };
			}
		}

		[WebMethod]
		public DocumentSystemFields GetDocumentSystemDetails( int metadataVersionId )
		{
			lock ( Store.Sync )
			{
				Row row = Catalog.RowOf( metadataVersionId );
				Document original = row.Original;
				return new DocumentSystemFields
				{
					DCC = Catalog.Dcc( row ),
					DocumentTitle = row.Version.Title,
					DocumentDate = row.Version.Date,
					OldDCC = row.Version.OldDCC,
					Owner = Catalog.UserName( original.Owner ),
					Location = Catalog.Location( original.Folder ),
					Version = row.Version.Number,
					LastAvailableVersion = ( original.Last ?? row.Version ).Number,
					DocumentNumber = original.Id + "." + row.Version.Number,
					Type = Store.Data.Schema( row.Metadata.Schema ).Name,
					Format = ( string )Catalog.SystemValue( row, S.FileType, CurrentUser ),
					ScheduledArchivization = DateTime.MinValue,
					ScheduledDestruction = DateTime.MinValue,
					FileSize = row.Version.FileSize,
					CheckOutBy = Catalog.UserName( original.CheckedOutBy ),
					CheckOutDate = original.CheckedOutDate,
					LastModifiedOn = row.Metadata.Created,
					LastModifiedBy = Catalog.UserName( row.Metadata.CreatedBy ),
					CreatedOn = original.Created,
					CreatedBy = Catalog.UserName( original.Versions[ 0 ].CreatedBy )
				};
			}
		}

		// The view's rows that meet the criteria, sorted. A snapshot keeps the documents found: asked again by its id
		// (newSnapshotId on the way in) it shows those documents as they are now; otherwise a new one is made.
		[WebMethod]
		public ColumnsWithValues GetDocumentsBySnapshot( Guid snapshotId, ref Guid newSnapshotId, string viewType, SearchCriteria criteria, ColumnSelector[] sortOrder, int firstRow, int maxCount )
		{
			lock ( Store.Sync )
			{
				User user = CurrentUser;
				List<Row> rows = new Search( criteria, user, Principal ).Rows().ToList();
				HashSet<int> documents;
				if ( newSnapshotId != Guid.Empty && Catalog.Snapshots.TryGetValue( newSnapshotId, out documents ) )
					rows = rows.Where( r => documents.Contains( r.Document.Id ) ).ToList();
				else
				{
					Catalog.Snapshots.Remove( snapshotId );
					newSnapshotId = Guid.NewGuid();
					Catalog.Snapshots[ newSnapshotId ] = new HashSet<int>( rows.Select( r => r.Document.Id ) );
				}
				Search.LinkRoles( criteria, rows );
				if ( sortOrder != null )
					rows = Sort( rows, sortOrder, user );
				rows = rows.Skip( firstRow ).Take( maxCount ).ToList();
				FieldDefinition[] columns = Columns( viewType, rows.Select( r => r.Metadata.Schema ).Distinct() );
				return new ColumnsWithValues { Columns = columns, DocumentValues = rows.Select( r => Catalog.Data( r, columns, user, Principal ) ).ToArray() };
			}
		}

		[WebMethod]
		public FieldDefinition[] GetUserViewFields( string viewType )
		{
			lock ( Store.Sync )
				return Columns( viewType, Enumerable.Empty<int>() );
		}

		// The usage log of the document versions, newest first unless asked otherwise.
		[WebMethod]
		public UsageLogEntry[] GetUsageLog( UsageLogCriteria criteria )
		{
			Demand( Operations.view_document_usage_log );
			lock ( Store.Sync )
			{
				IEnumerable<LogEntry> entries = Store.Data.UsageLog.Where( e => criteria.DocumentVersionIds == null || criteria.DocumentVersionIds.Contains( e.DocumentVersionId ) );
				entries = criteria.IsAsc ? entries.OrderBy( e => e.Date ) : entries.OrderByDescending( e => e.Date );
				return entries.Skip( criteria.FirstRow ).Take( criteria.PageSize ).Select( e =>
				{
					Version version = Store.Data.Version( e.DocumentVersionId );
					Metadata metadata = version.Last;
					return new UsageLogEntry
					{
						DocumentVersionId = e.DocumentVersionId,
						ActionDate = e.Date,
						PerformedBy = Catalog.UserName( e.User ),
						Type = e.Action,
						Version = version.Number,
						LinkedVersions = string.Join( ", ", Store.Data.Links.Where( l => l.From == version.Id || l.To == version.Id )
							.Select( l => Store.Data.Version( l.From == version.Id ? l.To : l.From ) ).Where( v => v != null ).Select( v => v.Last.Name + " v" + v.Number ) ),
						Schema = Store.Data.Schema( metadata.Schema ).Name,
						DocumentName = metadata.Name,
						DocumentIcon = Store.Data.ExtensionId( version.FileName )
					};
				} ).ToArray();
			}
		}

		[WebMethod]
		public SearchCriteria LoadSmartFolder( int smartFolderId )
		{
			lock ( Store.Sync )
			{
				SmartSearch search = Store.Data.SmartSearches.FirstOrDefault( s => s.Id == smartFolderId && s.User == CurrentUser.Id );
				if ( search == null )
					throw new DorvoFen.ObjectInaccessibleException( DorvoFen.ErrorCode.ObjectChanged, "The smart folder has no saved search." );
				return search.Criteria;
			}
		}

		[WebMethod]
		public void SaveSmartFolder( int smartFolderId, SearchCriteria criteria )
		{
			Demand( Operations.save_searches );
			lock ( Store.Sync )
			{
				Store.Data.SmartSearches.RemoveAll( s => s.Id == smartFolderId && s.User == CurrentUser.Id );
				Store.Data.SmartSearches.Add( new SmartSearch { Id = smartFolderId, User = CurrentUser.Id, Criteria = criteria } );
			}
		}

		ColumnsWithValues Details( Row row, int schemaId, bool highlight )
		{
			FieldDefinition[] columns = Indexed( new[] { Catalog.SystemDefinition( ( int )S.DocumentName ) }.Concat( MetadataColumns( new[] { schemaId } ) ) );
			if ( highlight )
			{
				int index = row.Version.Metadata.IndexOf( row.Metadata );
				Metadata before = index > 0 ? row.Version.Metadata[ index - 1 ] : null;
				foreach ( FieldDefinition column in columns )
					column.IsHighlighted = before != null && ( column.IsSystem ? before.Name != row.Metadata.Name
						: Text( before[ column.MetadataFieldId ] ) != Text( row.Metadata[ column.MetadataFieldId ] ) );
			}
			DocumentData data = Catalog.Data( row, columns, CurrentUser, Principal );
			data.DocumentSchemaId = schemaId;
			return new ColumnsWithValues { Columns = columns, DocumentValues = new[] { data } };
		}

		// The user's own columns of the view, else its system columns, then (in document views) the metadata fields of the schemas its rows use.
		FieldDefinition[] Columns( string viewType, IEnumerable<int> schemas )
		{
			int[] custom = UserStore.ViewFields( CurrentUser.Id, viewType );
			if ( custom != null )
				return Indexed( custom.Select( id => id < 0 ? Catalog.SystemDefinition( id ) : Convert( DocumentSchemaManager.Definition( Store.Data.Field( id ), null, 0 ) ) ) );
			IEnumerable<FieldDefinition> columns = SystemColumns( viewType ).Select( s => Catalog.SystemDefinition( ( int )s ) );
			if ( !new[] { "OUT", "SND", "TRN", "LOG" }.Contains( viewType ) )
				columns = columns.Concat( MetadataColumns( schemas ) );
			return Indexed( columns );
		}

		// The system columns a view shows unless the user chose others.
		public static S[] SystemColumns( string viewType )
		{
			S[] system;
			return Views.TryGetValue( viewType, out system ) ? system : DocumentColumns;
		}

		static IEnumerable<FieldDefinition> MetadataColumns( IEnumerable<int> schemas )
		{
			return schemas.SelectMany( id => Catalog.Schema( id ).Fields.Select( f => f.Field ) ).Distinct()
				.Select( id => Convert( DocumentSchemaManager.Definition( Store.Data.Field( id ), null, 0 ) ) );
		}

		// Each column reads the row's value at its own position.
		static FieldDefinition[] Indexed( IEnumerable<FieldDefinition> columns )
		{
			FieldDefinition[] array = columns.ToArray();
			for ( int i = 0; i < array.Length; i++ )
				array[ i ].ColumnIndex = i;
			return array;
		}

		static FieldDefinition Convert( TORRIVAN.DocumentSchemaManagerService.FieldDefinition definition )
		{
			return DocumentSchemaManager.Convert<FieldDefinition>( definition );
		}

		static List<Row> Sort( List<Row> rows, ColumnSelector[] sortOrder, User user )
		{
			IOrderedEnumerable<Row> sorted = null;
			foreach ( ColumnSelector selector in sortOrder )
			{
				ColumnSelector s = selector;
				Func<Row, object> key = r => Comparable( s.IsSystem ? Catalog.SystemValue( r, ( S )s.Id, user ) : r.Metadata[ s.Id ] );
				sorted = sorted == null ? ( s.IsAsc ? rows.OrderBy( key, Comparer ) : rows.OrderByDescending( key, Comparer ) )
					: ( s.IsAsc ? sorted.ThenBy( key, Comparer ) : sorted.ThenByDescending( key, Comparer ) );
			}
			return sorted == null ? rows : sorted.ToList();
		}

		static readonly IComparer<object> Comparer = Comparer<object>.Create( ( a, b ) =>
			a == null ? ( b == null ? 0 : -1 ) : b == null ? 1 : a is string ? string.Compare( ( string )a, b as string, StringComparison.OrdinalIgnoreCase ) : ( ( IComparable )a ).CompareTo( b ) );

		static object Comparable( object value )
		{
			return value is int[] || value is Array ? Text( value ) : value is int || value is long ? ( decimal )System.Convert.ToInt64( value ) : value;
		}

		// A value as text, to compare values of any type.
		public static string Text( object value )
		{
			if ( value is DropdownFieldChoice[] )
				return string.Join( ", ", ( ( DropdownFieldChoice[] )value ).Select( c => c.Value ) );
			if ( value is int[] )
				return string.Join( ", ", ( int[] )value );
			return value == null ? "" : System.Convert.ToString( value, System.Globalization.CultureInfo.InvariantCulture );
		}
	}
}
