/*
 * Defines the application's exception types. TelneTiaException carries an ErrorCode beside its
 * message. ServiceException is always coded WebServiceError and stands for a remote exception
 * whose type could not be recreated, keeping that type's name as text.
 */
using System;

namespace DorvoFen
{
    public class TelneTiaException : Exception
    {
        private ErrorCode errorCode;
        public TelneTiaException( ErrorCode errorCode, string message )
            : base( message )
        {
            this.errorCode = errorCode;
        }
        /// <summary>
        /// Without a message, the text is the code's name followed by " exception", for example
        /// "WebServiceError exception".
        /// </summary>
        public TelneTiaException( ErrorCode errorCode )
            : this( errorCode, errorCode.ToString() + " exception" )
        {
        }

        public ErrorCode ErrorCode
        {
            get
            {
                return this.errorCode;
            }
        }
    }

    public class ServiceException : TelneTiaException
    {
        private string exceptionType;
        public ServiceException( string exceptionType, string message )
            : base( ErrorCode.WebServiceError, message )
        {
            this.exceptionType = exceptionType;
        }

        public string ExceptionType
        {
            get
            {
                return this.exceptionType;
            }
        }
    }
}
