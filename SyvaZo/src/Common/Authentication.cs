/*
 * Passes the session id, held in the FHLSID cookie, between the browser and the web services this
 * site calls. SessionId reads it from the current request, and CreateSessionCookie and
 * ClearSessionCookie set or expire it on the response. AuthenticateService copies it into a SOAP
 * proxy's cookie container. Every member uses HttpContext.Current, so they work only while a
 * request is being handled.
 */
using System;
using System.Net;
using System.Web;
using System.Web.Services.Protocols;
using System.Configuration;

namespace Common
{
	public static class Authentication
	{
		public static string SessionId
		{
			get
			{
				HttpRequest request = HttpContext.Current.Request;
				HttpCookie cookie = request.Cookies[ "FHLSID" ];
				if ( cookie != null && ! string.IsNullOrEmpty( cookie.Value ) )
				{
					return cookie.Value;
				}
				return null;
			}
		}

		public static void CreateSessionCookie( string sessionId )
		{
			HttpResponse response = HttpContext.Current.Response;
			HttpCookie cookie = new HttpCookie( "FHLSID", sessionId );
			response.Cookies.Add( cookie );
		}

		public static void ClearSessionCookie()
		{
            HttpResponse response = HttpContext.Current.Response;
            HttpCookie cookie = new HttpCookie( "FHLSID" );

			// remove the session cookie
			cookie.Expires = DateTime.Now.AddYears( -1 );
			response.Cookies.Add( cookie );
		}

		public static void AuthenticateService( HttpWebClientProtocol service )
		{
			// The setting is in seconds and Timeout is in milliseconds, so "30" gives 30000; a
			// missing or non-numeric setting makes int.Parse throw.
			service.Timeout = int.Parse( ConfigurationManager.AppSettings.Get( "WebServiceCallTimeoutSec" ) )*1000;

			string sessionId = SessionId;
			if ( sessionId != null )
			{
				if ( service.CookieContainer == null )
				{
					service.CookieContainer = new CookieContainer();
				}
				Uri url = new Uri( service.Url );
				string host = url.Host;
				// The cookie is scoped to the service's host and path "/", so the container sends
				// it with every call to that host.
				Cookie cookie = new Cookie( "FHLSID", sessionId, "/", host );
				service.CookieContainer.Add( cookie );
			}
		}

		public static void AuthenticateInternalService( HttpWebClientProtocol service )
		{
			service.Timeout = int.Parse( ConfigurationManager.AppSettings.Get( "WebServiceCallTimeoutSec" ) )*1000;
			// Instead of the session cookie, internal services get the process's Windows
			// credentials, sent with the first request because PreAuthenticate is set.
			service.PreAuthenticate = true;
			service.Credentials = CredentialCache.DefaultCredentials;
		}
	}
}
