/*
 * Keeps each user's virtual folders, smart folders and tray in UserStore, each call first
 * demanding its operation. Selections become distinct original document ids, and Put adds only the
 * ids a list lacks. New folder ids come from NextId over every user's virtual and smart folders
 * together. Removing a smart folder also removes the saved search with the same id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using Common;
using TORRIVAN.VirtualFolderManagerService;

namespace TelneTiaServer
{
	// The user's virtual folders (documents put together by hand), smart folders (saved searches) and document tray.
	[WebService( Namespace = "http://tempuri.org/" )]
	public class VirtualFolderManager : Service
	{
		[WebMethod]
		public VirtualFolder[] GetVirtualFoldersForUser()
		{
			Demand( Operations.use_virtual_folders );
			lock ( Store.Sync )
				return Sorted( Mine.VirtualFolders ).Select( f => new VirtualFolder { VirtualFolderId = f.Id, Name = f.Name } ).ToArray();
		}

		[WebMethod]
		public SmartFolder[] GetSmartFoldersForUser()
		{
			Demand( Operations.save_searches );
			lock ( Store.Sync )
				return Sorted( Mine.SmartFolders ).Select( f => new SmartFolder { SmartFolderId = f.Id, Name = f.Name } ).ToArray();
		}

		[WebMethod]
		public int AddVirtualFolder( VirtualFolder folder )
		{
			Demand( Operations.use_virtual_folders );
			lock ( Store.Sync )
				return Add( Mine.VirtualFolders, folder.Name );
		}

		[WebMethod]
		public void UpdateVirtualFolder( VirtualFolder folder )
		{
			Demand( Operations.use_virtual_folders );
			lock ( Store.Sync )
				UserStore.Folder( Mine.VirtualFolders, folder.VirtualFolderId ).Name = folder.Name;
		}

		[WebMethod]
		public void RemoveVirtualFolder( int virtualFolderId )
		{
			Demand( Operations.use_virtual_folders );
			lock ( Store.Sync )
				Mine.VirtualFolders.Remove( UserStore.Folder( Mine.VirtualFolders, virtualFolderId ) );
		}

		[WebMethod]
		public int AddSmartFolder( SmartFolder folder )
		{
			Demand( Operations.save_searches );
			lock ( Store.Sync )
				return Add( Mine.SmartFolders, folder.Name );
		}

		[WebMethod]
		public void UpdateSmartFolder( SmartFolder folder )
		{
			Demand( Operations.save_searches );
			lock ( Store.Sync )
				UserStore.Folder( Mine.SmartFolders, folder.SmartFolderId ).Name = folder.Name;
		}

		// The smart folder goes with the search DocumentFinder saved for it.
		[WebMethod]
		public void RemoveSmartFolder( int smartFolderId )
		{
			Demand( Operations.save_searches );
			lock ( Store.Sync )
			{
				Mine.SmartFolders.Remove( UserStore.Folder( Mine.SmartFolders, smartFolderId ) );
				Store.Data.SmartSearches.RemoveAll( s => s.Id == smartFolderId );
			}
		}

		[WebMethod]
		public void AddToTray( System.Guid selectionId )
		{
			Demand( Operations.use_tray );
			lock ( Store.Sync )
				Put( Mine.Tray, Selected( selectionId ) );
		}

		[WebMethod]
		public void RemoveFromTray( System.Guid selectionId )
		{
			Demand( Operations.use_tray );
			lock ( Store.Sync )
				Mine.Tray.RemoveAll( Selected( selectionId ).Contains );
		}

		[WebMethod]
		public void AddToVirtualFolder( System.Guid selectionId, int virtualFolderId )
		{
			Demand( Operations.use_virtual_folders );
			lock ( Store.Sync )
				Put( UserStore.Folder( Mine.VirtualFolders, virtualFolderId ).Documents, Selected( selectionId ) );
		}

		[WebMethod]
		public void RemoveFromVirtualFolder( System.Guid selectionId, int virtualFolderId )
		{
			Demand( Operations.use_virtual_folders );
			lock ( Store.Sync )
				UserStore.Folder( Mine.VirtualFolders, virtualFolderId ).Documents.RemoveAll( Selected( selectionId ).Contains );
		}

		// The virtual folder's documents join those already in the tray.
		[WebMethod]
		public void LoadVirtualFolderToTray( int virtualFolderId )
		{
			Demand( Operations.use_tray );
			lock ( Store.Sync )
				Put( Mine.Tray, UserStore.Folder( Mine.VirtualFolders, virtualFolderId ).Documents );
		}

		UserData Mine { get { return UserStore.Of( CurrentUser.Id ); } }

		static IEnumerable<UserFolder> Sorted( List<UserFolder> folders )
		{
			return folders.OrderBy( f => f.Name, System.StringComparer.CurrentCultureIgnoreCase );
		}

		// A new folder; ids are unique among all users' virtual and smart folders.
		static int Add( List<UserFolder> folders, string name )
		{
			UserFolder folder = new UserFolder { Id = Store.Data.NextId( Store.Data.UserData.Values.SelectMany( u => u.VirtualFolders.Concat( u.SmartFolders ) ), f => f.Id ), Name = name };
			folders.Add( folder );
			return folder.Id;
		}

		// The original documents of the selection's rows.
		static List<int> Selected( System.Guid selectionId )
		{
			return Catalog.Selection( selectionId ).Select( r => r.Original.Id ).Distinct().ToList();
		}

		static void Put( List<int> documents, IEnumerable<int> added )
		{
			documents.AddRange( added.Where( id => !documents.Contains( id ) ).ToList() );
		}
	}
}
