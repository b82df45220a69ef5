/*
 * Lists five document icon kinds, numbered implicitly from ElectronicRecord as 0.
 */
namespace DorvoFen
{
	public enum DocumentIconTypes
	{
		ElectronicRecord,
		ReadOnly,
		Editable,
		CanDelete,
		Archive
	}
}
