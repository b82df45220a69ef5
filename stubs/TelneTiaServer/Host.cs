using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace TelneTiaServer
{
	// Lives in the ASP.NET application domain: listens on the loopback prefix and hands each request to HttpRuntime.
	public class Host : MarshalByRefObject
	{
		HttpListener listener;

		public override object InitializeLifetimeService() { return null; }

		public void Start( string prefix, string dataFile, string fileFolder )
		{
			Directory.CreateDirectory( fileFolder );
			Store.Load( dataFile, fileFolder );
			listener = new HttpListener();
			listener.Prefixes.Add( prefix );
			listener.Start();
			new Thread( Listen ) { IsBackground = true }.Start();
		}

		void Listen()
		{
			while ( listener.IsListening )
			{
				HttpListenerContext context = listener.GetContext();
				ThreadPool.QueueUserWorkItem( delegate { HttpRuntime.ProcessRequest( new WorkerRequest( context ) ); } );
			}
		}
	}

	class WorkerRequest : HttpWorkerRequest
	{
		readonly HttpListenerContext context;
		readonly MemoryStream output = new MemoryStream();
		bool ended;

		public WorkerRequest( HttpListenerContext context ) { this.context = context; }

		HttpListenerRequest Request { get { return context.Request; } }
		HttpListenerResponse Response { get { return context.Response; } }

		public override string GetUriPath() { return Request.Url.AbsolutePath; }
		public override string GetQueryString() { return Request.Url.Query.TrimStart( '?' ); }
		public override string GetRawUrl() { return Request.RawUrl; }
		public override string GetHttpVerbName() { return Request.HttpMethod; }
		public override string GetHttpVersion() { return "HTTP/" + Request.ProtocolVersion; }
		public override string GetRemoteAddress() { return Request.RemoteEndPoint.Address.ToString(); }
		public override int GetRemotePort() { return Request.RemoteEndPoint.Port; }
		public override string GetLocalAddress() { return Request.LocalEndPoint.Address.ToString(); }
		public override int GetLocalPort() { return Request.LocalEndPoint.Port; }
		public override string GetFilePath() { return GetUriPath(); }
		public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
		public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
		public override string GetFilePathTranslated() { return MapPath( GetUriPath() ); }
		public override string GetPathInfo() { return ""; }

		public override string MapPath( string virtualPath )
		{
			string relative = virtualPath.TrimStart( '~' ).TrimStart( '/' ).Replace( '/', Path.DirectorySeparatorChar );
			return Path.Combine( HttpRuntime.AppDomainAppPath, relative );
		}

		public override string GetKnownRequestHeader( int index ) { return Request.Headers[ GetKnownRequestHeaderName( index ) ]; }

		public override string GetUnknownRequestHeader( string name ) { return Request.Headers[ name ]; }

		public override string[][] GetUnknownRequestHeaders()
		{
			var headers = new System.Collections.Generic.List<string[]>();
			foreach ( string name in Request.Headers.AllKeys )
				if ( GetKnownRequestHeaderIndex( name ) < 0 )
					headers.Add( new[] { name, Request.Headers[ name ] } );
			return headers.ToArray();
		}

		public override byte[] GetPreloadedEntityBody() { return null; }
		public override bool IsEntireEntityBodyIsPreloaded() { return false; }
		public override int ReadEntityBody( byte[] buffer, int size ) { return Request.InputStream.Read( buffer, 0, size ); }

		public override void SendStatus( int statusCode, string statusDescription )
		{
			Response.StatusCode = statusCode;
			Response.StatusDescription = statusDescription;
		}

		public override void SendKnownResponseHeader( int index, string value ) { SendUnknownResponseHeader( GetKnownResponseHeaderName( index ), value ); }

		public override void SendUnknownResponseHeader( string name, string value )
		{
			if ( name == "Content-Length" ) return;
			if ( name == "Set-Cookie" ) Response.Headers.Add( name, value );
			else Response.Headers[ name ] = value;
		}

		public override void SendResponseFromMemory( byte[] data, int length ) { output.Write( data, 0, length ); }

		/// <summary>
		/// The length argument is ignored here: the file is copied from offset to its end, whereas
		/// HttpWorkerRequest sends only length bytes starting at offset.
		/// </summary>
		public override void SendResponseFromFile( string filename, long offset, long length )
		{
			using ( FileStream file = File.OpenRead( filename ) )
			{
				file.Position = offset;
				file.CopyTo( output );
			}
		}

		public override void SendResponseFromFile( IntPtr handle, long offset, long length ) { throw new NotSupportedException(); }
		/// <summary>
		/// Nothing is sent here, unlike HttpWorkerRequest, whose FlushResponse sends the pending
		/// response data to the client; all output waits in the memory stream until EndOfRequest
		/// writes it out.
		/// </summary>
		public override void FlushResponse( bool finalFlush ) { }

		// Mono ends a request twice when a module completes it (the 401 of SessionModule).
		public override void EndOfRequest()
		{
			if ( ended )
				return;
			ended = true;
			Response.ContentLength64 = output.Length;
			output.Position = 0;
			output.CopyTo( Response.OutputStream );
			Response.Close();
		}
	}
}
