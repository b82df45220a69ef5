/*
 * Names document actions, numbered implicitly from CheckedOut as 0 to CreatedByCopy as 16.
 */
namespace SyvaZo.TelneTia.DataObjects
{
	public enum ActionType
	{
		CheckedOut,
		Downloaded,
		EditMetadata,
		CheckedIn,
		CheckedInNoChanges,
		AddDocument,
		ScheduledForDeletion,
		Linked,
		Moved,
		Copied,
		Email,
		DocumentRecovered,
		PermanentlyDeleted,
		TransferedFrom,
		TransferedTo,
		Archived,
		CreatedByCopy,
	}
}
