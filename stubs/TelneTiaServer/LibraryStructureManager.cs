using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using DorvoFen;
using TORRIVAN.LibraryStructureManagerService;
using O = Common.Operations;

namespace TelneTiaServer
{
	// The library tree: its listing with the user's permissions and expanded nodes, and its changes. A drawer lists the
	// folder groups it has folders in.
	[WebService( Namespace = "http://tempuri.org/" )]
	public class LibraryStructureManager : Service
	{
		// The client's menu flags: Can<Key> when the rule grants the operation here, Show<Key> when it grants it in some case.
		static readonly Dictionary<string, O[]> CabinetRules = new Dictionary<string, O[]>
		{
			{ "Edit", new[] { O.edit_cabinet_properties_excluding_FG_and_members_is_not_cabinet_owner, O.edit_cabinet_properties_excluding_FG_and_members_is_cabinet_owner } },
			{ "Delete", new[] { O.delete_cabinet_is_not_cabinet_owner, O.delete_cabinet_is_cabinet_owner } },
			{ "AddDrawer", new[] { O.add_drawer_is_not_cabinet_owner, O.add_drawer_is_cabinet_owner } },
			{ "Copy", new[] { O.copy_cabinet_regular, O.copy_cabinet_is_cabinet_owner } },
			{ "Clone", new[] { O.clone_cabinet_regular, O.clone_cabinet_is_cabinet_owner } },
		};
		static readonly Dictionary<string, O[]> DrawerRules = new Dictionary<string, O[]>
		{
			{ "Edit", new[] { O.rename_drawer_is_not_cabinet_owner, O.rename_drawer_is_cabinet_owner } },
			{ "Delete", new[] { O.delete_drawer_is_not_cabinet_owner, O.delete_drawer_is_cabinet_owner } },
			{ "AddFolder", new[] { O.add_folder_is_not_cabinet_owner, O.add_folder_is_cabinet_owner } },
			{ "Copy", new[] { O.copy_drawer_regular, O.copy_drawer_is_cabinet_owner } },
			{ "Clone", new[] { O.clone_drawer_regular, O.clone_drawer_is_cabinet_owner } },
			{ "Move", new[] { O.move_drawer_regular, O.move_drawer_is_cabinet_owner } },
		};
		static readonly Dictionary<string, O[]> CategoryRules = new Dictionary<string, O[]>
		{
			{ "Edit", new[] { O.rename_folder_group_is_not_cabinet_owner, O.rename_folder_group_is_cabinet_owner } },
			{ "Delete", new[] { O.delete_folder_group_is_not_cabinet_owner, O.delete_folder_group_is_cabinet_owner } },
			{ "AddFolder", DrawerRules[ "AddFolder" ] },
			{ "Copy", new[] { O.copy_folder_group_regular, O.copy_folder_group_is_cabinet_owner } },
			{ "Clone", new[] { O.clone_folder_group_regular, O.clone_folder_group_is_cabinet_owner } },
			{ "Move", new[] { O.move_folder_group_regular, O.move_folder_group_is_cabinet_owner } },
		};
		static readonly Dictionary<string, O[]> FolderRules = new Dictionary<string, O[]>
		{
			{ "Edit", new[] { O.rename_folder_is_not_folder_nor_cabinet_owner, O.rename_folder_is_cabinet_owner, O.rename_folder_is_folder_owner_not_cabinet_owner } },
			{ "Delete", new[] { O.delete_folder_regular, O.delete_folder_is_cabinet_owner, O.delete_folder_is_folder_owner_not_cabinet_owner } },
			{ "Copy", new[] { O.copy_folder_regular, O.copy_folder_is_cabinet_owner_but_not_folder_owner, O.copy_folder_is_folder_owner } },
			{ "Move", new[] { O.move_folder_regular, O.move_folder_is_cabinet_owner_but_not_folder_owner, O.move_folder_is_folder_owner } },
		};
		static readonly O[] EditCabinetMembers = { O.edit_cabinet_members_owner_is_not_cabinet_owner, O.edit_cabinet_members_owner_is_cabinet_owner };
		static readonly O[] AddCategoryRule = { O.add_folder_group_is_not_cabinet_owner, O.add_folder_group_is_cabinet_owner };
		static readonly O[] EditFolderMembers = { O.edit_folder_members_owners_regular, O.edit_folder_members_owners_is_cabinet_owner, O.edit_folder_members_owners_is_folder_owner_not_cabinet_owner };

