using System;
using System.Runtime.Serialization;

using LORVARA.Gateway.SharedLogic.Constants;


namespace LORVARA.Gateway.SharedLogic.Exceptions
{

    /// <summary>
    /// The exception class allows the developer to throw an error with a user readable error message
    /// </summary>
    [Serializable]
    public class GatewayException : ApplicationException
    {
        /// <summary>
        /// Event is raised when exception is thrown
        /// </summary>
        public delegate void ExceptionRaisedEvent();

        /// <summary>
        /// Gets or sets GatewayErrorCodeNumber.
        /// </summary>
        public int GatewayErrorCodeNumber { get; set; }

        /// <summary>
        /// Gets or sets GatewayErrorCode.
        /// </summary>
        public ErrorEnum GatewayErrorCode
        {
            get
            {
                // Numbers outside ErrorEnum, such as raw acknowledgement codes, read back as
                // Unknown while GatewayErrorCodeNumber keeps the raw value.
                return Enum.IsDefined(typeof(ErrorEnum), GatewayErrorCodeNumber) == true
                           ? (ErrorEnum)Enum.Parse(typeof(ErrorEnum), GatewayErrorCodeNumber.ToString())
                           : ErrorEnum.Unknown;
            }

            set
            {
                // The number is the only backing store, so setting the enum replaces any raw code.
                this.GatewayErrorCodeNumber = (int)value;
            }
        }

        /// <summary>
        /// Gets/Sets this message and is what will be shown to the end user when the custom exception handling is set to true.  Internal message is not publicly exposed.
        /// </summary>
        public string GatewayUserMessage { get; set; }

        /// <summary>
        /// Default User Message
        /// </summary>
        private const string VALIDATION_ERROR_MESSAGE = "A LORVARA Gateway Application error has occurred.";

        /// <summary>
        /// Thread static exception raised handlers
        /// </summary>
        [ThreadStatic]
        private static ExceptionRaisedEvent m_exceptionRaised;

        /// <summary>
        /// Default constructor
        /// </summary>
        public GatewayException()
            : base(VALIDATION_ERROR_MESSAGE)
        {
            // Reset must come before the assignments below because it overwrites both the code and
            // the user message.
            this.ResetClassValues();

            this.GatewayUserMessage = VALIDATION_ERROR_MESSAGE;

            // Handlers fire when the exception is constructed, whether or not it is ever thrown.
            this.OnExceptionRaised();
        }

        /// <summary>
        /// Constructor sends in a message that will be associated with the exception.<br/>
        /// </summary>
        /// <param name="message">
        /// Message to be associated with this exception
        /// </param>
        public GatewayException(string message)
            : base(message)
        {
            this.ResetClassValues();

            this.GatewayUserMessage = message;

            this.OnExceptionRaised();
        }

        /// <summary>
        /// Constructor sends in a message that will be associated with the exception and any inner exception.<br/>
        /// </summary>
        /// <param name="message">
        /// Message to be associated with this exception
        /// </param>
        /// <param name="inner">
        /// Inner exception
        /// </param>
        public GatewayException(string message, Exception inner)
            : base(message, inner)
        {
            this.ResetClassValues();

            this.GatewayUserMessage = message;

            this.OnExceptionRaised();
        }

        /// <summary>
        /// Constructor sends in a message that will be associated with the exception and any inner exception.<br/>
        /// </summary>
        /// <param name="message">
        /// Message to be associated with this exception
        /// </param>
        /// <param name="inner">
        /// Inner exception
        /// </param>
        /// <param name="errorCode">
        /// Error code associated with this exception
        /// </param>
        public GatewayException(string message, Exception inner, ErrorEnum errorCode)
            : base(message, inner)
        {
            this.ResetClassValues();

            // Constructors taking an error code leave GatewayUserMessage empty; the message
            // reaches only Exception.Message.
            this.GatewayErrorCode = errorCode;

            this.OnExceptionRaised();
        }

        /// <summary>
        /// Constructor sends in a message and error code that will be associated with the exception.<br/>
        /// </summary>
        /// <param name="message">
        /// Message to be associated with this exception
        /// </param>
        /// <param name="errorCode">
        /// Error code associated with this exception
        /// </param>
        public GatewayException(string message, ErrorEnum errorCode)
            : base(message)
        {
            this.ResetClassValues();

            this.GatewayErrorCode = errorCode;

            this.OnExceptionRaised();
        }

