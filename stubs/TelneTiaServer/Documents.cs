using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TORRIVAN.DocumentFinderService;

namespace TelneTiaServer
{
	// Making, copying and deleting documents (callers hold Store.Sync), and the seams to the other services' lists.
	public static partial class Documents
	{
		// Seed versions with text get their file written to the file folder.
		public static void Prepare()
		{
			foreach ( Version version in Store.Data.Versions.Where( v => v.Text != null ) )
			{
				version.File = new Guid( version.Id, 0, 0, new byte[ 8 ] ).ToString();
				File.WriteAllText( RepositoryController.PathOf( version.File ), version.Text );
				version.FileSize = new FileInfo( RepositoryController.PathOf( version.File ) ).Length;
			}
		}

		public static Version AddVersion( Document document, string file, string fileName, string title, DateTime date, string oldDCC, User user )
		{
			Version last = document.Last;
			file = file ?? ( last == null ? null : last.File );
			Version version = new Version
			{
				Id = Store.Data.NextId( Store.Data.Versions, v => v.Id ),
				Number = document.Versions.Count + 1,
				FileName = fileName,
				File = file,
				FileSize = file == null ? 0 : new FileInfo( RepositoryController.PathOf( file ) ).Length,
				Title = title,
				Date = date,
				OldDCC = oldDCC,
				Created = DateTime.Now,
				CreatedBy = user.Id
			};
			document.Versions.Add( version );
			Store.Data.ExtensionId( fileName );
			return version;
		}

		public static void AddMetadata( Version version, string name, int schemaId, IEnumerable<Value> values, User user )
		{
			version.Metadata.Add( new Metadata { Id = Store.Data.NextId( Store.Data.MetadataVersions, m => m.Id ), Name = name, Schema = schemaId, Created = DateTime.Now, CreatedBy = user.Id, Values = values.ToList() } );
		}

		// A copy of the document with its versions (sharing their files) in the folder.
		public static void Copy( Document original, int folderId, User user )
		{
			Document copy = new Document { Id = Store.Data.NextId( Store.Data.Documents, d => d.Id ), Folder = folderId, Number = original.Number, Owner = user.Id, Created = DateTime.Now };
			Store.Data.Documents.Add( copy );
			foreach ( Version version in original.Live )
			{
				Version added = AddVersion( copy, version.File, version.FileName, version.Title, version.Date, version.OldDCC, user );
				foreach ( Metadata metadata in version.Metadata )
					AddMetadata( added, metadata.Name, metadata.Schema, metadata.Values.Select( v => new Value { Field = v.Field, Data = v.Data } ), user );
			}
			Catalog.Log( original, original.Last, ActionType.Copied, user );
			Catalog.Log( copy, copy.Last, ActionType.CreatedByCopy, user );
		}

		// A deleted document and its shortcuts are gone from the folders; it stays findable with IncludeDeleted.
		public static void Delete( Document document )
		{
			document.Deleted = true;
			Store.Data.Documents.RemoveAll( d => d.Source == document.Id );
		}

		// Whether the user's tray, virtual folder (operands[0]), alerts or reminders hold the document.
		public static bool IsListed( Guid userId, SearchType type, object[] operands, int documentId )
		{
			UserData data = UserStore.Of( userId );
			switch ( type )
			{
				case SearchType.Tray: return data.Tray.Contains( documentId );
				case SearchType.VirtualFolderId: return data.VirtualFolders.Any( f => f.Id == Convert.ToInt32( operands[ 0 ] ) && f.Documents.Contains( documentId ) );
				case SearchType.WithAlert: return UserStore.Notice( userId, documentId ) != null;
				default: return UserStore.Reminder( userId, documentId ) != null;
			}
		}
	}

}
