// Stand-in for the Office application objects the add-in reads late-bound (by reflection): Word's, Excel's and
// PowerPoint's application and open document, Outlook's application and mail items, Word's mail envelope.
// Members are public instance members named as in Office, as reflection on them needs.
using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace OfficeHost
{
	public class OfficeApplication
	{
		public OfficeApplication(string name)
		{
			this.Name = name;
			this.CommandBars = new CommandBars();
			this.Inspectors = new Inspectors();
		}

		public string Name { get; private set; }
		public CommandBars CommandBars { get; private set; }
		public Inspectors Inspectors { get; private set; }

		// Not Office's: the open document, and the Outlook item window in front.
		public Document Document { get; set; }
		public Inspector Inspector { get; set; }

		public object ActiveDocument { get { return this.Name == "Microsoft Word" ? this.Document : null; } }
		public object ActiveWorkbook { get { return this.Name == "Microsoft Excel" ? this.Document : null; } }
		public object ActivePresentation { get { return this.Name == "Microsoft PowerPoint" ? this.Document : null; } }

		public Inspector ActiveInspector()
		{
			return this.Inspector;
		}
	}

	public class Document
	{
		readonly bool triState;
		bool saved;

		// A document never saved has no file name; PowerPoint answers Saved as an MsoTriState (-1 true, 0 false).
		public Document(string fullName, bool triState)
		{
			this.FullName = fullName ?? "";
			this.saved = true;
			this.triState = triState;
			this.Text = fullName != null ? File.ReadAllText(fullName) : "";
		}

		public string FullName { get; private set; }
		public string Path { get { return System.IO.Path.GetDirectoryName(this.FullName) ?? ""; } }
		public object Saved { get { return this.triState ? (object)(this.saved ? -1 : 0) : this.saved; } }
		public MailEnvelope MailEnvelope { get; set; }

		// Not Office's: the document's text, as the window edits it.
		public string Text { get; private set; }

		public void Edit(string text)
		{
			this.Text = text;
			this.saved = false;
		}

		// A document never saved asks for a file name, as Office does; cancelling leaves it unsaved.
		public void Save()
		{
			if (this.FullName == "")
			{
				SaveFileDialog dialog = new SaveFileDialog();
				if (dialog.ShowDialog() != DialogResult.OK)
					return;
				this.FullName = dialog.FileName;
			}
			File.WriteAllText(this.FullName, this.Text);
			this.saved = true;
		}
	}

	public class MailEnvelope
	{
		public MailItem Item { get; set; }
	}

	public class MailItem
	{
		public string Subject { get; set; }
		public string Body { get; set; }

		// Writes the item as text; a real .msg is Outlook's own format.
		public void SaveAs(string Path, object Type)
		{
			File.WriteAllText(Path, "Subject: " + this.Subject + "\r\n\r\n" + this.Body);
		}
	}
}
