using System;
using System.Web;
using Common;

namespace TelneTiaServer
{
	// Joins each request to its session through the FHLSID cookie; a call without a live session is answered 401,
	// except the sign-in services and service descriptions.
	public class SessionModule : IHttpModule
	{
		public void Init( HttpApplication application )
		{
			application.AuthenticateRequest += delegate
			{
				HttpContext context = application.Context;
				string sessionId = Authentication.SessionId;
				Principal principal = sessionId == null ? null : SessionCache.Instance.GetSession( sessionId );
				if ( principal != null )
				{
					context.User = principal;
					SessionCache.Instance.AddSessionStateToContext( sessionId, context );
				}
				else if ( context.Request.HttpMethod == "POST" && !IsSignIn( context.Request.Path ) )
				{
					context.Response.StatusCode = 401;
					application.CompleteRequest();
				}
			};
		}

		static bool IsSignIn( string path )
		{
			return path.EndsWith( "/SessionManager.asmx", StringComparison.OrdinalIgnoreCase ) || path.EndsWith( "/WindowsLogin.asmx", StringComparison.OrdinalIgnoreCase );
		}

		public void Dispose() { }
	}
}
