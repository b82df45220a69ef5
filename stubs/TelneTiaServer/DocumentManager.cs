using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Services;
using Common;
using DorvoFen;
using TORRIVAN.DocumentManagerService;
using ActionType = TORRIVAN.DocumentFinderService.ActionType;
using SchemaType = DorvoFen.TelneTia.DataObjects.DocumentSchemaType;

namespace TelneTiaServer
{
	[WebService( Namespace = "http://tempuri.org/" )]
	public class DocumentManager : Service
	{
		// {title, date (MinValue: none), reference DCC} of a document number when given, else of the metadata version's document version.
		[WebMethod]
		public object[] GetTitleAndDate( string dcc, int metadataVersionId )
		{
			lock ( Store.Sync )
			{
				if ( !string.IsNullOrEmpty( dcc ) )
				{
					DocumentNumber number = Store.Data.DocumentNumbers.FirstOrDefault( n => n.Value == dcc );
					return number == null ? new object[] { "", DateTime.MinValue, "" } : new object[] { number.Title ?? "", number.Date, number.OldDCC ?? "" };
				}
				Version version = Store.Data.Metadata( metadataVersionId ).Version;
				return new object[] { version.Title ?? "", version.Date, version.OldDCC ?? "" };
			}
		}

		// Saves the document's name and metadata as a new metadata version; checkIn: into the version a check-in just made.
		[WebMethod]
		public void SetMetadata( int metadataVersionId, int documentSchemaId, string documentName, FieldWithValue[] metadata, bool checkIn )
		{
			lock ( Store.Sync )
			{
				Row row = Catalog.RowOf( metadataVersionId );
				Edit( row, documentSchemaId, documentName, metadata, checkIn );
			}
		}

		[WebMethod]
		public void UpdateTitleAndDate( int metadataVersionId, string title, DateTime date, string oldDCC )
		{
			lock ( Store.Sync )
			{
				Row row = Catalog.RowOf( metadataVersionId );
				CheckEdit( row );
				row.Version.Title = title;
				row.Version.Date = date;
				if ( oldDCC != null )
					row.Version.OldDCC = oldDCC;
			}
		}

		// Saves the given fields in every selected document; -1 keeps each document's schema.
		[WebMethod]
		public void SetMultiMetadata( Guid selectionId, int documentSchemaId, FieldWithValue[] metadata )
		{
			lock ( Store.Sync )
			{
				List<Row> rows = Catalog.Selection( selectionId );
				rows.ForEach( CheckEdit );
				foreach ( Row row in rows )
					Edit( row, documentSchemaId == -1 ? row.Metadata.Schema : documentSchemaId, row.Metadata.Name, metadata, false );
			}
		}

		[WebMethod]
		public void AddRemoveFavourites( int documentId, bool remove )
		{
			lock ( Store.Sync )
			{
				Document original = Catalog.Document( documentId ).Original;
				string user = CurrentUser.Id.ToString();
				List<string> users = original.Favourites.Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries ).Where( u => u != user ).ToList();
				if ( !remove )
					users.Add( user );
				original.Favourites = string.Join( " ", users );
			}
		}

		[WebMethod]
		public FileExtension[] GetFileExtensions()
		{
			lock ( Store.Sync )
				return Store.Data.Extensions.Where( e => e.Name != "" ).Select( e => new FileExtension { Id = e.Id, Name = e.Name } ).ToArray();
		}

		// A new version of the document the user has checked out: the uploaded file (token), or the last one's when the
		// token is empty, with the last metadata. Answers the new metadata version.
		[WebMethod]
		public int CheckIn( Guid token, bool moveTempFile, string fileName, string documentName, int metadataVersionId, bool emailNotify )
		{
			lock ( Store.Sync )
			{
				Row row = Catalog.RowOf( metadataVersionId );
				Document original = row.Original;
				if ( original.CheckedOutBy != CurrentUser.Id )
					throw new ObjectInaccessibleException( ErrorCode.ObjectChanged, "The document is not checked out by you." );
				Version last = original.Last;
				Version version = AddVersion( original, token, fileName ?? last.FileName, last.Title, last.Date, last.OldDCC );
				Metadata metadata = last.Last;
				AddMetadata( version, documentName ?? metadata.Name, metadata.Schema, metadata.Values.Select( v => new Value { Field = v.Field, Data = v.Data } ) );
				original.CheckedOutBy = Guid.Empty;
				Catalog.Log( original, version, ActionType.CheckedIn, CurrentUser );
				if ( emailNotify )
					Notify( original, "Checked in: " + metadata.Name );
				return version.Last.Id;
			}
		}

