/*
 * Signs users in against the data held in Store, tracks their sessions and answers session and
 * domain queries. Every way of signing in ends in Begin, which opens the session in Store and then
 * sets its cookie.
 */
using System;
using System.Linq;
using System.Web.Services;
using Common;
using TORRIVAN.SessionManagerService;

namespace TelneTiaServer
{
	[WebService( Namespace = "http://tempuri.org/" )]
	public class SessionManager : WebService
	{
		[WebMethod]
		public string StartSession( string login, string password, bool forceLogin )
		{
			return Begin( Store.CheckLogin( Store.Data.Users, login, password, false ) );
		}

		[WebMethod]
		public string StartSessionAndChangePassword( string login, string oldPassword, string newPassword, bool forceLogin )
		{
			User user = Store.CheckLogin( Store.Data.Users, login, oldPassword, true );
			lock ( Store.Sync )
			{
				user.Password = newPassword;
				user.State = null;
			}
			return Begin( user );
		}

		[WebMethod]
		public string StartSessionForDomainUser( string login, string password, Guid domainId, bool forceLogin )
		{
			Domain domain = Store.Data.Domains.FirstOrDefault( d => d.Id == domainId );
			return Begin( Store.CheckLogin( domain == null ? Enumerable.Empty<User>() : domain.Users, login, password, false ) );
		}

		[WebMethod]
		public void EndSession( string sessionId )
		{
			Store.EndSession( sessionId );
		}

		// The stand-in has no licence: it never answers active.
		[WebMethod]
		public bool IsCurrentLicenseActive()
		{
			return false;
		}

		[WebMethod]
		public SessionInfo GetSessionInfo( string sessionId )
		{
			User user = Store.SessionUser( sessionId );
			if ( user == null )
				return null;
			SessionInfo info = new SessionInfo();
			info.SessionId = sessionId;
			info.UserName = user.Login;
			info.UserGuid = user.Id;
			info.IsDomainUser = Store.IsDomainUser( user );
			info.AllowedOperations = user.AllowedOperations();
			return info;
		}

		[WebMethod]
		public bool IsSessionValid( string sessionId, bool keepAlive )
		{
			return Store.SessionUser( sessionId ) != null;
		}

		[WebMethod]
		public DomainInfo[] GetStoredDomains()
		{
			return Store.Data.Domains.Select( d => new DomainInfo { Id = d.Id, Name = d.Name, Address = d.Address } ).ToArray();
		}

		internal static string Begin( User user )
		{
			string sessionId = Store.StartSession( user );
			Authentication.CreateSessionCookie( sessionId );
			return sessionId;
		}
	}

	// Windows integrated sign-in is a sign-in service that can't be had here: the stand-in maps it to the seeded Windows account.
	[WebService( Namespace = "http://tempuri.org/" )]
	public class WindowsLogin : WebService
	{
		[WebMethod]
		public string StartSession( bool forceLogin )
		{
			User user = Store.Data.Users.FirstOrDefault( u => u.Windows );
			if ( user == null )
				throw new DorvoFen.LoginException( DorvoFen.ErrorCode.LoginError, "No Windows account is mapped." );
			return SessionManager.Begin( user );
		}
	}
}
