/*
 * Grid cell for a single-choice field whose value is an array of DropdownFieldChoice, shown as the
 * chosen entry's Value text. FieldDefinition and HighlightMissing are per-cell settings that Clone
 * copies across. HighlightMissing together with ReadOnly drives IsValueNeeded, which replaces the
 * text with "Value Needed" and makes Paint draw the text in orange. Setting ReadOnly also switches
 * the display between plain text and a combo box.
 */
namespace TORRIVAN
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using TORRIVAN.DocumentFinderService;

	class ComboBoxCell : DataGridViewComboBoxCell, IFieldCell
	{
		protected FieldDefinition	fieldDefinition;
		protected bool				highlightMissing;

		public ComboBoxCell()
		{
			// Have to avoid displaying seemingly-blank ComboBox, as a single click
			// will turn the control into a ComboBox.
			DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
		}

		#region Public Properties

		public FieldDefinition FieldDefinition
		{
			get
			{
				return fieldDefinition;
			}

			set
			{
				fieldDefinition = value;
			}
		}

		public bool HighlightMissing
		{
			get
			{
				return highlightMissing;
			}

			set
			{
				highlightMissing = value;
			}
		}

		/// <summary>
		/// True only when highlighting is on, the cell is read-only, and the value is null or an
		/// empty array. An editable cell, or a value of any other type, counts as filled.
		/// </summary>
		public bool IsValueNeeded
		{
			get
			{
				if (highlightMissing && ReadOnly)
				{
					object value = Value;

					if (value == null)
					{
						return true;
					}

					if (value is DropdownFieldChoice[])
					{
						DropdownFieldChoice[] array = (DropdownFieldChoice[]) value;
						return array.Length == 0;
					}
				}

				return false;
			}
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// The base clone makes a new cell of this type but does not know these two fields, so they
		/// are copied here. The grid clones cells when it creates rows, and without this copy the
		/// new cells would lose the settings.
		/// </summary>
		public override object Clone()
		{
			ComboBoxCell cell = (ComboBoxCell) base.Clone();
			cell.fieldDefinition = fieldDefinition;
			cell.highlightMissing = highlightMissing;
			return cell;
		}

		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			// Mono's combo box cell takes every editing control to be a ComboBox and throws on the date
			// and multi-choice editors; their cells set them up after this call.
			try { base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle); }
			catch (NullReferenceException) { return; }
			// Mono's combo box cell also clears its ComboBox's DisplayMember and ValueMember, and selects no choice.
			ComboBox comboBox = DataGridView.EditingControl as ComboBox;
			// Editors that are not a ComboBox, such as the date and multi-choice ones, skip this
			// step. The cast below assumes initialFormattedValue is text or null.
			if (comboBox != null)
			{
				comboBox.DisplayMember = DisplayMember;
				comboBox.ValueMember = ValueMember;
				comboBox.Text = (string) initialFormattedValue;
			}
		}

		#endregion Public Methods

		#region Override Methods

		public override bool ReadOnly
		{
			get
			{
				return base.ReadOnly;
			}
			set
			{
				base.ReadOnly = value;
				if (value)
				{
					DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
				}
				else
				{
					DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
				}
			}
		}

		#endregion

		#region Protected Override Methods

		protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
		{
			object formattedValue;

			if (IsValueNeeded)
			{
				formattedValue = "Value Needed";
			}
			else if (value is DropdownFieldChoice[])
			{
				DropdownFieldChoice[] array = (DropdownFieldChoice[]) value;
				// Only an array with exactly one choice shows that choice's Value; an empty array
				// or one with several entries shows nothing.
				if (array.Length == 1)
				{
					formattedValue = array[0].Value;
				}
				else
				{
					formattedValue = string.Empty;
				}
			}
			else
			{
				formattedValue = string.Empty;
			}

			return formattedValue;
		}

		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			// The first item whose Value equals the text wins. A choice with Id -1 parses to an
			// empty array, which IsValueNeeded counts as missing, and text that matches no item
			// gives null.
			foreach (object item in Items)
			{
				DropdownFieldChoice choice = (DropdownFieldChoice) item;

				if ((string) formattedValue == choice.Value)
				{
					if (choice.Id == -1)
					{
						return new DropdownFieldChoice[] { };
					}
					else
					{
						return new DropdownFieldChoice[] { choice };
					}
				}
			}

			return null;
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			if (IsValueNeeded)
			{
				// The style is copied before it is recoloured, so the object passed in, which
				// other cells may share, keeps its own colours.
				cellStyle = new DataGridViewCellStyle(cellStyle);
				cellStyle.ForeColor = Color.Orange;
				cellStyle.SelectionForeColor = Color.Orange;
			}
			
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
		}

		#endregion Protected Override Methods

	}
}