		// A new document in the folder under the user's document number, with the uploaded file (none for an offline document).
		[WebMethod]
		public int AddDocumentWithDCC( string dcc, int folderId, int documentSchemaId, string documentName, FieldWithValue[] metadata, Guid token, string fileName, Guid folderSnapshotId, bool emailNotify, string documentTitle, DateTime documentDate, string oldDCC )
		{
			lock ( Store.Sync )
			{
				User user = CurrentUser;
				LibraryDrawer drawer;
				LibraryCabinet cabinet;
				LibraryFolder folder = Library.Folder( folderId, out drawer, out cabinet );
				Schema schema = Catalog.Schema( documentSchemaId );
				if ( !new LibraryAccess( Principal, user ).MayAddDocument( cabinet, folder ) || cabinet.Owner != user.Id && !schema.IsMember( user ) )
					throw new InsufficientPermissionException( "You may not add this document to the folder." );
				Demand( schema.Type == SchemaType.ElectronicDocument ? Operations.create_document_electronic_document
					: schema.Type == SchemaType.ElectronicRecord ? Operations.create_document_electronic_record : Operations.create_document_offline_document );
				DocumentNumber number = Store.Data.DocumentNumbers.FirstOrDefault( n => n.Value == dcc && n.User == user.Id && !n.Used );
				if ( number == null )
					throw new DorvoFen.ArgumentException( ErrorCode.InvalidArgument, "The document number is not assigned to you or already used." );
				number.Used = true;
				Document document = new Document { Id = Store.Data.NextId( Store.Data.Documents, d => d.Id ), Folder = folderId, Number = dcc, Owner = user.Id, Created = DateTime.Now };
				Store.Data.Documents.Add( document );
				Version version = AddVersion( document, token, fileName, documentTitle, documentDate, oldDCC );
				AddMetadata( version, documentName, documentSchemaId, Values( null, schema, metadata ) );
				HashSet<int> snapshot;
				if ( Catalog.Snapshots.TryGetValue( folderSnapshotId, out snapshot ) )
					snapshot.Add( document.Id );
				Catalog.Log( document, version, ActionType.AddDocument, user );
				if ( emailNotify )
					Notify( document, "Added: " + documentName );
				return version.Last.Id;
			}
		}

		// Moves the links of the versions before this one (the one before only, unless allVersions) to this version.
		[WebMethod]
		public void MoveLinks( int metadataVersionId, bool allVersions )
		{
			lock ( Store.Sync )
			{
				Version version = Store.Data.Metadata( metadataVersionId ).Version;
				List<Version> before = version.Document.Versions.TakeWhile( v => v != version ).ToList();
				HashSet<int> moved = new HashSet<int>( ( allVersions ? before : before.Skip( before.Count - 1 ) ).Select( v => v.Id ) );
				foreach ( Link link in Store.Data.Links )
				{
					link.From = moved.Contains( link.From ) ? version.Id : link.From;
					link.To = moved.Contains( link.To ) ? version.Id : link.To;
				}
				Store.Data.Links = Store.Data.Links.GroupBy( l => Tuple.Create( l.From, l.To ) ).Select( g => g.First() ).Where( l => l.From != l.To ).ToList();
			}
		}

