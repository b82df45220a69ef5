/*
 * Checks a child node and then a top-level node of the combo's drop-down tree. CheckedItems and
 * Text are expected to list them in tree order, giving Macro before Pdf even though Pdf was
 * checked first. UnCheckAll is then expected to empty both.
 */
using System.Linq;
using System.Windows.Forms;
using TORRIVAN;
using Xunit;

namespace Tests.Client
{
	public class CheckComboEditingControlTests
	{
		[Fact]
		public void CheckedItemsAndTextFollowTheChecks()
		{
			CheckComboEditingControl control = new CheckComboEditingControl();
			TreeView tree = control.TreeDropDown;
			tree.Nodes.Add("1", "Word");
			tree.Nodes.Add("2", "Excel").Nodes.Add("3", "Macro");
			tree.Nodes.Add("4", "Pdf");

			tree.Nodes[2].Checked = true;
			tree.Nodes[1].Nodes[0].Checked = true;
			Assert.Equal(new[] { "3", "4" }, control.CheckedItems.Cast<TreeNode>().Select(node => node.Name));
			Assert.Equal("Macro, Pdf", control.Text);

			control.UnCheckAll();
			Assert.Empty(control.CheckedItems);
			Assert.Equal(string.Empty, control.Text);
		}
	}
}
