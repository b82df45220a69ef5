using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using DorvoFen;

namespace TelneTiaServer
{
	// The server's data in memory and its sessions; every web method works on it under its lock.
	public static class Store
	{
		public static readonly object Sync = new object();
		public static Data Data;
		public static string FileFolder;

		// session id -> the signed-in user
		static readonly Dictionary<string, User> sessions = new Dictionary<string, User>();

		public static void Load( string dataFile, string fileFolder )
		{
			Data = Data.Load( dataFile );
			FileFolder = fileFolder;
			Documents.Prepare();
		}

		public static IEnumerable<User> AllUsers { get { return Data.Users.Concat( Data.Domains.SelectMany( domain => domain.Users ) ); } }

		public static bool IsDomainUser( User user ) { return Data.Domains.Any( domain => domain.Users.Contains( user ) ); }

		public static User FindUser( Guid id ) { return AllUsers.FirstOrDefault( user => user.Id == id ); }

		// Checks the account and its password, then its state; answers with the LoginException the client handles.
		public static User CheckLogin( IEnumerable<User> users, string login, string password, bool changingPassword )
		{
			User user = users.FirstOrDefault( u => string.Equals( u.Login, login, StringComparison.OrdinalIgnoreCase ) );
			if ( user == null || user.Password != password )
				throw new LoginException( ErrorCode.LoginError, "Invalid user name or password." );
			if ( !string.IsNullOrEmpty( user.State ) && !( changingPassword && user.State == ErrorCode.LoginMustChangePassword.ToString() ) )
			{
				ErrorCode code = ( ErrorCode )Enum.Parse( typeof( ErrorCode ), user.State );
				throw new LoginException( code, code.ToString() );
			}
			return user;
		}

		public static string StartSession( User user )
		{
			string sessionId = Guid.NewGuid().ToString();
			SessionCache.Instance.AddSession( sessionId, new Principal( new Identity( user.Login, user.Id ), user.AllowedOperations() ) );
			lock ( Sync )
			{
				sessions[ sessionId ] = user;
			}
			return sessionId;
		}

		// The session's user while SessionCache still holds the session (it drops idle ones), else null.
		public static User SessionUser( string sessionId )
		{
			if ( sessionId == null || SessionCache.Instance.GetSession( sessionId ) == null )
				return null;
			lock ( Sync )
			{
				User user;
				return sessions.TryGetValue( sessionId, out user ) ? user : null;
			}
		}

		public static void EndSession( string sessionId )
		{
			SessionCache.Instance.RemoveSession( sessionId );
			lock ( Sync )
			{
				sessions.Remove( sessionId );
			}
		}
	}
}