		[WebMethod]
		public void PrepareSingleDocumentToDownload( int metadataVersionId, ref Guid token, ref long fileSize, ref string fileName )
		{
			lock ( Store.Sync )
			{
				Row row = Catalog.RowOf( metadataVersionId );
				DemandFor( row, Operations.download_document_electronic_record, Operations.download_document_electronic_document, null );
				if ( row.Version.File == null )
					throw new DorvoFen.InvalidOperationException( ErrorCode.FileIsMissing, "An offline document has no file." );
				token = new Guid( row.Version.File );
				fileSize = row.Version.FileSize;
				fileName = row.Version.FileName;
				Catalog.Log( row.Document, row.Version, ActionType.Downloaded, CurrentUser );
			}
		}

		[WebMethod]
		public Guid CreateSelection( Selection selection )
		{
			Guid id = Guid.NewGuid();
			lock ( Store.Sync )
				Catalog.Selections[ id ] = selection.SnapshotSelection.SelectMany( s => s.DocumentIdList.Zip( s.MetadataVersionIdList, Tuple.Create ) ).Distinct().ToList();
			return id;
		}

		// The schema all selected documents share, or -1.
		[WebMethod]
		public void CheckSelectionSchemaType( Guid selectionId, ref int schemaType )
		{
			lock ( Store.Sync )
			{
				int[] schemas = Catalog.Selection( selectionId ).Select( r => r.Metadata.Schema ).Distinct().ToArray();
				schemaType = schemas.Length == 1 ? schemas[ 0 ] : -1;
			}
		}

		[WebMethod]
		public void CheckSelectionContent( Guid selectionId, ref bool hasSource, ref bool hasShortcuts, ref bool hasCheckedOut, ref bool hasNonArchive, ref bool hasArchive )
		{
			lock ( Store.Sync )
			{
				List<Row> rows = Catalog.Selection( selectionId );
				hasSource = rows.Any( r => !r.Document.IsShortcut );
				hasShortcuts = rows.Any( r => r.Document.IsShortcut );
				hasCheckedOut = rows.Any( r => r.Original.CheckedOutBy != Guid.Empty );
				hasArchive = rows.Any( r => IsArchive( r.Document ) );
				hasNonArchive = rows.Any( r => !IsArchive( r.Document ) );
			}
		}

		[WebMethod]
		public SelectionItem[] GetSelectionContent( Guid selectionId )
		{
			lock ( Store.Sync )
				return Catalog.Selection( selectionId ).Select( r => new SelectionItem { DocumentVersionId = r.Version.Id, DocumentName = r.Metadata.Name } ).ToArray();
		}

		[WebMethod]
		public void AddVersionLinks( Guid selectionId, int fromDocumentVersionId )
		{
			lock ( Store.Sync )
			{
				Version from = Store.Data.Version( fromDocumentVersionId );
				if ( from == null )
					throw new ObjectInaccessibleException( ErrorCode.ObjectChanged, "The document version doesn't exist." );
				foreach ( Row row in Catalog.Selection( selectionId ).Where( r => r.Version != from ) )
				{
					DemandFor( row, Operations.link_to_document_electronic_record, Operations.link_to_document_electronic_document, Operations.link_to_document_offline_document );
					if ( !Store.Data.Links.Any( l => l.From == from.Id && l.To == row.Version.Id ) )
						Store.Data.Links.Add( new Link { From = from.Id, To = row.Version.Id } );
					Catalog.Log( row.Document, row.Version, ActionType.Linked, CurrentUser );
				}
			}
		}

		[WebMethod]
		public void RemoveVersionLinks( Guid selectionId, int documentVersionId )
		{
			lock ( Store.Sync )
			{
				HashSet<int> versions = new HashSet<int>( Catalog.Selection( selectionId ).Select( r => r.Version.Id ) );
				Store.Data.Links.RemoveAll( l => l.From == documentVersionId && versions.Contains( l.To ) || l.To == documentVersionId && versions.Contains( l.From ) );
			}
		}

		// Copies the selected documents with all their versions into the folder.
		[WebMethod]
		public void Copy( Guid selectionId, int folderId )
		{
			Demand( Operations.copy_documents );
			lock ( Store.Sync )
			{
				DemandAdd( folderId );
				foreach ( Document original in Catalog.Selection( selectionId ).Select( r => r.Original ).Distinct().ToList() )
					Documents.Copy( original, folderId, CurrentUser );
			}
		}

