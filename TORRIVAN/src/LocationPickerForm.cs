using System;
using System.Windows.Forms;
using TORRIVAN.LibraryStructureManagerService;

namespace TORRIVAN
{
    /// <summary>
    /// Shows the library in a LibraryTree and hands back the node the user selects.
    /// </summary>
    public class LocationPickerForm : NameForm
    {
        /// <summary>
        /// FolderAddDocument accepts only a folder that documents can be added to. Any accepts a
        /// cabinet or anything in one.
        /// </summary>
        public enum SelectMode
        {
            FolderAddDocument, Any
        }

        private LibraryTree libraryTree;
        private NodeType depth;
        private NodeType required;
        private bool showLibrary;
        private bool showArchive;

        public LocationPickerForm(SelectMode mode)
            : this(NodeType.Folder, (mode == SelectMode.FolderAddDocument) ? NodeType.Folder : NodeType.Cabinet, false)
        {
            libraryTree.AddDocumentMode = (mode == SelectMode.FolderAddDocument);
            textName.Visible = false;
            Text = "Select Location";
        }

        /// <summary>
        /// Shows only the library or only the archive, down to depth, with nodes that allow no
        /// child left out at that depth. The selection must be a node of the required type or lie
        /// under one.
        /// </summary>
        protected LocationPickerForm(NodeType depth, NodeType required, bool isArchive)
        {
            this.depth = depth;
            this.required = required;
            this.showLibrary = !isArchive;
            this.showArchive = isArchive;
            libraryTree = new LibraryTree();
            libraryTree.AddDocumentMode = true;
            AddContent(libraryTree, 396, 420);
            Load += new EventHandler(this.LocationPickerForm_Load);
            // Mono destroys a closed modal form's handles, and a TreeView without one forgets its selection.
            FormClosed += delegate { Controls.Remove(libraryTree); };
        }

        public string Caption
        {
            set { labelName.Text = value; }
        }

        /// <summary>
        /// Also shows the archive. Read when the form loads.
        /// </summary>
        public bool IncludeArchive
        {
            set { this.showArchive = value; }
        }

        public int SelectedItemId
        {
            get { return libraryTree.SelectedNodeId; }
        }

        public NodeType SelectedItemType
        {
            get { return libraryTree.SelectedNodeType; }
        }

        public string SelectedItemName
        {
            get { return libraryTree.SelectedNodeName; }
        }

        public string SelectedItemPath
        {
            get { return libraryTree.SelectedNodePath; }
        }

        public string SelectedItemLocation
        {
            get { return libraryTree.SelectedNodeLocation; }
        }

        public int ParentItemId
        {
            get { return libraryTree.ParentNodeId; }
        }

        /// <summary>
        /// The id of the selected node or of its nearest ancestor of the given type, or -1.
        /// </summary>
        public int GetSelectedNodeId(NodeType type)
        {
            return libraryTree.GetSelectedNodeId(type);
        }

        public int GetDefaultSchemaForCabinet()
        {
            LibraryStructureManager service = new LibraryStructureManager();
            Connection.AuthenticateService(service);
            return service.GetCabinetStructure(GetSelectedNodeId(NodeType.Cabinet)).DefaultSchema;
        }

        private void LocationPickerForm_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            if (showLibrary)
            {
                libraryTree.PopulateLibrary(depth);
            }

            if (showArchive)
            {
                libraryTree.PopulateArchive(depth);
            }

            libraryTree.ExpandRootNodes();
            Cursor.Current = Cursors.Default;
        }

        protected override bool Save()
        {
            if (GetSelectedNodeId(required) == -1)
            {
                MessageBox.Show(this, "Please select a " + required.ToString().ToLower() + ".", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }
    }
}