		LibraryAccess Access { get { return new LibraryAccess( Principal, CurrentUser ); } }

		[WebMethod]
		public Cabinet GetCabinetStructure( int cabinetId )
		{
			lock ( Store.Sync )
			{
				LibraryAccess access = Access;
				LibraryCabinet cabinet = Library.Cabinet( cabinetId );
				Readable( access.Sees( cabinet ) );
				return ToCabinet( access, cabinet );
			}
		}

		[WebMethod]
		public Drawer GetDrawerStructure( int drawerId )
		{
			lock ( Store.Sync )
			{
				LibraryAccess access = Access;
				LibraryCabinet cabinet;
				LibraryDrawer drawer = Library.Drawer( drawerId, out cabinet );
				Readable( access.Sees( cabinet ) );
				return ToDrawer( access, cabinet, drawer );
			}
		}

		[WebMethod]
		public Category GetCategoryStructure( int drawerId, int categoryId )
		{
			lock ( Store.Sync )
			{
				LibraryAccess access = Access;
				LibraryCabinet cabinet;
				LibraryDrawer drawer = Library.Drawer( drawerId, out cabinet );
				Readable( access.Sees( cabinet ) );
				return ToCategory( access, cabinet, drawer, Library.Category( cabinet, categoryId ) );
			}
		}

		[WebMethod]
		public Folder GetFolderStructure( int folderId )
		{
			lock ( Store.Sync )
			{
				LibraryAccess access = Access;
				LibraryDrawer drawer;
				LibraryCabinet cabinet;
				LibraryFolder folder = Library.Folder( folderId, out drawer, out cabinet );
				Readable( access.Sees( cabinet, folder ) );
				return ToFolder( access, cabinet, folder );
			}
		}

		// The root nodes (1 to 5) the user left expanded.
		[WebMethod]
		public int[] GetExpandedRoots()
		{
			lock ( Store.Sync )
			{
				return SavedNodes().Where( node => node.NodeType == NodeInfoType.Root ).Select( node => node.NodeId ).ToArray();
			}
		}

		[WebMethod]
		public void SaveExpandedNodes( NodeInfo[] nodes )
		{
			lock ( Store.Sync )
			{
				Store.Data.ExpandedNodes[ CurrentUser.Id ] = nodes ?? new NodeInfo[ 0 ];
			}
		}

		[WebMethod]
		public Cabinet[] GetTreeStructure()
		{
			return Tree( false );
		}

		[WebMethod]
		public Cabinet[] GetArchiveTreeStructure()
		{
			return Tree( true );
		}

		[WebMethod]
		public Category[] GetCategoriesForCabinet( int cabinetId )
		{
			lock ( Store.Sync )
			{
				LibraryAccess access = Access;
				LibraryCabinet cabinet = Library.Cabinet( cabinetId );
				return cabinet.Categories.Select( category => ToCategory( access, cabinet, null, category ) ).ToArray();
			}
		}

		// A copy goes to the library with the documents; a clone stays beside its source, without documents.
		[WebMethod]
		public void CopyCabinet( int sourceCabinetId, string destName )
		{
			DuplicateCabinet( sourceCabinetId, destName, true );
		}

		[WebMethod]
		public void CloneCabinet( int sourceCabinetId, string destName )
		{
			DuplicateCabinet( sourceCabinetId, destName, false );
		}

		// A removal without force fails on a container that is not empty.
		[WebMethod]
		public void RemoveCabinet( int cabinetId, bool force )
		{
			lock ( Store.Sync )
			{
				LibraryCabinet cabinet = Library.Cabinet( cabinetId );
				Access.Demand( cabinet, null, CabinetRules[ "Delete" ] );
				Emptied( cabinet.Drawers.Count == 0, force );
				RemoveFolders( cabinet.Drawers.SelectMany( drawer => drawer.Folders ) );
				Store.Data.Cabinets.Remove( cabinet );
			}
		}

