// Stand-in for the mail server the document server sends e-mail through, which can't be had here: each message is
// written as a MIME file (.eml, attachments in base64) to the folder "mail" in the file folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TelneTiaServer
{
	public static class Mail
	{
		// attachments: file name -> stored file path
		public static void Send( string from, string to, string subject, string body, IEnumerable<KeyValuePair<string, string>> attachments )
		{
			string boundary = Guid.NewGuid().ToString( "N" );
			StringBuilder message = new StringBuilder();
			message.AppendFormat( "From: {0}\r\nTo: {1}\r\nSubject: {2}\r\nDate: {3:R}\r\nMIME-Version: 1.0\r\n", from, to, subject, DateTime.UtcNow );
			message.AppendFormat( "Content-Type: multipart/mixed; boundary=\"{0}\"\r\n\r\n--{0}\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n{1}\r\n", boundary, body );
			foreach ( KeyValuePair<string, string> attachment in attachments )
				message.AppendFormat( "--{0}\r\nContent-Type: application/octet-stream; name=\"{1}\"\r\nContent-Disposition: attachment; filename=\"{1}\"\r\nContent-Transfer-Encoding: base64\r\n\r\n{2}\r\n",
					boundary, attachment.Key, Convert.ToBase64String( File.ReadAllBytes( attachment.Value ), Base64FormattingOptions.InsertLineBreaks ) );
			message.AppendFormat( "--{0}--\r\n", boundary );
			string folder = Path.Combine( Store.FileFolder, "mail" );
			Directory.CreateDirectory( folder );
			File.WriteAllText( Path.Combine( folder, DateTime.Now.ToString( "yyyyMMdd-HHmmss-" ) + boundary + ".eml" ), message.ToString() );
		}
	}
}
