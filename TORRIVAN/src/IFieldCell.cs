using TORRIVAN.DocumentFinderService;

namespace TORRIVAN
{
	/// <summary>
	/// A grid cell that shows the value of a document field.
	/// </summary>
	public interface IFieldCell
	{
		FieldDefinition FieldDefinition { get; set; }

		bool HighlightMissing { get; set; }

		/// <summary>
		/// True when the cell must have a value and has none.
		/// </summary>
		bool IsValueNeeded { get; }
	}
}