		[WebMethod]
		public void CopyDrawer( int sourceDrawerId, int destCabinetId, string destName )
		{
			DuplicateDrawer( sourceDrawerId, destCabinetId, destName, true );
		}

		[WebMethod]
		public void CloneDrawer( int sourceDrawerId, int destCabinetId, string destName )
		{
			DuplicateDrawer( sourceDrawerId, destCabinetId, destName, false );
		}

		[WebMethod]
		public void RemoveDrawer( int drawerId, bool force )
		{
			lock ( Store.Sync )
			{
				LibraryCabinet cabinet;
				LibraryDrawer drawer = Library.Drawer( drawerId, out cabinet );
				Access.Demand( cabinet, null, DrawerRules[ "Delete" ] );
				Emptied( drawer.Folders.Count == 0, force );
				RemoveFolders( drawer.Folders );
				cabinet.Drawers.Remove( drawer );
			}
		}

		[WebMethod]
		public void CopyCategory( int sourceDrawerId, int sourceCategoryId, int destDrawerId, string destName )
		{
			DuplicateCategory( sourceDrawerId, sourceCategoryId, destDrawerId, destName, true );
		}

		[WebMethod]
		public void CloneCategory( int sourceDrawerId, int sourceCategoryId, int destDrawerId, string destName )
		{
			DuplicateCategory( sourceDrawerId, sourceCategoryId, destDrawerId, destName, false );
		}

		// Removes the folder group's folders from the drawer, and the group itself once no drawer has folders in it.
		[WebMethod]
		public void RemoveCategory( int categoryId, int drawerId, bool force )
		{
			lock ( Store.Sync )
			{
				LibraryCabinet cabinet;
				LibraryDrawer drawer = Library.Drawer( drawerId, out cabinet );
				LibraryCategory category = Library.Category( cabinet, categoryId );
				Access.Demand( cabinet, null, CategoryRules[ "Delete" ] );
				List<LibraryFolder> folders = drawer.Folders.Where( folder => folder.Category == categoryId ).ToList();
				Emptied( folders.Count == 0, force );
				RemoveFolders( folders );
				drawer.Folders.RemoveAll( folders.Contains );
				if ( !cabinet.Drawers.Any( d => d.Folders.Any( folder => folder.Category == categoryId ) ) )
					cabinet.Categories.Remove( category );
			}
		}

		[WebMethod]
		public void CopyFolder( int sourceFolderId, int destDrawerId, int destCategoryId, string destName )
		{
			lock ( Store.Sync )
			{
				LibraryDrawer drawer;
				LibraryCabinet cabinet;
				LibraryFolder folder = Library.Folder( sourceFolderId, out drawer, out cabinet );
				Access.Demand( cabinet, folder, FolderRules[ "Copy" ] );
				LibraryCabinet destCabinet;
				LibraryDrawer destDrawer = Library.Drawer( destDrawerId, out destCabinet );
				Library.Category( destCabinet, destCategoryId );
				DuplicateFolder( folder, destDrawer, destCategoryId, destName, true );
			}
		}

		[WebMethod]
		public void RemoveFolder( int folderId, bool force )
		{
			lock ( Store.Sync )
			{
				LibraryDrawer drawer;
				LibraryCabinet cabinet;
				LibraryFolder folder = Library.Folder( folderId, out drawer, out cabinet );
				Access.Demand( cabinet, folder, FolderRules[ "Delete" ] );
				Emptied( !Library.HasDocuments( folderId ), force );
				RemoveFolders( new[] { folder } );
				drawer.Folders.Remove( folder );
			}
		}

		[WebMethod]
		public void MoveDrawer( int drawerId, int destCabinetId )
		{
			lock ( Store.Sync )
			{
				LibraryCabinet cabinet;
				LibraryDrawer drawer = Library.Drawer( drawerId, out cabinet );
				Access.Demand( cabinet, null, DrawerRules[ "Move" ] );
				LibraryCabinet destCabinet = Library.Cabinet( destCabinetId );
				foreach ( LibraryFolder folder in drawer.Folders )
					folder.Category = CategoryIn( cabinet, folder.Category, destCabinet );
				cabinet.Drawers.Remove( drawer );
				destCabinet.Drawers.Add( drawer );
			}
		}

