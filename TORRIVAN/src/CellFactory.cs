/*
 * Chooses and builds the grid cell type for a field definition and attaches that definition to the
 * new cell. Dropdown fields become combo cells filled with choices fetched from the schema manager
 * service. Checkbox and date fields get their own cells. Every other type, including text and
 * numbers, falls to the default branch. There, system field ids pick a link, progress or image
 * cell, and anything else becomes a plain text box cell.
 */
using System;
using System.Windows.Forms;
using SyvaZo.TelneTia.DataObjects;

namespace TORRIVAN
{
	/// <summary>
	/// Static factory for creation of cells
	/// </summary>
	public static class CellFactory
	{
		/// <summary>
		/// Creates the cell for field.
		/// </summary>
		/// <param name="field">The field.</param>
		/// <returns></returns>
		public static DataGridViewCell CreateCellForField(DocumentFinderService.FieldDefinition field)
		{
			switch (field.Type)
			{
				case DocumentFinderService.FieldTypes.DropdownMenu:
					ComboBoxCell cell;
					// Multi-selection dropdowns use CheckComboCell, which can be held in the
					// ComboBoxCell variable and shares the setup below.
					if (field.AllowMultiselection)
					{
						cell = new CheckComboCell();
					}
					else
					{
						cell = new ComboBoxCell();
					}
					cell.FieldDefinition = field;
					// A fresh schema manager is created and passed to
					// Connection.AuthenticateService before the choices are requested, so each
					// dropdown cell built here makes its own service call.
					var man = new DocumentSchemaManagerService.DocumentSchemaManager();
					Connection.AuthenticateService(man);
					DocumentSchemaManagerService.DropdownFieldChoice[] choices = man.GetDropDownMenuItems(field.MetadataFieldId);
					//We don't want a "Please select..." when dealing with 
					//multi-selection options, because so choosing none is fine
					//for it.
					if (!field.AllowMultiselection)
					{
						// The placeholder uses Id -1, is added first and only appears for
						// single-selection cells.
						var selector = new DocumentFinderService.DropdownFieldChoice();
						selector.Id = -1;
						selector.Value = "Please Select...";
						cell.Items.Add(selector);
					}
					// Each schema manager choice is copied into a finder choice so all items,
					// placeholder included, are one type. The cell then binds its value to Id and
					// displays Value.
					foreach (DocumentSchemaManagerService.DropdownFieldChoice choice in choices)
					{
						//Convert to finder object since that's the type we want to return
						var finderChoice = new DocumentFinderService.DropdownFieldChoice();
						finderChoice.Id = choice.Id;
						finderChoice.Value = choice.Value;
						cell.Items.Add(finderChoice);
					}
					cell.ValueMember = "Id";
					cell.DisplayMember = "Value";
					return cell;
				case DocumentFinderService.FieldTypes.Checkbox:
					return new CheckBoxCell() { FieldDefinition = field };
				case DocumentFinderService.FieldTypes.Date:
					return new DateTimeCell() { FieldDefinition = field };
				default:
					// The checks run in order: link ids, then Progress, then image ids. A
					// non-system field, or a system id not listed here, ends as a TextBoxCell.
					if (field.IsSystem)
					{
						//LinkCell
						if (field.SystemFieldId == (int)SystemFieldType.OriginalLocation ||
							field.SystemFieldId == (int)SystemFieldType.PdfLocation ||
							field.SystemFieldId == (int)SystemFieldType.GoingTo ||
							field.SystemFieldId == (int)SystemFieldType.Metadata)
						{
							return new LinkCell() { FieldDefinition = field };
						}
					}
					//ProgressCell
					if (field.IsSystem && field.SystemFieldId == (int)SystemFieldType.Progress)
					{
						return new ProgressCell() { FieldDefinition = field };
					}
					//ImageCell
					if (field.IsSystem)
					{
						if (field.SystemFieldId == (int)SystemFieldType.DocumentIcon ||
							field.SystemFieldId == (int)SystemFieldType.ExecStatus ||
							field.SystemFieldId == (int)SystemFieldType.RebuildReindexStatus ||
							field.SystemFieldId == (int)SystemFieldType.ParentChild ||
							field.SystemFieldId == (int)SystemFieldType.Starred ||
							field.SystemFieldId == (int)SystemFieldType.Linked)
						{
							return new ImageCell() { FieldDefinition = field };
						}
					}
					//Normal cell
					return new TextBoxCell() { FieldDefinition = field };
			}
		}
	}
}
