using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Common;
using DorvoFen;
using TORRIVAN.LibraryStructureManagerService;

namespace TelneTiaServer
{
	public partial class Data
	{
		[XmlElement( "Cabinet" )] public List<LibraryCabinet> Cabinets = new List<LibraryCabinet>();
		// user id -> the library tree nodes the user left expanded
		[XmlIgnore] public Dictionary<Guid, NodeInfo[]> ExpandedNodes = new Dictionary<Guid, NodeInfo[]>();
	}

	// The library: a cabinet (or archive cabinet) holds its folder groups (categories) and drawers; a drawer holds
	// folders, each in one of the cabinet's folder groups or in none (-1). Members are user and group ids.
	public class LibraryCabinet
	{
		[XmlAttribute] public int Id;
		[XmlAttribute] public string Name;
		[XmlAttribute] public bool Archive;
		[XmlAttribute] public int DefaultSchema;
		[XmlAttribute] public Guid Owner;
		[XmlAttribute] public Guid[] Members = new Guid[ 0 ];
		[XmlElement( "Category" )] public List<LibraryCategory> Categories = new List<LibraryCategory>();
		[XmlElement( "Drawer" )] public List<LibraryDrawer> Drawers = new List<LibraryDrawer>();
	}

	public class LibraryCategory
	{
		[XmlAttribute] public int Id;
		[XmlAttribute] public string Name;
	}

	public class LibraryDrawer
	{
		[XmlAttribute] public int Id;
		[XmlAttribute] public string Name;
		[XmlElement( "Folder" )] public List<LibraryFolder> Folders = new List<LibraryFolder>();
	}

	public class LibraryFolder
	{
		[XmlAttribute] public int Id;
		[XmlAttribute] public string Name;
		[XmlAttribute] public int Category = -1;
		[XmlAttribute] public bool ReadOnly;
		[XmlAttribute] public Guid Owner;
		[XmlAttribute] public Guid[] Members = new Guid[ 0 ];
	}

	// Lookups in the library (callers hold Store.Sync); an id that is not there answers ObjectInaccessibleException.
	public static partial class Library
	{
		public static LibraryCabinet Cabinet( int id )
		{
			return Found( Store.Data.Cabinets.FirstOrDefault( c => c.Id == id ) );
		}

		public static LibraryDrawer Drawer( int id, out LibraryCabinet cabinet )
		{
			cabinet = Store.Data.Cabinets.FirstOrDefault( c => c.Drawers.Any( d => d.Id == id ) );
			return Found( cabinet == null ? null : cabinet.Drawers.First( d => d.Id == id ) );
		}

		public static LibraryFolder Folder( int id, out LibraryDrawer drawer, out LibraryCabinet cabinet )
		{
			cabinet = Store.Data.Cabinets.FirstOrDefault( c => c.Drawers.Any( d => d.Folders.Any( f => f.Id == id ) ) );
			drawer = cabinet == null ? null : cabinet.Drawers.First( d => d.Folders.Any( f => f.Id == id ) );
			return Found( drawer == null ? null : drawer.Folders.First( f => f.Id == id ) );
		}

		public static LibraryCategory Category( int id, out LibraryCabinet cabinet )
		{
			cabinet = Store.Data.Cabinets.FirstOrDefault( c => c.Categories.Any( g => g.Id == id ) );
			return Found( cabinet == null ? null : Category( cabinet, id ) );
		}

		// The folder group of the cabinet, or null for -1.
		public static LibraryCategory Category( LibraryCabinet cabinet, int id )
		{
			return id == -1 ? null : Found( cabinet.Categories.FirstOrDefault( c => c.Id == id ) );
		}

		// A folder's location as the client's tree shows it: "Cabinet / Drawer / Folder group / Folder", without a group when there is none.
		public static string Path( LibraryCabinet cabinet, LibraryDrawer drawer, LibraryFolder folder )
		{
			LibraryCategory category = Category( cabinet, folder.Category );
			return string.Join( " / ", new[] { cabinet.Name, drawer.Name, category == null ? null : category.Name, folder.Name }.Where( name => name != null ) );
		}

		static T Found<T>( T item ) where T : class
		{
			if ( item == null )
				throw new ObjectInaccessibleException( ErrorCode.ObjectChanged, "The library item no longer exists." );
			return item;
		}

