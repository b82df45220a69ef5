/*
 * Defines error codes numbered implicitly in declaration order, so Unknown is 0 and is also the
 * default value of an unset ErrorCode.
 */
namespace DorvoFen
{
	public enum ErrorCode
	{
		Unknown,
		InvalidFooBar,
		InvalidArgument,
		InvalidFormat,
		InvalidFieldType,
		ObjectChanged,

		/// <summary>
		/// Blank lines only group the codes, so WebServiceError is still 6, and inserting a member
		/// anywhere shifts every later number.
		/// </summary>
		WebServiceError,
		LoginError,
		LoginAccountDisabled,
		LoginAccountExpired,
		LoginPasswordExpired,
		LoginNoGroupsAssigned,
		LoginMustChangePassword,
		LoginNoFreeLicenses,
		LoginInvalidAttemptsLimit,
		LoginAlreadyExists,

		PasswordTooShort,
		PasswordWithoutNumber,
		PasswordReused,
		WeakPassword,
		InvalidPassword,

		NoAvailableLocation,
		FTSQueryParsingError,
		FTSTimeout,
		
		NoAvailableLicenses,
		NoAvailableGuaranteedAccounts,

		DuplicateObjectName,
		FileIsMissing,
		RepositoryIsInconsistent,
		CacheIsInconsistent
	}

	public static class LogCategory
	{
		private const string General = "General";
		private const string Trace = "Trace";
	}

	public static class LogPriority
	{
		private const int Lowest = 0;
		private const int Normal = 5;
		private const int Highest = 10;
	}
}
