/*
 * Decides whether an HTTPS server certificate is accepted on outgoing connections made through
 * ServicePointManager. InstallSSLErrorHandler registers ValidateSSLCertificate as the process-wide
 * callback, so it must run before the first connection that should be checked this way. The
 * callback accepts an error-free certificate at once. Otherwise it logs every policy error and
 * chain status, then rejects or accepts the certificate.
 */
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.Security;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Common;

/// <summary>
/// Summary description for AuthenticationModuleHelper
/// </summary>
public class AuthenticationModuleHelper
{
	public static void InstallSSLErrorHandler()
	{
		// Assigning the callback replaces any callback set earlier, and it applies to every
		// connection in the AppDomain.
		ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback( ValidateSSLCertificate );
	}

	public static bool ValidateSSLCertificate( object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors policyErrors )
	{
		// Both switches are fixed here: a name mismatch is never ignored, and because the ignore
		// list is empty, any chain status rejects the certificate.
		bool ignoreNameMismatch = false;
		X509ChainStatusFlags[] ignoredChainStatuses = { };

		// Return true if there are no errors with the certificate
		if ( policyErrors == SslPolicyErrors.None )
		{
			return true;
		}

		StringBuilder errors = new StringBuilder( string.Format( "ValidateSSLCertificate: incorrect certificate, policyErrors: {0}, chainStatus: ", policyErrors ) );
		foreach ( var status in chain.ChainStatus )
		{
			errors.Append( string.Format( "{0}, ", status.Status ) );
		}
		errors.Append( " <end>" );
		Logger.Write( errors.ToString() );

		// If certificates aren't available
		if ( ( policyErrors & SslPolicyErrors.RemoteCertificateNotAvailable ) != 0 )
		{
			return false;
		}

		// If there is a name mismatch and we are not ignoring it
		else if ( ignoreNameMismatch == false && ( policyErrors & SslPolicyErrors.RemoteCertificateNameMismatch ) != 0 )
		{
			return false;
		}

		// if there are chain errors, check the status flags of the certificates and only allow
		// certificates that have errors in the ignoredChainStatuses list
		if ( ( policyErrors & SslPolicyErrors.RemoteCertificateChainErrors ) != 0 )
		{
			foreach ( var status in chain.ChainStatus )
			{
				bool matchFound = false;
				// A chain status passes only if it equals one of the ignored flags, and the first
				// status that does not ends the check with false.
				foreach ( var ignoredChainStatus in ignoredChainStatuses )
				{
					if ( status.Status == ignoredChainStatus )
					{
						matchFound = true;
						break;
					}
				}
				// if there is an error that doesn't exist in the ignoredChainStatuses, return false
				if ( matchFound == false )
				{
					return false;
				}
			}
		}

		// the remaining errors are allowed
		return true;
	}

}
