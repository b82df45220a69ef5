using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TORRIVAN.DocumentFinderService;
using S = SyvaZo.TelneTia.DataObjects.SystemFieldType;

namespace TelneTiaServer
{
	// The rows a SearchCriteria finds: each condition is met by the row; the option conditions (OnlyLastVersion,
	// IncludeShortcuts, IncludeDeleted, IncludeArchive) choose which documents, versions and metadata versions are rows.
	public class Search
	{
		static readonly SearchType[] LogTypes = { SearchType.LogAction, SearchType.LogActionPerformer, SearchType.LogEntryDate };
		readonly SearchCondition[] conditions;
		readonly bool onlyMetadata;
		readonly User user;

		public Search( SearchCriteria criteria, User user )
		{
			conditions = criteria == null || criteria.searchConditions == null ? new SearchCondition[ 0 ] : criteria.searchConditions;
			onlyMetadata = criteria != null && criteria.OnlyMetadata;
			this.user = user;
		}

		object[] Option( SearchType type )
		{
			SearchCondition condition = conditions.FirstOrDefault( c => c.searchType == type );
			return condition == null ? null : condition.operands;
		}

		bool Flag( SearchType type, int index, bool otherwise )
		{
			object[] operands = Option( type );
			return operands != null && operands.Length > index ? ( bool )operands[ index ] : otherwise;
		}

		public IEnumerable<Row> Rows()
		{
			// Versions named by id are found whichever they are; otherwise the last version and its last metadata.
			bool byId = conditions.Any( c => c.searchType == SearchType.MetadataVersionId || c.searchType == SearchType.DocumentVersionId );
			bool lastVersion = Flag( SearchType.OnlyLastVersion, 0, !byId ), lastMetadata = Flag( SearchType.OnlyLastVersion, 1, !byId );
			bool shortcuts = Flag( SearchType.IncludeShortcuts, 0, true ), deleted = Flag( SearchType.IncludeDeleted, 0, false );
			bool archive = Flag( SearchType.IncludeArchive, 0, true );
			SearchCondition[] log = conditions.Where( c => LogTypes.Contains( c.searchType ) ).ToArray();
			foreach ( Document document in Store.Data.Documents.ToList() )
			{
				Document original = document.Original;
				if ( original == null || ( document.Deleted || original.Deleted ) && !deleted || document.IsShortcut && !shortcuts || !archive && IsArchive( document.Folder ) )
					continue;
				Version last = original.Last;
				foreach ( Version version in original.Versions.Where( v => deleted || !v.Deleted ) )
				{
					if ( lastVersion && version != last )
						continue;
					foreach ( Metadata metadata in version.Metadata )
					{
						if ( lastMetadata && metadata != version.Last )
							continue;
						Row row = new Row { Document = document, Version = version, Metadata = metadata };
						if ( log.Length > 0 )
						{
							row.Log = Store.Data.UsageLog.Where( e => e.DocumentId == original.Id && log.All( c => LogMatches( c, e ) ) )
								.OrderByDescending( e => e.Date ).FirstOrDefault();
							if ( row.Log == null )
								continue;
						}
						if ( conditions.All( c => Meets( c, row ) ) )
							yield return row;
					}
				}
			}
		}

		static bool IsArchive( int folderId )
		{
			LibraryDrawer drawer;
			LibraryCabinet cabinet;
			Library.Folder( folderId, out drawer, out cabinet );
			return cabinet.Archive;
		}

		bool LogMatches( SearchCondition condition, LogEntry entry )
		{
			switch ( condition.searchType )
			{
				case SearchType.LogAction: return Matches( condition, entry.Action );
				case SearchType.LogActionPerformer: return Matches( condition, entry.User, condition.operands.Select( Me ).Cast<object>().ToArray() );
				default: return Matches( condition, entry.Date );
			}
		}

		// In a link view each row tells whether it links to the version the view shows or is linked from it.
		public static void LinkRoles( SearchCriteria criteria, IEnumerable<Row> rows )
		{
			SearchCondition linked = criteria == null ? null : criteria.searchConditions.FirstOrDefault( c => c.searchType == SearchType.IsLinkedWithDocumentVersion );
			if ( linked != null )
				foreach ( Row row in rows )
					row.LinkRole = Store.Data.Links.Any( l => l.From == row.Version.Id && l.To == ( int )linked.operands[ 0 ] ) ? 0 : 1;
		}

