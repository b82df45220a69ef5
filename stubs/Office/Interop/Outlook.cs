// Stand-in for Microsoft.Office.Interop.Outlook: the Inspectors collection of item windows, which raises
// NewInspector when Add opens an item, each Inspector with its own command bars and current item.
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Outlook
{
	public enum OlSaveAsType { olMSG = 3 }

	public delegate void InspectorsEvents_NewInspectorEventHandler(Inspector Inspector);

	public class Inspector
	{
		public Inspector(object item)
		{
			this.CurrentItem = item;
			this.CommandBars = new CommandBars();
		}

		public CommandBars CommandBars { get; private set; }
		public object CurrentItem { get; private set; }
	}

	public class Inspectors : IEnumerable
	{
		readonly List<Inspector> list = new List<Inspector>();

		public event InspectorsEvents_NewInspectorEventHandler NewInspector;

		public Inspector Add(object Item)
		{
			Inspector inspector = new Inspector(Item);
			this.list.Add(inspector);
			if (this.NewInspector != null)
				this.NewInspector(inspector);
			return inspector;
		}

		public IEnumerator GetEnumerator()
		{
			return this.list.GetEnumerator();
		}
	}
}
