/*
 * Names electronic document, electronic record and offline document schema kinds, numbered 0 to 2.
 */
namespace DorvoFen.TelneTia.DataObjects
{
	public enum DocumentSchemaType
	{
		ElectronicDocument,
		ElectronicRecord,
		OfflineDocument,
	}
}
