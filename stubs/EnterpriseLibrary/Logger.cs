// Stand-in for Enterprise Library's Logging block (Microsoft.Practices.EnterpriseLibrary.Logging),
// which can't be had here: Logger.Write appends one line to a log file. It never throws.
using System;
using System.IO;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
	public static class Logger
	{
		static readonly object sync = new object();

		// The log file: %LOG_FILE% where set, else EnterpriseLibrary.log in the temp folder.
		public static string FilePath
		{
			get { return Environment.GetEnvironmentVariable( "LOG_FILE" ) ?? Path.Combine( Path.GetTempPath(), "EnterpriseLibrary.log" ); }
		}

		public static void Write( object message )
		{
			try
			{
				string text = Convert.ToString( message ).Replace( "\r", " " ).Replace( "\n", " " );
				lock ( sync )
				{
					File.AppendAllText( FilePath, DateTime.Now.ToString( "s" ) + " " + text + Environment.NewLine );
				}
			}
			catch
			{
				// logging must never fail its caller
			}
		}
	}
}
