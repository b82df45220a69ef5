/*
 * Sends unhandled exceptions to the Enterprise Library policy named "Exception Policy" and carries
 * exception details across SOAP calls. ExceptionHandlingHttpModule catches errors raised by the
 * ASP.NET application. ExceptionHandlingSoapExtension sits in the SOAP pipeline: when a call
 * faults, it logs the exception and writes its type, text and error code into the fault's detail
 * element. On the receiving side it reads those elements back and rethrows a matching exception.
 * Each message passes through a MemoryStream buffer so the fault XML can be rewritten before it
 * reaches the real stream.
 */
using System;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Services.Protocols;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace DorvoFen
{
    public class ExceptionHandlingHttpModule : IHttpModule
    {
        #region IHttpModule Members

        public ExceptionHandlingHttpModule()
        {

        }

        public void Init( HttpApplication application )
        {
            // The handler runs for every exception that reaches the application unhandled.
            application.Error += new EventHandler( application_Error );
        }

        private void application_Error( object sender, EventArgs e )
        {
            HttpApplication application = ( HttpApplication )sender;
            Exception exception = application.Server.GetLastError();
            // HttpException is thrown when a call to soap client fails
            if ( exception is HttpException && exception.InnerException != null )
            {
                // Unwrapping lets the policy see the original failure type rather than the
                // wrapper.
                exception = exception.InnerException;
            }
            ExceptionPolicy.HandleException( exception, "Exception Policy" );
        }

        public void Dispose()
        {

        }
        #endregion
    }

    /// <summary>
    /// Summary description for ExceptionHandlingSoapExtension.
    /// </summary>
    internal class ExceptionHandlingSoapExtension : System.Web.Services.Protocols.SoapExtension
    {
        /// <summary>
        /// This is the stream passed to ChainStream, which the real message is read from or written
        /// to.
        /// </summary>
        private Stream oldStream;
        private Stream newStream;

        /// <summary>
        /// No per-service or per-method state is kept, so both initializers return null and
        /// Initialize does nothing.
        /// </summary>
        public override object GetInitializer( Type serviceType )
        {
            return null;
        }

        public override object GetInitializer( System.Web.Services.Protocols.LogicalMethodInfo methodInfo, System.Web.Services.Protocols.SoapExtensionAttribute attribute )
        {
            return null;
        }

        public override void Initialize( object initializer )
        {

        }

        /// <summary>
        /// Returning the buffer makes the framework serialize into it and deserialize from it, so
        /// ProcessMessage must copy every message between the two streams.
        /// </summary>
        public override Stream ChainStream( Stream stream )
        {
            oldStream = stream;
            newStream = new MemoryStream();
            return newStream;
        }

        public override void ProcessMessage( SoapMessage message )
        {
			switch ( message.Stage )
			{
				case SoapMessageStage.BeforeDeserialize:
                    // Incoming XML is moved into the buffer and rewound so the deserializer reads
                    // it from the start.
                    Copy( oldStream, newStream );
                    newStream.Position = 0;
					break;

				case SoapMessageStage.AfterSerialize:
                    if ( message.Exception != null )
                    {
                        Exception exception = message.Exception;
                        // When the exception wraps another, the inner one is logged and described
                        // in the fault.
                        if ( exception.InnerException != null )
                        {
                          exception = exception.InnerException;
                        }
                        ExceptionPolicy.HandleException( exception, "Exception Policy" );
                        InsertException( exception );
                    }
                    // Both the serialized buffer and the one InsertException saves end positioned
                    // at their end, so without this rewind nothing would be copied out.
                    newStream.Position = 0;
                    Copy( newStream, oldStream );
					break;
				case SoapMessageStage.AfterDeserialize:
                    if ( message.Exception != null )
                    {
                        // The detail node holds the elements InsertException wrote on the other
                        // side; throwing the rebuilt exception here replaces the SoapException the
                        // caller would otherwise get.
                        Exception extracted = ExtractException( message.Exception.Detail );
                        if ( extracted != null )
                        {
                            throw extracted;
                        }
                    }
					break;

                case SoapMessageStage.BeforeSerialize:
					break;
			}
		}

        /// <summary>
        /// Parses the buffered fault and appends ExceptionType, ExceptionMessage and, for a
        /// TelneTiaException, ErrorCode under soap:Fault/detail in the SOAP detail namespace. It
        /// then saves the document into a fresh MemoryStream that becomes newStream.
        /// </summary>
        private void InsertException( Exception exception )
        {
            newStream.Position = 0;
            XmlTextReader reader = new XmlTextReader(newStream);
            reader.DtdProcessing = DtdProcessing.Prohibit;
            XmlDocument document = new XmlDocument();
            document.Load( reader );
            XmlNamespaceManager xmlnsManager = new XmlNamespaceManager( document.NameTable );
            xmlnsManager.AddNamespace( "soap", "http://schemas.xmlsoap.org/soap/envelope/" );
            XmlNode detailNode = document.SelectSingleNode( "//soap:Fault/detail", xmlnsManager );

            XmlNode exceptionTypeNode = document.CreateNode( XmlNodeType.Element, "ExceptionType", System.Web.Services.Protocols.SoapException.DetailElementName.Namespace );
            exceptionTypeNode.InnerText = exception.GetType().FullName;
            detailNode.AppendChild( exceptionTypeNode );

            XmlNode exceptionMessageNode = document.CreateNode( XmlNodeType.Element, "ExceptionMessage", System.Web.Services.Protocols.SoapException.DetailElementName.Namespace );
            // ToString is used rather than Message, so the text also carries the type name and
            // stack trace.
            exceptionMessageNode.InnerText = exception.ToString();
            detailNode.AppendChild( exceptionMessageNode );

            if ( exception is TelneTiaException )
            {
                TelneTiaException telneTiaException = ( TelneTiaException )exception;
                XmlNode errorCodeNode = document.CreateNode( XmlNodeType.Element, "ErrorCode", System.Web.Services.Protocols.SoapException.DetailElementName.Namespace );
                errorCodeNode.InnerText = telneTiaException.ErrorCode.ToString();
                detailNode.AppendChild( errorCodeNode );
            }

            newStream = new MemoryStream();
            document.Save( newStream );
        }

        /// <summary>
        /// Rebuilds an exception from the detail elements; a missing element leaves an empty type
        /// or message, or ErrorCode.Unknown. A type that Type.GetType cannot resolve, that is not
        /// an Exception, or that has neither an (ErrorCode, string) nor a (string) constructor
        /// yields a ServiceException holding the type name and message. With a bare full name,
        /// Type.GetType finds only types in the current assembly or mscorlib.
        /// </summary>
        private Exception ExtractException( XmlNode detailNode )
        {
            string exceptionType = string.Empty;
            string exceptionMessage = string.Empty;
            ErrorCode code = ErrorCode.Unknown;

            XmlNode exceptionTypeNode = detailNode.SelectSingleNode( "ExceptionType" );
            if ( exceptionTypeNode != null )
            {
                exceptionType = exceptionTypeNode.InnerText;
            }
            XmlNode exceptionMessageNode = detailNode.SelectSingleNode( "ExceptionMessage" );
            if ( exceptionMessageNode != null )
            {
                exceptionMessage = exceptionMessageNode.InnerText;
            }
            XmlNode errorCodeNode = detailNode.SelectSingleNode( "ErrorCode" );
            if ( errorCodeNode != null )
            {
                code = ( ErrorCode )Enum.Parse( typeof( ErrorCode ), errorCodeNode.InnerText );
            }

            Type exType = Type.GetType( exceptionType );
            if ( exType != null && typeof( Exception ).IsAssignableFrom( exType ) )
            {
                //first try to create exception through constructor with ErrorCode and string arguments
                ConstructorInfo constructor = exType.GetConstructor( new Type[] { typeof( ErrorCode ), typeof( string ) } );
                if ( constructor != null )
                {
                    return constructor.Invoke( new object[] { code, exceptionMessage } ) as Exception;
                }
                else
                {
                    constructor = exType.GetConstructor( new Type[] { typeof( string ) } );
                    if ( constructor != null )
                    {
                        return constructor.Invoke( new object[] { exceptionMessage } ) as Exception;
                    }
                }
            }
            return new ServiceException( exceptionType, exceptionMessage );
        }

        /// <summary>
        /// Copies one stream to another.
        /// </summary>
        private void Copy( Stream fromStream, Stream toStream )
        {
            StreamReader sr = new StreamReader( fromStream );
            StreamWriter sw = new StreamWriter( toStream );
            sw.Write( sr.ReadToEnd() );
            sw.Flush();
        }
    }
}