		[WebMethod]
		public void Move( Guid selectionId, int folderId )
		{
			Demand( Operations.move_documents );
			lock ( Store.Sync )
			{
				DemandAdd( folderId );
				foreach ( Row row in Catalog.Selection( selectionId ) )
				{
					row.Document.Folder = folderId;
					Catalog.Log( row.Document, row.Version, ActionType.Moved, CurrentUser );
				}
			}
		}

		// Deletes shortcuts, the selected versions of documents, or whole documents (allVersions, or when no version is left).
		[WebMethod]
		public void DeleteDocuments( Guid selectionId, bool allVersions )
		{
			lock ( Store.Sync )
			{
				List<Row> rows = Catalog.Selection( selectionId );
				foreach ( Row row in rows.Where( r => !r.Document.IsShortcut ) )
				{
					if ( row.Original.CheckedOutBy != Guid.Empty )
						throw new ObjectInaccessibleException( ErrorCode.ObjectChanged, "FH: Document is checked out." );
					bool owner = row.Version.CreatedBy == CurrentUser.Id;
					DemandFor( row, null, owner ? Operations.delete_document_version_is_document_version_owner_electronic_document : Operations.delete_document_version_is_not_document_version_owner_electronic_document,
						owner ? Operations.delete_document_version_is_document_version_owner_offline_document : Operations.delete_document_version_is_not_document_version_owner_offline_document );
				}
				foreach ( Row row in rows )
				{
					if ( row.Document.IsShortcut )
						Store.Data.Documents.Remove( row.Document );
					else
					{
						row.Version.Deleted = true;
						if ( allVersions || row.Original.Last == null )
							Documents.Delete( row.Original );
						Catalog.Log( row.Document, row.Version, ActionType.ScheduledForDeletion, CurrentUser );
					}
				}
			}
		}

		[WebMethod]
		public void AddShortcut( int sourceDocumentId, int folderId )
		{
			Demand( Operations.create_shortcut_to_document );
			lock ( Store.Sync )
			{
				Document original = Catalog.Document( sourceDocumentId ).Original;
				DemandAdd( folderId );
				Store.Data.Documents.Add( new Document { Id = Store.Data.NextId( Store.Data.Documents, d => d.Id ), Folder = folderId, Source = original.Id, Owner = CurrentUser.Id, Created = DateTime.Now } );
			}
		}

		// How many selected documents are of the schema type, with the names of the first maxNames.
		[WebMethod]
		public int GetDocumentsInSchemaType( Guid selectionId, int maxNames, DocumentSchemaType type, ref string[] names )
		{
			lock ( Store.Sync )
				return Names( Catalog.Selection( selectionId ).Where( r => ( int )Store.Data.Schema( r.Metadata.Schema ).Type == ( int )type ), maxNames, out names );
		}

		[WebMethod]
		public DocumentWithType[] GetSchemaTypesFromSelection( Guid selectionId )
		{
			lock ( Store.Sync )
				return Catalog.Selection( selectionId ).Select( r => new DocumentWithType { MetadataVersionId = r.Metadata.Id, DocumentSchemaType = ( DocumentSchemaType )( int )Store.Data.Schema( r.Metadata.Schema ).Type } ).ToArray();
		}

		[WebMethod]
		public void RemoveSelection( Guid selectionId )
		{
			lock ( Store.Sync )
				Catalog.Selections.Remove( selectionId );
		}

		[WebMethod]
		public void GetCheckedOutDocumentsFromSelection( Guid selectionId, int maxNames, ref string[] names, ref int totalCount )
		{
			lock ( Store.Sync )
				totalCount = Names( Catalog.Selection( selectionId ).Where( r => r.Original.CheckedOutBy != Guid.Empty ), maxNames, out names );
		}

