#region ---> Using

using System;

#endregion

namespace DorvoFen
{
    /// <summary>
    /// An exception thrown by all DorvoFen object operations.
    /// </summary>
    public class ObjectInaccessibleException : TelneTiaException
    {
        #region Constructor ------------------------------------------------------------

        /// <summary>
        /// Create a new instance of this object.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="message">A custom message that will be displayed.  The ErrorCode's
        /// value will be appended to this message.</param>
        public ObjectInaccessibleException(ErrorCode errorCode, string message)
            : base(errorCode, message) {} 
        
        
        /// <summary>
        /// Create a new instance of this object.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        public ObjectInaccessibleException(ErrorCode errorCode) : base(errorCode) {}
        
        #endregion ---------------------------------------------------------------------
    }

    /// <summary>
    /// An exception thrown by all DorvoFen object operations.
    /// </summary>
    public class InvalidOperationException : TelneTiaException
    {
        #region Constructor ------------------------------------------------------------

        /// <summary>
        /// Create a new instance of this object.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="message">A custom message that will be displayed.  The ErrorCode's
        /// value will be appended to this message.</param>
        public InvalidOperationException(ErrorCode errorCode, string message)
            : base(errorCode, message) {} 
        
        
        /// <summary>
        /// Create a new instance of this object.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        public InvalidOperationException(ErrorCode errorCode) : base(errorCode) {}
        
        #endregion ---------------------------------------------------------------------
    }

    /// <summary>
    /// An exception thrown by all DorvoFen resource operations.
    /// </summary>
    public class ResourcesException : TelneTiaException
    {
        #region Constructor ------------------------------------------------------------

        /// <summary>
        /// Create a new instance of this object.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="message">A custom message that will be displayed.  The ErrorCode's
        /// value will be appended to this message.</param>
        public ResourcesException(ErrorCode errorCode, string message)
            : base(errorCode, message) {} 
        
        
        /// <summary>
        /// Create a new instance of this object.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        public ResourcesException(ErrorCode errorCode) : base(errorCode) {}
        
        #endregion ---------------------------------------------------------------------
    }

    /// <summary>
    /// A exception thrown when an illegal argument is passed to a DorvoFen method.
    /// </summary>
    public class ArgumentException : TelneTiaException
    {
        #region Constructor ------------------------------------------------------------

        /// <summary>
        /// Create a new instance of this object.
        /// </summary>
        /// <param name="message">A custom message that will be displayed.</param>
        public ArgumentException(string message)
            : base(ErrorCode.InvalidArgument, message) {}
        
        /// <summary>
        /// Create a new instance of this object.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="message">A custom message that will be displayed.  The ErrorCode's
        /// value will be appended to this message.</param>
        public ArgumentException(ErrorCode errorCode, string message)
            : base(errorCode, message) {} 
        
        
        /// <summary>
        /// Create a new instance of this object.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        public ArgumentException(ErrorCode errorCode) : base(errorCode) {}
        
        #endregion ---------------------------------------------------------------------
    }

    /// <summary>
    /// An exception thrown when an object being updated is found to be different that it's
    /// version in memory.
    /// </summary>
    public class ConcurrencyException : TelneTiaException
    {
        #region Constructor ------------------------------------------------------------

        /// <summary>
		/// Create a new instance of this object
		/// </summary>
		/// <param name="message">A custom message that will be displayed.</param>
		public ConcurrencyException(string message)
		    : base(ErrorCode.ObjectChanged, message) {}
        
        /// <summary>
        /// Create a new instance of this object.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="message">A custom message that will be displayed.  The ErrorCode's
        /// value will be appended to this message.</param>
        public ConcurrencyException(ErrorCode errorCode, string message)
            : base(errorCode, message) {} 
        
        
        /// <summary>
        /// Create a new instance of this object.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        public ConcurrencyException(ErrorCode errorCode) : base(errorCode) {}
        
        #endregion ---------------------------------------------------------------------
    }

    /// <summary>
    /// An exception thrown by all DorvoFen object operations.
    /// </summary>
    public class InsufficientPermissionException : TelneTiaException
    {
        #region Constructor ------------------------------------------------------------

		/// <summary>
		/// Create a new instance of this object
		/// </summary>
		/// <param name="message">A custom message that will be displayed.</param>
        public InsufficientPermissionException(string message)
		    : base(ErrorCode.Unknown, message) {}
       
        /// <summary>
        /// Create a new instance of this object.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="message">A custom message that will be displayed.  The ErrorCode's
        /// value will be appended to this message.</param>
        public InsufficientPermissionException(ErrorCode errorCode, string message)
            : base(errorCode, message) {} 
        

        /// <summary>
        /// Create a new instance of this object.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        public InsufficientPermissionException(ErrorCode errorCode) : base(errorCode) {}
        
        #endregion ---------------------------------------------------------------------
    }

    /// <summary>
    /// An exception thrown when a user cannot be logged in.
    /// </summary>
    public class LoginException : TelneTiaException
    {
        #region Constructor ------------------------------------------------------------

		/// <summary>
		/// Create a new instance of this object
		/// </summary>
		/// <param name="message">A custom message that will be displayed.</param>
		public LoginException(string message)
		    : base(ErrorCode.LoginError, message) {}
        
        /// <summary>
        /// Create a new instance of this object.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="message">A custom message that will be displayed.  The ErrorCode's
        /// value will be appended to this message.</param>
        public LoginException(ErrorCode errorCode, string message)
            : base(errorCode, message) {} 

        #endregion ---------------------------------------------------------------------
    }
} // DorvoFen
