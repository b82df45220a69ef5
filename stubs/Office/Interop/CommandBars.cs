// Stand-in for office.dll's command bars (Microsoft.Office.Core): bars and controls kept in memory and looked
// up by name or caption, throwing when none has it, as Office does. A new CommandBars holds Office's built-in
// "Menu Bar" with its "File" popup. Execute raises a button's Click, as a user's click in Office does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
	/// <summary>
	/// Keeps bars and controls in plain lists. The indexers cast Index to string and match a bar's
	/// Name or a control's Caption, so here a number throws InvalidCastException and an unknown
	/// name throws ArgumentException; Office also accepts a 1-based position.
	/// CommandBarControls.Add ignores Id, so unlike Office it never adds a built-in control and
	/// always makes a new blank button or popup.
	/// </summary>
	public enum MsoControlType { msoControlButton = 1, msoControlPopup = 10 }

	public enum MsoBarPosition { msoBarTop = 1 }

	public enum MsoBarType { msoBarTypeNormal = 0, msoBarTypeMenuBar = 1 }

	public enum MsoButtonStyle { msoButtonIcon = 1 }

	public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

	public class CommandBars : IEnumerable
	{
		readonly List<CommandBar> bars = new List<CommandBar>();

		public CommandBars()
		{
			this.Add("Menu Bar", MsoBarPosition.msoBarTop, true, false).Controls.Add(MsoControlType.msoControlPopup).Caption = "File";
		}

		public CommandBar this[object Index]
		{
			get
			{
				CommandBar bar = this.bars.Find(b => b.Name == (string)Index);
				if (bar == null)
					throw new ArgumentException("No command bar is named " + Index + ".");
				return bar;
			}
		}

		public CommandBar ActiveMenuBar
		{
			get { return this.bars.Find(b => b.Type == MsoBarType.msoBarTypeMenuBar); }
		}

		public CommandBar Add(object Name = null, object Position = null, object MenuBar = null, object Temporary = null)
		{
			CommandBar bar = new CommandBar((string)Name, MenuBar is bool && (bool)MenuBar ? MsoBarType.msoBarTypeMenuBar : MsoBarType.msoBarTypeNormal);
			this.bars.Add(bar);
			return bar;
		}

		public IEnumerator GetEnumerator()
		{
			return this.bars.GetEnumerator();
		}
	}

	public class CommandBar
	{
		public CommandBar(string name, MsoBarType type)
		{
			this.Name = name;
			this.Type = type;
			this.Controls = new CommandBarControls();
		}

		public string Name { get; private set; }
		public MsoBarType Type { get; private set; }
		public bool Visible { get; set; }
		public CommandBarControls Controls { get; private set; }
	}

	public class CommandBarControls : IEnumerable
	{
		readonly List<CommandBarControl> controls = new List<CommandBarControl>();

		public CommandBarControl this[object Index]
		{
			get
			{
				CommandBarControl control = this.controls.Find(c => c.Caption == (string)Index);
				if (control == null)
					throw new ArgumentException("No control has the caption " + Index + ".");
				return control;
			}
		}

		public int Count
		{
			get { return this.controls.Count; }
		}

		// Before: the 1-based position the new control takes; missing appends it.
		public CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null)
		{
			CommandBarControl control;
			if (Type is MsoControlType && (MsoControlType)Type == MsoControlType.msoControlPopup)
				control = new CommandBarPopup();
			else
				control = new CommandBarButton();
			if (Before is int)
				this.controls.Insert((int)Before - 1, control);
			else
				this.controls.Add(control);
			return control;
		}

		public IEnumerator GetEnumerator()
		{
			return this.controls.GetEnumerator();
		}
	}

	public class CommandBarControl
	{
		public CommandBarControl()
		{
			this.Enabled = true;
		}

		public string Caption { get; set; }
		public string Tag { get; set; }
		public bool Enabled { get; set; }

		public virtual void Execute()
		{
		}
	}

	public class CommandBarPopup : CommandBarControl
	{
		public CommandBarPopup()
		{
			this.Controls = new CommandBarControls();
		}

		public CommandBarControls Controls { get; private set; }
	}

	public class CommandBarButton : CommandBarControl
	{
		public MsoButtonStyle Style { get; set; }
		public stdole.IPictureDisp Picture { get; set; }
		public stdole.IPictureDisp Mask { get; set; }

		public event _CommandBarButtonEvents_ClickEventHandler Click;

		public override void Execute()
		{
			bool cancelDefault = false;
			if (this.Click != null)
				this.Click(this, ref cancelDefault);
		}
	}
}
