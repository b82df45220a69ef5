// Stand-in for Enterprise Library's Exception Handling block (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling),
// which can't be had here: HandleException logs the exception under the policy's name and answers whether
// that policy asks the caller to rethrow. It never throws.
using System;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
	public static class ExceptionPolicy
	{
		// The one policy the callers name logs and swallows; a policy nobody configured asks for a rethrow.
		public static bool HandleException( Exception exception, string policyName )
		{
			Logger.Write( policyName + ": " + exception );
			return policyName != "Exception Policy";
		}
	}
}
