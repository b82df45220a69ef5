namespace TORRIVAN
{
    /// <summary>
    /// Asks where a drawer, folder group or folder is copied or cloned to, and the copy's name.
    /// </summary>
    public class CopyObjectForm : LocationPickerForm
    {
        public enum Operation
        {
            Copy, Clone
        }

        public enum ObjectType
        {
            Drawer, Category, Folder
        }

        public CopyObjectForm(Operation operation, ObjectType type, bool isArchive, string sourceName)
            : this(operation.ToString(), type, isArchive)
        {
            EnteredName = sourceName;
        }

        /// <summary>
        /// A drawer goes into a cabinet, a folder group into a drawer, and a folder into a drawer or
        /// one of its folder groups.
        /// </summary>
        protected CopyObjectForm(string action, ObjectType type, bool isArchive)
            : base((type == ObjectType.Drawer) ? NodeType.Cabinet : ((type == ObjectType.Category) ? NodeType.Drawer : NodeType.Category),
                (type == ObjectType.Drawer) ? NodeType.Cabinet : NodeType.Drawer, isArchive)
        {
            Text = action + " " + ((type == ObjectType.Category) ? "Folder Group" : type.ToString());
        }

        public int DestCabinetId
        {
            get { return GetSelectedNodeId(NodeType.Cabinet); }
        }

        public int DestDrawerId
        {
            get { return GetSelectedNodeId(NodeType.Drawer); }
        }

        /// <summary>
        /// -1 when the destination is a drawer itself.
        /// </summary>
        public int DestCategoryId
        {
            get { return GetSelectedNodeId(NodeType.Category); }
        }

        public string DestName
        {
            get { return EnteredName; }
        }
    }
}
