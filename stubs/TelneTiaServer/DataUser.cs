using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DorvoFen;
using TORRIVAN.DocumentFinderService;
using TORRIVAN.UserPreferencesService;
using ReminderFrequency = SyvaZo.TelneTia.DataObjects.ReminderFrequency;
using SystemFieldType = SyvaZo.TelneTia.DataObjects.SystemFieldType;

namespace TelneTiaServer
{
	public partial class Data
	{
		// user id -> the user's own lists and preferences; the web methods make them, nothing is seeded
		[XmlIgnore] public Dictionary<Guid, UserData> UserData = new Dictionary<Guid, UserData>();
	}

	// A user's document tray, virtual and smart folders, alerts with their settings, reminders and custom views.
	// Documents are kept by their original document ids.
	public class UserData
	{
		public List<int> Tray = new List<int>();
		public List<UserFolder> VirtualFolders = new List<UserFolder>();
		public List<UserFolder> SmartFolders = new List<UserFolder>();
		public List<Subscription> Alerts = new List<Subscription>();
		public AlertSettings AlertSettings = new AlertSettings();
		// Usage log entries the user has marked as read in the alerts view.
		public HashSet<LogEntry> ReadAlerts = new HashSet<LogEntry>();
		public List<ReminderInfo> Reminders = new List<ReminderInfo>();
		// view id -> the field ids of the view's columns (system fields negative) and its page size
		public Dictionary<string, Tuple<int[], int>> Views = new Dictionary<string, Tuple<int[], int>>();
	}

	// A virtual folder (the documents put in it) or a smart folder (DocumentFinder keeps its search).
	public class UserFolder
	{
		public int Id;
		public string Name;
		public List<int> Documents = new List<int>();
	}

	// An alert on a document or folder: the changes made to it since then are reported.
	public class Subscription
	{
		public int Id;
		public bool IsFolder;
		public DateTime Since;
	}

	// The users' own data (callers hold Store.Sync); the document views ask it what the user's lists hold.
	public static class UserStore
	{
		public static UserData Of( Guid userId )
		{
			UserData data;
			if ( !Store.Data.UserData.TryGetValue( userId, out data ) )
				Store.Data.UserData.Add( userId, data = new UserData() );
			return data;
		}

		public static UserFolder Folder( List<UserFolder> folders, int id )
		{
			UserFolder folder = folders.FirstOrDefault( f => f.Id == id );
			if ( folder == null )
				throw new ObjectInaccessibleException( ErrorCode.ObjectChanged, "The folder no longer exists." );
			return folder;
		}

		// The field ids of the user's custom view, or null while the view is the default.
		public static int[] ViewFields( Guid userId, string viewId )
		{
			Tuple<int[], int> view;
			return Of( userId ).Views.TryGetValue( viewId, out view ) ? view.Item1 : null;
		}

		public static bool HasAlert( Guid userId, int id, bool isFolder )
		{
			return Of( userId ).Alerts.Any( a => a.Id == id && a.IsFolder == isFolder );
		}

		// The unread changes the user's alerts and alert settings report, newest first.
		public static IEnumerable<LogEntry> Notices( Guid userId )
		{
			UserData data = Of( userId );
			return Store.Data.UsageLog.Where( e => !data.ReadAlerts.Contains( e ) && data.Alerts.Any( a => a.Since <= e.Date && Reports( a, data.AlertSettings, e ) ) )
				.OrderByDescending( e => e.Date );
		}

		// The latest unread change of the document the user is alerted of (the alerts view's action columns), or null.
		public static LogEntry Notice( Guid userId, int documentId )
		{
			return Notices( userId ).FirstOrDefault( e => e.DocumentId == documentId );
		}

		static bool Reports( Subscription alert, AlertSettings settings, LogEntry entry )
		{
			if ( !alert.IsFolder )
				return alert.Id == entry.DocumentId && ( entry.Action == ActionType.CheckedIn && settings.DocumentIsCheckedIn
					|| entry.Action == ActionType.EditMetadata && settings.DocumentMetadataUpdated );
			Document document = Store.Data.Document( entry.DocumentId );
			return document != null && document.Folder == alert.Id && ( ( entry.Action == ActionType.AddDocument || entry.Action == ActionType.CreatedByCopy ) && settings.AddedToFolder
				|| entry.Action == ActionType.Moved && settings.TransferedToFolder || entry.Action == ActionType.ScheduledForDeletion && settings.DeletedFromFolder );
		}

		// The user's reminder of the document that is due (the reminders view), or null.
		public static ReminderInfo Reminder( Guid userId, int documentId )
		{
			return Of( userId ).Reminders.Where( r => r.DocumentId == documentId && r.ReminderDate <= DateTime.Now ).OrderBy( r => r.ReminderDate ).FirstOrDefault();
		}

		// The alerts and reminders views' own columns of the document, for the user.
		public static object Value( Guid userId, int documentId, SystemFieldType field )
		{
			LogEntry notice = Notice( userId, documentId );
			ReminderInfo reminder = Reminder( userId, documentId );
			switch ( field )
			{
				case SystemFieldType.AlertDate: return notice == null ? ( object )null : notice.Date;
				case SystemFieldType.AlertActionType: return notice == null ? null : notice.Action.ToString();
				case SystemFieldType.AlertActionPerformer: return notice == null ? null : Catalog.UserName( notice.User );
				case SystemFieldType.ReminderDate: return reminder == null ? ( object )null : reminder.ReminderDate;
				case SystemFieldType.ReminderFrequency: return reminder == null ? ( object )null : reminder.Frequency;
				default: return null;
			}
		}

		// A read reminder comes again after its frequency; one for once only is done.
		public static void MarkRead( UserData data, ReminderInfo reminder )
		{
			while ( reminder.ReminderDate <= DateTime.Now )
			{
				switch ( ( ReminderFrequency )reminder.Frequency )
				{
					case ReminderFrequency.Daily: reminder.ReminderDate = reminder.ReminderDate.AddDays( 1 ); break;
					case ReminderFrequency.Weekly: reminder.ReminderDate = reminder.ReminderDate.AddDays( 7 ); break;
					case ReminderFrequency.Quarterly: reminder.ReminderDate = reminder.ReminderDate.AddMonths( 3 ); break;
					case ReminderFrequency.BiAnnually: reminder.ReminderDate = reminder.ReminderDate.AddMonths( 6 ); break;
					case ReminderFrequency.Annually: reminder.ReminderDate = reminder.ReminderDate.AddYears( 1 ); break;
					default: data.Reminders.Remove( reminder ); return;
				}
			}
		}
	}
}
