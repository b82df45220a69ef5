/*
 * Keeps each user's view columns and page sizes, alerts, alert settings, read state and reminders
 * in UserStore, reached through Mine under Store.Sync. Alerts and new reminders are keyed by the
 * original document, so a shortcut resolves to its original first. GetCustomView falls back to
 * DocumentFinder's default columns. Column marks negative ids as system fields and takes their
 * headers from Catalog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using Common;
using TORRIVAN.UserPreferencesService;
using S = SyvaZo.TelneTia.DataObjects.SystemFieldType;

namespace TelneTiaServer
{
	// The user's custom views, alerts with their settings and read state, and reminders.
	[WebService( Namespace = "http://tempuri.org/" )]
	public class UserPreferences : Service
	{
		const int DefaultPageSize = 50;

		// The system fields any document view can show, besides its own default ones.
		static readonly S[] DocumentFields = { S.DocumentName, S.Location, S.Type, S.Linked, S.Version, S.Status, S.CheckedOutDate, S.CheckedOutBy,
			S.LastModifiedDate, S.LastEditedBy, S.Owner, S.OriginalFileName, S.FileSize, S.CreationDate, S.CreatedBy, S.DocumentId, S.FileType,
			S.DCC, S.OLDDCC, S.DocumentTitle, S.DocumentDate, S.IsElectronic };

		// The system fields only these views can show.
		static readonly Dictionary<string, S[]> ViewOnlyFields = new Dictionary<string, S[]>
		{
			{ "ALR", new[] { S.AlertDate, S.AlertActionType, S.AlertActionPerformer } },
			{ "RMD", new[] { S.ReminderDate, S.ReminderFrequency } },
			{ "RAC", new[] { S.LogActionDate, S.LogActionType } },
			{ "RAD", new[] { S.LogActionDate } },
			{ "LNK", new[] { S.ParentChild } }
		};

		// The user's columns of the view, or its default ones.
		[WebMethod]
		public ViewColumn[] GetCustomView( string viewId )
		{
			lock ( Store.Sync )
			{
				// Without a custom view DocumentFinder shows the view's default columns.
				int[] fields = UserStore.ViewFields( CurrentUser.Id, viewId )
					?? new DocumentFinder().GetUserViewFields( viewId ).Select( f => f.IsSystem ? f.SystemFieldId : f.MetadataFieldId ).ToArray();
				return fields.Where( id => id < 0 || Store.Data.Field( id ) != null ).Select( Column ).ToArray();
			}
		}

		[WebMethod]
		public ViewColumn[] GetSystemFields( string viewId )
		{
			S[] own;
			return DocumentFields.Concat( ViewOnlyFields.TryGetValue( viewId, out own ) ? own : new S[ 0 ] ).Select( s => Column( ( int )s ) ).ToArray();
		}

		[WebMethod]
		public ViewColumn[] GetSchemaFields()
		{
			lock ( Store.Sync )
				return Store.Data.Fields.Select( f => Column( f.Id ) ).ToArray();
		}

		[WebMethod]
		public int GetViewPageSize( string viewId )
		{
			lock ( Store.Sync )
			{
				Tuple<int[], int> view;
				return Mine.Views.TryGetValue( viewId, out view ) ? view.Item2 : DefaultPageSize;
			}
		}

		[WebMethod]
		public void SetCustomView( string viewId, ViewColumn[] columns, int pageSize )
		{
			Demand( Operations.set_custom_view );
			lock ( Store.Sync )
				Mine.Views[ viewId ] = Tuple.Create( columns.Select( c => c.FieldId ).ToArray(), pageSize );
		}

		[WebMethod]
		public void ResetCustomView( string viewId )
		{
			Demand( Operations.set_custom_view );
			lock ( Store.Sync )
				Mine.Views.Remove( viewId );
		}

		// An alert on a document (kept on the original document) or a folder.
		[WebMethod]
		public void AddAlert( int id, bool isFolder )
		{
			Demand( isFolder ? Operations.subscribe_unsubscribe_to_a_folder : Operations.subscribe_unsubscribe_to_a_file );
			lock ( Store.Sync )
			{
				id = Alerted( id, isFolder );
				if ( !UserStore.HasAlert( CurrentUser.Id, id, isFolder ) )
					Mine.Alerts.Add( new Subscription { Id = id, IsFolder = isFolder, Since = DateTime.Now } );
			}
		}

		[WebMethod]
		public void RemoveAlert( int id, bool isFolder )
		{
			Demand( isFolder ? Operations.subscribe_unsubscribe_to_a_folder : Operations.subscribe_unsubscribe_to_a_file );
			lock ( Store.Sync )
			{
				id = Alerted( id, isFolder );
				Mine.Alerts.RemoveAll( a => a.Id == id && a.IsFolder == isFolder );
			}
		}

		[WebMethod]
		public AlertSettings GetAlertSettings()
		{
			lock ( Store.Sync )
				return Mine.AlertSettings;
		}

		[WebMethod]
		public void SetAlertSettings( AlertSettings settings )
		{
			lock ( Store.Sync )
				Mine.AlertSettings = settings;
		}

		// The alerts view no longer lists the selected documents' changes reported so far.
		[WebMethod]
		public void MarkAlertsAsRead( Guid selectionId )
		{
			lock ( Store.Sync )
			{
				int[] documents = Catalog.Selection( selectionId ).Select( r => r.Original.Id ).ToArray();
				Mine.ReadAlerts.UnionWith( UserStore.Notices( CurrentUser.Id ).Where( e => documents.Contains( e.DocumentId ) ).ToList() );
			}
		}

		[WebMethod]
		public void MarkRemindersAsRead( Guid selectionId )
		{
			lock ( Store.Sync )
			{
				foreach ( Row row in Catalog.Selection( selectionId ) )
				{
					ReminderInfo reminder;
					while ( ( reminder = UserStore.Reminder( CurrentUser.Id, row.Original.Id ) ) != null )
						UserStore.MarkRead( Mine, reminder );
				}
			}
		}

		// The user's alerts, named after their documents and folders (those still there).
		[WebMethod]
		public AlertInfo[] GetAlerts()
		{
			lock ( Store.Sync )
				return Mine.Alerts.Select( a => new AlertInfo { Id = a.Id, IsFolder = a.IsFolder, Name = Name( a ) } ).Where( a => a.Name != null ).ToArray();
		}

		[WebMethod]
		public ReminderInfo[] GetReminders()
		{
			lock ( Store.Sync )
				return Mine.Reminders.OrderBy( r => r.ReminderDate ).ToArray();
		}

		// A new reminder (ReminderId -1) or the user's reminder changed.
		[WebMethod]
		public void SetReminder( ReminderInfo reminder )
		{
			Demand( Operations.set_reminders_for_selected_docs );
			lock ( Store.Sync )
			{
				if ( reminder.ReminderId == -1 )
				{
					reminder.DocumentId = Catalog.Document( reminder.DocumentId ).Original.Id;
					reminder.ReminderId = Store.Data.NextId( Store.Data.UserData.Values.SelectMany( u => u.Reminders ), r => r.ReminderId );
				}
				else
					Mine.Reminders.Remove( Reminder( reminder.ReminderId ) );
				Mine.Reminders.Add( reminder );
			}
		}

		[WebMethod]
		public void RemoveReminder( int reminderId )
		{
			lock ( Store.Sync )
				Mine.Reminders.Remove( Reminder( reminderId ) );
		}

		UserData Mine { get { return UserStore.Of( CurrentUser.Id ); } }

		ReminderInfo Reminder( int reminderId )
		{
			ReminderInfo reminder = Mine.Reminders.FirstOrDefault( r => r.ReminderId == reminderId );
			if ( reminder == null )
				throw new DorvoFen.ObjectInaccessibleException( DorvoFen.ErrorCode.ObjectChanged, "The reminder no longer exists." );
			return reminder;
		}

		// The folder, or the original of the document (a shortcut's alert is its original's).
		static int Alerted( int id, bool isFolder )
		{
			LibraryDrawer drawer;
			LibraryCabinet cabinet;
			return isFolder ? Library.Folder( id, out drawer, out cabinet ).Id : Catalog.Document( id ).Original.Id;
		}

		static string Name( Subscription alert )
		{
			if ( !alert.IsFolder )
			{
				Document document = Store.Data.Document( alert.Id );
				return document == null ? null : document.Versions.Last().Last.Name;
			}
			if ( !Store.Data.Cabinets.Any( c => c.Drawers.Any( d => d.Folders.Any( f => f.Id == alert.Id ) ) ) )
				return null;
			return Catalog.Location( alert.Id );
		}

		static ViewColumn Column( int id )
		{
			return new ViewColumn
			{
				FieldId = id,
				HeaderText = id < 0 ? Catalog.SystemDefinition( id ).HeaderText : Store.Data.Field( id ).Name,
				CanChangeOrder = id < ( int )S.DocumentName || id > 0
			};
		}
	}
}
