/*
 * Signs in to a running server through the SessionManager client proxy that the class fixture
 * provides, and checks both refused and accepted sessions. Each login in the theory data is
 * refused with its own ErrorCode. The facts follow a session from start through info lookup to its
 * end, a forced password change, and domain and Windows sign-in.
 */
using System;
using DorvoFen;
using TORRIVAN.SessionManagerService;
using Tests.Support;
using Xunit;

namespace Tests.Server
{
	public class SignInTests : IClassFixture<Support.Server>
	{
		/// <summary>
		/// xunit creates it once for the class and passes it in; every test gets its SessionManager
		/// from it.
		/// </summary>
		readonly Support.Server server;

		public SignInTests( Support.Server server )
		{
			this.server = server;
		}

		// A server-side LoginException reaches the client as that type with its code, through SyvaZo's SOAP extension.
		[Theory]
		[InlineData( "admin", "wrong", ErrorCode.LoginError )]
		[InlineData( "nobody", "x", ErrorCode.LoginError )]
		[InlineData( "disabled", "disabled1", ErrorCode.LoginAccountDisabled )]
		[InlineData( "expired", "expired1", ErrorCode.LoginAccountExpired )]
		[InlineData( "pwexpired", "pwexpired1", ErrorCode.LoginPasswordExpired )]
		[InlineData( "nogroups", "nogroups1", ErrorCode.LoginNoGroupsAssigned )]
		[InlineData( "newpass", "newpass1", ErrorCode.LoginMustChangePassword )]
		[InlineData( "nolicence", "nolicence1", ErrorCode.LoginNoFreeLicenses )]
		[InlineData( "locked", "locked1", ErrorCode.LoginInvalidAttemptsLimit )]
		public void LoginErrorsReachTheClientTyped( string login, string password, ErrorCode code )
		{
			// Assert.Throws requires exactly LoginException, not a subclass, so the exact type has
			// to come through to the client.
			LoginException error = Assert.Throws<LoginException>( () => server.SessionManager().StartSession( login, password, true ) );
			Assert.Equal( code, error.ErrorCode );
		}

		[Fact]
		public void SessionStartsAndEnds()
		{
			SessionManager manager = server.SessionManager();
			string sessionId = manager.StartSession( "reader", "reader1", true );
			SessionInfo info = manager.GetSessionInfo( sessionId );
			Assert.Equal( "reader", info.UserName );
			Assert.False( info.IsDomainUser );
			// The list is compared with a sorted copy of itself, so the operations must arrive in
			// ascending order.
			Assert.Equal( info.AllowedOperations, System.Linq.Enumerable.OrderBy( info.AllowedOperations, op => op ) );
			Assert.Contains( ( int )Common.Operations.view_a_document_regular, info.AllowedOperations );
			Assert.DoesNotContain( ( int )Common.Operations.add_cabinet, info.AllowedOperations );
			Assert.False( manager.IsCurrentLicenseActive() );
			Assert.True( manager.IsSessionValid( sessionId, true ) );

			manager.EndSession( sessionId );
			// After EndSession the id is no longer valid, and GetSessionInfo returns null for it
			// rather than throwing.
			Assert.False( manager.IsSessionValid( sessionId, true ) );
			Assert.Null( manager.GetSessionInfo( sessionId ) );
		}

		[Fact]
		public void MustChangePasswordLogsOnThroughTheChange()
		{
			SessionManager manager = server.SessionManager();
			// A wrong old password throws, and the correct one still works in the next call, so
			// the failed attempt changed nothing.
			Assert.Throws<LoginException>( () => manager.StartSessionAndChangePassword( "newpass", "wrong", "changed2", true ) );
			string sessionId = manager.StartSessionAndChangePassword( "newpass", "newpass1", "changed2", true );
			Assert.Equal( "newpass", manager.GetSessionInfo( sessionId ).UserName );
			// Logging on with the new password shows the change was stored.
			Assert.NotNull( manager.StartSession( "newpass", "changed2", true ) );
		}

		[Fact]
		public void DomainAndWindowsSignIn()
		{
			SessionManager manager = server.SessionManager();
			// Assert.Single also requires that exactly one domain is stored; its id is then used
			// for the domain sign-in.
			DomainInfo domain = Assert.Single( manager.GetStoredDomains() );
			Assert.True( manager.GetSessionInfo( manager.StartSessionForDomainUser( "dora", "dora1", domain.Id, true ) ).IsDomainUser );
			// A domain id that is not stored is refused with a LoginException.
			Assert.Throws<LoginException>( () => manager.StartSessionForDomainUser( "dora", "dora1", Guid.NewGuid(), true ) );

			// The address is appended to server.Url, so that URL must end with a slash.
			TORRIVAN.WindowsLoginService.WindowsLogin windows = new TORRIVAN.WindowsLoginService.WindowsLogin { Url = server.Url + "WebServices/WindowsLogin.asmx" };
			Assert.Equal( "windows", manager.GetSessionInfo( windows.StartSession( true ) ).UserName );
		}
	}
}