		[WebMethod]
		public void GetShortcutsFromSelection( Guid selectionId, int maxNames, ref string[] names, ref int totalCount )
		{
			lock ( Store.Sync )
				totalCount = Names( Catalog.Selection( selectionId ).Where( r => r.Document.IsShortcut ), maxNames, out names );
		}

		// Checks out the selected documents to the user; electronic records are never checked out.
		[WebMethod]
		public void CheckOutDocuments( Guid selectionId, bool download )
		{
			lock ( Store.Sync )
			{
				List<Row> rows = Catalog.Selection( selectionId ).Where( r => Store.Data.Schema( r.Metadata.Schema ).Type != SchemaType.ElectronicRecord ).ToList();
				foreach ( Row row in rows )
				{
					DemandFor( row, null, Operations.check_out_in_a_document_version_electronic_document, Operations.check_out_in_a_document_version_offline_document );
					if ( row.Original.CheckedOutBy != Guid.Empty && row.Original.CheckedOutBy != CurrentUser.Id )
						throw new ObjectInaccessibleException( ErrorCode.ObjectChanged, "FH: Document is checked out by another user." );
				}
				foreach ( Row row in rows )
				{
					row.Original.CheckedOutBy = CurrentUser.Id;
					row.Original.CheckedOutDate = DateTime.Now;
					Catalog.Log( row.Document, row.Version, ActionType.CheckedOut, CurrentUser );
				}
			}
		}

		// Undoes the user's check-outs of the selected documents (anyone's with check_in_for_users).
		[WebMethod]
		public void CheckInDocumentsWithNoChanges( Guid selectionId, bool emailNotify )
		{
			lock ( Store.Sync )
				foreach ( Row row in Catalog.Selection( selectionId ).Where( r => r.Original.CheckedOutBy != Guid.Empty ) )
				{
					if ( row.Original.CheckedOutBy != CurrentUser.Id )
						Demand( Operations.check_in_for_users );
					row.Original.CheckedOutBy = Guid.Empty;
					Catalog.Log( row.Document, row.Version, ActionType.CheckedInNoChanges, CurrentUser );
				}
		}

		// The selected documents that have a file to send.
		[WebMethod]
		public EmailDocumentInfo[] GetDocumentsToSend( Guid selectionId )
		{
			lock ( Store.Sync )
				return Catalog.Selection( selectionId ).Where( r => r.Version.File != null )
					.Select( r => new EmailDocumentInfo { MetadataVersionId = r.Metadata.Id, DocumentName = r.Metadata.Name } ).ToArray();
		}

		[WebMethod]
		public void SendDocuments( string to, string subject, string body, int[] metadataVersionIds )
		{
			lock ( Store.Sync )
			{
				List<Row> rows = metadataVersionIds.Select( id => Catalog.RowOf( id ) ).ToList();
				foreach ( Row row in rows )
					DemandFor( row, Operations.email_document_electronic_record, Operations.email_document_electronic_document, null );
				Mail.Send( CurrentUser.Email, to, subject, body, rows.Where( r => r.Version.File != null )
					.Select( r => new KeyValuePair<string, string>( r.Version.FileName ?? r.Metadata.Name, RepositoryController.PathOf( r.Version.File ) ) ) );
				foreach ( Row row in rows )
					Catalog.Log( row.Document, row.Version, ActionType.Email, CurrentUser );
			}
		}

		static int Names( IEnumerable<Row> rows, int maxNames, out string[] names )
		{
			List<string> all = rows.Select( r => r.Metadata.Name ).ToList();
			names = all.Take( maxNames ).ToArray();
			return all.Count;
		}

		static bool IsArchive( Document document )
		{
			LibraryDrawer drawer;
			LibraryCabinet cabinet;
			Library.Folder( document.Folder, out drawer, out cabinet );
			return cabinet.Archive;
		}

