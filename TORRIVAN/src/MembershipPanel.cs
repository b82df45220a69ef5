/*
 * Lets a user build a list of member IDs, made of TelneTia groups and individual users, by picking
 * them from lists loaded through the UserGroupManager service. The Group By combo decides whether
 * the left-hand list shows TelneTia groups, departments or companies. Its change handler fills
 * that list through PopulateGroups, and PopulateGroups selects the first row, which fires
 * listGroups_SelectedIndexChanged and fills the user list through PopulateUsers. The add and
 * remove buttons move ListItem entries into or out of listMembers and then rebuild the source
 * lists, which leave out anything already in listMembers. Callers can narrow what is offered with
 * SetContainingCabinetMembers and can load existing members through Members; both take effect only
 * when the lists are next built, and Initialize starts the first load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TORRIVAN
{
	/// <summary>
	/// A generic membership management panel.
	/// </summary>
	public class MembershipPanel : UserControl
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboGroupBy;
		private System.Windows.Forms.Label labelGroups;
		private System.Windows.Forms.ListBox listGroups;
		private System.Windows.Forms.Label labelUsers;
		private System.Windows.Forms.ListBox listUsers;
		private System.Windows.Forms.Button buttonAddGroups;
		private System.Windows.Forms.Button buttonAddUsers;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.Label labelMembers;
		private System.Windows.Forms.ListBox listMembers;

		/// <summary>
		/// This private class is used to contain group or user information for the list
		/// control so it can display an alternative name for the group or user.
		/// E.g. to display "User Defined Field 2" instead of "Department".
		/// </summary>
		private class ListItem
		{
			/// <summary>
			/// Guid stays Guid.Empty for the 'All ...' rows and for department and company rows,
			/// which are identified by Name instead.
			/// </summary>
			private Guid guid;
			private string name;

			/// <summary>
			/// Constructor
			/// </summary>
			public ListItem()
			{
			}

			/// <summary>
			/// Constructor
			/// </summary>
			/// <param name="name">Name of the item.</param>
			public ListItem( string name )
			{
				this.guid = Guid.Empty;
				this.name = name;
			}

			/// <summary>
			/// The guid.
			/// </summary>
			public Guid Guid
			{
				get { return guid; }
				set { guid = value; }
			}

			/// <summary>
			/// Alternative item name such as "User-Defined Field 1."
			/// </summary>
			public string Name
			{
				get{ return name; }
				set{ name = value; }
			}
		}

		/// <summary>
		/// Set only by SetReadOnly; while true, changing the Group By selection loads nothing.
		/// </summary>
		private bool readOnly = false;
		/// <summary>
		/// Null until SetContainingCabinetMembers runs. Null means no narrowing, while an empty
		/// list lets no user pass LimitToAvailableUsers.
		/// </summary>
		private List<Guid> eligibleUserIds;
		/// <summary>
		/// Null means every TelneTia group is offered; once set, even to an empty list, only the
		/// listed groups pass LimitToAvailableGroups.
		/// </summary>
		private List<Guid> eligibleGroupIds;
		/// <summary>
		/// Users named directly in the containing folder rather than reached through one of its
		/// groups; merged into the user list only when the 'All TelneTia Groups' row is selected.
		/// </summary>
		private List<UserGroupManagerService.ADAMObject> usersBelongingDirectly;

		#region Constructor, Initialization, and Properties
		/// <summary>
		/// Constructor
		/// </summary>
		public MembershipPanel()
		{
			InitializeComponent();
			// With DisplayMember set to Name, each list shows ListItem.Name rather than
			// ListItem.ToString(), which ListItem does not override.
			listMembers.DisplayMember = "Name";
			listMembers.ValueMember = "Guid";
			listGroups.DisplayMember = "Name";
			listGroups.ValueMember = "Guid";
			listUsers.DisplayMember = "Name";
			listUsers.ValueMember = "Guid";
		}

		/// <summary>
		/// This is the name of the object for display purposes in the list of members.
		/// E.g. "Role" or "Group."
		/// </summary>
		public string ObjectName
		{
			// Write-only; for example, "Role" makes the label read "Current Members of Role".
			set { labelMembers.Text = string.Format( "Current Members of {0}", value ); }
		}

		/// <summary>
		/// The members selected in the panel.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute( System.ComponentModel.DesignerSerializationVisibility.Hidden )]
		public Guid[] Members
		{
			get
			{
				// Returns the Guid of every row in listMembers in display order; an empty list
				// gives an empty array.
				List<Guid> members = new List<Guid>();
				foreach( ListItem li in listMembers.Items ){
					members.Add( li.Guid );
				}
				return members.ToArray();
			}
			set
			{
				// Replaces the current rows rather than adding to them, then resolves all the IDs
				// in one service call to build display names.
				listMembers.Items.Clear();
				UserGroupManagerService.UserGroupManager manager =
					new UserGroupManagerService.UserGroupManager();
				Connection.AuthenticateService( manager );
				UserGroupManagerService.ADAMObject[] membersData =
					manager.GetADAMObjectsFromIds( value );
				foreach( UserGroupManagerService.ADAMObject member in membersData ){
					ListItem li = new ListItem();
					// A TelneTia group shows as 'Name (group)', a domain group as 'Name (user)'
					// and anything else as 'First Last (user)'. Rows added later through
					// buttonAddUsers_Click use ObjectName instead, so the same user can read
					// differently depending on how it entered the list.
					if( member.Type == UserGroupManagerService.ADAMObjectType.TelnetiaGroup ){
						li.Name = string.Format( "{0} (group)", member.ObjectName );
					}else if( member.Type == UserGroupManagerService.ADAMObjectType.DomainGroup ){
						li.Name = string.Format( "{0} (user)", member.ObjectName );
					}else{
						li.Name = string.Format( "{0} {1} (user)", member.FirstName, member.LastName );
					}
					li.Guid = member.ID;
					listMembers.Items.Add( li );
				}
			}
		}


		/// <summary>
		/// Initializes the control
		/// </summary>
		public void Initialize()
		{
			// Moving the combo from no selection to index 0 raises
			// comboGroupBy_SelectedIndexChanged, which starts the group load and, through it, the
			// user load.
			comboGroupBy.SelectedIndex = 0;
			buttonRemove.Enabled = false;
		}
		#endregion

		#region Event Handlers
		private void comboGroupBy_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// After SetReadOnly the lists are hidden, so no service calls are made for them.
			if( readOnly ){
				return;
			}
			Cursor.Current = Cursors.WaitCursor;
			// The indices follow the combo's items "TelneTia Group", "Department", "Company" as
			// set in InitializeComponent.
			switch( comboGroupBy.SelectedIndex ){
				case 0:
					// Only TelneTia groups can be added as members. Departments and companies serve
					// only to narrow the user list.
					buttonAddGroups.Visible = true;
					labelGroups.Text = "Available TelneTia Groups";
					break;
				case 1:
					buttonAddGroups.Visible = false;
					labelGroups.Text = "Available Departments";
					break;
				case 2:
					buttonAddGroups.Visible = false;
					labelGroups.Text = "Available Companies";
					break;
			}
			// For example, choosing Department gives "Eligible Users in Department Group".
			labelUsers.Text = string.Format( "Eligible Users in {0} Group", comboGroupBy.Text );
			PopulateGroups();
			Cursor.Current = Cursors.Default;
		}

		private void PopulateGroups()
		{
			UserGroupManagerService.UserGroupManager manager =
				new UserGroupManagerService.UserGroupManager();
			Connection.AuthenticateService( manager );

			// Row 0 is an 'All ...' entry with Guid.Empty, which the add and user-load code treat
			// as selecting every row after it.
			listGroups.Items.Clear();
			switch( comboGroupBy.SelectedIndex ){
				case 0:
					listGroups.Items.Add( new ListItem( "All TelneTia Groups" ) );
					// Only TelneTia groups are filtered against eligibleGroupIds and the member
					// list; department and company names are listed as returned.
					UserGroupManagerService.ADAMObject[] groups = manager.GetTelnetiaGroups();
					UserGroupManagerService.ADAMObject[] availableGroups =
						LimitToAvailableGroups( groups );
					listGroups.Items.AddRange( CreateItemsFromObjects( availableGroups ) );
					break;
				case 1:
					listGroups.Items.Add( new ListItem( "All Departments" ) );
					string[] departments = manager.GetAvailableUserPropertyValues( UserGroupManagerService.UserProperty.Department );
					foreach( string department in departments ){
						listGroups.Items.Add( new ListItem( department ) );
					}
					break;
				case 2:
					listGroups.Items.Add( new ListItem( "All Companies" ) );
					string[] companies = manager.GetAvailableUserPropertyValues( UserGroupManagerService.UserProperty.Company );
					foreach( string company in companies ){
						listGroups.Items.Add( new ListItem( company ) );
					}
					break;
			}
			// Selecting row 0 raises listGroups_SelectedIndexChanged, so every rebuild of this
			// list also rebuilds the user list.
			listGroups.SelectedIndex = 0;
		}

		private void PopulateUsers()
		{
			UserGroupManagerService.UserGroupManager manager =
				new UserGroupManagerService.UserGroupManager();
			Connection.AuthenticateService( manager );

			listUsers.Items.Clear();
			// Row 0 'All Users' is read by buttonAddUsers_Click as selecting every user row after
			// it.
			listUsers.Items.Add( new ListItem( "All Users" ) );
			switch( comboGroupBy.SelectedIndex ){
				case 0:
					List<Guid> groupIds = new List<Guid>();
					// With rows [All, G1, G2] and row 0 selected, groupIds becomes [G1, G2]
					// whatever else is selected; with only G2 selected it is [G2].
					if( listGroups.SelectedIndices.Contains( 0 ) ){
						// 'All' is selected.
						for( int i=1; i<listGroups.Items.Count; i++ ){
							groupIds.Add( ((ListItem)listGroups.Items[i]).Guid );
						}
					}else{
						foreach( int n in listGroups.SelectedIndices ){
							groupIds.Add( ((ListItem)listGroups.Items[n]).Guid );
						}
					}
					UserGroupManagerService.ADAMObject[] users =
						manager.GetMemberUsersOfTelnetiaGroups( groupIds.ToArray() );
					// Users of the chosen groups are not checked against eligibleUserIds; directly
					// added users join only when the 'All' row is selected.
					if( listGroups.SelectedIndices.Contains( 0 ) ){
						users = AddUsersBelongingDirectly( users );
					}
					listUsers.Items.AddRange( CreateItemsFromObjects( users ) );
					break;
				case 1:
				case 2:
					List<string> propertyValues = new List<string>();
					if( listGroups.SelectedIndices.Contains( 0 ) ){
						// 'All' is selected.
						for( int i=1; i<listGroups.Items.Count; i++ ){
							// Department and company rows carry no Guid, so the query is made with
							// their names.
							propertyValues.Add( ((ListItem)listGroups.Items[i]).Name );
						}
					}else{
						foreach( int n in listGroups.SelectedIndices ){
							propertyValues.Add( ((ListItem)listGroups.Items[n]).Name );
						}
					}
					UserGroupManagerService.UserProperty property;
					if( comboGroupBy.SelectedIndex == 1 ){
						property = UserGroupManagerService.UserProperty.Department;
					}else{
						property = UserGroupManagerService.UserProperty.Company;
					}
					UserGroupManagerService.ADAMObject[] usersInGroup =
						manager.GetUsersWithSpecifiedProperties( property, propertyValues.ToArray() );
					UserGroupManagerService.ADAMObject[] availableUsers =
						LimitToAvailableUsers( usersInGroup );
					listUsers.Items.AddRange( CreateItemsFromObjects( availableUsers ) );
					break;
			}
			listUsers.SelectedIndex = 0;
		}

		/// <summary>
		/// Keeps input order. Example: groups [G1, G2, G3] with eligibleGroupIds [G2] gives [G2];
		/// an empty eligible list gives an empty array.
		/// </summary>
		private UserGroupManagerService.ADAMObject[] LimitToAvailableGroups( UserGroupManagerService.ADAMObject[] groups )
		{
			if( eligibleGroupIds == null ){
				return groups;
			}
			List<UserGroupManagerService.ADAMObject> availableGroups =
				new List<UserGroupManagerService.ADAMObject>();
			foreach( UserGroupManagerService.ADAMObject group in groups ){
				if( eligibleGroupIds.Contains( group.ID ) ){
					availableGroups.Add( group );
				}
			}
			return availableGroups.ToArray();
		}

		/// <summary>
		/// Works like LimitToAvailableGroups, but over eligibleUserIds.
		/// </summary>
		private UserGroupManagerService.ADAMObject[] LimitToAvailableUsers( UserGroupManagerService.ADAMObject[] users )
		{
			if( eligibleUserIds == null ){
				return users;
			}
			List<UserGroupManagerService.ADAMObject> availableUsers =
				new List<UserGroupManagerService.ADAMObject>();
			foreach( UserGroupManagerService.ADAMObject user in users ){
				if( eligibleUserIds.Contains( user.ID ) ){
					availableUsers.Add( user );
				}
			}
			return availableUsers.ToArray();
		}

		/// <summary>
		/// Orders by ObjectName with string.Compare, which is culture-sensitive and places a null
		/// name before any other.
		/// </summary>
		private static Comparison<UserGroupManagerService.ADAMObject> compareByObjectName = delegate( UserGroupManagerService.ADAMObject ao1, UserGroupManagerService.ADAMObject ao2 ) { return string.Compare( ao1.ObjectName, ao2.ObjectName ); };

		/// <summary>
		/// Returns the input unchanged before SetContainingCabinetMembers has run. Otherwise the
		/// directly added users go in first, then the group users, and the sort sets the final
		/// order.
		/// </summary>
		private UserGroupManagerService.ADAMObject[] AddUsersBelongingDirectly( UserGroupManagerService.ADAMObject[] users )
		{
			if( usersBelongingDirectly == null ){
				return users;
			}
			List<UserGroupManagerService.ADAMObject> distinctUsers =
				new List<UserGroupManagerService.ADAMObject>();
			distinctUsers.AddRange( usersBelongingDirectly );
			distinctUsers.AddRange( users );


			distinctUsers.Sort( compareByObjectName );
			return distinctUsers.ToArray();
		}

		private ListItem[] CreateItemsFromObjects( UserGroupManagerService.ADAMObject[] objects )
		{
			// Create an array of remaining objects minus those already in membership list.
			List<ListItem> items = new List<ListItem>();
			// Each object is matched against every row of listMembers by Guid, not by name, so the
			// suffixed member names do not matter. Example: if listMembers holds G1 and the
			// objects are [G1, G2], only G2 is returned, named with its plain ObjectName.
			foreach( UserGroupManagerService.ADAMObject currObject in objects ){
				// See if already in membership list.
				bool foundInMemberList = false;
				foreach( ListItem li in listMembers.Items ){
					if( li.Guid == currObject.ID ){
						foundInMemberList = true;
						break;
					}
				}
				if( !foundInMemberList ){
					ListItem item = new ListItem();
					item.Name = currObject.ObjectName;
					item.Guid = currObject.ID;
					items.Add( item );
				}
			}
			return items.ToArray();
		}

		private void listGroups_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// PopulateUsers runs on every selection change in the group list, including the one
			// PopulateGroups causes.
			Cursor.Current = Cursors.WaitCursor;
			PopulateUsers();
			Cursor.Current = Cursors.Default;
		}

		private void buttonAddGroups_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			List<ListItem> selectedGroups = new List<ListItem>();
			// If row 0 is selected, every row after it is added whatever else is selected; row 0
			// itself is never added.
			if( listGroups.SelectedIndices.Contains( 0 ) ){
				// 'All' is selected.
				for( int i=1; i<listGroups.Items.Count; i++ ){
					selectedGroups.Add( (ListItem)listGroups.Items[i] );
				}
			}else{
				foreach( int n in listGroups.SelectedIndices ){
					selectedGroups.Add( (ListItem)listGroups.Items[n] );
				}
			}
			foreach( ListItem li in selectedGroups ){
				ListItem newItem = new ListItem();
				// The group suffix is added here, because the source rows from
				// CreateItemsFromObjects have plain names.
				newItem.Name = string.Format( "{0} (group)", li.Name );
				newItem.Guid = li.Guid;
				listMembers.Items.Add( newItem );
			}

			// Rebuilding the group list drops the groups just added, since they are now in
			// listMembers, and reloads the users through the row-0 selection.
			PopulateGroups();
			Cursor.Current = Cursors.Default;
		}

		private void buttonAddUsers_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			List<ListItem> selectedUsers = new List<ListItem>();
			// Uses the same 'All' rule as buttonAddGroups_Click.
			if( listUsers.SelectedIndices.Contains( 0 ) ){
				// 'All' is selected.
				for( int i=1; i<listUsers.Items.Count; i++ ){
					selectedUsers.Add( (ListItem)listUsers.Items[i] );
				}
			}else{
				foreach( int n in listUsers.SelectedIndices ){
					selectedUsers.Add( (ListItem)listUsers.Items[n] );
				}
			}
			foreach( ListItem li in selectedUsers ){
				ListItem newItem = new ListItem();
				newItem.Name = string.Format( "{0} (user)", li.Name );
				newItem.Guid = li.Guid;
				listMembers.Items.Add( newItem );
			}

			// Only the user list is rebuilt because only users were added.
			PopulateUsers();
			Cursor.Current = Cursors.Default;
		}

		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			if( listMembers.SelectedItems.Count > 0 ){
				Cursor.Current = Cursors.WaitCursor;
				// Selected items are copied first because removing from Items while enumerating
				// SelectedItems would change the collection under the enumerator.
				List<ListItem> itemsToRemove = new List<ListItem>();
				foreach( ListItem li in listMembers.SelectedItems ){
					itemsToRemove.Add( li );
				}
				foreach( ListItem li in itemsToRemove ){
					listMembers.Items.Remove( li );
				}
				// Rebuilding the groups, and through row 0 the users, makes the removed entries
				// available again. The button stays disabled until a new selection is made.
				PopulateGroups();
				buttonRemove.Enabled = false;
				Cursor.Current = Cursors.Default;
			}
		}

		private void listMembers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// This handler only ever enables the button; the Count check in buttonRemove_Click
			// covers a selection that was cleared afterwards.
			if( listMembers.SelectedItems.Count > 0 ){
				buttonRemove.Enabled = true;
			}
		}
		#endregion

		/// <summary>
		/// Sets the panel to readonly
		/// </summary>
		public void SetReadOnly()
		{
			// The flag is set first so that the group-by handler, if raised, loads nothing.
			readOnly = true;

			label1.Visible = false;
			comboGroupBy.Visible = false;
			labelGroups.Visible = false;
			listGroups.Visible = false;
			labelUsers.Visible = false;
			listUsers.Visible = false;
			buttonAddGroups.Visible = false;
			buttonAddUsers.Visible = false;
			buttonRemove.Visible = false;
			// Moves the member list into the space the hidden lists used and turns off selection,
			// so the remove button can no longer be enabled.
			labelMembers.Left = labelGroups.Left;
			listMembers.Left = listGroups.Left;
			listMembers.SelectionMode = SelectionMode.None;
		}

		/// <summary>
		/// For distributed user/group managers, this control
		/// must be told what members are contained by the owning
		/// folder.
		/// </summary>
		/// <param name="guids">List of guids representing the containing folders.</param>
		public void SetContainingCabinetMembers( Guid[] guids )
		{
			// Resolves the folder's member IDs, splits them into TelneTia groups and other
			// objects, and derives the eligible sets used by LimitToAvailableGroups,
			// LimitToAvailableUsers and AddUsersBelongingDirectly.
			UserGroupManagerService.UserGroupManager manager =
				new UserGroupManagerService.UserGroupManager();
			Connection.AuthenticateService( manager );
			UserGroupManagerService.ADAMObject[] members =
				manager.GetADAMObjectsFromIds( guids );

			List<Guid> groupIds = new List<Guid>();
			List<UserGroupManagerService.ADAMObject> adUsers =
				new List<UserGroupManagerService.ADAMObject>();
			foreach( UserGroupManagerService.ADAMObject member in members ){
				// Every member that is not a TelneTia group, including a domain group, is kept as
				// an individual user.
				if( member.Type == UserGroupManagerService.ADAMObjectType.TelnetiaGroup ){
					groupIds.Add( member.ID );
				}else{
					// Assume AD user.
					adUsers.Add( member );
				}
			}
			// This becomes non-null even when it is empty, so from now on only the folder's own
			// TelneTia groups are offered.
			this.eligibleGroupIds = groupIds;

			// Example: folder members G (a TelneTia group that ExpandAllToMembers returns as A and
			// B), B and C give eligibleGroupIds [G], eligibleUserIds [A, B, C] and
			// usersBelongingDirectly [C], since B is already reached through G.
			List<Guid> eligibleUserIds = new List<Guid>();
			List<UserGroupManagerService.ADAMObject> usersBelongingDirectly =
				new List<UserGroupManagerService.ADAMObject>();
			// For the local TelneTiaGroups, we need to expand these groups to all users.
			UserGroupManagerService.ADAMObject[] users =
				manager.ExpandAllToMembers( groupIds.ToArray() );
			foreach( UserGroupManagerService.ADAMObject user in users ){
				eligibleUserIds.Add( user.ID );
			}
			// Also need to add users specifically added to folders without consideration for groups.
			foreach( UserGroupManagerService.ADAMObject user in adUsers ){
				if( !eligibleUserIds.Contains( user.ID ) ){
					eligibleUserIds.Add( user.ID );
					usersBelongingDirectly.Add( user );
				}
			}
			// The user fields are assigned only after both lists are built, so if
			// ExpandAllToMembers fails the previous user fields stay in place.
			this.eligibleUserIds = eligibleUserIds;
			this.usersBelongingDirectly = usersBelongingDirectly;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only when disposing is true, that is, when called through
			// Dispose() rather than from a finalizer; base.Dispose then releases the child
			// controls.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.comboGroupBy = new System.Windows.Forms.ComboBox();
			this.labelGroups = new System.Windows.Forms.Label();
			this.listGroups = new System.Windows.Forms.ListBox();
			this.labelUsers = new System.Windows.Forms.Label();
			this.listUsers = new System.Windows.Forms.ListBox();
			this.buttonAddGroups = new System.Windows.Forms.Button();
			this.buttonAddUsers = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.labelMembers = new System.Windows.Forms.Label();
			this.listMembers = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
			this.label1.Location = new System.Drawing.Point( 3, 4 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(51, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Group By";
			// 
			// comboGroupBy
			// 
			this.comboGroupBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboGroupBy.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
			this.comboGroupBy.FormattingEnabled = true;
			this.comboGroupBy.Items.AddRange(new object[] {
									   "TelneTia Group",
									   "Department",
									   "Company"});
			this.comboGroupBy.Location = new System.Drawing.Point( 3, 20 );
			this.comboGroupBy.Name = "comboGroupBy";
			this.comboGroupBy.Size = new System.Drawing.Size(200, 21);
			this.comboGroupBy.TabIndex = 1;
			this.comboGroupBy.SelectedIndexChanged += new System.EventHandler(this.comboGroupBy_SelectedIndexChanged);
			// 
			// labelGroups
			// 
			this.labelGroups.AutoSize = true;
			this.labelGroups.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
			this.labelGroups.Location = new System.Drawing.Point( 3, 46 );
			this.labelGroups.Name = "labelGroups";
			this.labelGroups.Size = new System.Drawing.Size(63, 13);
			this.labelGroups.TabIndex = 2;
			this.labelGroups.Text = "labelGroups";
			// 
			// listGroups
			// 
			this.listGroups.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
			this.listGroups.FormattingEnabled = true;
			this.listGroups.Location = new System.Drawing.Point( 3, 62 );
			this.listGroups.Name = "listGroups";
			this.listGroups.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listGroups.Size = new System.Drawing.Size(200, 108);
			this.listGroups.TabIndex = 3;
			this.listGroups.SelectedIndexChanged += new System.EventHandler(this.listGroups_SelectedIndexChanged);
			// 
			// labelUsers
			// 
			this.labelUsers.AutoSize = true;
			this.labelUsers.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
			this.labelUsers.Location = new System.Drawing.Point( 3, 175 );
			this.labelUsers.Name = "labelUsers";
			this.labelUsers.Size = new System.Drawing.Size(56, 13);
			this.labelUsers.TabIndex = 4;
			this.labelUsers.Text = "labelUsers";
			// 
			// listUsers
			// 
			this.listUsers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.listUsers.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
			this.listUsers.FormattingEnabled = true;
			this.listUsers.Location = new System.Drawing.Point( 3, 191 );
			this.listUsers.Name = "listUsers";
			this.listUsers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listUsers.Size = new System.Drawing.Size(200, 147);
			this.listUsers.TabIndex = 5;
			// 
			// buttonAddGroups
			// 
			this.buttonAddGroups.Location = new System.Drawing.Point( 209, 134 );
			this.buttonAddGroups.Name = "buttonAddGroups";
			this.buttonAddGroups.Size = new System.Drawing.Size(100, 23);
			this.buttonAddGroups.TabIndex = 6;
			this.buttonAddGroups.Text = "Add Group(s)";
			this.buttonAddGroups.UseVisualStyleBackColor = true;
			this.buttonAddGroups.Click += new System.EventHandler(this.buttonAddGroups_Click);
			// 
			// buttonAddUsers
			// 
			this.buttonAddUsers.Location = new System.Drawing.Point( 209, 163 );
			this.buttonAddUsers.Name = "buttonAddUsers";
			this.buttonAddUsers.Size = new System.Drawing.Size(100, 23);
			this.buttonAddUsers.TabIndex = 7;
			this.buttonAddUsers.Text = "Add User(s)";
			this.buttonAddUsers.UseVisualStyleBackColor = true;
			this.buttonAddUsers.Click += new System.EventHandler(this.buttonAddUsers_Click);
			// 
			// buttonRemove
			// 
			this.buttonRemove.Location = new System.Drawing.Point( 209, 191 );
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(100, 23);
			this.buttonRemove.TabIndex = 8;
			this.buttonRemove.Text = "Remove Members";
			this.buttonRemove.UseVisualStyleBackColor = true;
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// labelMembers
			// 
			this.labelMembers.AutoSize = true;
			this.labelMembers.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
			this.labelMembers.Location = new System.Drawing.Point( 315, 4 );
			this.labelMembers.Name = "labelMembers";
			this.labelMembers.Size = new System.Drawing.Size(72, 13);
			this.labelMembers.TabIndex = 9;
			this.labelMembers.Text = "labelMembers";
			// 
			// listMembers
			// 
			this.listMembers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)));
			this.listMembers.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
			this.listMembers.FormattingEnabled = true;
			this.listMembers.Location = new System.Drawing.Point( 315, 20 );
			this.listMembers.Name = "listMembers";
			this.listMembers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.listMembers.Size = new System.Drawing.Size(200, 316);
			this.listMembers.TabIndex = 10;
			this.listMembers.SelectedIndexChanged += new System.EventHandler(this.listMembers_SelectedIndexChanged);
			// 
			// MembershipPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.Controls.Add(this.listMembers);
			this.Controls.Add(this.labelMembers);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.buttonAddUsers);
			this.Controls.Add(this.buttonAddGroups);
			this.Controls.Add(this.listUsers);
			this.Controls.Add(this.labelUsers);
			this.Controls.Add(this.listGroups);
			this.Controls.Add(this.labelGroups);
			this.Controls.Add(this.comboGroupBy);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "MembershipPanel";
			this.Size = new System.Drawing.Size(519, 340);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#endregion
	}
}
