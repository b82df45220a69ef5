namespace TORRIVAN
{
	/// <summary>
	/// Kind of a library tree node. Locations store the member names, so they must not change.
	/// </summary>
	public enum NodeType
	{
		None,
		Outbox,
		MyTelneTia,
		RequestId,
		Favourites,
		CheckedOut,
		Alerts,
		Reminders,
		RecentlyAccessed,
		RecentlyAdded,
		Search,
		Virtual,
		VirtualFolder,
		SmartFolder,
		Library,
		Archive,
		Cabinet,
		Drawer,
		Category,
		Folder,
		Sending,
		Expanding
	}
}
