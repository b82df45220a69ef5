/*
 * Shows the document library as a WinForms tree and turns what the user does in it into events and
 * server calls. Root sections are built from service results, each gated by access checks, and
 * cabinets, drawers, folder groups and folders sit below the library roots. A drawer that is not
 * marked expanded gets a placeholder child, which is swapped for its real contents the first time
 * it is opened. Selection, right-click menus and drag-and-drop are reported to the host through
 * NodeSelected, SearchCommand, DropFiles and PreferencesCommand, and menu commands change the
 * structure and then rebuild part of the tree. Positions survive rebuilds as "Type,id/Type,id"
 * location strings, and expansion is saved to the server before each reload so refilled nodes come
 * back open.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using TORRIVAN.DocumentManagerService;
using TORRIVAN.LibraryStructureManagerService;
using TORRIVAN.DocumentFinderService;
using TORRIVAN.VirtualFolderManagerService;
using TORRIVAN.UserPreferencesService;

namespace TORRIVAN
{
/// <summary>
/// Every node keeps a NodeTag in Tag. Code throughout ignores nodes without one, and treats the
/// Expanding placeholder type as something that is not a real selection or location.
/// </summary>
public class LibraryTree : UserControl
{

	/// <summary>
	/// Read only in tree_MouseDown. While it is false, right-clicks select nothing and open no
	/// menu. As a bool field it starts false, so the host has to enable menus.
	/// </summary>
	private bool menuEnabled;
	/// <summary>
	/// Read only while nodes are being built, in FillLibrary and CreateFolders, so a change affects
	/// only later fills. When it is true, folders without CanAddEditDocument are left out, and so
	/// are cabinets (depth Cabinet) or drawers (depth Drawer) that cannot take children at the
	/// deepest requested level.
	/// </summary>
	private bool addDocumentMode;

	/// <summary>
	/// The node under the right-click while its menu is pending. A non-null value also stops
	/// tree_NodeMouseClick from reporting a selection, so the temporary right-click selection
	/// raises no NodeSelected.
	/// </summary>
	private TreeNode menuNode;
	/// <summary>
	/// The selection that was in place before the right-click. It is put back when the menu closes
	/// or when no menu applies.
	/// </summary>
	private TreeNode lastNode;

	/// <summary>
	/// The node that the last clicked menu item acts on. strip_Closed copies it from menuNode only
	/// when the menu closed through an item click, and it keeps that value until the next such
	/// close. Item handlers read it because menuNode has been cleared by then.
	/// </summary>
	private TreeNode itemNode;
	/// <summary>
	/// The node currently painted as the drop target by HighlightDropNode, or null when none is
	/// painted.
	/// </summary>
	private TreeNode dropNode;

	/// <summary>
	/// Static, so every LibraryTree shares one image list, built on first use by the ImageList
	/// property.
	/// </summary>
	private static ImageList imageList;

	/// <summary>
	/// Owns the context menus created in InitializeComponent, so Dispose releases them with it.
	/// </summary>
	private System.ComponentModel.IContainer components;
	private TreeView tree;
	/// <summary>
	/// There is one context menu per kind of node, and tree_MouseUp chooses among them by tag type.
	/// The Library and Archive roots share menuLibrary.
	/// </summary>
	private ContextMenuStrip menuVirtual;
	private ContextMenuStrip menuVirtualFolder;
	private ContextMenuStrip menuLibrary;
	private ContextMenuStrip menuCabinet;
	private ContextMenuStrip menuDrawer;
	private ContextMenuStrip menuCategory;
	private ContextMenuStrip menuFolder;
	private ToolStripMenuItem itemVirtualOpen;
	private ToolStripMenuItem itemVirtualAdd;
	private ToolStripMenuItem itemVirtualFolderOpen;
	private ToolStripMenuItem itemVirtualFolderLoad;
	private ToolStripMenuItem itemVirtualFolderRename;
	private ToolStripMenuItem itemVirtualFolderDelete;
	private ToolStripMenuItem itemLibraryOpen;
	private ToolStripMenuItem itemLibraryAddCabinet;
	private ToolStripMenuItem itemCabinetOpen;
	private ToolStripMenuItem itemCabinetProperties;
	private ToolStripMenuItem itemCabinetCategories;
	private ToolStripMenuItem itemCabinetAddDrawer;
	private ToolStripMenuItem itemCabinetCopy;
	private ToolStripMenuItem itemCabinetClone;
	private ToolStripMenuItem itemCabinetDelete;
	private ToolStripMenuItem itemDrawerOpen;
	private ToolStripMenuItem itemDrawerProperties;
	private ToolStripMenuItem itemDrawerAddFolder;
	private ToolStripMenuItem itemDrawerCopy;
	private ToolStripMenuItem itemDrawerClone;
	private ToolStripMenuItem itemDrawerDelete;
	private ToolStripMenuItem itemCategoryOpen;
	private ToolStripMenuItem itemCategoryAddFolder;
	private ToolStripMenuItem itemCategoryProperties;
	private ToolStripMenuItem itemCategoryCopy;
	private ToolStripMenuItem itemCategoryClone;
	private ToolStripMenuItem itemCategoryDelete;
	private ToolStripMenuItem itemFolderOpen;
	private ToolStripMenuItem itemFolderProperties;
	private ToolStripMenuItem itemFolderAlert;
	private ToolStripMenuItem itemFolderCopy;
	private ToolStripMenuItem itemFolderDelete;
	private ToolStripMenuItem itemCabinetSearch;
	private ToolStripMenuItem itemDrawerSearch;
	private ToolStripMenuItem itemCategorySearch;
	private ToolStripMenuItem itemFolderSearch;
	private ContextMenuStrip menuSmartFolder;
	private ToolStripMenuItem itemSmartFolderOpen;
	private ToolStripMenuItem itemSmartFolderRename;
	private ToolStripMenuItem itemSmartFolderDelete;
	private ToolStripMenuItem itemDrawerMove;
	private ToolStripMenuItem itemCategoryMove;
	private ToolStripMenuItem itemFolderMove;
	private ToolStripMenuItem itemVirtualReload;
	private ToolStripMenuItem itemLibraryReload;
	private ContextMenuStrip menuSearch;
	private ToolStripMenuItem itemSearchOpen;
	private ToolStripMenuItem itemSearchReload;
	private ToolStripMenuItem itemLibrarySearch;
	private ContextMenuStrip menuMyTelneTia;
	private ToolStripMenuItem itemPreferencesView;
	private ToolStripMenuItem itemPreferencesAlert;
	private ToolStripMenuItem itemPreferencesUser;

	public LibraryTree()
	{
		// Must run first, because it creates tree.
		InitializeComponent();

		tree.ImageList = ImageList;
		// Nodes that never set an ImageKey, such as Alerts, Reminders and the Expanding
		// placeholders, fall back to this "folder" image.
		tree.ImageKey = "folder";
		tree.SelectedImageKey = "folder";
	}

	public bool MenuEnabled
	{
		get
		{
			return this.menuEnabled;
		}
		set
		{
			this.menuEnabled = value;
		}
	}

	public bool AddDocumentMode
	{
		get
		{
			return this.addDocumentMode;
		}
		set
		{
			this.addDocumentMode = value;
		}
	}

	/// <summary>
	/// Removes nodes only. Expansion is not saved, and menuNode, lastNode and itemNode keep
	/// whatever they held.
	/// </summary>
	public void Clear()
	{
		tree.Nodes.Clear();
	}

	/// <summary>
	/// Rebuilds every root. The roots appear in the order they are added: Outbox, My TelneTia,
	/// Search, Virtual, Library, Archive. Outbox, Search and Virtual appear only with the matching
	/// permission, while the other three are always added.
	/// </summary>
	public void PopulateTree()
	{
		tree.Nodes.Clear();

		// The same pair of create permissions also gates local file drops in ProcessDragDrop and
		// the Recently Added node.
		if (Connection.CheckAccessAny(Common.Operations.create_document_electronic_document, Common.Operations.create_document_electronic_record))
		{
			PopulateDesktopNodes();
		}

		PopulateMyTelneTia();

		if (Connection.CheckAccess(Common.Operations.search))
		{
			PopulateSmartFolders();
		}

		if (Connection.CheckAccess(Common.Operations.use_virtual_folders))
		{
			PopulateVirtualFolders();
		}

		// NodeType.Folder asks FillLibrary for full depth. Any value other than Cabinet, Drawer or
		// Category behaves the same way.
		PopulateLibrary(NodeType.Folder);
		PopulateArchive(NodeType.Folder);

		// This runs last because it can only expand roots that already exist.
		LoadExpandedState();
	}

	/// <summary>
	/// Expands the top level only. Child nodes keep their own expanded or collapsed state.
	/// </summary>
	public void ExpandRootNodes()
	{
		foreach (TreeNode node in tree.Nodes)
		{
			node.Expand();
		}
	}

	/// <summary>
	/// Restores expansion for the root nodes only. Cabinets, categories and drawers come back
	/// expanded through the Expanded flags in the structures the service returns. A saved root id
	/// whose node was not built, for lack of permission, simply matches nothing.
	/// </summary>
	public void LoadExpandedState()
	{
		LibraryStructureManager service = new LibraryStructureManager();
		Connection.AuthenticateService(service);

		// Copied into a List so the Contains checks below can be used.
		List<int> idList = new List<int>(service.GetExpandedRoots());

		foreach (TreeNode node in tree.Nodes)
		{
			NodeTag tag = node.Tag as NodeTag;
			if (tag != null)
			{
				// These root ids must stay in step with the ids in SaveExpandedStateNodes: 1
				// MyTelneTia, 2 Search, 3 Virtual, 4 Library, 5 Archive.
				if ((tag.Type == NodeType.MyTelneTia && idList.Contains(1)) ||
					(tag.Type == NodeType.Search && idList.Contains(2)) ||
					(tag.Type == NodeType.Virtual && idList.Contains(3)) ||
					(tag.Type == NodeType.Library && idList.Contains(4)) ||
					(tag.Type == NodeType.Archive && idList.Contains(5)))
				{
					node.Expand();
				}
			}
		}
	}

	/// <summary>
	/// Sends the whole set of currently expanded nodes in one call. The reload methods call this
	/// before refilling, so the Expanded flags the server sends back match what the user had open.
	/// </summary>
	public void SaveExpandedState()
	{
		LibraryStructureManager service = new LibraryStructureManager();
		Connection.AuthenticateService(service);

		List<NodeInfo> nodeList = new List<NodeInfo>();

		SaveExpandedStateNodes(tree.Nodes, nodeList, 0);

		service.SaveExpandedNodes(nodeList.ToArray());
	}

	/// <summary>
	/// Walks the tree recursively but descends only into expanded nodes, so an expanded node inside
	/// a collapsed parent is never recorded. parentId is the tag id of the node one level up. Node
	/// types with no case here, such as folders and smart folders, add no entry but are still
	/// recursed into when expanded.
	/// </summary>
	private void SaveExpandedStateNodes(TreeNodeCollection nodes, List<NodeInfo> list, int parentId)
	{
		foreach (TreeNode node in nodes)
		{
			if (node.IsExpanded)
			{
				NodeTag tag = node.Tag as NodeTag;
				if (tag != null)
				{
					// Built for every expanded tagged node, but added to the list only by the
					// cases below.
					NodeInfo nodeInfo = new NodeInfo();

					switch (tag.Type)
					{
						case NodeType.MyTelneTia:
							nodeInfo.NodeType = NodeInfoType.Root;
							nodeInfo.NodeId = 1;
							list.Add(nodeInfo);
							break;

						case NodeType.Search:
							nodeInfo.NodeType = NodeInfoType.Root;
							nodeInfo.NodeId = 2;
							list.Add(nodeInfo);
							break;

						case NodeType.Virtual:
							nodeInfo.NodeType = NodeInfoType.Root;
							nodeInfo.NodeId = 3;
							list.Add(nodeInfo);
							break;

						case NodeType.Library:
							nodeInfo.NodeType = NodeInfoType.Root;
							nodeInfo.NodeId = 4;
							list.Add(nodeInfo);
							break;

						case NodeType.Archive:
							nodeInfo.NodeType = NodeInfoType.Root;
							nodeInfo.NodeId = 5;
							list.Add(nodeInfo);
							break;

						case NodeType.Cabinet:
							nodeInfo.NodeType = NodeInfoType.Cabinet;
							nodeInfo.NodeId = tag.Id;
							list.Add(nodeInfo);
							break;

						case NodeType.Drawer:
							nodeInfo.NodeType = NodeInfoType.Drawer;
							nodeInfo.NodeId = tag.Id;
							list.Add(nodeInfo);
							break;

						// A category is saved by the id of the node above it plus its own id,
						// because the same category id can appear under several drawers.
						// FillLibrary at Category depth puts a cabinet's categories under each of
						// its drawers. For example, category 4 expanded under drawer 7 is saved as
						// NodeId 7 and NodeSubId 4.
						case NodeType.Category:
							nodeInfo.NodeType = NodeInfoType.Category;
							nodeInfo.NodeId = parentId;
							nodeInfo.NodeSubId = tag.Id;
							list.Add(nodeInfo);
							break;
					}

					// Recurses with this node's id, which becomes the parentId of the nodes below.
					if (node.Nodes.Count > 0)
					{
						SaveExpandedStateNodes(node.Nodes, list, tag.Id);
					}
				}
			}
		}
	}

	/// <summary>
	/// Carries the selected node's tag type and id, its display text as Name, and Path from
	/// GetNodePath, which is null for a root. When the selection is cleared, NotifySelection sends
	/// Type None, Id 0 and null strings.
	/// </summary>
	public class NodeSelectedEventArgs : EventArgs
	{
		private NodeType type;
		private int id;
		private string name;
		private string path;

		public NodeSelectedEventArgs(NodeType type, int id, string name, string path)
		{
			this.type = type;
			this.id = id;
			this.name = name;
			this.path = path;
		}

		public NodeType Type
		{
			get
			{
				return this.type;
			}
			set
			{
				this.type = value;
			}
		}

		public int Id
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public string Path
		{
			get
			{
				return this.path;
			}
			set
			{
				this.path = value;
			}
		}
	}

	public event EventHandler<NodeSelectedEventArgs> NodeSelected;
	/// <summary>
	/// Raises the event synchronously, and only when there are subscribers.
	/// </summary>
	protected void OnNodeSelected(object sender, NodeSelectedEventArgs e)
	{
		if (NodeSelected != null)
		{
			NodeSelected(sender, e);
		}
	}

	/// <summary>
	/// Adds the single Outbox root. ProcessDragDrop accepts outbox file lists and local files on
	/// it.
	/// </summary>
	private void PopulateDesktopNodes()
	{
		TreeNode treeNode = new TreeNode("Outbox (Send to Library)");
		treeNode.ImageKey = treeNode.SelectedImageKey = "sending";
		treeNode.Tag = new NodeTag(NodeType.Outbox);
		tree.Nodes.Add(treeNode);
	}

	/// <summary>
	/// Adds the My TelneTia root and its fixed children, some of them gated by permissions. Each
	/// child is identified only by its NodeType, which MakeMyTelneTiaLocation builds paths for.
	/// </summary>
	public void PopulateMyTelneTia()
	{
		TreeNode treeNode = new TreeNode("My TelneTia");
		treeNode.ImageKey = treeNode.SelectedImageKey = "my_telnetia";
		treeNode.Tag = new NodeTag(NodeType.MyTelneTia);

		tree.Nodes.Add(treeNode);

		if (!Connection.CheckAccess(Common.Operations.set_custom_view))
		{
			// Items[0] is itemPreferencesView, following the AddRange order in
			// InitializeComponent.
			menuMyTelneTia.Items[0].Visible = false;
		}

		TreeNode subNode = new TreeNode("Request a Document ID");
		subNode.ImageKey = subNode.SelectedImageKey = "my_folder";
		subNode.Tag = new NodeTag(NodeType.RequestId);
		treeNode.Nodes.Add(subNode);

		subNode = new TreeNode("My Favorites");
		subNode.ImageKey = subNode.SelectedImageKey = "my_favourites";
		subNode.Tag = new NodeTag(NodeType.Favourites);
		treeNode.Nodes.Add(subNode);

		if (Connection.CheckAccessAny(Common.Operations.check_out_in_a_document_version_electronic_document, Common.Operations.check_out_in_a_document_version_offline_document))
		{
			subNode = new TreeNode("Checked Out Documents");
			subNode.ImageKey = subNode.SelectedImageKey = "my_folder";
			subNode.Tag = new NodeTag(NodeType.CheckedOut);
			treeNode.Nodes.Add(subNode);
		}

		// Alerts and Reminders set no image, so they show the tree's default "folder" image.
		subNode = new TreeNode("Document Alerts");
		subNode.Tag = new NodeTag(NodeType.Alerts);
		treeNode.Nodes.Add(subNode);

		subNode = new TreeNode("Document Reminders");
		subNode.Tag = new NodeTag(NodeType.Reminders);
		treeNode.Nodes.Add(subNode);

		subNode = new TreeNode("Recently Accessed");
		subNode.ImageKey = subNode.SelectedImageKey = "my_folder";
		subNode.Tag = new NodeTag(NodeType.RecentlyAccessed);
		treeNode.Nodes.Add(subNode);

		if (Connection.CheckAccessAny(Common.Operations.create_document_electronic_document, Common.Operations.create_document_electronic_record))
		{
			subNode = new TreeNode("Recently Added");
			subNode.ImageKey = subNode.SelectedImageKey = "my_folder";
			subNode.Tag = new NodeTag(NodeType.RecentlyAdded);
			treeNode.Nodes.Add(subNode);
		}
	}

	/// <summary>
	/// The root is added whenever this is called. Its saved-search children are loaded only with
	/// the save_searches permission.
	/// </summary>
	public void PopulateSmartFolders()
	{
		TreeNode treeNode = new TreeNode("Search & Smart Folders");
		treeNode.ImageKey = treeNode.SelectedImageKey = "smart_folder_root";
		treeNode.Tag = new NodeTag(NodeType.Search);

		tree.Nodes.Add(treeNode);

		if (Connection.CheckAccess(Common.Operations.save_searches))
		{
			FillSmartFolders(treeNode);
		}
	}

	public void PopulateVirtualFolders()
	{
		TreeNode treeNode = new TreeNode("My Virtual Folders");
		treeNode.ImageKey = treeNode.SelectedImageKey = "virtual_folder_root";
		treeNode.Tag = new NodeTag(NodeType.Virtual);

		tree.Nodes.Add(treeNode);

		FillVirtualFolders(treeNode);
	}

	/// <summary>
	/// Captures the selection as a location before clearing, because cleared nodes can no longer be
	/// located. GotoLocation then reselects it and raises NodeSelected. If the selected folder no
	/// longer exists, FindLocation fails and the selection is cleared with a None notification.
	/// Only the first Virtual root found is rebuilt.
	/// </summary>
	public void ReloadVirtualFolders()
	{
		foreach (TreeNode node in tree.Nodes)
		{
			NodeTag tag = node.Tag as NodeTag;
			if (tag != null && tag.Type == NodeType.Virtual)
			{
				string location = this.SelectedNodeLocation;
				node.Nodes.Clear();
				FillVirtualFolders(node);
				GotoLocation(location);
				break;
			}
		}
	}

	public void ReloadSmartFolders()
	{
		foreach (TreeNode node in tree.Nodes)
		{
			NodeTag tag = node.Tag as NodeTag;
			if (tag != null && tag.Type == NodeType.Search)
			{
				string location = this.SelectedNodeLocation;
				node.Nodes.Clear();
				FillSmartFolders(node);
				GotoLocation(location);
				break;
			}
		}
	}

	/// <summary>
	/// One service call, with one node per returned folder in the order the service gives them. The
	/// folder id goes into the tag for the rename, delete and load handlers.
	/// </summary>
	private void FillVirtualFolders(TreeNode parent)
	{
		VirtualFolderManager service = new VirtualFolderManager();
		Connection.AuthenticateService(service);

		VirtualFolder[] folders = service.GetVirtualFoldersForUser();
		foreach (VirtualFolder folder in folders)
		{
			TreeNode treeNode = new TreeNode(folder.Name);
			treeNode.ImageKey = treeNode.SelectedImageKey = "virtual_folder";
			treeNode.Tag = new NodeTag(NodeType.VirtualFolder, folder.VirtualFolderId);
			parent.Nodes.Add(treeNode);
		}
	}

	private void FillSmartFolders(TreeNode parent)
	{
		VirtualFolderManager service = new VirtualFolderManager();
		Connection.AuthenticateService(service);

		SmartFolder[] folders = service.GetSmartFoldersForUser();
		foreach (SmartFolder folder in folders)
		{
			TreeNode treeNode = new TreeNode(folder.Name);
			treeNode.ImageKey = treeNode.SelectedImageKey = "smart_folder";
			treeNode.Tag = new NodeTag(NodeType.SmartFolder, folder.SmartFolderId);
			parent.Nodes.Add(treeNode);
		}
	}

	/// <summary>
	/// Adds the Library root and forwards depth to FillLibrary, which decides how many levels to
	/// build.
	/// </summary>
	public void PopulateLibrary(NodeType depth)
	{
		TreeNode treeNode = new TreeNode("Library");
		treeNode.ImageKey = treeNode.SelectedImageKey = "library_root";
		treeNode.Tag = new NodeTag(NodeType.Library);

		tree.Nodes.Add(treeNode);

		FillLibrary(treeNode, false, depth);
	}

	public void PopulateArchive(NodeType depth)
	{
		TreeNode treeNode = new TreeNode("Library Archive");
		treeNode.ImageKey = treeNode.SelectedImageKey = "library_archive_root";
		treeNode.Tag = new NodeTag(NodeType.Archive);

		tree.Nodes.Add(treeNode);

		FillLibrary(treeNode, true, depth);
	}

	/// <summary>
	/// The depth argument decides how far down to build. Cabinet stops at cabinets, and Drawer
	/// stops at drawers. Category puts each cabinet's categories under every one of its drawers,
	/// without folders. Any other value builds drawers fully, or with a placeholder to be filled
	/// later. Each tag copies the Can/Show permission flags from the service object, and the menu
	/// Opening handlers turn those flags into enabled and visible items.
	/// </summary>
	private void FillLibrary(TreeNode parent, bool isArchive, NodeType depth)
	{
		LibraryStructureManager service = new LibraryStructureManager();
		Connection.AuthenticateService(service);

		Cabinet[] cabinets;

		if (isArchive)
		{
			cabinets = service.GetArchiveTreeStructure();
		}
		else
		{
			cabinets = service.GetTreeStructure();
		}

		foreach (Cabinet cabinet in cabinets)
		{
			TreeNode cabinetNode = new TreeNode(cabinet.CabinetName);
			cabinetNode.ImageKey = cabinetNode.SelectedImageKey = "cabinet";
			NodeTag cabinetTag = new NodeTag(NodeType.Cabinet, cabinet.CabinetId);
			cabinetTag.CanEdit = cabinet.CanEdit; cabinetTag.ShowEdit = cabinet.ShowEdit;
			cabinetTag.CanDelete = cabinet.CanDelete; cabinetTag.ShowDelete = cabinet.ShowDelete;
			cabinetTag.CanAddChild = cabinet.CanAddDrawer; cabinetTag.ShowAddChild = cabinet.ShowAddDrawer;
			cabinetTag.CanCopy = cabinet.CanCopy; cabinetTag.ShowCopy = cabinet.ShowCopy;
			cabinetTag.CanClone = cabinet.CanClone; cabinetTag.ShowClone = cabinet.ShowClone;
			cabinetNode.Tag = cabinetTag;

			// The add-document filter applies only when cabinets are the deepest level. For
			// example, at depth Cabinet with addDocumentMode set, a cabinet with CanAddDrawer
			// false is skipped, but the same cabinet is shown at depth Drawer.
			if ((depth != NodeType.Cabinet) || (this.addDocumentMode == false) || cabinetTag.CanAddChild)
			{
				parent.Nodes.Add(cabinetNode);

				if (depth != NodeType.Cabinet)
				{
					// Fetched once per cabinet and reused for each of its drawers. It stays null
					// unless depth is Category, and it is read only in that branch.
					Category[] categories = null;
					if (depth == NodeType.Category)
					{
						categories = service.GetCategoriesForCabinet(cabinet.CabinetId);
					}

					foreach (Drawer drawer in cabinet.Drawers)
					{
						TreeNode drawerNode = new TreeNode(drawer.DrawerName);
						drawerNode.ImageKey = drawerNode.SelectedImageKey = "drawer";
						NodeTag drawerTag = new NodeTag(NodeType.Drawer, drawer.DrawerId);

						drawerTag.CanEdit = drawer.CanEdit; drawerTag.ShowEdit = drawer.ShowEdit;
						drawerTag.CanDelete = drawer.CanDelete; drawerTag.ShowDelete = drawer.ShowDelete;
						drawerTag.CanAddChild = drawer.CanAddFolder; drawerTag.ShowAddChild = drawer.ShowAddFolder;
						drawerTag.CanCopy = drawer.CanCopy; drawerTag.ShowCopy = drawer.ShowCopy;
						drawerTag.CanClone = drawer.CanClone; drawerTag.ShowClone = drawer.ShowClone;
						drawerTag.CanMove = drawer.CanMove; drawerTag.ShowMove = drawer.ShowMove;

						drawerNode.Tag = drawerTag;

						if ((depth != NodeType.Drawer) || (this.addDocumentMode == false) || drawerTag.CanAddChild)
						{
							cabinetNode.Nodes.Add(drawerNode);

							if (depth != NodeType.Drawer)
							{
								if (depth == NodeType.Category)
								{
									foreach (Category category in categories)
									{
										TreeNode categoryNode = new TreeNode(category.CategoryName);
										categoryNode.ImageKey = categoryNode.SelectedImageKey = "folder_group";
										// These category nodes carry only their type and id, so
										// every permission flag on their tags is left at its
										// default.
										categoryNode.Tag = new NodeTag(NodeType.Category, category.CategoryId);

										drawerNode.Nodes.Add(categoryNode);
									}
								}
								else if (drawer.Expanded)
								{
									FillDrawer(drawerNode, service.GetDrawerStructure(drawer.DrawerId));
									drawerNode.Expand();
								}
								else
								{
									// The placeholder gives the drawer an expand glyph without
									// fetching its contents. tree_AfterExpand replaces it on the
									// first expand. Its Expanding type makes selection, location
									// and id lookups skip it.
									TreeNode placeHolderNode = new TreeNode("Expanding...");
									placeHolderNode.Tag = new NodeTag(NodeType.Expanding);
									drawerNode.Nodes.Add(placeHolderNode);
								}
							}
						}
					}

					// Expanded only after its drawers have been added under it.
					if (cabinet.Expanded)
					{
						cabinetNode.Expand();
					}
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds one drawer without remapping the selection.
	/// </summary>
	public void ReloadDrawer(int cabinetId, int drawerId)
	{
		ReloadDrawer(cabinetId, drawerId, null, null);
	}

	/// <summary>
	/// Rebuilds only the matching drawer's children, searching under both the Library and Archive
	/// roots and stopping at the first match. If nothing matches, only SaveExpandedState has run.
	/// When the selection equals oldLocation it is swapped for newLocation. For example, a folder
	/// moved out of category 4 goes from ".../Drawer,7/Category,4/Folder,31" to
	/// ".../Drawer,7/Folder,31".
	/// </summary>
	private void ReloadDrawer(int cabinetId, int drawerId, string oldLocation, string newLocation)
	{
		// Saved first so that any Expanded flags in the refetched structure match the screen.
		SaveExpandedState();

		foreach (TreeNode rootNode in tree.Nodes)
		{
			NodeTag rootTag = rootNode.Tag as NodeTag;
			if (rootTag != null)
			{
				if (rootTag.Type == NodeType.Library || rootTag.Type == NodeType.Archive)
				{
					foreach (TreeNode cabinetNode in rootNode.Nodes)
					{
						NodeTag cabinetTag = cabinetNode.Tag as NodeTag;
						if (cabinetTag != null && cabinetTag.Type == NodeType.Cabinet && cabinetTag.Id == cabinetId)
						{
							foreach (TreeNode drawerNode in cabinetNode.Nodes)
							{
								NodeTag drawerTag = drawerNode.Tag as NodeTag;
								if (drawerTag != null && drawerTag.Type == NodeType.Drawer && drawerTag.Id == drawerId)
								{
									string location = this.SelectedNodeLocation;
									if (oldLocation != null && location != null && location == oldLocation)
									{
										location = newLocation;
									}

									// This also removes any placeholder, so the drawer is filled
									// right away even if it was never opened.
									drawerNode.Nodes.Clear();

									LibraryStructureManager service = new LibraryStructureManager();
									Connection.AuthenticateService(service);
									FillDrawer(drawerNode, service.GetDrawerStructure(drawerId));

									// GotoLocation expands each node along the path, so the
									// reselected node is visible after the rebuild.
									GotoLocation(location);
									return;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Saves expansion, rebuilds the Library root's children at full depth, and reselects the
	/// previous location. The root node itself is kept, so references to it stay valid.
	/// </summary>
	public void ReloadLibrary()
	{
		SaveExpandedState();

		foreach (TreeNode node in tree.Nodes)
		{
			NodeTag tag = node.Tag as NodeTag;
			if (tag != null && tag.Type == NodeType.Library)
			{
				string location = this.SelectedNodeLocation;
				node.Nodes.Clear();
				FillLibrary(node, false, NodeType.Folder);
				GotoLocation(location);
			}
		}
	}

	/// <summary>
	/// Does the same as ReloadLibrary for the Archive root, using the archive structure.
	/// </summary>
	public void ReloadArchive()
	{
		SaveExpandedState();

		foreach (TreeNode node in tree.Nodes)
		{
			NodeTag tag = node.Tag as NodeTag;
			if (tag != null && tag.Type == NodeType.Archive)
			{
				string location = this.SelectedNodeLocation;
				node.Nodes.Clear();
				FillLibrary(node, true, NodeType.Folder);
				GotoLocation(location);
			}
		}
	}

	/// <summary>
	/// Adds the categories first, each with its own folders, and then the folders that sit directly
	/// in the drawer. Folder groups therefore list before loose folders.
	/// </summary>
	private void FillDrawer(TreeNode drawerNode, Drawer drawerFilled)
	{
		foreach (Category category in drawerFilled.Categories)
		{
			TreeNode categoryNode = new TreeNode(category.CategoryName);
			categoryNode.ImageKey = categoryNode.SelectedImageKey = "folder_group";

			NodeTag categoryTag = new NodeTag(NodeType.Category, category.CategoryId);
			categoryTag.CanEdit = category.CanEdit; categoryTag.ShowEdit = category.ShowEdit;
			categoryTag.CanDelete = category.CanDelete; categoryTag.ShowDelete = category.ShowDelete;
			categoryTag.CanAddChild = category.CanAddFolder; categoryTag.ShowAddChild = category.ShowAddFolder;
			categoryTag.CanCopy = category.CanCopy; categoryTag.ShowCopy = category.ShowCopy;
			categoryTag.CanClone = category.CanClone; categoryTag.ShowClone = category.ShowClone;
			categoryTag.CanMove = category.CanMove; categoryTag.ShowMove = category.ShowMove;
			categoryNode.Tag = categoryTag; 

			drawerNode.Nodes.Add(categoryNode);
			CreateFolders(categoryNode, category.Folders);

			// The category is expanded after its folders are added, following the server's flag.
			if (category.Expanded)
			{
				categoryNode.Expand();
			}
		}

		CreateFolders(drawerNode, drawerFilled.Folders);
	}

	/// <summary>
	/// Picks the image from two flags. Read-only with alert gives folder_ro_alert, read-only alone
	/// gives folder_ro, alert alone gives folder_alert, and otherwise folder. itemFolderAlert_Click
	/// switches between these same key pairs. The tag also keeps CanAddEditDocument, which the
	/// selection property and the drop rules read.
	/// </summary>
	private void CreateFolders(TreeNode parentNode, Folder[] folders)
	{
		foreach (Folder folder in folders)
		{
			TreeNode folderNode = new TreeNode(folder.FolderName);

			if (folder.IsReadOnly)
			{
				if (folder.AlertMeOfChanges)
				{
					folderNode.ImageKey = folderNode.SelectedImageKey = "folder_ro_alert";
				}
				else
				{
					folderNode.ImageKey = folderNode.SelectedImageKey = "folder_ro";
				}
			}
			else if (folder.AlertMeOfChanges)
			{
				folderNode.ImageKey = folderNode.SelectedImageKey = "folder_alert";
			}
			else
			{
				folderNode.ImageKey = folderNode.SelectedImageKey = "folder";
			}

			NodeTag folderTag = new NodeTag(NodeType.Folder, folder.FolderId);
			folderTag.CanEdit = folder.CanEdit; folderTag.ShowEdit = folder.ShowEdit;
			folderTag.CanDelete = folder.CanDelete; folderTag.ShowDelete = folder.ShowDelete;
			folderTag.CanCopy = folder.CanCopy; folderTag.ShowCopy = folder.ShowCopy;
			folderTag.CanMove = folder.CanMove; folderTag.ShowMove = folder.ShowMove;
			folderTag.AlertMeOfChanges = folder.AlertMeOfChanges;
			folderTag.CanAddEditDocument = folder.CanAddModifyDocument;
			folderNode.Tag = folderTag;

			// The node and its tag are built either way, but in add-document mode the node is
			// attached only if documents can be added to the folder.
			if ((this.addDocumentMode == false) || folderTag.CanAddEditDocument)
			{
				parentNode.Nodes.Add(folderNode);
			}
		}
	}

	private void tree_AfterSelect(object sender, TreeViewEventArgs e)
	{
	}

	/// <summary>
	/// Reports a selection only for clicks on the label or image. Clicks on the expand glyph or
	/// blank space do not count, and neither do clicks while a context menu is pending.
	/// NotifySelection is otherwise reached only through GotoLocation.
	/// </summary>
	private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
	{
		if (e.Node != null && menuNode == null)
		{
			TreeViewHitTestInfo info = tree.HitTest(e.X, e.Y);
			if (info.Location == TreeViewHitTestLocations.Label || info.Location == TreeViewHitTestLocations.Image)
			{
				tree.SelectedNode = e.Node;
				NotifySelection(e.Node);
			}
		}
	}

	/// <summary>
	/// A null node produces a None notification. A placeholder or untagged node produces no event
	/// at all.
	/// </summary>
	private void NotifySelection(TreeNode node)
	{
		if (node != null)
		{
			NodeTag tag = node.Tag as NodeTag;
			if (tag != null && tag.Type != NodeType.Expanding)
			{
				string name = node.Text;
				string path = GetNodePath(node);

				OnNodeSelected(this, new NodeSelectedEventArgs(tag.Type, tag.Id, name, path));
			}
		}
		else
		{
			OnNodeSelected(this, new NodeSelectedEventArgs(NodeType.None, 0, null, null));
		}
	}

	/// <summary>
	/// Returns None when nothing is selected or when the selection is an untagged or placeholder
	/// node.
	/// </summary>
	public NodeType SelectedNodeType
	{
		get
		{
			TreeNode node = tree.SelectedNode;

			if (node != null)
			{
				NodeTag tag = node.Tag as NodeTag;
				if (tag != null && tag.Type != NodeType.Expanding)
				{
					return tag.Type;
				}
			}

			return NodeType.None;
		}
	}

	/// <summary>
	/// Returns 0 in the same cases in which SelectedNodeType returns None.
	/// </summary>
	public int SelectedNodeId
	{
		get
		{
			TreeNode node = tree.SelectedNode;

			if (node != null)
			{
				NodeTag tag = node.Tag as NodeTag;
				if (tag != null && tag.Type != NodeType.Expanding)
				{
					return tag.Id;
				}
			}

			return 0;
		}
	}

	public string SelectedNodeName
	{
		get
		{
			TreeNode node = tree.SelectedNode;

			if (node != null)
			{
				NodeTag tag = node.Tag as NodeTag;
				if (tag != null && tag.Type != NodeType.Expanding)
				{
					return node.Text;
				}
			}

			return null;
		}
	}

	/// <summary>
	/// Joins the node texts from just below the root down to the node. For example, Library &gt;
	/// "Finance" &gt; "2020" &gt; "Invoices" gives "Finance / 2020 / Invoices". A child of a root
	/// gives just its own text, and a root or null gives null.
	/// </summary>
	private string GetNodePath(TreeNode node)
	{
		// do not show root node in path

		if (node != null && node.Parent != null)
		{
			string path = node.Text;

			while (node.Parent.Parent != null)
			{
				node = node.Parent;
				path = node.Text + " / " + path;
			}

			return path;
		}

		return null;
	}

	public string SelectedNodePath
	{
		get
		{
			return GetNodePath(tree.SelectedNode);
		}
	}

	/// <summary>
	/// Returns the id of the immediate parent only, so a folder directly in a drawer gives the
	/// drawer id and one in a category gives the category id. It returns 0 for a root, for no
	/// selection, or for a parent with no usable tag. GetItemId returns -1 in such cases instead.
	/// </summary>
	public int ParentNodeId
	{
		get
		{
			TreeNode node = tree.SelectedNode;

			if (node != null)
			{
				TreeNode parentNode = node.Parent;
				if (parentNode != null)
				{
					NodeTag tag = parentNode.Tag as NodeTag;
					if (tag != null && tag.Type != NodeType.Expanding)
					{
						return tag.Id;
					}
				}
			}

			return 0;
		}
	}

	/// <summary>
	/// True only when the selection is a folder whose tag allows adding or editing documents. Every
	/// other node type gives false.
	/// </summary>
	public bool CanAddEditDocument
	{
		get
		{
			TreeNode node = tree.SelectedNode;

			if (node != null)
			{
				NodeTag tag = node.Tag as NodeTag;
				if (tag != null && tag.Type == NodeType.Folder)
				{
					return tag.CanAddEditDocument;
				}
			}

			return false;
		}
	}

	/// <summary>
	/// Acts only when the first child is the Expanding placeholder and the expanded node is a
	/// drawer. Each drawer is therefore fetched once, and later expands find real children and do
	/// nothing.
	/// </summary>
	private void tree_AfterExpand(object sender, TreeViewEventArgs e)
	{
		TreeNode firstNode = e.Node.FirstNode;
		if (firstNode != null)
		{
			NodeTag firstTag = firstNode.Tag as NodeTag;
			if (firstTag != null)
			{
				if (firstTag.Type == NodeType.Expanding)
				{
					NodeTag expandedTag = e.Node.Tag as NodeTag;
					if (expandedTag != null)
					{
						if (expandedTag.Type == NodeType.Drawer)
						{
							TreeNode drawerNode = e.Node;
							// Clearing first removes the placeholder, so it does not stay
							// alongside the real contents.
							drawerNode.Nodes.Clear();

							LibraryStructureManager service = new LibraryStructureManager();
							Connection.AuthenticateService(service);

							Cursor.Current = Cursors.WaitCursor;
							FillDrawer(drawerNode, service.GetDrawerStructure(expandedTag.Id));
							Cursor.Current = Cursors.Default;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// First undoes any leftover menu state by restoring the earlier selection. On a right press
	/// over a label or image it then records the current selection and selects the target node, so
	/// the user can see which node the menu is for.
	/// </summary>
	private void tree_MouseDown(object sender, MouseEventArgs e)
	{
		if (menuNode != null)
		{
			tree.SelectedNode = lastNode;
			lastNode = null;
			menuNode = null;
		}

		if (e.Button == MouseButtons.Right && this.menuEnabled)
		{
			TreeViewHitTestInfo info = tree.HitTest(e.X, e.Y);
			if (info.Location == TreeViewHitTestLocations.Label || info.Location == TreeViewHitTestLocations.Image)
			{
				lastNode = tree.SelectedNode;
				menuNode = info.Node;
				tree.SelectedNode = info.Node;
			}
		}
	}

	/// <summary>
	/// Chooses the menu by tag type. Nodes without a menu, such as Outbox, the My TelneTia children
	/// and placeholders, have their temporary selection undone here at once.
	/// </summary>
	private void tree_MouseUp(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Right && menuNode != null)
		{
			ContextMenuStrip menu = null;
			NodeTag tag = menuNode.Tag as NodeTag;

			if (tag != null)
			{
				switch (tag.Type)
				{
					case NodeType.MyTelneTia:
						menu = menuMyTelneTia;
						break;

					case NodeType.Search:
						menu = menuSearch;
						break;

					case NodeType.SmartFolder:
						menu = menuSmartFolder;
						break;

					case NodeType.Virtual:
						menu = menuVirtual;
						break;

					case NodeType.VirtualFolder:
						menu = menuVirtualFolder;
						break;

					case NodeType.Library:
						menu = menuLibrary;
						break;

					// The Archive root shares the Library menu. The handlers tell the two apart
					// through IsArchiveNode or the tag type.
					case NodeType.Archive:
						menu = menuLibrary;
						break;

					case NodeType.Cabinet:
						menu = menuCabinet;
						break;

					case NodeType.Drawer:
						menu = menuDrawer;
						break;

					case NodeType.Category:
						menu = menuCategory;
						break;

					case NodeType.Folder:
						menu = menuFolder;
						break;
				}
			}

			if (menu != null)
			{
				menu.Show(tree, e.X, e.Y);
			}
			else
			{
				tree.SelectedNode = lastNode;
				lastNode = null;
				menuNode = null;
			}
		}
	}

	/// <summary>
	/// Wired to the Closed event of every menu. It hands the node to itemNode only when an item was
	/// clicked, and always puts the earlier selection back.
	/// </summary>
	private void strip_Closed(object sender, ToolStripDropDownClosedEventArgs e)
	{
		if (this.menuNode != null)
		{
			if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
			{
				this.itemNode = this.menuNode;
			}

			tree.SelectedNode = this.lastNode;
			this.lastNode = null;
			this.menuNode = null;
		}
	}

	private void itemVirtualOpen_Click(object sender, EventArgs e)
	{
		this.itemNode.Expand();
	}

	/// <summary>
	/// A null name opens the form for a new folder. Only the name is sent, and the list is
	/// refetched so the new folder appears.
	/// </summary>
	private void itemVirtualAdd_Click(object sender, EventArgs e)
	{
		VirtualFolderForm form = new VirtualFolderForm(null, false);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			VirtualFolderManager service = new VirtualFolderManager();
			Connection.AuthenticateService(service);

			VirtualFolder folder = new VirtualFolder();
			folder.Name = form.FolderName;
			service.AddVirtualFolder(folder);

			ReloadVirtualFolders();

			Cursor.Current = Cursors.Default;
		}
	}

	/// <summary>
	/// The selection was put back when the menu closed, so this reselects the clicked folder
	/// through its location and raises NodeSelected.
	/// </summary>
	private void itemVirtualFolderOpen_Click(object sender, EventArgs e)
	{
		GotoLocation(GetNodeLocation(this.itemNode));
	}

	private void itemVirtualFolderLoad_Click(object sender, EventArgs ev)
	{
		MainForm.Instance.LoadVirtualFolder(((NodeTag)this.itemNode.Tag).Id);
	}

	private void itemVirtualFolderRename_Click(object sender, EventArgs e)
	{
		// Opens the form with the current name. The false flag is the same one used for virtual
		// folders here, while itemSmartFolderRename_Click passes true.
		VirtualFolderForm form = new VirtualFolderForm(this.itemNode.Text, false);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			VirtualFolderManager service = new VirtualFolderManager();
			Connection.AuthenticateService(service);

			VirtualFolder folder = new VirtualFolder();
			folder.VirtualFolderId = ((NodeTag)this.itemNode.Tag).Id;
			folder.Name = form.FolderName;
			service.UpdateVirtualFolder(folder);

			ReloadVirtualFolders();

			Cursor.Current = Cursors.Default;
		}
	}

	/// <summary>
	/// Asks for confirmation before the only removal call. It does not use the try-then-confirm
	/// pattern of the library deletes.
	/// </summary>
	private void itemVirtualFolderDelete_Click(object sender, EventArgs ev)
	{
		if (MessageBox.Show("You are about to delete a Virtual Folder. This action cannot be un-done. Do you wish to proceed?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			VirtualFolderManager service = new VirtualFolderManager();
			Connection.AuthenticateService(service);
			service.RemoveVirtualFolder(((NodeTag)this.itemNode.Tag).Id);

			ReloadVirtualFolders();

			Cursor.Current = Cursors.Default;
		}
	}

	private void itemLibraryOpen_Click(object sender, EventArgs e)
	{
		this.itemNode.Expand();
	}

	/// <summary>
	/// Chooses the Library or Archive side from where the menu was opened. The root node survives
	/// the reload, because only its children are cleared, so itemNode can still be expanded
	/// afterwards.
	/// </summary>
	private void itemLibraryAddCabinet_Click(object sender, EventArgs e)
	{
		bool isArchive = IsArchiveNode(this.itemNode);

		CabinetPropertiesForm form = new CabinetPropertiesForm(isArchive);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			if (isArchive)
			{
				ReloadArchive();
			}
			else
			{
				ReloadLibrary();
			}

			this.itemNode.Expand();
		}
	}

	private void itemCabinetOpen_Click(object sender, EventArgs e)
	{
		this.itemNode.Expand();
	}

	private void itemCabinetProperties_Click(object sender, EventArgs e)
	{
		int cabinetId = GetItemId(this.itemNode, NodeType.Cabinet);

		CabinetPropertiesForm form = new CabinetPropertiesForm(cabinetId);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			ReloadLibrary();
		}
	}

	/// <summary>
	/// The form is shown whatever its result. The library is reloaded only if the form reports a
	/// change.
	/// </summary>
	private void itemCabinetCategories_Click(object sender, EventArgs e)
	{
		int cabinetId = GetItemId(this.itemNode, NodeType.Cabinet);

		ManageCategoriesForm form = new ManageCategoriesForm(cabinetId);
		form.Owner = MainForm.Instance;
		form.ShowDialog();

		if (form.Modified)
		{
			ReloadLibrary();
		}
	}

	/// <summary>
	/// -1 as the drawer id tells the form to add a drawer rather than edit one. The cabinet node is
	/// rebuilt by the reload, so it is found again by location instead of through itemNode.
	/// </summary>
	private void itemCabinetAddDrawer_Click(object sender, EventArgs e)
	{
		int cabinetId = GetItemId(this.itemNode, NodeType.Cabinet);
		bool isArchive = IsArchiveNode(this.itemNode);

		DrawerPropertiesForm form = new DrawerPropertiesForm(cabinetId, -1);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			if (isArchive)
			{
				ReloadArchive();
			}
			else
			{
				ReloadLibrary();
			}

			ExpandLocation(MakeLocation(cabinetId, -1, -1, -1));
		}
	}

	private void itemCabinetCopy_Click(object sender, EventArgs e)
	{
		int sourceCabinetId = GetItemId(this.itemNode, NodeType.Cabinet);

		// The current cabinet name is passed to the form, and the name the user chooses comes back
		// as DestName.
		CopyCabinetForm form = new CopyCabinetForm(CopyCabinetForm.Operation.Copy, this.itemNode.Text);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			LibraryStructureManager service = new LibraryStructureManager();
			Connection.AuthenticateService(service);
			service.CopyCabinet(sourceCabinetId, form.DestName);

			ReloadLibrary();

			Cursor.Current = Cursors.Default;
		}
	}

	private void itemCabinetClone_Click(object sender, EventArgs e)
	{
		int sourceCabinetId = GetItemId(this.itemNode, NodeType.Cabinet);
		bool isArchive = IsArchiveNode(this.itemNode);

		CopyCabinetForm form = new CopyCabinetForm(CopyCabinetForm.Operation.Clone, this.itemNode.Text);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			LibraryStructureManager service = new LibraryStructureManager();
			Connection.AuthenticateService(service);
			service.CloneCabinet(sourceCabinetId, form.DestName);

			if (isArchive)
			{
				ReloadArchive();
			}
			else
			{
				ReloadLibrary();
			}

			Cursor.Current = Cursors.Default;
		}
	}

	/// <summary>
	/// First tries to remove the cabinet with false. Any exception is taken as the signal to warn
	/// the user, and the call is repeated with true only after they confirm. Cancelling leaves the
	/// tree as it is. An exception from the second call is not caught. The drawer, folder group and
	/// folder deletes follow the same pattern.
	/// </summary>
	private void itemCabinetDelete_Click(object sender, EventArgs e)
	{
		int cabinetId = GetItemId(this.itemNode, NodeType.Cabinet);

		Cursor.Current = Cursors.WaitCursor;

		LibraryStructureManager service = new LibraryStructureManager();
		Connection.AuthenticateService(service);

		bool deleted = false;

		try
		{
			service.RemoveCabinet(cabinetId, false);
			deleted = true;
		}
		catch
		{
			// do nothing here, we handle this in the next step
		}

		Cursor.Current = Cursors.Default;

		if (!deleted)
		{
			if (MessageBox.Show(this, "You are about to delete a Cabinet. All items contained in this Cabinet including drawers, folder groups, folders and files shall be deleted. This action cannot be un-done. Do you wish to proceed?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				Cursor.Current = Cursors.WaitCursor;
				service.RemoveCabinet(cabinetId, true);
				deleted = true;
				Cursor.Current = Cursors.Default;
			}
		}

		if (deleted)
		{
			Cursor.Current = Cursors.WaitCursor;
			ReloadLibrary();
			Cursor.Current = Cursors.Default;
		}
	}

	private void itemDrawerOpen_Click(object sender, EventArgs e)
	{
		this.itemNode.Expand();
	}

	private void itemDrawerProperties_Click(object sender, EventArgs e)
	{
		// Both ids are found by walking up from the clicked drawer, so the cabinet id comes from
		// its parent node.
		int cabinetId = GetItemId(this.itemNode, NodeType.Cabinet);
		int drawerId = GetItemId(this.itemNode, NodeType.Drawer);

		DrawerPropertiesForm form = new DrawerPropertiesForm(cabinetId, drawerId);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			ReloadLibrary();
		}
	}

	/// <summary>
	/// -1 for the category and folder means a new folder. The form reports the category it was
	/// created in, and that category is expanded as well when it is not -1.
	/// </summary>
	private void itemDrawerAddFolder_Click(object sender, EventArgs e)
	{
		int cabinetId = GetItemId(this.itemNode, NodeType.Cabinet);
		int drawerId = GetItemId(this.itemNode, NodeType.Drawer);

		FolderPropertiesForm form = new FolderPropertiesForm(cabinetId, drawerId, -1, -1);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			// The drawer node is rebuilt by the reload, so it is expanded by location afterwards.
			ReloadDrawer(cabinetId, drawerId);
			ExpandLocation(MakeLocation(cabinetId, drawerId, -1, -1));

			if (form.CategoryId != -1)
			{
				ExpandLocation(MakeLocation(cabinetId, drawerId, form.CategoryId, -1));
			}
		}
	}

	private void itemDrawerCopy_Click(object sender, EventArgs e)
	{
		int sourceDrawerId = GetItemId(this.itemNode, NodeType.Drawer);

		// The false argument here corresponds to isArchive in the clone handler. The form returns
		// the destination cabinet and name.
		CopyObjectForm form = new CopyObjectForm(CopyObjectForm.Operation.Copy, CopyObjectForm.ObjectType.Drawer, false, this.itemNode.Text);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			LibraryStructureManager service = new LibraryStructureManager();
			Connection.AuthenticateService(service);
			service.CopyDrawer(sourceDrawerId, form.DestCabinetId, form.DestName);

			ReloadLibrary();

			Cursor.Current = Cursors.Default;
		}
	}

	private void itemDrawerClone_Click(object sender, EventArgs e)
	{
		int sourceDrawerId = GetItemId(this.itemNode, NodeType.Drawer);
		bool isArchive = IsArchiveNode(this.itemNode);

		// Cloning passes whether the source is in the archive, and reloads that same side
		// afterwards.
		CopyObjectForm form = new CopyObjectForm(CopyObjectForm.Operation.Clone, CopyObjectForm.ObjectType.Drawer, isArchive, this.itemNode.Text);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			LibraryStructureManager service = new LibraryStructureManager();
			Connection.AuthenticateService(service);
			service.CloneDrawer(sourceDrawerId, form.DestCabinetId, form.DestName);

			if (isArchive)
			{
				ReloadArchive();
			}
			else
			{
				ReloadLibrary();
			}

			Cursor.Current = Cursors.Default;
		}
	}

	private void itemDrawerDelete_Click(object sender, EventArgs e)
	{
		int cabinetId = GetItemId(this.itemNode, NodeType.Cabinet);
		int drawerId = GetItemId(this.itemNode, NodeType.Drawer);

		Cursor.Current = Cursors.WaitCursor;

		LibraryStructureManager service = new LibraryStructureManager();
		Connection.AuthenticateService(service);

		bool deleted = false;

		try
		{
			service.RemoveDrawer(drawerId, false);
			deleted = true;
		}
		catch
		{
			// do nothing here, we handle this in the next step
		}

		Cursor.Current = Cursors.Default;

		if (!deleted)
		{
			if (MessageBox.Show(this, "You are about to delete a Drawer. All items contained in this Drawer including folder groups, folders and files shall be deleted. This action cannot be un-done. Do you wish to proceed?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				Cursor.Current = Cursors.WaitCursor;
				service.RemoveDrawer(drawerId, true);
				deleted = true;
				Cursor.Current = Cursors.Default;
			}
		}

		if (deleted)
		{
			Cursor.Current = Cursors.WaitCursor;
			ReloadLibrary();
			Cursor.Current = Cursors.Default;
		}
	}

	private void itemCategoryOpen_Click(object sender, EventArgs e)
	{
		this.itemNode.Expand();
	}

	/// <summary>
	/// The cabinet id is needed only so ReloadDrawer can find the drawer node.
	/// </summary>
	private void itemCategoryProperties_Click(object sender, EventArgs e)
	{
		int cabinetId = GetItemId(this.itemNode, NodeType.Cabinet);
		int drawerId = GetItemId(this.itemNode, NodeType.Drawer);
		int categoryId = GetItemId(this.itemNode, NodeType.Category);

		CategoryPropertiesForm form = new CategoryPropertiesForm(drawerId, categoryId);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			ReloadDrawer(cabinetId, drawerId);
		}
	}

	private void itemCategoryAddFolder_Click(object sender, EventArgs e)
	{
		int cabinetId = GetItemId(this.itemNode, NodeType.Cabinet);
		int drawerId = GetItemId(this.itemNode, NodeType.Drawer);
		int categoryId = GetItemId(this.itemNode, NodeType.Category);

		FolderPropertiesForm form = new FolderPropertiesForm(cabinetId, drawerId, categoryId, -1);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			ReloadDrawer(cabinetId, drawerId);
			ExpandLocation(MakeLocation(cabinetId, drawerId, form.CategoryId, -1));
		}
	}

	/// <summary>
	/// Only the destination drawer is reloaded, since copying leaves the source unchanged.
	/// </summary>
	private void itemCategoryCopy_Click(object sender, EventArgs e)
	{
		int sourceDrawerId = GetItemId(this.itemNode, NodeType.Drawer);
		int sourceCategoryId = GetItemId(this.itemNode, NodeType.Category);

		// Copying passes false where cloning passes whether the source is in the archive.
		CopyObjectForm form = new CopyObjectForm(CopyObjectForm.Operation.Copy, CopyObjectForm.ObjectType.Category, false, this.itemNode.Text);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			LibraryStructureManager service = new LibraryStructureManager();
			Connection.AuthenticateService(service);
			service.CopyCategory(sourceDrawerId, sourceCategoryId, form.DestDrawerId, form.DestName);

			ReloadDrawer(form.DestCabinetId, form.DestDrawerId);

			Cursor.Current = Cursors.Default;
		}
	}

	private void itemCategoryClone_Click(object sender, EventArgs e)
	{
		int sourceDrawerId = GetItemId(this.itemNode, NodeType.Drawer);
		int sourceCategoryId = GetItemId(this.itemNode, NodeType.Category);
		bool isArchive = IsArchiveNode(this.itemNode);

		CopyObjectForm form = new CopyObjectForm(CopyObjectForm.Operation.Clone, CopyObjectForm.ObjectType.Category, isArchive, this.itemNode.Text);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			LibraryStructureManager service = new LibraryStructureManager();
			Connection.AuthenticateService(service);
			service.CloneCategory(sourceDrawerId, sourceCategoryId, form.DestDrawerId, form.DestName);

			ReloadDrawer(form.DestCabinetId, form.DestDrawerId);

			Cursor.Current = Cursors.Default;
		}
	}

	private void itemCategoryDelete_Click(object sender, EventArgs e)
	{
		int cabinetId = GetItemId(this.itemNode, NodeType.Cabinet);
		int drawerId = GetItemId(this.itemNode, NodeType.Drawer);
		int categoryId = GetItemId(this.itemNode, NodeType.Category);

		Cursor.Current = Cursors.WaitCursor;

		LibraryStructureManager service = new LibraryStructureManager();
		Connection.AuthenticateService(service);

		bool deleted = false;

		try
		{
			service.RemoveCategory(categoryId, drawerId, false);
			deleted = true;
		}
		catch
		{
			// do nothing here, we handle this in the next step
		}

		Cursor.Current = Cursors.Default;

		if (!deleted)
		{
			if (MessageBox.Show(this, "You are about to delete a Folder Group. All items contained in this Folder Group including folders and files shall be deleted. This action cannot be un-done. Do you wish to proceed?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				Cursor.Current = Cursors.WaitCursor;
				service.RemoveCategory(categoryId, drawerId, true);
				deleted = true;
				Cursor.Current = Cursors.Default;
			}
		}

		if (deleted)
		{
			Cursor.Current = Cursors.WaitCursor;
			ReloadDrawer(cabinetId, drawerId);
			Cursor.Current = Cursors.Default;
		}
	}

	private void itemFolderOpen_Click(object sender, EventArgs e)
	{
		GotoLocation(GetNodeLocation(this.itemNode));
	}

	/// <summary>
	/// The ids are found by walking up, so categoryId is -1 for a folder that sits directly in a
	/// drawer. The form may move the folder to another category or give a new id. Building both
	/// locations lets ReloadDrawer keep the moved folder selected.
	/// </summary>
	private void itemFolderProperties_Click(object sender, EventArgs e)
	{
		int cabinetId = GetItemId(this.itemNode, NodeType.Cabinet);
		int drawerId = GetItemId(this.itemNode, NodeType.Drawer);
		int categoryId = GetItemId(this.itemNode, NodeType.Category);
		int folderId = GetItemId(this.itemNode, NodeType.Folder);

		FolderPropertiesForm form = new FolderPropertiesForm(cabinetId, drawerId, categoryId, folderId);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			string oldLocation = MakeLocation(cabinetId, drawerId, categoryId, folderId);
			string newLocation = MakeLocation(cabinetId, drawerId, form.CategoryId, form.FolderId);

			ReloadDrawer(cabinetId, drawerId, oldLocation, newLocation);
		}
	}

	/// <summary>
	/// Switches the folder's alert on the server and then updates the tag and icon in place,
	/// without a reload. The image key tells whether the read-only icon pair is in use.
	/// </summary>
	private void itemFolderAlert_Click(object sender, EventArgs e)
	{
		NodeTag tag = (NodeTag)itemNode.Tag;
		UserPreferences service = new UserPreferences();
		Connection.AuthenticateService(service);

		if (tag.AlertMeOfChanges)
		{
			Cursor.Current = Cursors.WaitCursor;
			service.RemoveAlert(tag.Id, true);
			Cursor.Current = Cursors.Default;

			tag.AlertMeOfChanges = false;

			if (itemNode.ImageKey == "folder_ro_alert")
			{
				itemNode.ImageKey = itemNode.SelectedImageKey = "folder_ro";
			}
			else
			{
				itemNode.ImageKey = itemNode.SelectedImageKey = "folder";
			}

			DontShowMessageBox.Show(this.TopLevelControl, "DisableFolderAlert", "You have disabled the alert for this folder and will no longer be alerted when files are added to, moved to or edited in this folder. You can re-activate this alert by clicking on the 'Enable/Disable Notifications' option in the folder menu.", string.Format("You have disabled the alert for {0} folder", this.itemNode.Text), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		else
		{
			Cursor.Current = Cursors.WaitCursor;
			service.AddAlert(tag.Id, true);
			// Fetched after adding the alert, so that the message can tell the user whether any
			// alert type is switched on at all.
			AlertSettings settings = service.GetAlertSettings();
			Cursor.Current = Cursors.Default;

			tag.AlertMeOfChanges = true;

			if (itemNode.ImageKey == "folder_ro")
			{
				itemNode.ImageKey = itemNode.SelectedImageKey = "folder_ro_alert";
			}
			else
			{
				itemNode.ImageKey = itemNode.SelectedImageKey = "folder_alert";
			}

			string messageKey, message;

			// When all three settings are off, the alert exists but will send nothing, so a
			// different message and message key are used.
			if (!settings.AddedToFolder && !settings.TransferedToFolder && !settings.DeletedFromFolder)
			{
				messageKey = "SetFolderNoAlert";
				message = "You have subscribed to be alerted about changes in this folder but you won't receive any notification until you set Alert Preferences in My TelneTia menu.";
			}
			else
			{
				messageKey = "SetFolderAlert";
				message = "You have subscribed to be alerted when actions chosen in Alert Preferences occur. This might be when files are added to, moved to or deleted from this folder. You can remove this folder alert from the My TelneTia > Document alerts page OR by selecting the 'Disable' this Alert option from the folder menu.";
			}

			DontShowMessageBox.Show(this.TopLevelControl, messageKey, message, string.Format("You have set the alert for {0} folder", this.itemNode.Text), MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}

	private void itemFolderCopy_Click(object sender, EventArgs e)
	{
		int sourceFolderId = GetItemId(this.itemNode, NodeType.Folder);

		CopyObjectForm form = new CopyObjectForm(CopyObjectForm.Operation.Copy, CopyObjectForm.ObjectType.Folder, false, this.itemNode.Text);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			LibraryStructureManager service = new LibraryStructureManager();
			Connection.AuthenticateService(service);
			// The destination category comes from the form, and only the destination drawer is
			// refreshed.
			service.CopyFolder(sourceFolderId, form.DestDrawerId, form.DestCategoryId, form.DestName);

			ReloadDrawer(form.DestCabinetId, form.DestDrawerId);

			Cursor.Current = Cursors.Default;
		}
	}

	private void itemFolderDelete_Click(object sender, EventArgs e)
	{
		int cabinetId = GetItemId(this.itemNode, NodeType.Cabinet);
		int drawerId = GetItemId(this.itemNode, NodeType.Drawer);
		int folderId = GetItemId(this.itemNode, NodeType.Folder);

		Cursor.Current = Cursors.WaitCursor;

		LibraryStructureManager service = new LibraryStructureManager();
		Connection.AuthenticateService(service);

		bool deleted = false;

		try
		{
			service.RemoveFolder(folderId, false);
			deleted = true;
		}
		catch
		{
			// do nothing here, we handle this in the next step
		}

		Cursor.Current = Cursors.Default;

		if (!deleted)
		{
			if (MessageBox.Show(this, "You are about to delete a Folder. All items contained in this Folder shall be deleted. This action cannot be un-done. Do you wish to proceed?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
			{
				Cursor.Current = Cursors.WaitCursor;
				service.RemoveFolder(folderId, true);
				deleted = true;
				Cursor.Current = Cursors.Default;
			}
		}

		if (deleted)
		{
			Cursor.Current = Cursors.WaitCursor;
			ReloadDrawer(cabinetId, drawerId);
			Cursor.Current = Cursors.Default;
		}
	}

	/// <summary>
	/// Looks upward from the selection for the nearest node of the given type and returns -1 when
	/// there is none.
	/// </summary>
	public int GetSelectedNodeId(NodeType type)
	{
		return GetItemId(tree.SelectedNode, type);
	}

	/// <summary>
	/// Checks the node itself and then each ancestor, returning the first id whose tag type
	/// matches. It returns -1 when none matches, which is the same "no category" value that the
	/// forms and MakeLocation use. For example, a folder directly in drawer 7 gives 7 for Drawer
	/// and -1 for Category.
	/// </summary>
	private int GetItemId(TreeNode node, NodeType type)
	{
		while (node != null)
		{
			NodeTag tag = node.Tag as NodeTag;
			if (tag != null && tag.Type == type)
			{
				return tag.Id;
			}

			node = node.Parent;
		}

		return -1;
	}

	public bool SelectedNodeIsArchive
	{
		get
		{
			return IsArchiveNode(tree.SelectedNode);
		}
	}

	/// <summary>
	/// True when the node or any ancestor is the Archive root. A null node gives false.
	/// </summary>
	private bool IsArchiveNode(TreeNode node)
	{
		while (node != null)
		{
			NodeTag tag = node.Tag as NodeTag;
			if (tag != null && tag.Type == NodeType.Archive)
			{
				return true;
			}

			node = node.Parent;
		}

		return false;
	}

	public string SelectedNodeLocation
	{
		get
		{
			return GetNodeLocation(tree.SelectedNode);
		}
	}

	/// <summary>
	/// Builds the path from the node upward, inserting each segment at the front. A folder might
	/// give "Library,0/Cabinet,12/Drawer,7/Category,4/Folder,31". It returns null for a null node,
	/// or if any node on the path is untagged or a placeholder.
	/// </summary>
	private string GetNodeLocation(TreeNode node)
	{
		List<string> stack = new List<string>();

		while (node != null)
		{
			NodeTag tag = node.Tag as NodeTag;
			if (tag == null || tag.Type == NodeType.Expanding)
			{
				return null;
			}

			stack.Insert(0, tag.Type.ToString() + ',' + tag.Id.ToString());

			node = node.Parent;
		}

		// Empty only when the node passed in was null.
		if (stack.Count == 0)
		{
			return null;
		}

		return String.Join("/", stack.ToArray());
	}

	/// <summary>
	/// Builds a location below the Library root. -1 ends the path at that level, and a -1 drawer
	/// also drops the category and folder. MakeLocation(12, 7, -1, 31) gives
	/// "Library,0/Cabinet,12/Drawer,7/Folder,31". With cabinet -1 only "Library,0" is left. Root
	/// segments use id 0, so FindLocation matches only a root whose tag id is 0.
	/// </summary>
	private string MakeLocation(int cabinetId, int drawerId, int categoryId, int folderId)
	{
		List<string> stack = new List<string>();

		// all locations are under the Library Tree
		stack.Add(NodeType.Library.ToString() + ',' + (0).ToString());

		if (cabinetId != -1)
		{
			stack.Add(NodeType.Cabinet.ToString() + ',' + cabinetId.ToString());

			if (drawerId != -1)
			{
				stack.Add(NodeType.Drawer.ToString() + ',' + drawerId.ToString());

				if (categoryId != -1)
				{
					stack.Add(NodeType.Category.ToString() + ',' + categoryId.ToString());
				}

				if (folderId != -1)
				{
					stack.Add(NodeType.Folder.ToString() + ',' + folderId.ToString());
				}
			}
		}

		return String.Join("/", stack.ToArray());
	}

	/// <summary>
	/// For example, NodeType.Search gives "Search,0".
	/// </summary>
	public string MakeRootLocation(NodeType type)
	{
		return type.ToString() + ',' + (0).ToString();
	}

	/// <summary>
	/// For example, NodeType.Favourites gives "MyTelneTia,0/Favourites,0".
	/// </summary>
	public string MakeMyTelneTiaLocation(NodeType type)
	{
		string mytelnetia = NodeType.MyTelneTia.ToString() + ',' + (0).ToString();
		string node = type.ToString() + ',' + (0).ToString();

		return mytelnetia + '/' + node;
	}

	/// <summary>
	/// Selects the node and raises NodeSelected. For a null or unmatched location this clears the
	/// selection and raises the None notification.
	/// </summary>
	public void GotoLocation(string location)
	{
		TreeNode node = FindLocation(location);
		tree.SelectedNode = node;
		NotifySelection(node);
	}

	/// <summary>
	/// Expands without changing the selection or raising events. An unmatched location does
	/// nothing.
	/// </summary>
	private void ExpandLocation(string location)
	{
		TreeNode node = FindLocation(location);
		if (node != null)
		{
			node.Expand();
		}
	}

	/// <summary>
	/// Splits the location on '/' and finds each "Type,id" pair among the children of the previous
	/// match. It returns the deepest node, or null as soon as any segment has no match or the
	/// string is empty.
	/// </summary>
	private TreeNode FindLocation(string location)
	{
		bool found = false;
		TreeNode node = null;

		if (!String.IsNullOrEmpty(location))
		{
			string[] chunks = location.Split('/');
			TreeNodeCollection nodes = tree.Nodes;

			for (int i = 0; i < chunks.Length; ++i)
			{
				string[] subchunks = chunks[i].Split(',');
				// The type name has to round-trip through Enum.Parse as ToString wrote it, and the
				// id has to parse as an int.
				NodeType type = (NodeType)Enum.Parse(typeof(NodeType), subchunks[0]);
				int nodeId = int.Parse(subchunks[1]);

				found = false;

				foreach (TreeNode child in nodes)
				{
					NodeTag tag = child.Tag as NodeTag;
					if (tag != null && tag.Type == type && tag.Id == nodeId)
					{
						node = child;
						// nodes now points at the matched node's own child list, which the next
						// segment searches. Expanding a drawer that still holds a placeholder is
						// what gets tree_AfterExpand to load the children that the next segment
						// looks for.
						nodes = node.Nodes;
						node.Expand();

						found = true;
						break;
					}
				}

				if (!found)
				{
					return null;
				}
			}
		}

		return node;
	}

	/// <summary>
	/// The Show flags set Visible and the Can flags set Enabled, so an item can be shown but greyed
	/// out. Properties is not changed here, and Manage Folder Groups uses the cabinet's edit flags.
	/// The tag is read from menuNode, which is set while the menu is pending.
	/// </summary>
	private void menuCabinet_Opening(object sender, System.ComponentModel.CancelEventArgs e)
	{
		NodeTag nodeTag = (NodeTag)menuNode.Tag;

		itemCabinetCategories.Visible = nodeTag.ShowEdit;
		itemCabinetCategories.Enabled = nodeTag.CanEdit;

		itemCabinetDelete.Visible = nodeTag.ShowDelete;
		itemCabinetDelete.Enabled = nodeTag.CanDelete;

		itemCabinetAddDrawer.Visible = nodeTag.ShowAddChild;
		itemCabinetAddDrawer.Enabled = nodeTag.CanAddChild;

		itemCabinetCopy.Visible = nodeTag.ShowCopy;
		itemCabinetCopy.Enabled = nodeTag.CanCopy;

		itemCabinetClone.Visible = nodeTag.ShowClone;
		itemCabinetClone.Enabled = nodeTag.CanClone;

		itemCabinetSearch.Visible = Connection.CheckAccess(Common.Operations.search);
	}

	/// <summary>
	/// Load To Document Tray is shown only with the use_tray permission.
	/// </summary>
	private void menuVirtualFolder_Opening(object sender, System.ComponentModel.CancelEventArgs e)
	{
		itemVirtualFolderLoad.Visible = Connection.CheckAccess(Common.Operations.use_tray);
	}

	/// <summary>
	/// Uses the same Show/Can mapping as the cabinet menu, and also covers move.
	/// </summary>
	private void menuDrawer_Opening(object sender, System.ComponentModel.CancelEventArgs e)
	{
		NodeTag nodeTag = (NodeTag)menuNode.Tag;

		itemDrawerProperties.Visible = nodeTag.ShowEdit;
		itemDrawerProperties.Enabled = nodeTag.CanEdit;

		itemDrawerDelete.Visible = nodeTag.ShowDelete;
		itemDrawerDelete.Enabled = nodeTag.CanDelete;

		itemDrawerAddFolder.Visible = nodeTag.ShowAddChild;
		itemDrawerAddFolder.Enabled = nodeTag.CanAddChild;

		itemDrawerMove.Visible = nodeTag.ShowMove;
		itemDrawerMove.Enabled = nodeTag.CanMove;

		itemDrawerCopy.Visible = nodeTag.ShowCopy;
		itemDrawerCopy.Enabled = nodeTag.CanCopy;

		itemDrawerClone.Visible = nodeTag.ShowClone;
		itemDrawerClone.Enabled = nodeTag.CanClone;

		itemDrawerSearch.Visible = Connection.CheckAccess(Common.Operations.search);
	}

	/// <summary>
	/// Uses the same Show/Can mapping for folder groups, including move.
	/// </summary>
	private void menuCategory_Opening(object sender, System.ComponentModel.CancelEventArgs e)
	{
		NodeTag nodeTag = (NodeTag)menuNode.Tag;

		itemCategoryProperties.Visible = nodeTag.ShowEdit;
		itemCategoryProperties.Enabled = nodeTag.CanEdit;

		itemCategoryDelete.Visible = nodeTag.ShowDelete;
		itemCategoryDelete.Enabled = nodeTag.CanDelete;

		itemCategoryAddFolder.Visible = nodeTag.ShowAddChild;
		itemCategoryAddFolder.Enabled = nodeTag.CanAddChild;

		itemCategoryMove.Visible = nodeTag.ShowMove;
		itemCategoryMove.Enabled = nodeTag.CanMove;

		itemCategoryCopy.Visible = nodeTag.ShowCopy;
		itemCategoryCopy.Enabled = nodeTag.CanCopy;

		itemCategoryClone.Visible = nodeTag.ShowClone;
		itemCategoryClone.Enabled = nodeTag.CanClone;

		itemCategorySearch.Visible = Connection.CheckAccess(Common.Operations.search);
	}

	/// <summary>
	/// Properties is always left enabled. The alert item's label follows the folder's current alert
	/// state, matching the toggle in itemFolderAlert_Click.
	/// </summary>
	private void menuFolder_Opening(object sender, System.ComponentModel.CancelEventArgs e)
	{
		NodeTag nodeTag = (NodeTag)menuNode.Tag;

		itemFolderDelete.Visible = nodeTag.ShowDelete;
		itemFolderDelete.Enabled = nodeTag.CanDelete;

		itemFolderMove.Visible = nodeTag.ShowMove;
		itemFolderMove.Enabled = nodeTag.CanMove;

		itemFolderCopy.Visible = nodeTag.ShowCopy;
		itemFolderCopy.Enabled = nodeTag.CanCopy;

		if (nodeTag.AlertMeOfChanges)
		{
			itemFolderAlert.Text = "Disable This Alert";
		}
		else
		{
			itemFolderAlert.Text = "Alert Me of Changes";
		}

		itemFolderSearch.Visible = Connection.CheckAccess(Common.Operations.search);
	}

	/// <summary>
	/// Context holds a SearchType followed by the ids for that scope. Name is the clicked node's
	/// text, and IsArchive tells the host which side of the library to search.
	/// </summary>
	public class SearchCommandEventArgs : EventArgs
	{
		private object[] context;
		private string name;
		private bool isArchive;

		public SearchCommandEventArgs(object[] context, string name, bool isArchive)
		{
			this.context = context;
			this.name = name;
			this.isArchive = isArchive;
		}

		public object[] Context
		{
			get
			{
				return this.context;
			}
			set
			{
				this.context = value;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public bool IsArchive
		{
			get
			{
				return this.isArchive;
			}
			set
			{
				this.isArchive = value;
			}
		}
	}

	public event EventHandler<SearchCommandEventArgs> SearchCommand;
	protected void OnSearchCommand(object sender, SearchCommandEventArgs e)
	{
		if (SearchCommand != null)
		{
			SearchCommand(sender, e);
		}
	}

	/// <summary>
	/// Sends the search scope to the host instead of searching here, for example {CabinetId, 12}.
	/// </summary>
	private void itemCabinetSearch_Click(object sender, EventArgs e)
	{
		int cabinetId = GetItemId(this.itemNode, NodeType.Cabinet);
		bool isArchive = IsArchiveNode(this.itemNode);

		object[] context = new object[] { SearchType.CabinetId, cabinetId };
		OnSearchCommand(this, new SearchCommandEventArgs(context, itemNode.Text, isArchive));
	}

	private void itemDrawerSearch_Click(object sender, EventArgs e)
	{
		int drawerId = GetItemId(this.itemNode, NodeType.Drawer);
		bool isArchive = IsArchiveNode(this.itemNode);

		object[] context = new object[] { SearchType.DrawerId, drawerId };
		OnSearchCommand(this, new SearchCommandEventArgs(context, itemNode.Text, isArchive));
	}

	/// <summary>
	/// The folder group scope needs the drawer as well, for example {DrawerAndFolderGroup, 7, 4},
	/// because the same category id can sit under several drawers.
	/// </summary>
	private void itemCategorySearch_Click(object sender, EventArgs e)
	{
		int drawerId = GetItemId(this.itemNode, NodeType.Drawer);
		int categoryId = GetItemId(this.itemNode, NodeType.Category);
		bool isArchive = IsArchiveNode(this.itemNode);

		object[] context = new object[] { SearchType.DrawerAndFolderGroup, drawerId, categoryId };
		OnSearchCommand(this, new SearchCommandEventArgs(context, itemNode.Text, isArchive));
	}

	private void itemFolderSearch_Click(object sender, EventArgs e)
	{
		int folderId = GetItemId(this.itemNode, NodeType.Folder);
		bool isArchive = IsArchiveNode(this.itemNode);

		object[] context = new object[] { SearchType.FolderId, folderId };
		OnSearchCommand(this, new SearchCommandEventArgs(context, itemNode.Text, isArchive));
	}

	/// <summary>
	/// Reselects the smart folder through its location, which raises NodeSelected.
	/// </summary>
	private void itemSmartFolderOpen_Click(object sender, EventArgs e)
	{
		GotoLocation(GetNodeLocation(this.itemNode));
	}

	private void itemSmartFolderRename_Click(object sender, EventArgs e)
	{
		VirtualFolderForm form = new VirtualFolderForm(this.itemNode.Text, true);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			VirtualFolderManager service = new VirtualFolderManager();
			Connection.AuthenticateService(service);

			SmartFolder folder = new SmartFolder();
			folder.SmartFolderId = ((NodeTag)this.itemNode.Tag).Id;
			folder.Name = form.FolderName;
			service.UpdateSmartFolder(folder);

			ReloadSmartFolders();

			Cursor.Current = Cursors.Default;
		}
	}

	private void itemSmartFolderDelete_Click(object sender, EventArgs e)
	{
		if (MessageBox.Show("You are about to delete a Smart Folder. This action will delete the saved search associated with this folder. This action cannot be un-done. You can resave the saved search in the future. Do you wish to proceed?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			VirtualFolderManager service = new VirtualFolderManager();
			Connection.AuthenticateService(service);
			service.RemoveSmartFolder(((NodeTag)this.itemNode.Tag).Id);

			ReloadSmartFolders();

			Cursor.Current = Cursors.Default;
		}
	}

	/// <summary>
	/// Reloads the whole side the drawer came from, since both the source and destination cabinets
	/// can change.
	/// </summary>
	private void itemDrawerMove_Click(object sender, EventArgs e)
	{
		int sourceDrawerId = GetItemId(this.itemNode, NodeType.Drawer);
		bool isArchive = IsArchiveNode(this.itemNode);

		MoveObjectForm form = new MoveObjectForm(MoveObjectForm.ObjectType.Drawer, isArchive);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			LibraryStructureManager service = new LibraryStructureManager();
			Connection.AuthenticateService(service);
			service.MoveDrawer(sourceDrawerId, form.DestCabinetId);

			if (isArchive)
			{
				ReloadArchive();
			}
			else
			{
				ReloadLibrary();
			}

			Cursor.Current = Cursors.Default;
		}
	}

	/// <summary>
	/// The source drawer is always reloaded, and the destination drawer too when it differs. Moving
	/// within one drawer reloads it once.
	/// </summary>
	private void itemCategoryMove_Click(object sender, EventArgs e)
	{
		int sourceCabinetId = GetItemId(this.itemNode, NodeType.Cabinet);
		int sourceDrawerId = GetItemId(this.itemNode, NodeType.Drawer);
		int sourceCategoryId = GetItemId(this.itemNode, NodeType.Category);
		bool isArchive = IsArchiveNode(this.itemNode);

		MoveObjectForm form = new MoveObjectForm(MoveObjectForm.ObjectType.Category, isArchive);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			LibraryStructureManager service = new LibraryStructureManager();
			Connection.AuthenticateService(service);
			service.MoveCategory(sourceDrawerId, sourceCategoryId, form.DestDrawerId);

			ReloadDrawer(sourceCabinetId, sourceDrawerId);

			if (form.DestDrawerId != sourceDrawerId)
			{
				ReloadDrawer(form.DestCabinetId, form.DestDrawerId);
			}

			Cursor.Current = Cursors.Default;
		}
	}

	/// <summary>
	/// Refreshes drawers the same way as itemCategoryMove_Click: the source drawer always, and the
	/// destination when it is different.
	/// </summary>
	private void itemFolderMove_Click(object sender, EventArgs e)
	{
		int sourceCabinetId = GetItemId(this.itemNode, NodeType.Cabinet);
		int sourceDrawerId = GetItemId(this.itemNode, NodeType.Drawer);
		int sourceFolderId = GetItemId(this.itemNode, NodeType.Folder);
		bool isArchive = IsArchiveNode(this.itemNode);

		MoveObjectForm form = new MoveObjectForm(MoveObjectForm.ObjectType.Folder, isArchive);
		form.Owner = MainForm.Instance;

		if (form.ShowDialog() == DialogResult.OK)
		{
			Cursor.Current = Cursors.WaitCursor;

			LibraryStructureManager service = new LibraryStructureManager();
			Connection.AuthenticateService(service);
			service.MoveFolder(sourceFolderId, form.DestDrawerId, form.DestCategoryId);

			ReloadDrawer(sourceCabinetId, sourceDrawerId);

			if (form.DestDrawerId != sourceDrawerId)
			{
				ReloadDrawer(form.DestCabinetId, form.DestDrawerId);
			}

			Cursor.Current = Cursors.Default;
		}
	}

	/// <summary>
	/// Built once and shared by all instances. Its keys have to match the ImageKey strings given to
	/// nodes above, or those nodes show no image.
	/// </summary>
	private static ImageList ImageList
	{
		get
		{
			if (imageList == null)
			{
				imageList = new ImageList();
				imageList.ColorDepth = ColorDepth.Depth32Bit;

				imageList.Images.Add("sending", LibraryImages.sending);
				imageList.Images.Add("my_telnetia", LibraryImages.my_telnetia);
				imageList.Images.Add("my_folder", LibraryImages.my_folder);
				imageList.Images.Add("my_favourites", LibraryImages.my_favourites);

				imageList.Images.Add("smart_folder_root", LibraryImages.smart_folder_root);
				imageList.Images.Add("smart_folder", LibraryImages.smart_folder);
				imageList.Images.Add("virtual_folder_root", LibraryImages.virtual_folder_root);
				imageList.Images.Add("virtual_folder", LibraryImages.virtual_folder);

				imageList.Images.Add("library_root", LibraryImages.library_root);
				imageList.Images.Add("library_archive_root", LibraryImages.library_archive_root);
				imageList.Images.Add("cabinet", LibraryImages.cabinet);
				imageList.Images.Add("drawer", LibraryImages.drawer);
				imageList.Images.Add("folder_group", LibraryImages.folder_group);

				imageList.Images.Add("folder", LibraryImages.folder);
				imageList.Images.Add("folder_alert", LibraryImages.folder_alert);
				imageList.Images.Add("folder_ro", LibraryImages.folder_ro);
				imageList.Images.Add("folder_ro_alert", LibraryImages.folder_ro_alert);
			}

			return imageList;
		}
	}

	/// <summary>
	/// Recomputes the allowed effect on every move. It highlights the node under the pointer
	/// whether or not a drop is allowed there.
	/// </summary>
	private void tree_DragOver(object sender, DragEventArgs e)
	{
		HighlightDropNode(ProcessDragDrop(e));
	}

	/// <summary>
	/// Clears the highlight and runs the same checks again. Any effect other than None means
	/// ProcessDragDrop found a tagged node, so node and its tag are not null below.
	/// </summary>
	private void tree_DragDrop(object sender, DragEventArgs e)
	{
		HighlightDropNode(null);

		TreeNode node = ProcessDragDrop(e);
		if (e.Effect != DragDropEffects.None)
		{
			NodeTag tag = (NodeTag)node.Tag;

			DropFilesEventArgs args = new DropFilesEventArgs();
			args.NodeType = tag.Type;
			args.NodeId = tag.Id;
			args.CabinetNodeId = GetItemId(node, NodeType.Cabinet);
			args.NodePath = GetNodePath(node);

			// The first data format present wins, in this order: snapshot selection, outbox files,
			// local files. Only one of the three properties is filled.
			if (e.Data.GetDataPresent(typeof(SnapshotSelection)))
			{
				args.SnapshotSelection = (SnapshotSelection)e.Data.GetData(typeof(SnapshotSelection));
			}
			else if (e.Data.GetDataPresent(typeof(FileInformation[])))
			{
				args.OutboxFiles = (FileInformation[])e.Data.GetData(typeof(FileInformation[]));
			}
			else if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				args.LocalFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
			}

			args.Effect = e.Effect;

			OnDropFiles(this, args);
		}
	}

	private void tree_DragLeave(object sender, EventArgs e)
	{
		HighlightDropNode(null);
	}

	/// <summary>
	/// Converts the screen coordinates to tree coordinates and returns the node there, or null. It
	/// sets e.Effect to Copy or Move only for accepted combinations and to None otherwise. Snapshot
	/// selections go to writable folders or virtual folders, outbox files go to Outbox, and local
	/// files go to writable folders or Outbox with create permission.
	/// </summary>
	private TreeNode ProcessDragDrop(DragEventArgs e)
	{
		NodeType nodeType = NodeType.None;
		NodeTag tag = null;

		TreeNode node = tree.GetNodeAt(tree.PointToClient(new Point(e.X, e.Y)));
		if (node != null)
		{
			tag = node.Tag as NodeTag;
			if (tag != null)
			{
				nodeType = tag.Type;
			}
		}

		e.Effect = DragDropEffects.None;

		if (nodeType != NodeType.None)
		{
			if (e.Data.GetDataPresent(typeof(SnapshotSelection)))
			{
				if ((nodeType == NodeType.Folder && tag.CanAddEditDocument) || (nodeType == NodeType.VirtualFolder))
				{
					// In DragEventArgs.KeyState, bit 8 is the Ctrl key. A virtual folder always
					// gets Copy, while a folder gets Copy with Ctrl and Move without it.
					if (nodeType == NodeType.VirtualFolder || (e.KeyState & (1 << 3)) == (1 << 3))	// ctrl key or virtual folder
					{
						e.Effect = DragDropEffects.Copy;
					}
					else
					{
						e.Effect = DragDropEffects.Move;
					}
				}
			}
			else if (e.Data.GetDataPresent(typeof(FileInformation[])))
			{
				// Outbox file lists are accepted only on the Outbox node, which sends them.
				if (nodeType == NodeType.Outbox)
				{
					e.Effect = DragDropEffects.Move;
				}
			}
			else if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				if (Connection.CheckAccessAny(Common.Operations.create_document_electronic_document, Common.Operations.create_document_electronic_record))
				{
					if ((nodeType == NodeType.Folder && tag.CanAddEditDocument) || nodeType == NodeType.Outbox)
					{
						e.Effect = DragDropEffects.Copy;
					}
				}
			}
		}

		return node;
	}

	/// <summary>
	/// Does nothing when the target has not changed. The previous node gets the tree's own colours
	/// back and the new one gets the system highlight colours. When the highlighted node is also
	/// the selected one, HideSelection is turned on while it is highlighted and off again
	/// afterwards, which matches the false set in InitializeComponent.
	/// </summary>
	private void HighlightDropNode(TreeNode node)
	{
		if (dropNode != node)
		{
			if (dropNode != null)
			{
				dropNode.ForeColor = tree.ForeColor;
				dropNode.BackColor = tree.BackColor;
				if (dropNode.IsSelected == true)
				{
					tree.HideSelection = false;
				}
			}

			if (node != null)
			{
				node.ForeColor = SystemColors.HighlightText;
				node.BackColor = SystemColors.Highlight;
				if (node.IsSelected == true)
				{
					tree.HideSelection = true;
				}
			}

			dropNode = node;
		}
	}

	/// <summary>
	/// Describes a finished drop: the target node's type, id and path, the enclosing cabinet id (-1
	/// outside any cabinet, for example Outbox), the one data payload found, and the effect chosen.
	/// </summary>
	public class DropFilesEventArgs : EventArgs
	{
		private NodeType nodeType;
		private int nodeId;
		private int cabinetNodeId;
		private string nodePath;
		private SnapshotSelection snapshotSelection;
		private FileInformation[] outboxFiles;
		private string[] localFiles;
		private DragDropEffects effect;

		public DropFilesEventArgs()
		{
		}

		public NodeType NodeType
		{
			get
			{
				return this.nodeType;
			}
			set
			{
				this.nodeType = value;
			}
		}

		public int NodeId
		{
			get
			{
				return this.nodeId;
			}
			set
			{
				this.nodeId = value;
			}
		}

		public int CabinetNodeId
		{
			get
			{
				return this.cabinetNodeId;
			}
			set
			{
				this.cabinetNodeId = value;
			}
		}

		public string NodePath
		{
			get
			{
				return this.nodePath;
			}
			set
			{
				this.nodePath = value;
			}
		}

		public SnapshotSelection SnapshotSelection
		{
			get
			{
				return this.snapshotSelection;
			}
			set
			{
				this.snapshotSelection = value;
			}
		}

		public FileInformation[] OutboxFiles
		{
			get
			{
				return this.outboxFiles;
			}
			set
			{
				this.outboxFiles = value;
			}
		}

		public string[] LocalFiles
		{
			get
			{
				return this.localFiles;
			}
			set
			{
				this.localFiles = value;
			}
		}

		public DragDropEffects Effect
		{
			get
			{
				return this.effect;
			}
			set
			{
				this.effect = value;
			}
		}
	}

	public event EventHandler<DropFilesEventArgs> DropFiles;
	protected void OnDropFiles(object sender, DropFilesEventArgs e)
	{
		if (DropFiles != null)
		{
			DropFiles(sender, e);
		}
	}

	/// <summary>
	/// Add Cabinet and Search are shown according to permissions, the same way for the Library and
	/// Archive roots.
	/// </summary>
	private void menuLibrary_Opening(object sender, System.ComponentModel.CancelEventArgs e)
	{
		NodeTag nodeTag = (NodeTag)menuNode.Tag;

		itemLibraryAddCabinet.Visible = Connection.CheckAccess(Common.Operations.add_cabinet);
		itemLibrarySearch.Visible = Connection.CheckAccess(Common.Operations.search);
	}

	private void itemSearchOpen_Click(object sender, EventArgs e)
	{
		itemNode.Expand();
	}

	private void itemVirtualReload_Click(object sender, EventArgs e)
	{
		ReloadVirtualFolders();
	}

	private void itemSearchReload_Click(object sender, EventArgs e)
	{
		ReloadSmartFolders();
	}

	/// <summary>
	/// The root's tag type decides which of the two roots is rebuilt.
	/// </summary>
	private void itemLibraryReload_Click(object sender, EventArgs e)
	{
		NodeTag tag = (NodeTag)itemNode.Tag;
		if (tag.Type == NodeType.Archive)
		{
			ReloadArchive();
		}
		else
		{
			ReloadLibrary();
		}
	}

	/// <summary>
	/// Selects the Search root, which raises NodeSelected. It does not start a search itself.
	/// </summary>
	private void itemLibrarySearch_Click(object sender, EventArgs e)
	{
		GotoLocation(MakeRootLocation(NodeType.Search));
	}

	/// <summary>
	/// One value for each item on the My TelneTia menu, passed to the host through
	/// PreferencesCommand.
	/// </summary>
	public enum Preferences
	{
		GlobalView,
		Alert,
		User
	}

	public class PreferencesCommandEventArgs : EventArgs
	{
		private Preferences preferences;

		public PreferencesCommandEventArgs(Preferences preferences)
		{
			this.preferences = preferences;
		}

		public Preferences Preferences
		{
			get
			{
				return this.preferences;
			}
			set
			{
				this.preferences = value;
			}
		}
	}

	private void itemPreferencesView_Click(object sender, EventArgs e)
	{
		OnPreferencesCommand(this, new PreferencesCommandEventArgs(Preferences.GlobalView));
	}

	private void itemPreferencesAlert_Click(object sender, EventArgs e)
	{
		OnPreferencesCommand(this, new PreferencesCommandEventArgs(Preferences.Alert));
	}

	private void itemPreferencesUser_Click(object sender, EventArgs e)
	{
		OnPreferencesCommand(this, new PreferencesCommandEventArgs(Preferences.User));
	}

	public event EventHandler<PreferencesCommandEventArgs> PreferencesCommand;
	protected void OnPreferencesCommand(object sender, PreferencesCommandEventArgs e)
	{
		if (PreferencesCommand != null)
		{
			PreferencesCommand(sender, e);
		}
	}

	/// <summary>
	/// Releasing components also disposes the context menus it owns.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the tree and its menus. AllowDrop on the tree lets the drag handlers receive events.
	/// Every menu sends Closed to strip_Closed, and only the cabinet, drawer, category, folder,
	/// library and virtual folder menus have Opening handlers. The order in each AddRange fixes the
	/// Items indices, such as the Items[0] used in PopulateMyTelneTia.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.tree = new TreeView();
		this.menuVirtual = new ContextMenuStrip(this.components);
		this.itemVirtualOpen = new ToolStripMenuItem();
		this.itemVirtualAdd = new ToolStripMenuItem();
		this.itemVirtualReload = new ToolStripMenuItem();
		this.menuVirtualFolder = new ContextMenuStrip(this.components);
		this.itemVirtualFolderOpen = new ToolStripMenuItem();
		this.itemVirtualFolderLoad = new ToolStripMenuItem();
		this.itemVirtualFolderRename = new ToolStripMenuItem();
		this.itemVirtualFolderDelete = new ToolStripMenuItem();
		this.menuLibrary = new ContextMenuStrip(this.components);
		this.itemLibraryOpen = new ToolStripMenuItem();
		this.itemLibraryAddCabinet = new ToolStripMenuItem();
		this.itemLibrarySearch = new ToolStripMenuItem();
		this.itemLibraryReload = new ToolStripMenuItem();
		this.menuCabinet = new ContextMenuStrip(this.components);
		this.itemCabinetOpen = new ToolStripMenuItem();
		this.itemCabinetSearch = new ToolStripMenuItem();
		this.itemCabinetProperties = new ToolStripMenuItem();
		this.itemCabinetCategories = new ToolStripMenuItem();
		this.itemCabinetAddDrawer = new ToolStripMenuItem();
		this.itemCabinetCopy = new ToolStripMenuItem();
		this.itemCabinetClone = new ToolStripMenuItem();
		this.itemCabinetDelete = new ToolStripMenuItem();
		this.menuDrawer = new ContextMenuStrip(this.components);
		this.itemDrawerOpen = new ToolStripMenuItem();
		this.itemDrawerSearch = new ToolStripMenuItem();
		this.itemDrawerProperties = new ToolStripMenuItem();
		this.itemDrawerAddFolder = new ToolStripMenuItem();
		this.itemDrawerMove = new ToolStripMenuItem();
		this.itemDrawerCopy = new ToolStripMenuItem();
		this.itemDrawerClone = new ToolStripMenuItem();
		this.itemDrawerDelete = new ToolStripMenuItem();
		this.menuCategory = new ContextMenuStrip(this.components);
		this.itemCategoryOpen = new ToolStripMenuItem();
		this.itemCategorySearch = new ToolStripMenuItem();
		this.itemCategoryProperties = new ToolStripMenuItem();
		this.itemCategoryAddFolder = new ToolStripMenuItem();
		this.itemCategoryMove = new ToolStripMenuItem();
		this.itemCategoryCopy = new ToolStripMenuItem();
		this.itemCategoryClone = new ToolStripMenuItem();
		this.itemCategoryDelete = new ToolStripMenuItem();
		this.menuFolder = new ContextMenuStrip(this.components);
		this.itemFolderOpen = new ToolStripMenuItem();
		this.itemFolderSearch = new ToolStripMenuItem();
		this.itemFolderProperties = new ToolStripMenuItem();
		this.itemFolderAlert = new ToolStripMenuItem();
		this.itemFolderMove = new ToolStripMenuItem();
		this.itemFolderCopy = new ToolStripMenuItem();
		this.itemFolderDelete = new ToolStripMenuItem();
		this.menuSmartFolder = new ContextMenuStrip(this.components);
		this.itemSmartFolderOpen = new ToolStripMenuItem();
		this.itemSmartFolderRename = new ToolStripMenuItem();
		this.itemSmartFolderDelete = new ToolStripMenuItem();
		this.menuSearch = new ContextMenuStrip(this.components);
		this.itemSearchOpen = new ToolStripMenuItem();
		this.itemSearchReload = new ToolStripMenuItem();
		this.menuMyTelneTia = new ContextMenuStrip(this.components);
		this.itemPreferencesView = new ToolStripMenuItem();
		this.itemPreferencesAlert = new ToolStripMenuItem();
		this.itemPreferencesUser = new ToolStripMenuItem();
		this.menuVirtual.SuspendLayout();
		this.menuVirtualFolder.SuspendLayout();
		this.menuLibrary.SuspendLayout();
		this.menuCabinet.SuspendLayout();
		this.menuDrawer.SuspendLayout();
		this.menuCategory.SuspendLayout();
		this.menuFolder.SuspendLayout();
		this.menuSmartFolder.SuspendLayout();
		this.menuSearch.SuspendLayout();
		this.menuMyTelneTia.SuspendLayout();
		this.SuspendLayout();
		// 
		// tree
		// 
		this.tree.AllowDrop = true;
		this.tree.BackColor = Color.FromArgb(239, 239, 239);
		this.tree.Dock = DockStyle.Fill;
		this.tree.HideSelection = false;
		this.tree.Location = new Point(0, 0);
		this.tree.Name = "tree";
		this.tree.Size = new Size(254, 323);
		this.tree.TabIndex = 0;
		this.tree.DragDrop += new DragEventHandler(this.tree_DragDrop);
		this.tree.DragOver += new DragEventHandler(this.tree_DragOver);
		this.tree.DragLeave += new EventHandler(this.tree_DragLeave);
		this.tree.AfterSelect += new TreeViewEventHandler(this.tree_AfterSelect);
		this.tree.MouseUp += new MouseEventHandler(this.tree_MouseUp);
		this.tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.tree_NodeMouseClick);
		this.tree.AfterExpand += new TreeViewEventHandler(this.tree_AfterExpand);
		this.tree.MouseDown += new MouseEventHandler(this.tree_MouseDown);
		// 
		// menuVirtual
		// 
		this.menuVirtual.Items.AddRange(new ToolStripItem[] {
			this.itemVirtualOpen,
			this.itemVirtualAdd,
			this.itemVirtualReload});
		this.menuVirtual.Name = "menuVirtual";
		this.menuVirtual.Size = new Size(171, 70);
		this.menuVirtual.Closed += new ToolStripDropDownClosedEventHandler(this.strip_Closed);
		// 
		// itemVirtualOpen
		// 
		this.itemVirtualOpen.Name = "itemVirtualOpen";
		this.itemVirtualOpen.Size = new Size(170, 22);
		this.itemVirtualOpen.Text = "Open";
		this.itemVirtualOpen.Click += new EventHandler(this.itemVirtualOpen_Click);
		// 
		// itemVirtualAdd
		// 
		this.itemVirtualAdd.Name = "itemVirtualAdd";
		this.itemVirtualAdd.Size = new Size(170, 22);
		this.itemVirtualAdd.Text = "Add Virtual Folder";
		this.itemVirtualAdd.Click += new EventHandler(this.itemVirtualAdd_Click);
		// 
		// itemVirtualReload
		// 
		this.itemVirtualReload.Name = "itemVirtualReload";
		this.itemVirtualReload.Size = new Size(170, 22);
		this.itemVirtualReload.Text = "Reload";
		this.itemVirtualReload.Click += new EventHandler(this.itemVirtualReload_Click);
		// 
		// menuVirtualFolder
		// 
		this.menuVirtualFolder.Items.AddRange(new ToolStripItem[] {
			this.itemVirtualFolderOpen,
			this.itemVirtualFolderLoad,
			this.itemVirtualFolderRename,
			this.itemVirtualFolderDelete});
		this.menuVirtualFolder.Name = "menuVirtualFolder";
		this.menuVirtualFolder.Size = new Size(200, 92);
		this.menuVirtualFolder.Closed += new ToolStripDropDownClosedEventHandler(this.strip_Closed);
		this.menuVirtualFolder.Opening += new System.ComponentModel.CancelEventHandler(this.menuVirtualFolder_Opening);
		// 
		// itemVirtualFolderOpen
		// 
		this.itemVirtualFolderOpen.Name = "itemVirtualFolderOpen";
		this.itemVirtualFolderOpen.Size = new Size(199, 22);
		this.itemVirtualFolderOpen.Text = "Open";
		this.itemVirtualFolderOpen.Click += new EventHandler(this.itemVirtualFolderOpen_Click);
		// 
		// itemVirtualFolderLoad
		// 
		this.itemVirtualFolderLoad.Name = "itemVirtualFolderLoad";
		this.itemVirtualFolderLoad.Size = new Size(199, 22);
		this.itemVirtualFolderLoad.Text = "Load To Document Tray";
		this.itemVirtualFolderLoad.Click += new EventHandler(this.itemVirtualFolderLoad_Click);
		// 
		// itemVirtualFolderRename
		// 
		this.itemVirtualFolderRename.Name = "itemVirtualFolderRename";
		this.itemVirtualFolderRename.Size = new Size(199, 22);
		this.itemVirtualFolderRename.Text = "Rename";
		this.itemVirtualFolderRename.Click += new EventHandler(this.itemVirtualFolderRename_Click);
		// 
		// itemVirtualFolderDelete
		// 
		this.itemVirtualFolderDelete.Name = "itemVirtualFolderDelete";
		this.itemVirtualFolderDelete.Size = new Size(199, 22);
		this.itemVirtualFolderDelete.Text = "Delete";
		this.itemVirtualFolderDelete.Click += new EventHandler(this.itemVirtualFolderDelete_Click);
		// 
		// menuLibrary
		// 
		this.menuLibrary.Items.AddRange(new ToolStripItem[] {
			this.itemLibraryOpen,
			this.itemLibraryAddCabinet,
			this.itemLibrarySearch,
			this.itemLibraryReload});
		this.menuLibrary.Name = "menuLibrary";
		this.menuLibrary.Size = new Size(145, 92);
		this.menuLibrary.Closed += new ToolStripDropDownClosedEventHandler(this.strip_Closed);
		this.menuLibrary.Opening += new System.ComponentModel.CancelEventHandler(this.menuLibrary_Opening);
		// 
		// itemLibraryOpen
		// 
		this.itemLibraryOpen.Name = "itemLibraryOpen";
		this.itemLibraryOpen.Size = new Size(144, 22);
		this.itemLibraryOpen.Text = "Open";
		this.itemLibraryOpen.Click += new EventHandler(this.itemLibraryOpen_Click);
		// 
		// itemLibraryAddCabinet
		// 
		this.itemLibraryAddCabinet.Name = "itemLibraryAddCabinet";
		this.itemLibraryAddCabinet.Size = new Size(144, 22);
		this.itemLibraryAddCabinet.Text = "Add Cabinet";
		this.itemLibraryAddCabinet.Click += new EventHandler(this.itemLibraryAddCabinet_Click);
		// 
		// itemLibrarySearch
		// 
		this.itemLibrarySearch.Name = "itemLibrarySearch";
		this.itemLibrarySearch.Size = new Size(144, 22);
		this.itemLibrarySearch.Text = "Search";
		this.itemLibrarySearch.Click += new EventHandler(this.itemLibrarySearch_Click);
		// 
		// itemLibraryReload
		// 
		this.itemLibraryReload.Name = "itemLibraryReload";
		this.itemLibraryReload.Size = new Size(144, 22);
		this.itemLibraryReload.Text = "Reload";
		this.itemLibraryReload.Click += new EventHandler(this.itemLibraryReload_Click);
		// 
		// menuCabinet
		// 
		this.menuCabinet.Items.AddRange(new ToolStripItem[] {
			this.itemCabinetOpen,
			this.itemCabinetSearch,
			this.itemCabinetProperties,
			this.itemCabinetCategories,
			this.itemCabinetAddDrawer,
			this.itemCabinetCopy,
			this.itemCabinetClone,
			this.itemCabinetDelete});
		this.menuCabinet.Name = "menuCabinet";
		this.menuCabinet.Size = new Size(201, 180);
		this.menuCabinet.Closed += new ToolStripDropDownClosedEventHandler(this.strip_Closed);
		this.menuCabinet.Opening += new System.ComponentModel.CancelEventHandler(this.menuCabinet_Opening);
		// 
		// itemCabinetOpen
		// 
		this.itemCabinetOpen.Name = "itemCabinetOpen";
		this.itemCabinetOpen.Size = new Size(200, 22);
		this.itemCabinetOpen.Text = "Open Cabinet";
		this.itemCabinetOpen.Click += new EventHandler(this.itemCabinetOpen_Click);
		// 
		// itemCabinetSearch
		// 
		this.itemCabinetSearch.Name = "itemCabinetSearch";
		this.itemCabinetSearch.Size = new Size(200, 22);
		this.itemCabinetSearch.Text = "Search";
		this.itemCabinetSearch.Click += new EventHandler(this.itemCabinetSearch_Click);
		// 
		// itemCabinetProperties
		// 
		this.itemCabinetProperties.Name = "itemCabinetProperties";
		this.itemCabinetProperties.Size = new Size(200, 22);
		this.itemCabinetProperties.Text = "Properties";
		this.itemCabinetProperties.Click += new EventHandler(this.itemCabinetProperties_Click);
		// 
		// itemCabinetCategories
		// 
		this.itemCabinetCategories.Name = "itemCabinetCategories";
		this.itemCabinetCategories.Size = new Size(200, 22);
		this.itemCabinetCategories.Text = "Manage Folder Groups";
		this.itemCabinetCategories.Click += new EventHandler(this.itemCabinetCategories_Click);
		// 
		// itemCabinetAddDrawer
		// 
		this.itemCabinetAddDrawer.Name = "itemCabinetAddDrawer";
		this.itemCabinetAddDrawer.Size = new Size(200, 22);
		this.itemCabinetAddDrawer.Text = "Add Drawer";
		this.itemCabinetAddDrawer.Click += new EventHandler(this.itemCabinetAddDrawer_Click);
		// 
		// itemCabinetCopy
		// 
		this.itemCabinetCopy.Name = "itemCabinetCopy";
		this.itemCabinetCopy.Size = new Size(200, 22);
		this.itemCabinetCopy.Text = "Copy Cabinet";
		this.itemCabinetCopy.Click += new EventHandler(this.itemCabinetCopy_Click);
		// 
		// itemCabinetClone
		// 
		this.itemCabinetClone.Name = "itemCabinetClone";
		this.itemCabinetClone.Size = new Size(200, 22);
		this.itemCabinetClone.Text = "Clone Cabinet Structure";
		this.itemCabinetClone.Click += new EventHandler(this.itemCabinetClone_Click);
		// 
		// itemCabinetDelete
		// 
		this.itemCabinetDelete.Name = "itemCabinetDelete";
		this.itemCabinetDelete.Size = new Size(200, 22);
		this.itemCabinetDelete.Text = "Delete Cabinet";
		this.itemCabinetDelete.Click += new EventHandler(this.itemCabinetDelete_Click);
		// 
		// menuDrawer
		// 
		this.menuDrawer.Items.AddRange(new ToolStripItem[] {
			this.itemDrawerOpen,
			this.itemDrawerSearch,
			this.itemDrawerProperties,
			this.itemDrawerAddFolder,
			this.itemDrawerMove,
			this.itemDrawerCopy,
			this.itemDrawerClone,
			this.itemDrawerDelete});
		this.menuDrawer.Name = "menuDrawer";
		this.menuDrawer.Size = new Size(199, 180);
		this.menuDrawer.Closed += new ToolStripDropDownClosedEventHandler(this.strip_Closed);
		this.menuDrawer.Opening += new System.ComponentModel.CancelEventHandler(this.menuDrawer_Opening);
		// 
		// itemDrawerOpen
		// 
		this.itemDrawerOpen.Name = "itemDrawerOpen";
		this.itemDrawerOpen.Size = new Size(198, 22);
		this.itemDrawerOpen.Text = "Open Drawer";
		this.itemDrawerOpen.Click += new EventHandler(this.itemDrawerOpen_Click);
		// 
		// itemDrawerSearch
		// 
		this.itemDrawerSearch.Name = "itemDrawerSearch";
		this.itemDrawerSearch.Size = new Size(198, 22);
		this.itemDrawerSearch.Text = "Search";
		this.itemDrawerSearch.Click += new EventHandler(this.itemDrawerSearch_Click);
		// 
		// itemDrawerProperties
		// 
		this.itemDrawerProperties.Name = "itemDrawerProperties";
		this.itemDrawerProperties.Size = new Size(198, 22);
		this.itemDrawerProperties.Text = "Properties";
		this.itemDrawerProperties.Click += new EventHandler(this.itemDrawerProperties_Click);
		// 
		// itemDrawerAddFolder
		// 
		this.itemDrawerAddFolder.Name = "itemDrawerAddFolder";
		this.itemDrawerAddFolder.Size = new Size(198, 22);
		this.itemDrawerAddFolder.Text = "Add Folder";
		this.itemDrawerAddFolder.Click += new EventHandler(this.itemDrawerAddFolder_Click);
		// 
		// itemDrawerMove
		// 
		this.itemDrawerMove.Name = "itemDrawerMove";
		this.itemDrawerMove.Size = new Size(198, 22);
		this.itemDrawerMove.Text = "Move Drawer";
		this.itemDrawerMove.Click += new EventHandler(this.itemDrawerMove_Click);
		// 
		// itemDrawerCopy
		// 
		this.itemDrawerCopy.Name = "itemDrawerCopy";
		this.itemDrawerCopy.Size = new Size(198, 22);
		this.itemDrawerCopy.Text = "Copy Drawer";
		this.itemDrawerCopy.Click += new EventHandler(this.itemDrawerCopy_Click);
		// 
		// itemDrawerClone
		// 
		this.itemDrawerClone.Name = "itemDrawerClone";
		this.itemDrawerClone.Size = new Size(198, 22);
		this.itemDrawerClone.Text = "Clone Drawer Structure";
		this.itemDrawerClone.Click += new EventHandler(this.itemDrawerClone_Click);
		// 
		// itemDrawerDelete
		// 
		this.itemDrawerDelete.Name = "itemDrawerDelete";
		this.itemDrawerDelete.Size = new Size(198, 22);
		this.itemDrawerDelete.Text = "Delete Drawer";
		this.itemDrawerDelete.Click += new EventHandler(this.itemDrawerDelete_Click);
		// 
		// menuCategory
		// 
		this.menuCategory.Items.AddRange(new ToolStripItem[] {
			this.itemCategoryOpen,
			this.itemCategorySearch,
			this.itemCategoryProperties,
			this.itemCategoryAddFolder,
			this.itemCategoryMove,
			this.itemCategoryCopy,
			this.itemCategoryClone,
			this.itemCategoryDelete});
		this.menuCategory.Name = "menuCategory";
		this.menuCategory.Size = new Size(226, 180);
		this.menuCategory.Closed += new ToolStripDropDownClosedEventHandler(this.strip_Closed);
		this.menuCategory.Opening += new System.ComponentModel.CancelEventHandler(this.menuCategory_Opening);
		// 
		// itemCategoryOpen
		// 
		this.itemCategoryOpen.Name = "itemCategoryOpen";
		this.itemCategoryOpen.Size = new Size(225, 22);
		this.itemCategoryOpen.Text = "Open Folder Group";
		this.itemCategoryOpen.Click += new EventHandler(this.itemCategoryOpen_Click);
		// 
		// itemCategorySearch
		// 
		this.itemCategorySearch.Name = "itemCategorySearch";
		this.itemCategorySearch.Size = new Size(225, 22);
		this.itemCategorySearch.Text = "Search";
		this.itemCategorySearch.Click += new EventHandler(this.itemCategorySearch_Click);
		// 
		// itemCategoryProperties
		// 
		this.itemCategoryProperties.Name = "itemCategoryProperties";
		this.itemCategoryProperties.Size = new Size(225, 22);
		this.itemCategoryProperties.Text = "Properties";
		this.itemCategoryProperties.Click += new EventHandler(this.itemCategoryProperties_Click);
		// 
		// itemCategoryAddFolder
		// 
		this.itemCategoryAddFolder.Name = "itemCategoryAddFolder";
		this.itemCategoryAddFolder.Size = new Size(225, 22);
		this.itemCategoryAddFolder.Text = "Add Folder";
		this.itemCategoryAddFolder.Click += new EventHandler(this.itemCategoryAddFolder_Click);
		// 
		// itemCategoryMove
		// 
		this.itemCategoryMove.Name = "itemCategoryMove";
		this.itemCategoryMove.Size = new Size(225, 22);
		this.itemCategoryMove.Text = "Move Folder Group";
		this.itemCategoryMove.Click += new EventHandler(this.itemCategoryMove_Click);
		// 
		// itemCategoryCopy
		// 
		this.itemCategoryCopy.Name = "itemCategoryCopy";
		this.itemCategoryCopy.Size = new Size(225, 22);
		this.itemCategoryCopy.Text = "Copy Folder Group";
		this.itemCategoryCopy.Click += new EventHandler(this.itemCategoryCopy_Click);
		// 
		// itemCategoryClone
		// 
		this.itemCategoryClone.Name = "itemCategoryClone";
		this.itemCategoryClone.Size = new Size(225, 22);
		this.itemCategoryClone.Text = "Clone Folder Group Structure";
		this.itemCategoryClone.Click += new EventHandler(this.itemCategoryClone_Click);
		// 
		// itemCategoryDelete
		// 
		this.itemCategoryDelete.Name = "itemCategoryDelete";
		this.itemCategoryDelete.Size = new Size(225, 22);
		this.itemCategoryDelete.Text = "Delete Folder Group";
		this.itemCategoryDelete.Click += new EventHandler(this.itemCategoryDelete_Click);
		// 
		// menuFolder
		// 
		this.menuFolder.Items.AddRange(new ToolStripItem[] {
			this.itemFolderOpen,
			this.itemFolderSearch,
			this.itemFolderProperties,
			this.itemFolderAlert,
			this.itemFolderMove,
			this.itemFolderCopy,
			this.itemFolderDelete});
		this.menuFolder.Name = "menuFolder";
		this.menuFolder.Size = new Size(186, 158);
		this.menuFolder.Closed += new ToolStripDropDownClosedEventHandler(this.strip_Closed);
		this.menuFolder.Opening += new System.ComponentModel.CancelEventHandler(this.menuFolder_Opening);
		// 
		// itemFolderOpen
		// 
		this.itemFolderOpen.Name = "itemFolderOpen";
		this.itemFolderOpen.Size = new Size(185, 22);
		this.itemFolderOpen.Text = "Open Folder";
		this.itemFolderOpen.Click += new EventHandler(this.itemFolderOpen_Click);
		// 
		// itemFolderSearch
		// 
		this.itemFolderSearch.Name = "itemFolderSearch";
		this.itemFolderSearch.Size = new Size(185, 22);
		this.itemFolderSearch.Text = "Search";
		this.itemFolderSearch.Click += new EventHandler(this.itemFolderSearch_Click);
		// 
		// itemFolderProperties
		// 
		this.itemFolderProperties.Name = "itemFolderProperties";
		this.itemFolderProperties.Size = new Size(185, 22);
		this.itemFolderProperties.Text = "Properties";
		this.itemFolderProperties.Click += new EventHandler(this.itemFolderProperties_Click);
		// 
		// itemFolderAlert
		// 
		this.itemFolderAlert.Name = "itemFolderAlert";
		this.itemFolderAlert.Size = new Size(185, 22);
		this.itemFolderAlert.Text = "Alert Me Of Changes";
		this.itemFolderAlert.Click += new EventHandler(this.itemFolderAlert_Click);
		// 
		// itemFolderMove
		// 
		this.itemFolderMove.Name = "itemFolderMove";
		this.itemFolderMove.Size = new Size(185, 22);
		this.itemFolderMove.Text = "Move Folder";
		this.itemFolderMove.Click += new EventHandler(this.itemFolderMove_Click);
		// 
		// itemFolderCopy
		// 
		this.itemFolderCopy.Name = "itemFolderCopy";
		this.itemFolderCopy.Size = new Size(185, 22);
		this.itemFolderCopy.Text = "Copy Folder";
		this.itemFolderCopy.Click += new EventHandler(this.itemFolderCopy_Click);
		// 
		// itemFolderDelete
		// 
		this.itemFolderDelete.Name = "itemFolderDelete";
		this.itemFolderDelete.Size = new Size(185, 22);
		this.itemFolderDelete.Text = "Delete Folder";
		this.itemFolderDelete.Click += new EventHandler(this.itemFolderDelete_Click);
		// 
		// menuSmartFolder
		// 
		this.menuSmartFolder.Items.AddRange(new ToolStripItem[] {
			this.itemSmartFolderOpen,
			this.itemSmartFolderRename,
			this.itemSmartFolderDelete});
		this.menuSmartFolder.Name = "menuSmartFolder";
		this.menuSmartFolder.Size = new Size(125, 70);
		this.menuSmartFolder.Closed += new ToolStripDropDownClosedEventHandler(this.strip_Closed);
		// 
		// itemSmartFolderOpen
		// 
		this.itemSmartFolderOpen.Name = "itemSmartFolderOpen";
		this.itemSmartFolderOpen.Size = new Size(124, 22);
		this.itemSmartFolderOpen.Text = "Open";
		this.itemSmartFolderOpen.Click += new EventHandler(this.itemSmartFolderOpen_Click);
		// 
		// itemSmartFolderRename
		// 
		this.itemSmartFolderRename.Name = "itemSmartFolderRename";
		this.itemSmartFolderRename.Size = new Size(124, 22);
		this.itemSmartFolderRename.Text = "Rename";
		this.itemSmartFolderRename.Click += new EventHandler(this.itemSmartFolderRename_Click);
		// 
		// itemSmartFolderDelete
		// 
		this.itemSmartFolderDelete.Name = "itemSmartFolderDelete";
		this.itemSmartFolderDelete.Size = new Size(124, 22);
		this.itemSmartFolderDelete.Text = "Delete";
		this.itemSmartFolderDelete.Click += new EventHandler(this.itemSmartFolderDelete_Click);
		// 
		// menuSearch
		// 
		this.menuSearch.Items.AddRange(new ToolStripItem[] {
			this.itemSearchOpen,
			this.itemSearchReload});
		this.menuSearch.Name = "menuSearch";
		this.menuSearch.Size = new Size(119, 48);
		this.menuSearch.Closed += new ToolStripDropDownClosedEventHandler(this.strip_Closed);
		// 
		// itemSearchOpen
		// 
		this.itemSearchOpen.Name = "itemSearchOpen";
		this.itemSearchOpen.Size = new Size(118, 22);
		this.itemSearchOpen.Text = "Open";
		this.itemSearchOpen.Click += new EventHandler(this.itemSearchOpen_Click);
		// 
		// itemSearchReload
		// 
		this.itemSearchReload.Name = "itemSearchReload";
		this.itemSearchReload.Size = new Size(118, 22);
		this.itemSearchReload.Text = "Reload";
		this.itemSearchReload.Click += new EventHandler(this.itemSearchReload_Click);
		// 
		// menuMyTelneTia
		// 
		this.menuMyTelneTia.Items.AddRange(new ToolStripItem[] {
			this.itemPreferencesView,
			this.itemPreferencesAlert,
			this.itemPreferencesUser});
		this.menuMyTelneTia.Name = "menuMyTelneTia";
		this.menuMyTelneTia.Size = new Size(187, 92);
		this.menuMyTelneTia.Closed += new ToolStripDropDownClosedEventHandler(this.strip_Closed);
		// 
		// itemPreferencesView
		// 
		this.itemPreferencesView.Name = "itemPreferencesView";
		this.itemPreferencesView.Size = new Size(169, 22);
		this.itemPreferencesView.Text = "My View Options";
		this.itemPreferencesView.Click += new EventHandler(this.itemPreferencesView_Click);
		// 
		// itemPreferencesAlert
		// 
		this.itemPreferencesAlert.Name = "itemPreferencesAlert";
		this.itemPreferencesAlert.Size = new Size(186, 22);
		this.itemPreferencesAlert.Text = "My Alert Preferences";
		this.itemPreferencesAlert.Click += new EventHandler(this.itemPreferencesAlert_Click);
		// 
		// itemPreferencesUser
		// 
		this.itemPreferencesUser.Name = "itemPreferencesUser";
		this.itemPreferencesUser.Size = new Size(186, 22);
		this.itemPreferencesUser.Text = "My User Preferences";
		this.itemPreferencesUser.Click += new EventHandler(this.itemPreferencesUser_Click);
		// 
		// LibraryTree
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = SystemColors.ControlLight;
		this.Controls.Add(this.tree);
		this.ForeColor = Color.FromArgb(76, 76, 76);
		this.Name = "LibraryTree";
		this.Size = new Size(254, 323);
		this.menuVirtual.ResumeLayout(false);
		this.menuVirtualFolder.ResumeLayout(false);
		this.menuLibrary.ResumeLayout(false);
		this.menuCabinet.ResumeLayout(false);
		this.menuDrawer.ResumeLayout(false);
		this.menuCategory.ResumeLayout(false);
		this.menuFolder.ResumeLayout(false);
		this.menuSmartFolder.ResumeLayout(false);
		this.menuSearch.ResumeLayout(false);
		this.menuMyTelneTia.ResumeLayout(false);
		this.ResumeLayout(false);
	}

}

}