		[WebMethod]
		public void MoveCategory( int drawerId, int categoryId, int destDrawerId )
		{
			lock ( Store.Sync )
			{
				LibraryCabinet cabinet;
				LibraryDrawer drawer = Library.Drawer( drawerId, out cabinet );
				Library.Category( cabinet, categoryId );
				Access.Demand( cabinet, null, CategoryRules[ "Move" ] );
				LibraryCabinet destCabinet;
				LibraryDrawer destDrawer = Library.Drawer( destDrawerId, out destCabinet );
				int destCategoryId = CategoryIn( cabinet, categoryId, destCabinet );
				foreach ( LibraryFolder folder in drawer.Folders.Where( folder => folder.Category == categoryId ).ToList() )
					Relocate( folder, drawer, destDrawer, destCategoryId );
			}
		}

		[WebMethod]
		public void MoveFolder( int folderId, int destDrawerId, int destCategoryId )
		{
			lock ( Store.Sync )
			{
				LibraryDrawer drawer;
				LibraryCabinet cabinet;
				LibraryFolder folder = Library.Folder( folderId, out drawer, out cabinet );
				Access.Demand( cabinet, folder, FolderRules[ "Move" ] );
				LibraryCabinet destCabinet;
				LibraryDrawer destDrawer = Library.Drawer( destDrawerId, out destCabinet );
				Library.Category( destCabinet, destCategoryId );
				Relocate( folder, drawer, destDrawer, destCategoryId );
			}
		}

		[WebMethod]
		public Guid[] GetCabinetMembers( int cabinetId )
		{
			lock ( Store.Sync )
			{
				return Library.Cabinet( cabinetId ).Members;
			}
		}

		[WebMethod]
		public void AddCabinet( string cabinetName, int defaultSchema, Guid[] members, bool isArchive )
		{
			lock ( Store.Sync )
			{
				Demand( O.add_cabinet );
				NewCabinet( cabinetName, isArchive, defaultSchema, members );
			}
		}

		[WebMethod]
		public void UpdateCabinet( int cabinetId, string cabinetName, int defaultSchema, Guid[] members )
		{
			lock ( Store.Sync )
			{
				LibraryCabinet cabinet = Library.Cabinet( cabinetId );
				LibraryAccess access = Access;
				access.Demand( cabinet, null, CabinetRules[ "Edit" ] );
				if ( !SameMembers( cabinet.Members, members ) )
					access.Demand( cabinet, null, EditCabinetMembers );
				cabinet.Name = cabinetName;
				cabinet.DefaultSchema = defaultSchema;
				cabinet.Members = members ?? new Guid[ 0 ];
			}
		}

		[WebMethod]
		public void AddDrawer( int cabinetId, string drawerName )
		{
			lock ( Store.Sync )
			{
				LibraryCabinet cabinet = Library.Cabinet( cabinetId );
				Access.Demand( cabinet, null, CabinetRules[ "AddDrawer" ] );
				NewDrawer( cabinet, drawerName );
			}
		}

		[WebMethod]
		public void UpdateDrawer( int drawerId, string drawerName )
		{
			lock ( Store.Sync )
			{
				LibraryCabinet cabinet;
				LibraryDrawer drawer = Library.Drawer( drawerId, out cabinet );
				Access.Demand( cabinet, null, DrawerRules[ "Edit" ] );
				drawer.Name = drawerName;
			}
		}

		[WebMethod]
		public void AddCategory( int cabinetId, string categoryName )
		{
			lock ( Store.Sync )
			{
				LibraryCabinet cabinet = Library.Cabinet( cabinetId );
				Access.Demand( cabinet, null, AddCategoryRule );
				CategoryNamed( cabinet, categoryName );
			}
		}