		public static bool HasDocuments( int folderId )
		{
			return Store.Data.Documents.Any( d => d.Folder == folderId && !d.Deleted );
		}

		public static void CopyDocuments( int sourceFolderId, int destFolderId )
		{
			foreach ( Document document in Store.Data.Documents.Where( d => d.Folder == sourceFolderId && !d.Deleted && !d.IsShortcut ).ToList() )
				Documents.Copy( document, destFolderId, Store.FindUser( document.Owner ) );
		}

		// The folder goes, and with it its documents and shortcuts, and the shortcuts to its documents.
		public static void RemoveDocuments( int folderId )
		{
			foreach ( Document document in Store.Data.Documents.Where( d => d.Folder == folderId ).ToList() )
			{
				Documents.Delete( document );
				Store.Data.Documents.Remove( document );
			}
		}

		public static bool IsAlerted( Guid userId, int folderId )
		{
			return UserStore.HasAlert( userId, folderId, true );
		}
	}

	// What the signed-in user may see and do in the library. A rule lists its Common.Operations cases: the first
	// for anyone, the second for the cabinet's owner, the third for the folder's owner.
	public class LibraryAccess
	{
		readonly Principal principal;
		readonly User user;

		public LibraryAccess( Principal principal, User user )
		{
			this.principal = principal;
			this.user = user;
		}

		public Guid UserId { get { return user.Id; } }

		public bool IsIn( Guid[] members )
		{
			return members.Any( id => id == user.Id || Store.Data.Groups.Any( g => g.Id == id && g.MemberIds.Contains( user.Id ) ) );
		}

		// The user has the operation in some case: the client shows its menu item.
		public bool Shows( params Operations[] rule )
		{
			return rule.Any( principal.CheckAccess );
		}

		// The operation's case for this cabinet and folder is granted: the client enables its menu item.
		public bool May( LibraryCabinet cabinet, LibraryFolder folder, params Operations[] rule )
		{
			return principal.CheckAccess( rule[ 0 ] )
				|| cabinet.Owner == user.Id && principal.CheckAccess( rule[ 1 ] )
				|| rule.Length > 2 && folder != null && folder.Owner == user.Id && principal.CheckAccess( rule[ 2 ] );
		}

		public void Demand( LibraryCabinet cabinet, LibraryFolder folder, params Operations[] rule )
		{
			if ( !May( cabinet, folder, rule ) )
				throw new InsufficientPermissionException( "You don't have permission to perform this operation." );
		}

		public bool Sees( LibraryCabinet cabinet )
		{
			return principal.CheckAccess( Operations.view_a_cabinet_regular )
				|| ( cabinet.Owner == user.Id || IsIn( cabinet.Members ) ) && principal.CheckAccess( Operations.view_a_cabinet_is_cabinet_owner_or_member );
		}

		public bool Sees( LibraryCabinet cabinet, LibraryFolder folder )
		{
			return Sees( cabinet ) && ( principal.CheckAccess( Operations.view_a_folder_regular )
				|| cabinet.Owner == user.Id && principal.CheckAccess( Operations.view_a_folder_is_cabinet_owner )
				|| ( folder.Owner == user.Id || IsIn( folder.Members ) ) && principal.CheckAccess( Operations.view_a_folder_is_folder_member_or_owner ) );
		}

		// Adding or modifying documents in the folder: its owner; the cabinet's owner where the folder is read-only or
		// the owner is no member; a member by the folder's read-only state; anyone else in a writable folder.
		public bool MayAddDocument( LibraryCabinet cabinet, LibraryFolder folder )
		{
			bool member = IsIn( folder.Members );
			if ( folder.Owner == user.Id )
				return principal.CheckAccess( Operations.add_or_modify_document_in_folder_folder_owner );
			if ( cabinet.Owner == user.Id && ( folder.ReadOnly || !member ) )
				return principal.CheckAccess( Operations.add_or_modify_document_in_folder_cabinet_owner_and__folder_is_RO_or_not_folder_member );
			if ( member )
				return principal.CheckAccess( folder.ReadOnly ? Operations.add_or_modify_document_in_folder_folder_member_and_not_folder_owner_folder_is_RO : Operations.add_or_modify_document_in_folder_folder_member_and_not_folder_owner );
			return !folder.ReadOnly && principal.CheckAccess( Operations.add_or_modify_document_in_folder_regular );
		}
	}
}
