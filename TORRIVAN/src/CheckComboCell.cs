/*
 * Extends ComboBoxCell so that a cell holds several DropdownFieldChoice entries. They are shown as
 * their Value texts joined by ", " and edited in a CheckComboEditingControl whose tree lists every
 * item with a check box. The comma-separated text links the three steps: GetFormattedValue builds
 * it, InitializeEditingControl splits it to check the matching nodes, and ParseFormattedValue
 * splits it again to look the choices back up in Items.
 */
namespace TORRIVAN
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    using TORRIVAN.DocumentFinderService;

    #endregion

    class CheckComboCell : ComboBoxCell
    {
        #region Constructors

        public CheckComboCell() { }

        #endregion

        #region Protected Methods

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            object result;

            if (IsValueNeeded)
            {
                result = "Value Needed";
            }
            else if (value is DropdownFieldChoice[])
            {
                // Example: choices with Values "Red" and "Blue" give "Red, Blue"; an empty array
                // gives the empty string.
                var array = (DropdownFieldChoice[])value;

                var text = string.Empty;

                for (var i = 0; i < array.Length; i++)
                {
                    if (i > 0)
                    {
                        text += ", ";
                    }

                    text += array[i].Value;
                }

                result = text;
            }
            else
            {
                result = string.Empty;
            }
            
            return result;
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            // Each trimmed token takes the first item in Items with an equal Value, so the result
            // follows the token order of the text. Unknown tokens are dropped, and a repeated
            // token adds the same choice twice. If nothing matches, the result is null rather than
            // an empty array.
            var items = ExtractItems((string)formattedValue);

            var list = new List<DropdownFieldChoice>();

            foreach (var token in items)
            {
                foreach (var entry in Items)
                {
                    var item = (DropdownFieldChoice)entry;

                    if (item.Value == token)
                    {
                        list.Add(item);
                        break;
                    }
                }
            }

            return list.Count == 0 ? null : list.ToArray();
        }

        public override Type EditType
        {
            get
            {
                return typeof(CheckComboEditingControl);
            }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            if (this.DataGridView.EditingControl is CheckComboEditingControl ctl)
            {
                // A null value, as from an empty cell, is treated as empty text so that the split
                // below has a string to work on.
                if (initialFormattedValue == null)
                {
                    initialFormattedValue = string.Empty;
                }

                var items = ExtractItems((string) initialFormattedValue);

                ctl.CloseOnClick = false;
                ctl.ReadOnly = true;

                var treeView = ctl.TreeDropDown;

                // The tree is rebuilt from Items and all checks are cleared on every edit start,
                // so nothing carries over from an earlier edit. Each node's Name is its choice
                // Value, which is the key that Find searches on.
                treeView.Nodes.Clear();
                ctl.UnCheckAll();

                foreach (var entry in Items)
                {
                    var choice = (DropdownFieldChoice) entry;
                    treeView.Nodes.Add(new TreeNode(choice.Value) {Name = choice.Value});
                }

                foreach (var item in items)
                {
                    // Find refuses the empty token that empty text gives; that token checks nothing.
                    var nodes = item.Length > 0 ? treeView.Nodes.Find(item, false) : new TreeNode[0];

                    if (nodes.Length > 0)
                    {
                        nodes[0].Checked = true;
                    }
                }
            }
        }

        static string[] ExtractItems(string value)
        {
            // Splitting "Red, Blue" gives "Red" and " Blue", which are trimmed to "Red" and
            // "Blue"; empty text gives one empty token.
            var items = value.Split(',');

            for (var i = 0; i < items.Length; i++)
            {
                items[i] = items[i].Trim();
            }

            return items;
        }

        #endregion
    }
}