		[WebMethod]
		public void UpdateCategory( int categoryId, string categoryName )
		{
			lock ( Store.Sync )
			{
				LibraryCabinet cabinet;
				LibraryCategory category = Library.Category( categoryId, out cabinet );
				Access.Demand( cabinet, null, CategoryRules[ "Edit" ] );
				category.Name = categoryName;
			}
		}

		[WebMethod]
		public Guid[] GetFolderMembers( int folderId )
		{
			lock ( Store.Sync )
			{
				LibraryDrawer drawer;
				LibraryCabinet cabinet;
				return Library.Folder( folderId, out drawer, out cabinet ).Members;
			}
		}

		[WebMethod]
		public int AddFolder( int drawerId, int categoryId, string folderName, Guid[] members )
		{
			lock ( Store.Sync )
			{
				LibraryCabinet cabinet;
				LibraryDrawer drawer = Library.Drawer( drawerId, out cabinet );
				Access.Demand( cabinet, null, DrawerRules[ "AddFolder" ] );
				Library.Category( cabinet, categoryId );
				LibraryFolder folder = NewFolder( drawer, folderName, categoryId );
				folder.Members = members ?? new Guid[ 0 ];
				return folder.Id;
			}
		}

		[WebMethod]
		public void UpdateFolder( int folderId, string folderName, Guid[] members )
		{
			lock ( Store.Sync )
			{
				LibraryDrawer drawer;
				LibraryCabinet cabinet;
				LibraryFolder folder = Library.Folder( folderId, out drawer, out cabinet );
				LibraryAccess access = Access;
				access.Demand( cabinet, folder, FolderRules[ "Edit" ] );
				if ( !SameMembers( folder.Members, members ) )
					access.Demand( cabinet, folder, EditFolderMembers );
				folder.Name = folderName;
				folder.Members = members ?? new Guid[ 0 ];
			}
		}

		Cabinet[] Tree( bool archive )
		{
			lock ( Store.Sync )
			{
				LibraryAccess access = Access;
				return Store.Data.Cabinets.Where( cabinet => cabinet.Archive == archive && access.Sees( cabinet ) ).Select( cabinet => ToCabinet( access, cabinet ) ).ToArray();
			}
		}

		Cabinet ToCabinet( LibraryAccess access, LibraryCabinet cabinet )
		{
			return Flagged( new Cabinet
			{
				CabinetId = cabinet.Id, CabinetName = cabinet.Name, DefaultSchema = cabinet.DefaultSchema, Expanded = IsExpanded( NodeInfoType.Cabinet, cabinet.Id, 0 ),
				Drawers = cabinet.Drawers.Select( drawer => ToDrawer( access, cabinet, drawer ) ).ToArray(),
			}, access, cabinet, null, CabinetRules );
		}

		Drawer ToDrawer( LibraryAccess access, LibraryCabinet cabinet, LibraryDrawer drawer )
		{
			IEnumerable<LibraryFolder> folders = drawer.Folders.Where( folder => access.Sees( cabinet, folder ) );
			return Flagged( new Drawer
			{
				DrawerId = drawer.Id, DrawerName = drawer.Name, Expanded = IsExpanded( NodeInfoType.Drawer, drawer.Id, 0 ),
				Categories = cabinet.Categories.Where( category => folders.Any( folder => folder.Category == category.Id ) ).Select( category => ToCategory( access, cabinet, drawer, category ) ).ToArray(),
				Folders = folders.Where( folder => folder.Category == -1 ).Select( folder => ToFolder( access, cabinet, folder ) ).ToArray(),
			}, access, cabinet, null, DrawerRules );
		}

		// A folder group as listed in the drawer, with the drawer's folders in it; without a drawer, the group alone.
		Category ToCategory( LibraryAccess access, LibraryCabinet cabinet, LibraryDrawer drawer, LibraryCategory category )
		{
			IEnumerable<LibraryFolder> folders = drawer == null ? Enumerable.Empty<LibraryFolder>() : drawer.Folders.Where( folder => folder.Category == category.Id && access.Sees( cabinet, folder ) );
			return Flagged( new Category
			{
				CategoryId = category.Id, CategoryName = category.Name, Expanded = drawer != null && IsExpanded( NodeInfoType.Category, drawer.Id, category.Id ),
				Folders = folders.Select( folder => ToFolder( access, cabinet, folder ) ).ToArray(),
			}, access, cabinet, null, CategoryRules );
		}

