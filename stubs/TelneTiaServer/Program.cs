// Stand-in for the document-library server the client talks to, which can't be had here: real ASMX web
// services hosted in-process (HttpListener on loopback -> HttpRuntime), data in memory seeded from a plain file.
using System;
using System.IO;
using System.Web.Hosting;

namespace TelneTiaServer
{
	public static class Program
	{
		// TelneTiaServer.exe <address> <port> <data file> <file folder>
		public static void Main( string[] args )
		{
			string baseDir = AppDomain.CurrentDomain.BaseDirectory;
			Host host = ( Host )ApplicationHost.CreateApplicationHost( typeof( Host ), "/", baseDir );
			host.Start( "http://" + args[ 0 ] + ":" + args[ 1 ] + "/", Path.GetFullPath( args[ 2 ] ), Path.GetFullPath( args[ 3 ] ) );
			Console.WriteLine( "Listening on http://{0}:{1}/", args[ 0 ], args[ 1 ] );
			System.Threading.Thread.Sleep( System.Threading.Timeout.Infinite );
		}
	}
}