		// The operation for the row's schema type: record, electronic document or offline document (null: not allowed).
		void DemandFor( Row row, Operations? record, Operations? electronic, Operations? offline )
		{
			SchemaType type = Store.Data.Schema( row.Metadata.Schema ).Type;
			Operations? operation = type == SchemaType.ElectronicRecord ? record ?? electronic : type == SchemaType.ElectronicDocument ? electronic : offline;
			if ( operation == null )
				throw new InsufficientPermissionException( "The operation doesn't apply to this kind of document." );
			Demand( operation.Value );
		}

		void DemandAdd( int folderId )
		{
			LibraryDrawer drawer;
			LibraryCabinet cabinet;
			LibraryFolder folder = Library.Folder( folderId, out drawer, out cabinet );
			if ( !new LibraryAccess( Principal, CurrentUser ).MayAddDocument( cabinet, folder ) )
				throw new InsufficientPermissionException( "You may not add documents to the folder." );
		}

		// Metadata may be edited with the permission, while nobody else has the document checked out.
		void CheckEdit( Row row )
		{
			if ( !Catalog.CanEditMetadata( row, CurrentUser, Principal ) )
				throw new InsufficientPermissionException( "You don't have permission to edit the document's metadata." );
			if ( row.Original.CheckedOutBy != Guid.Empty && row.Original.CheckedOutBy != CurrentUser.Id )
				throw new DorvoFen.InvalidOperationException( ErrorCode.ObjectChanged, "FH: Document is checked out by another user." );
		}

		void Edit( Row row, int schemaId, string documentName, FieldWithValue[] metadata, bool inPlace )
		{
			CheckEdit( row );
			Schema schema = Catalog.Schema( schemaId );
			List<Value> values = Values( row.Metadata, schema, metadata );
			if ( inPlace )
			{
				row.Metadata.Name = documentName ?? row.Metadata.Name;
				row.Metadata.Schema = schemaId;
				row.Metadata.Values = values;
				return;
			}
			AddMetadata( row.Version, documentName ?? row.Metadata.Name, schemaId, values );
			Catalog.Log( row.Document, row.Version, ActionType.EditMetadata, CurrentUser );
		}

		// The schema's values: the given ones over those kept from the metadata before; a required field must have one.
		static List<Value> Values( Metadata before, Schema schema, FieldWithValue[] metadata )
		{
			List<Value> values = new List<Value>();
			foreach ( SchemaField use in schema.Fields )
			{
				FieldWithValue given = ( metadata ?? new FieldWithValue[ 0 ] ).FirstOrDefault( f => f.FieldId == use.Field );
				object value = given != null ? given.FieldValue : before == null ? null : before[ use.Field ];
				if ( use.Required && ( value == null || value as string == "" || value is int[] && ( ( int[] )value ).Length == 0 ) )
					throw new DorvoFen.ArgumentException( ErrorCode.InvalidArgument, "Missing metadata value for field " + Store.Data.Field( use.Field ).Name + "." );
				if ( value != null )
					values.Add( new Value { Field = use.Field, Data = value } );
			}
			return values;
		}

		Version AddVersion( Document document, Guid token, string fileName, string title, DateTime date, string oldDCC )
		{
			return Documents.AddVersion( document, token == Guid.Empty ? null : token.ToString(), fileName, title, date, oldDCC, CurrentUser );
		}

		void AddMetadata( Version version, string name, int schemaId, IEnumerable<Value> values )
		{
			Documents.AddMetadata( version, name, schemaId, values, CurrentUser );
		}

		// Tells the members of the document's folder by e-mail.
		void Notify( Document document, string subject )
		{
			LibraryDrawer drawer;
			LibraryCabinet cabinet;
			LibraryFolder folder = Library.Folder( document.Folder, out drawer, out cabinet );
			string to = string.Join( ", ", Store.AllUsers.Where( u => u.Email != null && ( u.Id == folder.Owner || new LibraryAccess( Principal, u ).IsIn( folder.Members ) ) ).Select( u => u.Email ) );
			if ( to != "" )
				Mail.Send( CurrentUser.Email, to, subject, subject + " in " + Catalog.Location( folder.Id ) + ".", new KeyValuePair<string, string>[ 0 ] );
		}
	}
}
