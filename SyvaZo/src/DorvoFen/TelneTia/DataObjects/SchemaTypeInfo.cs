/*
 * Turns an integer document schema type into a display name for the three known types; any other
 * value yields an empty string.
 */
namespace DorvoFen.TelneTia.DataObjects
{
	public class SchemaTypeInfo
	{
		public static string GetTypeName(int schemaType)
		{
			switch (((DocumentSchemaType)schemaType))
			{
				case DocumentSchemaType.ElectronicDocument:
					return "Electronic Document";
				case DocumentSchemaType.OfflineDocument:
					return "Offline Document";
				case DocumentSchemaType.ElectronicRecord:
					return "Electronic Record";
				default:
					return string.Empty;
			}
		}
	}
}
