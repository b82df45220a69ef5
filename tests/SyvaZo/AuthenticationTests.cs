/*
 * Checks how the Authentication helpers read and write the session cookie and set up web service
 * proxies, and how SessionCache attaches cached session state, all inside a hosted ASP.NET domain.
 * The lazy Host copies the test assemblies and config into a web folder once and creates a Hosted
 * object there. Each fact calls one Hosted method across the domain boundary. Those methods build
 * a fresh HttpContext for each simulated request through NewContext, so every request carries only
 * the cookie it is given.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Web.Hosting;
using System.Web.Services;
using System.Web.Services.Protocols;
using Common;
using Xunit;

namespace Tests.SyvaZo
{
	// Mono's System.Web reads its settings through the web application while HttpContext.Current is set,
	// so these checks run in an ASP.NET application domain, as on the server, with the tests' App.config as web.config.
	public class AuthenticationTests
	{
		/// <summary>
		/// Lazy builds the host on first use, so the copying and the domain creation happen once
		/// for all the facts.
		/// </summary>
		static readonly Lazy<Hosted> Host = new Lazy<Hosted>( () =>
		{
			string dir = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "web" );
			Directory.CreateDirectory( Path.Combine( dir, "bin" ) );
			foreach ( string dll in Directory.GetFiles( AppDomain.CurrentDomain.BaseDirectory, "*.dll" ) )
			{
				// The ASP.NET domain loads assemblies from the web folder's bin, so every dll next
				// to the tests is copied there; true overwrites copies from an earlier run.
				File.Copy( dll, Path.Combine( dir, "bin", Path.GetFileName( dll ) ), true );
			}
			// The test assembly's config file becomes web.config.
			File.Copy( typeof( Hosted ).Assembly.Location + ".config", Path.Combine( dir, "web.config" ), true );
			// Returns a proxy to a Hosted object created in the new application domain, since
			// Hosted derives from MarshalByRefObject.
			return ( Hosted )ApplicationHost.CreateApplicationHost( typeof( Hosted ), "/", dir );
		} );

		[Fact]
		public void SessionCookieIsReadWrittenAndCleared()
		{
			Host.Value.SessionCookie();
		}

		[Fact]
		public void ServicesGetTimeoutAndSessionCookieOrWindowsCredentials()
		{
			Host.Value.Services();
		}

		[Fact]
		public void SessionStateSurvivesAcrossRequests()
		{
			Host.Value.SessionState();
		}

		[Fact]
		public void LongSqlTimeoutComesFromAppSettings()
		{
			// The expected 600 has to match the setting in the copied config.
			Assert.Equal( 600, Host.Value.LongSqlTimeout() );
		}

		/// <summary>
		/// An empty SOAP proxy, which is enough for the helpers to set its timeout, cookies and
		/// credentials.
		/// </summary>
		[WebServiceBinding( Name = "DocumentManagerSoap", Namespace = "http://tempuri.org/" )]
		public class DocumentManager : SoapHttpClientProtocol
		{
		}

		public class Hosted : MarshalByRefObject
		{
			static HttpContext NewContext( string sessionCookie )
			{
				// Sets HttpContext.Current, which the helpers read. The request gets an absolute
				// URL, and the response writes into a StringWriter that is never read.
				HttpContext.Current = new HttpContext( new HttpRequest( "", "http://server.test/WebServices/SessionManager.asmx", "" ), new HttpResponse( new StringWriter() ) );
				if ( sessionCookie != null )
				{
					// FHLSID is the cookie the helpers read and write; a null argument means the
					// request has no cookie.
					HttpContext.Current.Request.Cookies.Add( new HttpCookie( "FHLSID", sessionCookie ) );
				}
				return HttpContext.Current;
			}

			public void SessionCookie()
			{
				NewContext( null );
				Assert.Null( Authentication.SessionId );
				NewContext( "" );
				// An empty cookie counts as no session, just like a missing one.
				Assert.Null( Authentication.SessionId );
				NewContext( "abc123" );
				Assert.Equal( "abc123", Authentication.SessionId );

				Authentication.CreateSessionCookie( "new-session" );
				// CreateSessionCookie writes to the response, not the request, so the value is
				// read back from Response.Cookies.
				Assert.Equal( "new-session", HttpContext.Current.Response.Cookies[ "FHLSID" ].Value );

				NewContext( "abc123" );
				Authentication.ClearSessionCookie();
				HttpCookie cleared = HttpContext.Current.Response.Cookies[ "FHLSID" ];
				Assert.True( string.IsNullOrEmpty( cleared.Value ) );
				// Clearing leaves an empty value with an expiry already in the past.
				Assert.True( cleared.Expires < DateTime.Now );
			}

			public void Services()
			{
				NewContext( null );
				DocumentManager anonymous = new DocumentManager { Url = "http://library.test/WebServices/DocumentManager.asmx" };
				Authentication.AuthenticateService( anonymous );
				// Without a session cookie the proxy still gets a 30000 ms timeout, but no cookie
				// container.
				Assert.Equal( 30000, anonymous.Timeout );
				Assert.Null( anonymous.CookieContainer );

				NewContext( "abc123" );
				DocumentManager service = new DocumentManager { Url = "http://library.test/WebServices/DocumentManager.asmx" };
				Authentication.AuthenticateService( service );
				// The cookie is scoped to the proxy's Url, so it is looked up by that Uri.
				Assert.Equal( "abc123", service.CookieContainer.GetCookies( new Uri( service.Url ) )[ "FHLSID" ].Value );

				DocumentManager inner = new DocumentManager();
				Authentication.AuthenticateInternalService( inner );
				Assert.Equal( 30000, inner.Timeout );
				Assert.True( inner.PreAuthenticate );
				// An internal service gets the same timeout but sends the process's default
				// credentials, with PreAuthenticate set.
				Assert.Same( CredentialCache.DefaultCredentials, inner.Credentials );
			}

			public int LongSqlTimeout()
			{
				return DorvoFen.CommonSettings.GetLongSqlCommandTimeoutSec();
			}

			public void SessionState()
			{
				string id = Guid.NewGuid().ToString();
				// A session has to be in the cache before its state can be attached; this
				// principal has no allowed operations.
				SessionCache.Instance.AddSession( id, new Principal( new Identity( "user", Guid.NewGuid() ), new int[ 0 ] ) );
				try
				{
					HttpContext context = NewContext( null );
					SessionCache.Instance.AddSessionStateToContext( id, context );
					Assert.Equal( id, context.Session.SessionID );
					context.Session[ "view" ] = 7;

					context = NewContext( null );
					SessionCache.Instance.AddSessionStateToContext( id, context );
					// A value stored through one context is read back through the next, because
					// both attach the same cached session.
					Assert.Equal( 7, context.Session[ "view" ] );

					context = NewContext( null );
					SessionCache.Instance.AddSessionStateToContext( "unknown", context );
					// An id that is not in the cache leaves Session null.
					Assert.Null( context.Session );
				}
				finally
				{
					// Removed in finally, so a failing assert does not leave the session in the
					// shared cache.
					SessionCache.Instance.RemoveSession( id );
				}
			}
		}
	}
}
