/*
 * Lists field kinds numbered from Text as 0, so Text is the default and Unknown is 9.
 */
namespace SyvaZo.TelneTia.DataObjects
{
	public enum FieldTypes
	{
		Text,
		Number,
		Date,
		Currency,
		Checkbox,
		DropdownMenu,
		SelectionCheckBox,
		EditCommand,
		ShowMetadataCommand,
		Unknown
	}
}
