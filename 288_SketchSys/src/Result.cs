/*
 * Holds the outcome of an operation as a code and a description, and sorts codes into errors the
 * user should see and all others.
 */
namespace Sketch.Sys
{
    public class Result 
	{
		/// <summary>
		/// Starts as RC_OK with an empty description.
		/// </summary>
		public Result() 
		{
			this._code = ResultCodes.RC_OK; // Default.
			this._desc = ""; 
		}

        /// <summary>
        /// Creates a result with the given code and description.
        /// </summary>
        /// <param name="rc"></param>
        /// <param name="str">The description; left out, Set gives the code's generic one.</param>
        public Result(ResultCodes rc, string str = null)
        {
            Set(rc, str);
        }

        #region properties

        public ResultCodes Code { get { return _code; } set { _code = value; } }
        private ResultCodes _code;

        public string Desc { get { return _desc; } set { _desc = value; } }
        private string _desc;

        #endregion
        /// <summary>
        /// Is this an error that the user needs to know about?
        /// </summary>
        public bool IsError()
        {
            bool result = false;
            // Only the listed codes count as errors; RC_OK and every other code reach the default
            // and give false.
            switch (_code)
            {
                case ResultCodes.RC_ALL_DEPENDS_LOCKED:
                case ResultCodes.RC_ALL_FLOWERS_LOCKED:
                case ResultCodes.RC_AMBIGUOUS:
                case ResultCodes.RC_ATTRS_NAME_EXISTS:
                case ResultCodes.RC_ATTRS_NOT_FOUND:
                case ResultCodes.RC_BAD_ARGUMENT:
                case ResultCodes.RC_BAD_OPERATOR:
                case ResultCodes.RC_DONT_KNOW:
                case ResultCodes.RC_ERROR:
                case ResultCodes.RC_FILE_BAD_FORMAT:
                case ResultCodes.RC_FILE_CANT_OPEN:
                case ResultCodes.RC_FILE_CANT_WRITE:
                case ResultCodes.RC_INVALID_INDEX:
                case ResultCodes.RC_INVALID_NAME:
                case ResultCodes.RC_INVALID_UNIQUE_INDEX:
                case ResultCodes.RC_NAMED_OBJ_EXISTS:
                case ResultCodes.RC_OBJ_CYCLE:
                case ResultCodes.RC_OBJ_NOT_FOUND:
                case ResultCodes.RC_PATHNAME_NOT_FOUND:
                case ResultCodes.RC_SYSTEM_ERROR:
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        public void Set(ResultCodes rc)
        {
            Set(rc, null);
        }

        /// <summary>
        /// A non-empty text is kept as given. Otherwise an error code gets "Error " plus its enum
        /// name, e.g. RC_FILE_CANT_OPEN gives "Error RC_FILE_CANT_OPEN", and any other code gets an
        /// empty description. Setting Code through the property changes nothing else.
        /// </summary>
        public void Set(ResultCodes rc, string str)
        {
            _code = rc;
            if (!string.IsNullOrEmpty(str))
            {
                _desc = str;
                return;
            }

            // Fill in some generic info.
            _desc = "";
            if (IsError())
            {
                _desc = "Error ";
                _desc += _code.ToString();
            }
        }
    } // Result
}