		Folder ToFolder( LibraryAccess access, LibraryCabinet cabinet, LibraryFolder folder )
		{
			bool mayAdd = access.MayAddDocument( cabinet, folder );
			return Flagged( new Folder
			{
				FolderId = folder.Id, FolderName = folder.Name, IsReadOnly = !mayAdd, CanAddModifyDocument = mayAdd,
				AlertMeOfChanges = Library.IsAlerted( access.UserId, folder.Id ),
			}, access, cabinet, folder, FolderRules );
		}

		static T Flagged<T>( T item, LibraryAccess access, LibraryCabinet cabinet, LibraryFolder folder, Dictionary<string, O[]> rules )
		{
			foreach ( KeyValuePair<string, O[]> rule in rules )
			{
				typeof( T ).GetProperty( "Can" + rule.Key ).SetValue( item, access.May( cabinet, folder, rule.Value ) );
				typeof( T ).GetProperty( "Show" + rule.Key ).SetValue( item, access.Shows( rule.Value ) );
			}
			return item;
		}

		IEnumerable<NodeInfo> SavedNodes()
		{
			NodeInfo[] nodes;
			return Store.Data.ExpandedNodes.TryGetValue( CurrentUser.Id, out nodes ) ? nodes : new NodeInfo[ 0 ];
		}

		bool IsExpanded( NodeInfoType type, int id, int subId )
		{
			return SavedNodes().Any( node => node.NodeType == type && node.NodeId == id && node.NodeSubId == subId );
		}

		static void Readable( bool sees )
		{
			if ( !sees )
				throw new InsufficientPermissionException( "You don't have permission to view this item." );
		}

		static void Emptied( bool empty, bool force )
		{
			if ( !empty && !force )
				throw new DorvoFen.InvalidOperationException( ErrorCode.InvalidArgument, "The item is not empty." );
		}

		static bool SameMembers( Guid[] members, Guid[] newMembers )
		{
			return new HashSet<Guid>( members ).SetEquals( newMembers ?? new Guid[ 0 ] );
		}

		static IEnumerable<LibraryDrawer> AllDrawers { get { return Store.Data.Cabinets.SelectMany( cabinet => cabinet.Drawers ); } }

		static int NextId( IEnumerable<int> ids )
		{
			return ids.DefaultIfEmpty().Max() + 1;
		}

		LibraryCabinet NewCabinet( string name, bool archive, int defaultSchema, Guid[] members )
		{
			LibraryCabinet cabinet = new LibraryCabinet { Id = NextId( Store.Data.Cabinets.Select( c => c.Id ) ), Name = name, Archive = archive, DefaultSchema = defaultSchema, Owner = CurrentUser.Id, Members = members ?? new Guid[ 0 ] };
			Store.Data.Cabinets.Add( cabinet );
			return cabinet;
		}

		static LibraryDrawer NewDrawer( LibraryCabinet cabinet, string name )
		{
			LibraryDrawer drawer = new LibraryDrawer { Id = NextId( AllDrawers.Select( d => d.Id ) ), Name = name };
			cabinet.Drawers.Add( drawer );
			return drawer;
		}

		LibraryFolder NewFolder( LibraryDrawer drawer, string name, int categoryId )
		{
			LibraryFolder folder = new LibraryFolder { Id = NextId( AllDrawers.SelectMany( d => d.Folders ).Select( f => f.Id ) ), Name = name, Category = categoryId, Owner = CurrentUser.Id };
			drawer.Folders.Add( folder );
			return folder;
		}

		// The cabinet's folder group of that name, made if missing.
		static LibraryCategory CategoryNamed( LibraryCabinet cabinet, string name )
		{
			LibraryCategory category = cabinet.Categories.FirstOrDefault( c => c.Name == name );
			if ( category == null )
			{
				category = new LibraryCategory { Id = NextId( Store.Data.Cabinets.SelectMany( c => c.Categories ).Select( c => c.Id ) ), Name = name };
				cabinet.Categories.Add( category );
			}
			return category;
		}

