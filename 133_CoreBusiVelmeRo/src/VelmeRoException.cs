using System;
using Core.Data;

namespace Core.Busi.VelmeRo
{
    #region Object Declaration

    /// <summary>
    /// An exception class for handling exceptions within the VelmeRo module.
    /// </summary>
	public class VelmeRoException : ApplicationException
    {
        #region Resource Constants

        /// <summary>
        /// Used in place of the requested string whenever the object name passed in is empty, so
        /// the message does not carry a blank name.
        /// </summary>
        private const int IDS_ERR_VELMERO_SEND_NONAME = 44024;

        /// <summary>
        /// Base offset added to every error code before it is looked up, so a code of -5 reads
        /// resource 44195.
        /// </summary>
        private const int IDS_ERR_XNBASEERR = 44200;

        #endregion // Resource Constants

        /// <summary>
        /// Stays UnexpectedData when the exception is built from a message alone.
        /// </summary>
        private readonly ExceptionType _type = ExceptionType.UnexpectedData;
        private string _stamp = string.Empty;

        /// <summary>
        /// Initializes an VelmeRoException with an exception message as the sole argument.
        /// </summary>
        /// <param name="message">The detail message for the exception.</param>
		public VelmeRoException(string message) : base(message) {}

        /// <summary>
        /// Initializes an VelmeRoException with an ExceptionType enum as the sole argument.
        /// </summary>
        /// <param name="exType">The enumerated exception type.</param>
        public VelmeRoException(ExceptionType exType) : this(GetResourceString((int)exType))
        {
            // The message was already looked up from this same value, since each ExceptionType
            // member is also a resource string ID.
            _type = exType;
        }

        /// <summary>
        /// Initializes an VelmeRoException using the provided values.
        /// </summary>
        /// <param name="exType">The type of exception.</param>
        /// <param name="errID">The error code.</param>
		public VelmeRoException(ExceptionType exType, int errID) : this(GetResourceString(((int)exType), errID))
        {
			_type = exType;
			this.ErrorCode = errID;
		}

        /// <summary>
		/// Initializes an VelmeRoException using the provided values.
		/// </summary>
		/// <param name="exType">The type of exception.</param>
		/// <param name="errID">The error code.</param>
		/// <param name="stamp">The stamp of the smart object for which the exception occurred.</param>
		/// <param name="type">The type of the smart object for which the exception occurred.</param>
		/// <param name="name">The filename of the smart object for which the exception occurred.</param>
        public VelmeRoException(ExceptionType exType, int errID, string stamp, string type, string name) : 
            this(GetResourceString((int)exType, errID, type, name))
        {
			_type = exType;
			ErrorCode = errID;
            _stamp = stamp;
            Name = name;
        }

        /// <summary>
        /// Initializes an VelmeRoException using the provided values.
        /// </summary>
        /// <param name="exType">The type of exception.</param>
        /// <param name="errID">The error code.</param>
        /// <param name="stamp">The stamp of the smart object for which the exception occurred.</param>
        /// <param name="type">The type of the smart object for which the exception occurred.</param>
        /// <param name="name">The filename of the smart object for which the exception occurred.</param>
        /// <param name="smartObjectType">The smart object type as a string id.</param>
        /// <param name="size">The size of the smart object, in bytes.</param>
        public VelmeRoException(ExceptionType exType, int errID, string stamp,
            string type, string name, string smartObjectType, int size) : 
            this(GetResourceString((int)exType, errID, type, name))
        {
			_type = exType;
			ErrorCode = errID;
            _stamp = stamp;
            Name = name;
            Size = size;
            SmartObjectType = smartObjectType;
        }

        /// <summary>
		/// Returns the type of the velmeRo exception.
		/// </summary>
		public ExceptionType Type
		{
			get { return _type; }
		}

        /// <summary>
		/// Returns/sets the error code of the velmeRo exception.
		/// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
		/// Returns/sets the stamp of the object in which the exception occured.
		/// </summary>
		public string Stamp
		{
			get { return _stamp; }
			set { _stamp = value; }
		}

        /// <summary>
        /// Returns/sets the size of the download or upload, in bytes.
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// Returns/sets the smart object type (as a string id).
        /// </summary>
        public string SmartObjectType { get; set; }

        /// <summary>
		/// Returns/sets the name of the object the name of the smartobject which was attempted upload/download.
		/// </summary>
		public string Name { get; set; }

        #region Private Methods

        /// <summary>
        /// The message for this overload uses only the exception type, with no error code.
        /// </summary>
        private static string GetResourceString(int stringID)
        {
            return Config.GetResourceString(stringID);
        }

        /// <summary>
        /// Returns the description of an error given the error ID number.
        /// </summary>
        /// <param name="stringID">The string resource ID.</param>
        /// <param name="paramID">The error code.</param>
        /// <returns>The error description.</returns>
        public static string GetResourceString(int stringID, int paramID)
        {
            // A negative error code lowers the resource ID below the base, for example -5 gives
            // 44195, so such codes need their own resources below the base.
            return Config.GetResourceString2(stringID, paramID + IDS_ERR_XNBASEERR); // Could be negative
        }

        private static string GetResourceString(int stringID, int paramID, string type, string name)
        {
            // The name must not be null. When it is empty, the no-name message replaces the one
            // for the exception type.
            if (name.Length == 0) stringID = IDS_ERR_VELMERO_SEND_NONAME;
            return Config.GetResourceString4(stringID, paramID + IDS_ERR_XNBASEERR, type, name); // Could be negative
        }

        #endregion // Private Methods
    }

	#endregion
}
