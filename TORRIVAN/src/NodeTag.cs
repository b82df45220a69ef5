namespace TORRIVAN
{
	/// <summary>
	/// Held in the Tag of each library tree node: its kind, its id and what the user may do
	/// with it. Root and special nodes have id 0.
	/// </summary>
	public class NodeTag
	{
		public NodeTag(NodeType type)
			: this(type, 0)
		{
		}

		public NodeTag(NodeType type, int id)
		{
			this.Type = type;
			this.Id = id;
		}

		public NodeType Type { get; private set; }
		public int Id { get; private set; }

		public bool CanEdit { get; set; }
		public bool ShowEdit { get; set; }
		public bool CanDelete { get; set; }
		public bool ShowDelete { get; set; }
		public bool CanAddChild { get; set; }
		public bool ShowAddChild { get; set; }
		public bool CanCopy { get; set; }
		public bool ShowCopy { get; set; }
		public bool CanClone { get; set; }
		public bool ShowClone { get; set; }
		public bool CanMove { get; set; }
		public bool ShowMove { get; set; }
		public bool CanAddEditDocument { get; set; }
		public bool AlertMeOfChanges { get; set; }
	}
}
