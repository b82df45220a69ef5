/*
 * Copies a field definition from the schema-manager service's type into the document-finder
 * service's type. It builds a new object value by value and only reads the source.
 */
using System;

using DSMC = TORRIVAN.DocumentSchemaManagerService;
using DFC  = TORRIVAN.DocumentFinderService;

namespace TORRIVAN
{
	public class StructureConverter
	{
		public static DFC.FieldDefinition ConvertFieldDefinition(DSMC.FieldDefinition dsmField)
		{
			DFC.FieldDefinition result = new DFC.FieldDefinition();
			
			result.AllowEdit = dsmField.AllowEdit;
			result.AllowMultiselection = dsmField.AllowMultiselection;
			result.ColumnIndex = dsmField.ColumnIndex;
			result.CurrencySymbol = dsmField.CurrencySymbol;
			result.Description = dsmField.Description;
			
			// The two services declare separate DisplayFormat types, so a new one is built rather
			// than assigned, and its five values are copied one at a time.
			result.DisplayFormat = new TORRIVAN.DocumentFinderService.DisplayFormat();
			result.DisplayFormat.CommaSeparator = dsmField.DisplayFormat.CommaSeparator;
			result.DisplayFormat.DateOrNegativeFormat = dsmField.DisplayFormat.DateOrNegativeFormat;
			result.DisplayFormat.DecimalPlaces = dsmField.DisplayFormat.DecimalPlaces;
			result.DisplayFormat.NegativeColor = dsmField.DisplayFormat.NegativeColor;
			result.DisplayFormat.Rows = dsmField.DisplayFormat.Rows;
			
			result.HeaderText = dsmField.HeaderText;
			result.InitialValue = dsmField.InitialValue;
			result.IsHighlighted = dsmField.IsHighlighted;
			result.IsSystem = dsmField.IsSystem;
			result.MaxCharCount = dsmField.MaxCharCount;
			result.MetadataFieldId = dsmField.MetadataFieldId;
			result.NotRequiredInSchemas = dsmField.NotRequiredInSchemas;
			result.RequiredInSchemas = dsmField.RequiredInSchemas;
			result.SystemFieldId = dsmField.SystemFieldId;
			// The cast carries the numeric value across, not the member name, so the two
			// FieldTypes lists must agree number by number.
			result.Type = (DFC.FieldTypes)dsmField.Type;
			
			return result;
		}
	}
}
