/*
 * A grid text cell that formats, colors, parses and edits its value according to the field
 * definition attached by the cell factory. GetFormattedValue turns raw values into display text,
 * such as status labels, KB/MB file sizes and number patterns, and ParseFormattedValue turns
 * edited text back into a string, date or decimal. Paint uses the same rules to pick a highlight
 * color and to draw ComingFrom paths with an ellipsis. GetPreferredSize measures with the same
 * bold font that Paint uses. Almost every member reads fieldDefinition, so it has to be set before
 * the cell is formatted, painted or edited.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using TORRIVAN.DocumentSchemaManagerService;
using SyvaZo.TelneTia.DataObjects;

namespace TORRIVAN
{
	/// <summary>
	/// A text box cell for use in a specialized way.
	/// </summary>
	public class TextBoxCell : DataGridViewTextBoxCell, IFieldCell
	{
		#region Private data members

		/// <summary>
		/// The cell's corresponding field definition
		/// </summary>
		protected DocumentFinderService.FieldDefinition fieldDefinition;
		/// <summary>
		/// true when the current column is a required Metadata field and
		/// highlighting is enabled for required Metadata fields that are empty
		/// </summary>
		protected bool highlightMissing;

		#endregion Private data members

		#region Public interface

		/// <summary>
		/// Gets or sets the field definition.
		/// </summary>
		/// <value>The field definition.</value>
		public DocumentFinderService.FieldDefinition FieldDefinition
		{
			get { return fieldDefinition; }
			set { fieldDefinition = value; }
		}

        public bool HighlightMissing
		{
			get { return highlightMissing; }
			set { highlightMissing = value; }
		}

		/// <summary>
		/// True only when highlighting is on, the cell is read-only, and the value is null or an
		/// empty string. A value such as 0 or a date never counts as missing. GetFormattedValue
		/// then shows "Value Needed", and Paint draws it in orange.
		/// </summary>
		public bool IsValueNeeded
		{
			get
			{
				if (highlightMissing && ReadOnly)
				{
					object val = Value;
					if (val == null)
					{
						return true;
					}
					if (val is string)
					{
						return (string)val == String.Empty;
					}
				}
				return false;
			}
		}

		#endregion Public interface

		/// <summary>
		/// Base Clone copies only the base cell's state, so the field definition reference and the
		/// highlight flag are copied by hand. This keeps them on cells cloned from a template.
		/// </summary>
		public override object Clone()
		{
			TextBoxCell cell = base.Clone() as TextBoxCell;
			cell.fieldDefinition = fieldDefinition;
			cell.highlightMissing = highlightMissing;
			return cell;
		}

		/// <summary>
		/// Only TransferStatus cells can turn red. The raw cell value is cast straight to
		/// TransferStatus, and both InformationRequired and Failed qualify.
		/// </summary>
		private bool IsHighlightRed(int rowIndex)
		{
			//Transfer status
			if (fieldDefinition.SystemFieldId == (int)SystemFieldType.TransferStatus)
			{
                var transferStatus = (TransferStatus)GetValue(rowIndex);
				// InformationRequired is highlighted the same way as Failed.
				if (transferStatus == TransferStatus.InformationRequired || transferStatus == TransferStatus.Failed)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A nonzero Status value means checked out, the same rule GetFormattedValue uses for
		/// "Checked Out". The &amp;&amp; means the int cast only runs for Status cells.
		/// </summary>
		private bool IsHighlightDarkRed(int rowIndex)
		{
			//checked out
			if (fieldDefinition.SystemFieldId == (int)SystemFieldType.Status &&
				(int)GetValue(rowIndex) != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// ComingFrom values that contain a backslash are treated as paths, and Paint draws them
		/// with a path ellipsis instead of the default text.
		/// </summary>
		private bool IsPathEllipsis(int rowIndex)
		{
			//original location full path
			if (fieldDefinition.SystemFieldId == (int)SystemFieldType.ComingFrom)
			{
				var cellValue = GetValue(rowIndex);
				if (cellValue != null && ((string)cellValue).Contains(@"\"))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// When Paint would draw the text bold, the cell is measured with a bold copy of the style
		/// so autosizing leaves room for the wider text. The temporary font is disposed after
		/// measuring, and 2 pixels of width are added.
		/// </summary>
		protected override Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
		{
			Font bold = null;
			if (fieldDefinition.IsSystem)
			{
				if (IsHighlightRed(rowIndex) || IsHighlightDarkRed(rowIndex))
				{
					cellStyle = new DataGridViewCellStyle(cellStyle) { Font = bold = new Font(cellStyle.Font, FontStyle.Bold) };
				}
			}
			var size = base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize);
			bold?.Dispose();
			size.Width += 2;
			return size;
		}

		/// <summary>
		/// The base call runs, but its return value is dropped. Editable cells in a real row
		/// (RowIndex not -1) get an inset border on all sides, and every other cell gets none.
		/// </summary>
		public override DataGridViewAdvancedBorderStyle AdjustCellBorderStyle(DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStyleInput, DataGridViewAdvancedBorderStyle dataGridViewAdvancedBorderStylePlaceholder, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
		{
			base.AdjustCellBorderStyle(dataGridViewAdvancedBorderStyleInput, dataGridViewAdvancedBorderStylePlaceholder, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);

			if (!ReadOnly && RowIndex != -1)//Don't put borders around textboxes unless they're in an editable row.
			{
				dataGridViewAdvancedBorderStylePlaceholder.All = DataGridViewAdvancedCellBorderStyle.Inset;
			}
			else
			{
				dataGridViewAdvancedBorderStylePlaceholder.All = DataGridViewAdvancedCellBorderStyle.None;
			}
			return dataGridViewAdvancedBorderStylePlaceholder;
		}

		/// <summary>
		/// The "Value Needed" check comes before the null check, so an empty required read-only
		/// cell still shows text. Field types not handled in the switch, and null values, produce
		/// an empty string.
		/// </summary>
		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			string formatted = String.Empty;
			if (IsValueNeeded)
			{
				return "Value Needed";
			}
			if (value != null)
			{
				switch (fieldDefinition.Type)
				{
					case DocumentFinderService.FieldTypes.Text:
						formatted = value.ToString();
						break;
					case DocumentFinderService.FieldTypes.Date:
						// DateOrNegativeFormat is the date pattern for Date fields and the
						// negative-number pattern for numeric fields.
						formatted = ((DateTime)value).ToString(fieldDefinition.DisplayFormat.DateOrNegativeFormat);
						break;
					case DocumentFinderService.FieldTypes.Number:
					case DocumentFinderService.FieldTypes.Currency:
						// For system int fields, values with no label produce an empty string.
						// This covers ParentChild values other than 0 or 1 and unlisted log action
						// types.
						if (value is int)
						{
							int intValue = (int)value;
							if (fieldDefinition.IsSystem)
							{
								switch ((SystemFieldType)fieldDefinition.SystemFieldId)
								{
									case SystemFieldType.Status:
										if (intValue != 0)
										{
											formatted = "Checked Out";
										}
										else
										{
											formatted = "Checked In";
										}
										break;
									case SystemFieldType.ParentChild:
										if (intValue == 0)
										{
											formatted = "Parent";
											break;
										}
										if (intValue == 1)
										{
											formatted = "Child";
											break;
										}
										break;
									case SystemFieldType.LogActionType:
										switch (intValue)
										{
											case (int)DocumentFinderService.ActionType.CheckedOut:
												formatted = "Check Out";
												break;
											case (int)DocumentFinderService.ActionType.Downloaded:
												formatted = "Download";
												break;
											case (int)DocumentFinderService.ActionType.EditMetadata:
												formatted = "Edit Metadata";
												break;
											case (int)DocumentFinderService.ActionType.CheckedIn:
												formatted = "Check In";
												break;
											case (int)DocumentFinderService.ActionType.CheckedInNoChanges:
												formatted = "Check In With No Changes";
												break;
											case (int)DocumentFinderService.ActionType.AddDocument:
												formatted = "Add Document";
												break;
											case (int)DocumentFinderService.ActionType.ScheduledForDeletion:
												formatted = "Delete";
												break;
											case (int)DocumentFinderService.ActionType.Linked:
												formatted = "Link";
												break;
											case (int)DocumentFinderService.ActionType.Moved:
												formatted = "Move";
												break;
											case (int)DocumentFinderService.ActionType.Copied:
												formatted = "Copy";
												break;
											case (int)DocumentFinderService.ActionType.Email:
												formatted = "Email";
												break;
										}
										break;
									case SystemFieldType.ReminderFrequency:
										// ReminderFrequency shows the enum member name. An
										// undefined number is shown as its digits.
										formatted = ((ReminderFrequency)intValue).ToString();
										break;
									case SystemFieldType.TransferStatus:
										switch ((TransferStatus)intValue)
										{
											case TransferStatus.InformationRequired:
												formatted = "Info Required";
												break;
											case TransferStatus.ReadyToSend:
												formatted = "Ready To Send";
												break;
											case TransferStatus.ReadyToReceive:
												formatted = "Ready To Receive";
												break;
											case TransferStatus.Sending:
												formatted = "Sending";
												break;
											case TransferStatus.Receiving:
												formatted = "Receiving";
												break;
											case TransferStatus.Paused:
												formatted = "Paused";
												break;
											case TransferStatus.Completed:
												formatted = "Completed";
												break;
											case TransferStatus.Cancelled:
												formatted = "Cancelled";
												break;
											case TransferStatus.Failed:
												formatted = "Failed";
												break;
										}
										break;
									default:
										formatted = intValue.ToString();
										break;
								}
							}
							else
							{
								formatted = intValue.ToString();
							}
						}
						else if (value is DocumentFinderService.ActionType)
						{
							formatted = value.ToString();
						}
						else if (value is long)
						{
							// 1048576 is 1024 × 1024. For example, 524288 bytes is 0.5 MB, which
							// is under 1, so it shows "512 KB". 3670016 bytes is 3.5 MB, so it
							// shows "3.5 MB".
							if (fieldDefinition.IsSystem && fieldDefinition.SystemFieldId == (int)SystemFieldType.FileSize)
							{
								double fileSizeInMB = ((long)value) / 1048576.0;
								double fileSizeInKB = ((long)value) / 1024.0;
								if (fileSizeInMB < 1.0)
								{
									formatted = fileSizeInKB.ToString("#,##0") + " KB";
								}
								else
								{
									formatted = fileSizeInMB.ToString("#,##0.#") + " MB";
								}
							}
							else
							{
								formatted = value.ToString();
							}
						}
						else
						{
							// Any other numeric value is cast to decimal and formatted with a
							// pattern built from the display format. For example, with a comma
							// separator and 2 decimal places, "#0" becomes "#,0" and then
							// "#,0.00", so 1234.5 shows "1,234.50".
							DocumentFinderService.DisplayFormat dataFormat = fieldDefinition.DisplayFormat;
							string format = "#0";
							if (dataFormat.CommaSeparator)
							{
								format = format.Insert(1, ",");
							}
							if (dataFormat.DecimalPlaces > 0)
							{
								format += ".";
								for (int i = 0; i < dataFormat.DecimalPlaces; ++i)
								{
									format += "0";
								}
							}
							decimal decimalNum = (decimal)value;
							// The negative pattern is a composite format with {0} replaced by the
							// number pattern, such as "({0})", which gives "(#,0.00)". It fills
							// both sections of the custom format, so the negative section adds no
							// minus sign, and -5 shows "(5.00)".
							if (decimalNum < 0 && dataFormat.DateOrNegativeFormat != null)
							{
								string negativeFormat = String.Format(dataFormat.DateOrNegativeFormat, format);
								formatted = decimalNum.ToString(negativeFormat + ";" + negativeFormat, CultureInfo.InvariantCulture);
							}
							else
							{
								formatted = decimalNum.ToString(format, CultureInfo.InvariantCulture);
							}
							if (fieldDefinition.Type == DocumentFinderService.FieldTypes.Currency)
							{
								// The currency symbol and a space go in front of the finished
								// text, negative pattern included.
								formatted = fieldDefinition.CurrencySymbol + " " + formatted;
							}
						}
						break;
				}
			}
			return formatted;
		}

		/// <summary>
		/// Null or empty text gives null. Dates use DateTime.Parse with the current culture.
		/// Numbers use invariant-culture TryParse, which allows a leading sign and thousands
		/// separators, and returns null when parsing fails. Other field types also return null.
		/// </summary>
		public override object ParseFormattedValue(Object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			if (String.IsNullOrEmpty((string)formattedValue))
			{
				return null;
			}
			string asString = (string)formattedValue;
			switch (fieldDefinition.Type)
			{
				case DocumentFinderService.FieldTypes.Text:
					return asString;
				case DocumentFinderService.FieldTypes.Date:
					return DateTime.Parse(asString);
				case DocumentFinderService.FieldTypes.Number://<---Fall through!
				case DocumentFinderService.FieldTypes.Currency:
					decimal value;
					if (decimal.TryParse(asString, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
					{
						return value;
					}
					break;
			}
			return null;
		}

		/// <summary>
		/// Only one color rule applies, in this order: missing value in orange, then red, then dark
		/// red, then the negative-number color. The bold font made for the red rules is disposed
		/// after painting.
		/// </summary>
		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			Font bold = null;
			//The cell will appear orange if it is read-only
			//and a required field (if options are set to highlight required
			//fields that are missing.
			if (IsValueNeeded)
			{
				cellStyle = new DataGridViewCellStyle(cellStyle) { ForeColor = Color.Orange, SelectionForeColor = Color.Orange };
			}
			//Transfer status
			else if (IsHighlightRed(rowIndex))
			{
                    cellStyle = new DataGridViewCellStyle(cellStyle) { ForeColor = Color.Red, SelectionForeColor = Color.Red, Font = bold = new Font(cellStyle.Font, FontStyle.Bold) };
			}
			//checked out
			else if (IsHighlightDarkRed(rowIndex))
			{
					cellStyle = new DataGridViewCellStyle(cellStyle) { ForeColor = Color.DarkRed, SelectionForeColor = Color.DarkRed, Font = bold = new Font(cellStyle.Font, FontStyle.Bold) };
			}
			//negative number currency color
			else if (fieldDefinition.Type == DocumentFinderService.FieldTypes.Number || fieldDefinition.Type == DocumentFinderService.FieldTypes.Currency)
			{
				// NegativeColor is an "r,g,b" string such as "255,0,0". All three parts being zero
				// leaves the default color. Only decimal values are colored this way.
				if (value is decimal && (decimal)value < 0 && fieldDefinition.DisplayFormat.NegativeColor != null)
				{
					var nColor = fieldDefinition.DisplayFormat.NegativeColor.Split(',');
					var red = int.Parse(nColor[0]);
					var green = int.Parse(nColor[1]);
					var blue = int.Parse(nColor[2]);
					if (red != 0 || green != 0 || blue != 0)
					{
						var newStyle = new DataGridViewCellStyle(cellStyle);
						newStyle.ForeColor = Color.FromArgb(red, green, blue);
						newStyle.SelectionForeColor = newStyle.ForeColor;
						cellStyle = newStyle;
					}
				}

			}

			// Line breaks and tabs become spaces so the text draws on one line. "\r\n" is replaced
			// first so it becomes one space, not two.
			if (formattedValue != null)
			{
				string formattedString = (string)formattedValue;
				formattedString = formattedString.Replace("\r\n", " ");//Remove line breaks
				formattedString = formattedString.Replace('\n', ' ');
				formattedString = formattedString.Replace('\t', ' ');
				formattedValue = formattedString;
			}

			//path ellipsis
			if ((paintParts & DataGridViewPaintParts.ContentForeground) != 0 && IsPathEllipsis(rowIndex))
			{
				//Paint cell background and border.
				base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);

				//Then Paint text.
				string formattedString = (string)formattedValue;
				//Paint text inside the border only.
				Rectangle borderWidths = BorderWidths(advancedBorderStyle);
				// BorderWidths stores the left and top widths in X and Y and the right and bottom
				// widths in Width and Height. Right is therefore left plus right and Bottom is top
				// plus bottom, so after the offset the text box loses both borders on each axis.
				Rectangle valBounds = cellBounds;
				valBounds.Offset(borderWidths.X, borderWidths.Y);
				valBounds.Width -= borderWidths.Right;
				valBounds.Height -= borderWidths.Bottom;
				bool hasSelection = (cellState & DataGridViewElementStates.Selected) != 0;
				Color foreColor = hasSelection ? cellStyle.SelectionForeColor : cellStyle.ForeColor;
				// The base paint above skipped the content foreground, so only this call draws the
				// text. NoPrefix keeps '&' as a literal character, and PathEllipsis shortens long
				// paths in the middle.
				TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.PathEllipsis | TextFormatFlags.VerticalCenter;
				TextRenderer.DrawText(graphics, formattedString, cellStyle.Font, valBounds, foreColor, flags);
			}
			else
			{
				//default painting of other cells
				base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			}
			bold?.Dispose();
		}

		#region Methods and properties for cell editing

		/// <summary>
		/// Number and Currency fields are edited with MaskedTextBoxEditingControl. Every other type
		/// uses the base editor.
		/// </summary>
		public override Type EditType
		{
			get
			{
				if (fieldDefinition.Type == DocumentFinderService.FieldTypes.Number ||
					fieldDefinition.Type == DocumentFinderService.FieldTypes.Currency)
				{
					return typeof(MaskedTextBoxEditingControl);
				}
				return base.EditType;
			}
		}

		/// <summary>
		/// The base initialization runs only when the base editor is in use. After that, a masked
		/// editor gets its decimal places and a nullable decimal value, and a TextBox editor gets
		/// MaxCharCount as its maximum length.
		/// </summary>
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			// Mono's text box cell would put its own text box in place of the numeric and check box editors.
			if (EditType == base.EditType)
				base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

			//Sets the decimal places and initial value of the numeric editing control
			MaskedTextBoxEditingControl maskedEditor = DataGridView.EditingControl as MaskedTextBoxEditingControl;
			if (maskedEditor != null)
			{
				maskedEditor.DecimalPlaces = fieldDefinition.DisplayFormat.DecimalPlaces;
				maskedEditor.DecimalValue = (decimal?)Value;
			}

			//Sets the maximum number of characters in the editing control textbox
			TextBox editingTextBox = DataGridView.EditingControl as TextBox;
			if (editingTextBox != null)
			{
				editingTextBox.MaxLength = fieldDefinition.MaxCharCount;
			}
		}

		/// <summary>
		/// The editing control's bounds come from the editing panel, then are adjusted for text
		/// padding and vertical centering, and are then applied to the control directly.
		/// </summary>
		public override void PositionEditingControl(bool setLocation, bool setSize, Rectangle cellBounds, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
		{
			Rectangle bounds = PositionEditingPanel(cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
			bounds = GetAdjustedEditingControlBounds(bounds, cellStyle);
			DataGridView.EditingControl.Location = new Point(bounds.X, bounds.Y);
			DataGridView.EditingControl.Size = new Size(bounds.Width, bounds.Height);
		}

		public override Rectangle PositionEditingPanel(Rectangle cellBounds, Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
		{
			// Mono has no PositionEditingPanel: the editing control then takes the cell's bounds.
			try { return base.PositionEditingPanel(cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow); }
			catch (NotImplementedException) { return cellBounds; }
		}

		/// <summary>
		/// Left-aligned text moves 3 pixels right and loses 4 pixels of width. Right-aligned text
		/// moves 2 pixels right and loses 5 pixels. Widths are clamped at 0. For example, with a
		/// bounds height of 22 and a preferred height of 20, Y moves down by (22 - 20 + 2) / 2 = 2.
		/// Editors that are not TextBoxBase keep their bounds unchanged.
		/// </summary>
		private Rectangle GetAdjustedEditingControlBounds(Rectangle bounds, DataGridViewCellStyle cellStyle)
		{
			TextBoxBase tb = DataGridView.EditingControl as TextBoxBase;
			if (tb != null)
			{
				//Adjust left and right of bounds for padding.
				//Different padding for left and right alignment text boxes, because of the editing border and our own adjustment.
				if (cellStyle.Alignment == DataGridViewContentAlignment.MiddleLeft)
				{
					bounds.X += 3;
					bounds.Width = Math.Max(0, bounds.Width - 4);
				}
				else if (cellStyle.Alignment == DataGridViewContentAlignment.MiddleRight)
				{
					bounds.X += 2;
					bounds.Width = Math.Max(0, bounds.Width - 5);
				}
				//Vertically center the editing control
				bounds.Y = bounds.Y + (bounds.Height - tb.PreferredSize.Height + 2) / 2;
			}
			return bounds;
		}

		#endregion Methods and properties for cell editing
	}
}
