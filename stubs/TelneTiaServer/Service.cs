using System.Web.Services;
using Common;
using DorvoFen;

namespace TelneTiaServer
{
	// Base of the web services that need a session: SessionModule has put the session's Principal into the context.
	public class Service : WebService
	{
		protected Principal Principal { get { return ( Principal )Context.User; } }

		protected User CurrentUser { get { return Store.SessionUser( Authentication.SessionId ); } }

		protected void Demand( params Operations[] operations )
		{
			foreach ( Operations operation in operations )
				if ( Principal.CheckAccess( operation ) )
					return;
			throw new InsufficientPermissionException( "You don't have permission to perform this operation." );
		}
	}
}
