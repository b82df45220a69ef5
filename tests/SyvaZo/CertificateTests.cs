/*
 * Checks that AuthenticationModuleHelper refuses server certificates that have any policy error,
 * using a self-signed certificate with its key loaded from embedded bytes. One test runs a small
 * HTTPS server on a loopback port and expects a WebClient request to fail once the helper's
 * handler is installed. The other calls ValidateSSLCertificate directly, with chains built for the
 * current time and for a time far past the certificate's validity.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Xunit;

namespace Tests.SyvaZo
{
	public class CertificateTests
	{
		// A self-signed RSA certificate with its key, CN=torrivan.test, valid until 2126.
		static readonly X509Certificate2 SelfSigned = new X509Certificate2( Convert.FromBase64String(
			"MIIGCQIBAzCCBc8GCSqGSIb3DQEHAaCCBcAEggW8MIIFuDCCArcGCSqGSIb3DQEHBqCCAqgwggKkAgEAMIICnQYJKoZIhvcNAQcB"
			+ "MBwGCiqGSIb3DQEMAQMwDgQIfdDxMWiZsdECAggAgIICcMoOLwA4Uiq7jmL0tvdXEHPZmwdZ156FJdvVYFSa2TxNcrnvg33UsT5U"
			+ "kk3Bo1NxVWWxZ6ce3Yk4hcykkAv59LZKDckqWUzJmqavwc5dTJHDj434yJkJgRPoAMAYVvQtJ9IzT7XqlXmvshv7o9wruDL3A/2S"
			+ "JoZ2+xd3+NwRTF97Rrd31Dah7CVYXn4LwN69b3cCz86X2RPD4aheL1crV0V10RRiQgCZVKYoh3k1BLvmBNhqypFVDNjaGYcHZKh4"
			+ "hZLdawPCbiJBeM0XNL60Q5z7nr93BmrW5tDy3RQ2WHVfJcX6aPq3ijiiC2MLsBQueuNI0TSENAqxTONWc1x1emoHqAsbmduFkCCW"
			+ "WGZ6RGQSIgZkpmWU9U3wAWFO0tW3ScQws+7KazYVAn/TFt2KoTT/GVmdkqk8btQOTekSz82gTPYsXdvTci5PosshCmvDX+1cXKAP"
			+ "Bl27MbxGhhbBZpPKIYb07djg0tLIsYO22chXkDOQUsYNtlk7BqP59OyA6p0lLmMFQxg6VkMaoC+8ohK1S8Kqd7ZV57BQpXRP4OVW"
			+ "3lO6/IBdFo5SFlZyxOjxD243ltydzn3Iq7/opJCv19dkXccbfZa5U9XsTqpdj/Smqz+RpJS6IPf1jwm5PXpHLRGwM3JajtS7K2MV"
			+ "PAYIaTUUB7QvDoQVnjm347ncambzViW1hDQ3HmFb3RBKUqCJBzuY+gRRC/ygbB1wOaVe4EXH32zOfmK/VN/SDcxnwYWbFdBRqmdI"
			+ "3C/l0rNdmrP1/dEFfR/HpfiUGBG66TAR8PbYUjPYeR1q8pHevqqaVA3+m89DBugqauno5G9eoppwszCCAvkGCSqGSIb3DQEHAaCC"
			+ "AuoEggLmMIIC4jCCAt4GCyqGSIb3DQEMCgECoIICpjCCAqIwHAYKKoZIhvcNAQwBAzAOBAgKLi598x/DhgICCAAEggKAvY5RLP6l"
			+ "b+aAKrV4Q8/ylabRZTvzwwFcf7SKVVJxXUncfTrHFvw3YZIRg8dGx6NI/mXd9qmAQJZ3BZfe9NzKBkbvywvxB8SNgutTf2OS/H5U"
			+ "Rf0oo4x/thsHlXAjmfFy5rZHw2+4VSq8PmqQ6VXGbE/EpcaHC8KlVrGdJEqEP0hNNpOPuxnicGQPUVQggrE9G3WEe3ZVDuIeRmKU"
			+ "5kjcrI24GJX1Yl+sYuMwnmTx+h1Mtvo2OSMHrmwL6r43r7FivduQuu8HDMUauf73O1O4LzUEYnd09fZRtmbOLCGfPWfgP/mfBRaJ"
			+ "2UC1og7XUbVDiRRqzzNIQ7q2jmj10jQITifZRHnu88hi7M7k5BkOFxdxmCQnpKl73lQ+8fYMui7KryoxZmJ6iZ7qoGIuRtucTSLn"
			+ "Jhq4hCk4vMbjq7rn7H6nJRAVl0wVPD1Etnp9vstciJxc36iUcvgw/M7KJoC+dh9O7A1CGxMQAx7/cRg4xPzSQm9UI2lakErr0JAf"
			+ "HmCnZA5Nn1rWjNSSdsP1Lczgw46Xh45pP+r3K7bjWd6Ojld9L3BWryKWhyuap9ESIdmRsK2X6BDyh1wsatG91NKB4oqztna+DVkl"
			+ "qSdnmqR1Ede8sd97HfHT2p9czsiejhOHPwHa42OKNG5tG8scvHaK4+B4YCeSg0V95Yry11KCSfYzDgaAN99arUmlhpfHqZ/Sy64Y"
			+ "ktPxHHKBfajyA4YSFXrjfslOgr1bnHiAp5eQFcLocYEhV4VHmEHPPMirZRKBLehPuxuAvJw8mFMrO2dyfgiofsywVQjDi5hJcyz8"
			+ "XHvv3uQdi58FY62cnOi+Nt7buZSnge85YjLHznOA+4oPpDElMCMGCSqGSIb3DQEJFTEWBBQV2IJYMbDWdouIhLHo7qbFpsRvTDAx"
			+ "MCEwCQYFKw4DAhoFAAQUJ+4E9ZCF/1DG9EEGrbaj40ZS9goECLI6PNq0pQAJAgIIAA==" ), "" );

		[Fact]
		public async Task SelfSignedHttpsServerIsRefused()
		{
			// Port 0 lets the system choose a free port, which is read back from LocalEndpoint to
			// build the URL.
			TcpListener listener = new TcpListener( IPAddress.Loopback, 0 );
			listener.Start();
			// The server side runs on a pool thread, because accepting the connection and the
			// handshake both block.
			Task server = Task.Run( () =>
			{
				using ( TcpClient client = listener.AcceptTcpClient() )
				using ( SslStream ssl = new SslStream( client.GetStream() ) )
				{
					try
					{
						// Presents the self-signed certificate. A client that aborts here surfaces
						// as the IOException caught below.
						ssl.AuthenticateAsServer( SelfSigned );
						StreamReader reader = new StreamReader( ssl );
						// Reads request header lines until the blank line that ends them.
						while ( reader.ReadLine() != "" ) { }
						StreamWriter writer = new StreamWriter( ssl );
						// This is reached only if the client accepted the certificate; the test
						// then fails because no WebException is thrown.
						writer.Write( "HTTP/1.0 200 OK\r\nContent-Length: 2\r\n\r\nok" );
						writer.Flush();
					}
					catch ( IOException ) { } // the client broke off the handshake
				}
			} );
			try
			{
				// Installs the helper's check for the whole process; finally sets
				// ServerCertificateValidationCallback back to null so later tests get default
				// validation.
				AuthenticationModuleHelper.InstallSSLErrorHandler();
				string url = "https://127.0.0.1:" + ( ( IPEndPoint )listener.LocalEndpoint ).Port + "/";
				await Assert.ThrowsAsync<WebException>( () => new WebClient().DownloadStringTaskAsync( url ) );
				// Awaiting the server task makes any exception other than the caught IOException
				// fail the test.
				await server;
			}
			finally
			{
				ServicePointManager.ServerCertificateValidationCallback = null;
				// The listener is stopped even when the test fails, which frees the port.
				listener.Stop();
			}
		}

		static X509Chain Chain( DateTime verificationTime )
		{
			X509Chain chain = new X509Chain();
			// Revocation is not checked, so the chain status depends only on trust and the
			// verification time.
			chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
			// The time decides validity: 200 years after now is past the certificate's end, which
			// gives NotTimeValid.
			chain.ChainPolicy.VerificationTime = verificationTime;
			// The return value of Build is ignored; the test reads the chain's status flags
			// instead.
			chain.Build( SelfSigned );
			return chain;
		}

		[Fact]
		public void OnlyCertificatesWithoutErrorsAreAccepted()
		{
			SslPolicyErrors chainErrors = SslPolicyErrors.RemoteCertificateChainErrors;
			X509Chain untrusted = Chain( DateTime.Now ), expired = Chain( DateTime.Now.AddYears( 200 ) );
			Assert.Contains( expired.ChainStatus, s => s.Status == X509ChainStatusFlags.NotTimeValid );

			// When the errors argument is None the certificate is accepted, even with its
			// untrusted chain.
			Assert.True( AuthenticationModuleHelper.ValidateSSLCertificate( null, SelfSigned, untrusted, SslPolicyErrors.None ) );
			// Any single error flag, such as a name mismatch or chain errors, makes it refuse,
			// whether the chain is current or expired.
			Assert.False( AuthenticationModuleHelper.ValidateSSLCertificate( null, SelfSigned, untrusted, SslPolicyErrors.RemoteCertificateNameMismatch ) );
			Assert.False( AuthenticationModuleHelper.ValidateSSLCertificate( null, SelfSigned, untrusted, chainErrors ) );
			Assert.False( AuthenticationModuleHelper.ValidateSSLCertificate( null, SelfSigned, expired, chainErrors ) );
			// A null certificate reported as not available is refused as well.
			Assert.False( AuthenticationModuleHelper.ValidateSSLCertificate( null, null, new X509Chain(), SslPolicyErrors.RemoteCertificateNotAvailable ) );
		}
	}
}