		// The destination cabinet's folder group for a folder group of the source cabinet: the same one, or the one of that name.
		static int CategoryIn( LibraryCabinet cabinet, int categoryId, LibraryCabinet destCabinet )
		{
			return categoryId == -1 || cabinet == destCabinet ? categoryId : CategoryNamed( destCabinet, Library.Category( cabinet, categoryId ).Name ).Id;
		}

		void DuplicateCabinet( int sourceCabinetId, string destName, bool withDocuments )
		{
			lock ( Store.Sync )
			{
				LibraryCabinet source = Library.Cabinet( sourceCabinetId );
				Access.Demand( source, null, withDocuments ? CabinetRules[ "Copy" ] : CabinetRules[ "Clone" ] );
				LibraryCabinet copy = NewCabinet( destName, withDocuments ? false : source.Archive, source.DefaultSchema, source.Members );
				foreach ( LibraryCategory category in source.Categories )
					CategoryNamed( copy, category.Name );
				foreach ( LibraryDrawer drawer in source.Drawers )
					DuplicateDrawer( source, drawer, copy, drawer.Name, withDocuments );
			}
		}

		void DuplicateDrawer( int sourceDrawerId, int destCabinetId, string destName, bool withDocuments )
		{
			lock ( Store.Sync )
			{
				LibraryCabinet cabinet;
				LibraryDrawer drawer = Library.Drawer( sourceDrawerId, out cabinet );
				Access.Demand( cabinet, null, withDocuments ? DrawerRules[ "Copy" ] : DrawerRules[ "Clone" ] );
				DuplicateDrawer( cabinet, drawer, Library.Cabinet( destCabinetId ), destName, withDocuments );
			}
		}

		void DuplicateDrawer( LibraryCabinet cabinet, LibraryDrawer drawer, LibraryCabinet destCabinet, string destName, bool withDocuments )
		{
			LibraryDrawer copy = NewDrawer( destCabinet, destName );
			foreach ( LibraryFolder folder in drawer.Folders.ToList() )
				DuplicateFolder( folder, copy, CategoryIn( cabinet, folder.Category, destCabinet ), folder.Name, withDocuments );
		}

		void DuplicateCategory( int sourceDrawerId, int sourceCategoryId, int destDrawerId, string destName, bool withDocuments )
		{
			lock ( Store.Sync )
			{
				LibraryCabinet cabinet;
				LibraryDrawer drawer = Library.Drawer( sourceDrawerId, out cabinet );
				Library.Category( cabinet, sourceCategoryId );
				Access.Demand( cabinet, null, withDocuments ? CategoryRules[ "Copy" ] : CategoryRules[ "Clone" ] );
				LibraryCabinet destCabinet;
				LibraryDrawer destDrawer = Library.Drawer( destDrawerId, out destCabinet );
				int destCategoryId = CategoryNamed( destCabinet, destName ).Id;
				foreach ( LibraryFolder folder in drawer.Folders.Where( folder => folder.Category == sourceCategoryId ).ToList() )
					DuplicateFolder( folder, destDrawer, destCategoryId, folder.Name, withDocuments );
			}
		}

		void DuplicateFolder( LibraryFolder folder, LibraryDrawer destDrawer, int destCategoryId, string destName, bool withDocuments )
		{
			LibraryFolder copy = NewFolder( destDrawer, destName, destCategoryId );
			copy.ReadOnly = folder.ReadOnly;
			copy.Members = folder.Members;
			if ( withDocuments )
				Library.CopyDocuments( folder.Id, copy.Id );
		}

		static void Relocate( LibraryFolder folder, LibraryDrawer drawer, LibraryDrawer destDrawer, int destCategoryId )
		{
			drawer.Folders.Remove( folder );
			folder.Category = destCategoryId;
			destDrawer.Folders.Add( folder );
		}

		static void RemoveFolders( IEnumerable<LibraryFolder> folders )
		{
			foreach ( LibraryFolder folder in folders )
				Library.RemoveDocuments( folder.Id );
		}
	}
}