        /// <summary>
        /// Constructor sends in a message that will be associated with the exception and any inner exception.<br/>
        /// </summary>
        /// <param name="inner">
        /// Inner exception
        /// </param>
        /// <param name="errorCode">
        /// Error code associated with this exception
        /// </param>
        public GatewayException(Exception inner, ErrorEnum errorCode)
            : base(inner.Message, inner)
        {
            // inner must not be null, since the base call already read inner.Message.
            this.ResetClassValues();

            this.GatewayErrorCode = errorCode;

            this.OnExceptionRaised();
        }

        /// <summary>
        /// Constructor sends in an error code that will be associated with the exception.<br/>
        /// </summary>
        /// <param name="gatewayErrorCode">
        /// Custom gateway error code
        /// </param>
        public GatewayException(ErrorEnum gatewayErrorCode)
            : base(VALIDATION_ERROR_MESSAGE)
        {
            this.ResetClassValues();

            // Exception.Message gets the default text, but GatewayUserMessage stays empty.
            this.GatewayErrorCode = gatewayErrorCode;

            this.OnExceptionRaised();
        }

        /// <summary>
        /// Constructor sends in an acknowledgement that will be associated with the exception.<br/>
        /// </summary>
        /// <param name="acknowledgement">
        /// Acknowledgement coming from the registry
        /// </param>
        public GatewayException(IAcknowledge acknowledgement)
            : base(acknowledgement.Detail)
        {
            this.ResetClassValues();

            // Detail becomes the internal Message and UserMsg the user-facing text. Code is stored
            // raw, so an undefined value reads back as Unknown.
            this.GatewayUserMessage = acknowledgement.UserMsg;
            this.GatewayErrorCodeNumber = acknowledgement.Code;

            this.OnExceptionRaised();
        }

        /// <summary>
        /// Constructor that is needed for serializing
        /// </summary>
        /// <param name="info">Serialization Info</param>
        /// <param name="context">Streaming context</param>
        public GatewayException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Reset first, then restore the values. The key names must match those written by
            // GetObjectData, or GetString and GetInt32 throw.
            this.ResetClassValues();

            this.GatewayUserMessage = info.GetString("GatewayUserMessage");
            this.GatewayErrorCodeNumber = info.GetInt32("GatewayErrorCodeNumber");

            // Deserializing also notifies the handlers registered on the current thread.
            this.OnExceptionRaised();
        }

        /// <summary>
        /// Sets the objects data to a custom serialized value
        /// </summary>
        /// <param name="info">SerializationInfo object</param>
        /// <param name="context">Streaming Context</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("GatewayErrorCodeNumber", this.GatewayErrorCodeNumber);
            info.AddValue("GatewayUserMessage", this.GatewayUserMessage);
        }

        /// <summary>
        /// Adds a new exception raised event handler
        /// </summary>
        /// <param name="handler">ExceptionRaisedEvent delegate to call whenever an exception is raised</param>
        public static void AddExceptionRaisedHandler(ExceptionRaisedEvent handler)
        {
            // The handler list is thread-static, so a handler sees only exceptions created on the
            // thread that registered it. Adding the same handler twice calls it twice.
            m_exceptionRaised += handler;
        }

        /// <summary>
        /// Clears all eventhandlers
        /// </summary>
        public static void ClearExceptionRaisedHandler()
        {
            // Clears only the calling thread's handlers.
            m_exceptionRaised = null;
        }

        /// <summary>
        /// Calls the ExceptionRaised delegate
        /// </summary>
        private void OnExceptionRaised()
        {
            // Handlers run synchronously inside the constructor. If one throws, that exception
            // escapes from the constructor instead of this one.
            if (m_exceptionRaised != null)
            {
                m_exceptionRaised();
            }
        }

        private void ResetClassValues()
        {
            // Goes through the enum setter, so GatewayErrorCodeNumber becomes the NoError value.
            this.GatewayErrorCode = ErrorEnum.NoError;
            this.GatewayUserMessage = string.Empty;
        }
    }
}
