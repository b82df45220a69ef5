using System;
using System.IO;
using System.Web.Services;
using DorvoFen;

namespace TelneTiaServer
{
	// Uploads and downloads in chunks. An upload token names a file in the file folder, filled chunk by chunk; a
	// document version keeps that file, and a download reads it back by the same name.
	[WebService( Namespace = "http://tempuri.org/" )]
	public class RepositoryController : Service
	{
		[WebMethod]
		public Guid CreateUploadToken( long fileSize )
		{
			Guid token = Guid.NewGuid();
			File.WriteAllBytes( PathOf( token.ToString() ), new byte[ 0 ] );
			return token;
		}

		[WebMethod]
		public void UploadFileDataChunk( Guid token, byte[] data )
		{
			using ( FileStream stream = new FileStream( Existing( token ), FileMode.Append ) )
				stream.Write( data, 0, data.Length );
		}

		// Fills buffer with up to chunkSize bytes of the file from offset.
		[WebMethod]
		public void GetFileDataChunk( Guid token, ref byte[] buffer, long offset, int chunkSize )
		{
			using ( FileStream stream = File.OpenRead( Existing( token ) ) )
			{
				buffer = new byte[ Math.Max( 0, Math.Min( chunkSize, stream.Length - offset ) ) ];
				stream.Position = offset;
				stream.Read( buffer, 0, buffer.Length );
			}
		}

		public static string PathOf( string file ) { return Path.Combine( Store.FileFolder, file ); }

		static string Existing( Guid token )
		{
			string path = PathOf( token.ToString() );
			if ( !File.Exists( path ) )
				throw new ObjectInaccessibleException( ErrorCode.FileIsMissing, "The transfer token is unknown." );
			return path;
		}
	}
}
