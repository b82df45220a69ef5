/*
 * Serves the seeded users and groups to the client's pickers and user-details forms, reading
 * Store.Data under Store.Sync. Members turns each group id into its member ids, and an id that
 * matches no group is kept as a user id. Ids that find no user are dropped. Known throws
 * ObjectInaccessibleException for a missing user. SetLocalUserDetails saves the details and copies
 * their names, email, department and company back onto the user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Services;
using System.Xml.Serialization;
using Common;
using TORRIVAN.UserGroupManagerService;

namespace TelneTiaServer
{
	public partial class Data
	{
		// user id -> the details the user saved
		[XmlIgnore] public Dictionary<Guid, LocalUserDetails> UserDetails = new Dictionary<Guid, LocalUserDetails>();
	}

	// The seeded users (local and domain) and TelneTia groups as the client's pickers and user details see them.
	[WebService( Namespace = "http://tempuri.org/" )]
	public class UserGroupManager : Service
	{
		[WebMethod]
		public ADAMObject[] GetADAMObjectsFromIds( Guid[] ids )
		{
			lock ( Store.Sync )
			{
				return ( ids ?? new Guid[ 0 ] ).Select( id => ToObject( Store.Data.Groups.FirstOrDefault( g => g.Id == id ) ) ?? ToObject( Store.FindUser( id ) ) ).Where( o => o != null ).ToArray();
			}
		}

		[WebMethod]
		public ADAMObject[] GetTelnetiaGroups()
		{
			lock ( Store.Sync )
			{
				return Store.Data.Groups.Select( ToObject ).ToArray();
			}
		}

		[WebMethod]
		public string[] GetAvailableUserPropertyValues( UserProperty property )
		{
			lock ( Store.Sync )
			{
				return Store.AllUsers.Select( user => Value( user, property ) ).Where( value => !string.IsNullOrEmpty( value ) ).Distinct().OrderBy( value => value ).ToArray();
			}
		}

		[WebMethod]
		public ADAMObject[] GetMemberUsersOfTelnetiaGroups( Guid[] groupIds )
		{
			return Members( groupIds );
		}

		[WebMethod]
		public ADAMObject[] GetUsersWithSpecifiedProperties( UserProperty property, string[] values )
		{
			lock ( Store.Sync )
			{
				return Store.AllUsers.Where( user => ( values ?? new string[ 0 ] ).Contains( Value( user, property ) ) ).Select( ToObject ).ToArray();
			}
		}

		// The users the ids stand for: a group's members, a user itself.
		[WebMethod]
		public ADAMObject[] ExpandAllToMembers( Guid[] groupIds )
		{
			return Members( groupIds );
		}

		// The users whose names start with the given ones; empty ones match all.
		[WebMethod]
		public ADAMObject[] GetUserObjects( string firstName, string lastName, string userName )
		{
			lock ( Store.Sync )
			{
				return Store.AllUsers.Where( user => Starts( user.FirstName, firstName ) && Starts( user.LastName, lastName ) && Starts( user.Login, userName ) ).Select( ToObject ).ToArray();
			}
		}

		[WebMethod]
		public DomainUserDetails GetDomainUserDetails( Guid userId )
		{
			lock ( Store.Sync )
			{
				User user = Known( userId );
				return new DomainUserDetails { ID = user.Id, UserName = user.Login, FirstName = user.FirstName, LastName = user.LastName, Email = user.Email, Department = user.Department, CompanyName = user.Company };
			}
		}

		[WebMethod]
		public LocalUserDetails GetLocalUserDetails( Guid userId )
		{
			lock ( Store.Sync )
			{
				User user = Known( userId );
				LocalUserDetails details;
				if ( !Store.Data.UserDetails.TryGetValue( userId, out details ) )
					details = new LocalUserDetails { ID = user.Id, UserName = user.Login, FirstName = user.FirstName, LastName = user.LastName, Email = user.Email, Department = user.Department, CompanyName = user.Company };
				return details;
			}
		}

		// A user saves their own details; someone else's need the right to manage users.
		[WebMethod]
		public void SetLocalUserDetails( Guid userId, LocalUserDetails details )
		{
			lock ( Store.Sync )
			{
				User user = Known( userId );
				if ( user != CurrentUser )
					Demand( Operations.manage_users_and_groups );
				details.ID = user.Id;
				details.UserName = user.Login;
				Store.Data.UserDetails[ userId ] = details;
				user.FirstName = details.FirstName;
				user.LastName = details.LastName;
				user.Email = details.Email;
				user.Department = details.Department;
				user.Company = details.CompanyName;
			}
		}

		static ADAMObject[] Members( Guid[] ids )
		{
			lock ( Store.Sync )
			{
				IEnumerable<Guid> userIds = ( ids ?? new Guid[ 0 ] ).SelectMany( id => Store.Data.Groups.Where( g => g.Id == id ).SelectMany( g => g.MemberIds ).DefaultIfEmpty( id ) );
				return userIds.Distinct().Select( Store.FindUser ).Where( user => user != null ).Select( ToObject ).ToArray();
			}
		}

		static User Known( Guid userId )
		{
			User user = Store.FindUser( userId );
			if ( user == null )
				throw new DorvoFen.ObjectInaccessibleException( DorvoFen.ErrorCode.ObjectChanged, "The user no longer exists." );
			return user;
		}

		static string Value( User user, UserProperty property )
		{
			return property == UserProperty.Department ? user.Department : user.Company;
		}

		static bool Starts( string name, string start )
		{
			return string.IsNullOrEmpty( start ) || ( name ?? "" ).StartsWith( start, StringComparison.OrdinalIgnoreCase );
		}

		static ADAMObject ToObject( Group group )
		{
			return group == null ? null : new ADAMObject { Type = ADAMObjectType.TelnetiaGroup, ID = group.Id, ObjectName = group.Name };
		}

		static ADAMObject ToObject( User user )
		{
			if ( user == null )
				return null;
			string name = ( user.FirstName + " " + user.LastName ).Trim();
			return new ADAMObject { Type = ADAMObjectType.User, ID = user.Id, ObjectName = name.Length > 0 ? name : user.Login, FirstName = user.FirstName, LastName = user.LastName, UserName = user.Login, Email = user.Email };
		}
	}
}