		bool Meets( SearchCondition condition, Row row )
		{
			object[] operands = condition.operands ?? new object[ 0 ];
			Document original = row.Original;
			switch ( condition.searchType )
			{
				case SearchType.AnywhereInTelneTia:
					string text = ( string )operands[ 0 ];
					return Anywhere( row ).Any( value => value != null && value.IndexOf( text, StringComparison.OrdinalIgnoreCase ) >= 0 );
				case SearchType.Location:
					return Meets( new SearchCondition { searchType = ( SearchType )operands[ 0 ], operatorType = Operator.Equal, operands = operands.Skip( 1 ).ToArray() }, row );
				case SearchType.CabinetId:
				case SearchType.DrawerId:
				case SearchType.DrawerAndFolderGroup:
				case SearchType.FolderName:
					LibraryDrawer drawer;
					LibraryCabinet cabinet;
					LibraryFolder folder = Library.Folder( row.Document.Folder, out drawer, out cabinet );
					if ( condition.searchType == SearchType.DrawerAndFolderGroup )
						return drawer.Id == ( int )operands[ 0 ] && folder.Category == ( int )operands[ 1 ];
					return Matches( condition, condition.searchType == SearchType.CabinetId ? cabinet.Id : condition.searchType == SearchType.DrawerId ? drawer.Id : ( object )folder.Name );
				case SearchType.DCC:
					return Matches( condition, Catalog.Dcc( row ) ) || Matches( condition, original.Number );
				case SearchType.DateCreated: return Matches( condition, original.Created );
				case SearchType.DateLastModified: return Matches( condition, row.Version.Created );
				case SearchType.DocumentDate: return Matches( condition, row.Version.Date == DateTime.MinValue ? ( object )null : row.Version.Date );
				case SearchType.DocumentId: return Matches( condition, original.Id );
				case SearchType.DocumentName: return Matches( condition, row.Metadata.Name );
				case SearchType.DocumentTitle: return Matches( condition, row.Version.Title );
				case SearchType.DocumentVersionId: return Matches( condition, row.Version.Id );
				case SearchType.FileSize: return Matches( condition, row.Version.FileSize );
				case SearchType.FileType: return Matches( condition, Store.Data.ExtensionId( row.Version.FileName ) );
				case SearchType.FolderId: return Matches( condition, row.Document.Folder );
				case SearchType.IsCheckedOutByUser: return original.CheckedOutBy == Me( operands[ 0 ] );
				case SearchType.IsLinkedWithDocumentVersion:
					int other = ( int )operands[ 0 ];
					return Store.Data.Links.Any( l => l.From == other && l.To == row.Version.Id || l.To == other && l.From == row.Version.Id );
				case SearchType.IsStarredByUser: return row.Document.IsFavourite( user.Id ) == ( bool )operands[ 0 ];
				case SearchType.MetadataVersionId: return Matches( condition, row.Metadata.Id );
				case SearchType.OLDDCC: return Matches( condition, row.Version.OldDCC );
				case SearchType.OwnedBy: return Matches( condition, original.Owner, operands.Select( Me ).Cast<object>().ToArray() );
				case SearchType.SchemaId: return Matches( condition, row.Metadata.Schema );
				case SearchType.SchemaFieldValue:
					return Matches( condition, row.Metadata[ ( int )operands[ 0 ] ], operands.Skip( 1 ).ToArray() );
				case SearchType.SchemaWithField:
					return row.Metadata.Schema == ( int )operands[ 0 ] && Matches( condition, row.Metadata[ ( int )operands[ 1 ] ], operands.Skip( 2 ).ToArray() );
				case SearchType.Tray:
				case SearchType.VirtualFolderId:
				case SearchType.WithAlert:
				case SearchType.WithReminder:
					return Documents.IsListed( user.Id, condition.searchType, operands, original.Id );
				default:
					// The options and the usage log conditions were applied in Rows.
					return true;
			}
		}

		Guid Me( object id ) { return ( Guid )id == Guid.Empty ? user.Id : ( Guid )id; }

		// What "File or Metadata" looks in: the name, title, numbers, metadata values and, unless only metadata, a text file's content.
		IEnumerable<string> Anywhere( Row row )
		{
			yield return row.Metadata.Name;
			yield return row.Version.Title;
			yield return Catalog.Dcc( row );
			yield return row.Version.OldDCC;
			foreach ( Value value in row.Metadata.Values )
				yield return DocumentFinder.Text( Catalog.FieldValue( row.Metadata, Store.Data.Field( value.Field ) ) );
			if ( !onlyMetadata && row.Version.File != null && row.Version.FileSize < 1 << 20 && File.Exists( RepositoryController.PathOf( row.Version.File ) ) )
				yield return File.ReadAllText( RepositoryController.PathOf( row.Version.File ) );
		}

		bool Matches( SearchCondition condition, object value )
		{
			return Matches( condition, value, condition.operands ?? new object[ 0 ] );
		}

		// Compares the row's value with the operands: numbers as decimals, dates by day, text without case, drop-downs by choice ids.
		static bool Matches( SearchCondition condition, object value, object[] operands )
		{
			if ( condition.operatorType == Operator.IsBlank )
				return value == null || value as string == "" || value is int[] && ( ( int[] )value ).Length == 0;
			if ( value == null )
				return false;
			if ( value is int[] )
				return ( ( int[] )value ).Any( id => Matches( condition, id, operands ) );
			int[] order = operands.Select( o => Compare( value, o ) ).ToArray();
			switch ( condition.operatorType )
			{
				case Operator.Equal:
				case Operator.InList: return order.Contains( 0 );
				case Operator.Between: return order.Length == 2 && order[ 0 ] >= 0 && order[ 1 ] <= 0;
				case Operator.Greater: return order.Length > 0 && order[ 0 ] > 0;
				case Operator.Smaller: return order.Length > 0 && order[ 0 ] < 0;
				case Operator.GreaterOrEqual: return order.Length > 0 && order[ 0 ] >= 0;
				default: return order.Length > 0 && order[ 0 ] <= 0;
			}
		}

		static int Compare( object value, object operand )
		{
			if ( value is DateTime && operand is DateTime )
				return ( ( DateTime )value ).Date.CompareTo( ( ( DateTime )operand ).Date );
			if ( IsNumber( value ) && IsNumber( operand ) )
				return Convert.ToDecimal( value ).CompareTo( Convert.ToDecimal( operand ) );
			if ( value is Enum || operand is Enum || value is Guid || value is bool )
				return Equals( value.ToString(), operand.ToString() ) ? 0 : 1;
			return string.Compare( DocumentFinder.Text( value ), DocumentFinder.Text( operand ), StringComparison.OrdinalIgnoreCase );
		}

		static bool IsNumber( object value ) { return value is int || value is long || value is decimal; }
	}
}
