/*
 * Checks that each exception reports the expected error code, either the one passed in or the
 * default its constructor picks, and that its message is either kept or built from the code.
 */
using DorvoFen;
using Xunit;

namespace Tests.SyvaZo
{
	public class ExceptionTests
	{
		[Fact]
		public void ExceptionsCarryTheirErrorCodes()
		{
			Assert.Equal( "LoginNoGroupsAssigned exception", new ObjectInaccessibleException( ErrorCode.LoginNoGroupsAssigned ).Message );
			LoginException login = new LoginException( ErrorCode.LoginAccountDisabled, "Account disabled" );
			Assert.Equal( ErrorCode.LoginAccountDisabled, login.ErrorCode );
			Assert.Equal( "Account disabled", login.Message );

			ServiceException service = new ServiceException( "System.IO.IOException", "Disk full" );
			Assert.Equal( ErrorCode.WebServiceError, service.ErrorCode );
			Assert.Equal( "System.IO.IOException", service.ExceptionType );

			// ArgumentException here is the DorvoFen type, because System is not imported in this
			// file.
			Assert.Equal( ErrorCode.InvalidArgument, new ArgumentException( "Bad name" ).ErrorCode );
			Assert.Equal( ErrorCode.ObjectChanged, new ConcurrencyException( "Changed meanwhile" ).ErrorCode );
			Assert.Equal( ErrorCode.LoginError, new LoginException( "Wrong password" ).ErrorCode );
		}
	}
}
