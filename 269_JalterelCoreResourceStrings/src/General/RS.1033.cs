/*
 * Exposes named message entries as static members of RS, each returning whatever RC.GetStr yields
 * for a key string spelled exactly like the member's own name. Members without parameters are
 * read-only properties, and members with parameters are methods that pass one to four object
 * arguments to RC.GetStr, in order, after the key. Nothing is stored here: every property read and
 * every method call goes back to RC.GetStr. Callers pick a member and supply its arguments, so the
 * key strings never appear at call sites.
 */
namespace Jalterel.Core.ResourceStrings.General
{
    /// <summary>
    /// RS declares only static members and no fields, so an instance would carry no state; all
    /// access goes through the type name.
    /// </summary>
    public class RS
    {
        /// <summary>
        /// Expression-bodied properties are evaluated on every read, so two reads make two separate
        /// RC.GetStr calls, and nothing is cached between them.
        /// </summary>
        public static string CODE_ALREADY_EXCEEDS_MAXIMUM_LENGTH => RC.GetStr("CODE_ALREADY_EXCEEDS_MAXIMUM_LENGTH");
        /// <summary>
        /// The literal passed to RC.GetStr is what selects the entry. Renaming the member alone
        /// leaves the key unchanged, while editing only the literal changes which key is requested
        /// under the same member name.
        /// </summary>
        public static string COULD_NOT_FIND_PART_OF_RELATIVE_PATH_IN_ZIP(object arg0) => RC.GetStr("COULD_NOT_FIND_PART_OF_RELATIVE_PATH_IN_ZIP", arg0);
        public static string COULD_NOT_GET_DATABASE_ELEMENT_FROM_XML_FILE(object arg0) => RC.GetStr("COULD_NOT_GET_DATABASE_ELEMENT_FROM_XML_FILE", arg0);
        public static string DIRECTORY_NOT_CREATED_ERROR => RC.GetStr("DIRECTORY_NOT_CREATED_ERROR");
        public static string EVAL_DIVIDE_BY_0 => RC.GetStr("EVAL_DIVIDE_BY_0");
        public static string EVAL_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE => RC.GetStr("EVAL_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE");
        /// <summary>
        /// Arguments go to RC.GetStr in declaration order, so arg0 and then arg1. Swapping them at
        /// a call site swaps what RC.GetStr receives.
        /// </summary>
        public static string EVAL_EXPECTING_A_STRING_FOR_PARAMETER(object arg0, object arg1) => RC.GetStr("EVAL_EXPECTING_A_STRING_FOR_PARAMETER", arg0, arg1);
        public static string EVAL_FUNCTION_EXPECTING_A_BOOLEAN_FOR_PARAMETER(object arg0, object arg1) => RC.GetStr("EVAL_FUNCTION_EXPECTING_A_BOOLEAN_FOR_PARAMETER", arg0, arg1);
        public static string EVAL_FUNCTION_EXPECTING_A_NUMERIC_FOR_PARAMETER(object arg0, object arg1) => RC.GetStr("EVAL_FUNCTION_EXPECTING_A_NUMERIC_FOR_PARAMETER", arg0, arg1);
        /// <summary>
        /// Three arguments are forwarded here, and they keep their positions arg0, arg1 and arg2 in
        /// the call.
        /// </summary>
        public static string EVAL_FUNCTION_HAS_PARAMETERS_INSTEAD_OF(object arg0, object arg1, object arg2) => RC.GetStr("EVAL_FUNCTION_HAS_PARAMETERS_INSTEAD_OF", arg0, arg1, arg2);
        /// <summary>
        /// This member forwards four arguments, the most of any member in RS, and the order is
        /// again arg0 through arg3.
        /// </summary>
        public static string EVAL_FUNCTION_HAS_PARAMETERS_OUT_OF_RANGE(object arg0, object arg1, object arg2, object arg3) => RC.GetStr("EVAL_FUNCTION_HAS_PARAMETERS_OUT_OF_RANGE", arg0, arg1, arg2, arg3);
        public static string EVAL_GREATER_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE => RC.GetStr("EVAL_GREATER_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE");
        public static string EVAL_GREATER_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE => RC.GetStr("EVAL_GREATER_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE");
        public static string EVAL_IF_EXPECTING_A_BOOLEAN_FOR_PARAMETER_1 => RC.GetStr("EVAL_IF_EXPECTING_A_BOOLEAN_FOR_PARAMETER_1");
        public static string EVAL_ILLEGAL_END_OPERATOR => RC.GetStr("EVAL_ILLEGAL_END_OPERATOR");
        public static string EVAL_ILLEGAL_NUMBER => RC.GetStr("EVAL_ILLEGAL_NUMBER");
        public static string EVAL_ILLEGAL_OPERATOR => RC.GetStr("EVAL_ILLEGAL_OPERATOR");
        public static string EVAL_ILLEGAL_TYPE => RC.GetStr("EVAL_ILLEGAL_TYPE");
        public static string EVAL_IMPLIED_MULTIPLY_NOT_ALLOWED => RC.GetStr("EVAL_IMPLIED_MULTIPLY_NOT_ALLOWED");
        public static string EVAL_LESS_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE => RC.GetStr("EVAL_LESS_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE");
        public static string EVAL_LESS_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE => RC.GetStr("EVAL_LESS_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE");
        public static string EVAL_MISSING_LEFT_PAREN => RC.GetStr("EVAL_MISSING_LEFT_PAREN");
        public static string EVAL_MISSING_OPERATOR => RC.GetStr("EVAL_MISSING_OPERATOR");
        public static string EVAL_MISSING_QUOTE => RC.GetStr("EVAL_MISSING_QUOTE");
        public static string EVAL_MISSING_RIGHT_PAREN => RC.GetStr("EVAL_MISSING_RIGHT_PAREN");
        public static string EVAL_NEGATIVE_SQUARE_ROOT => RC.GetStr("EVAL_NEGATIVE_SQUARE_ROOT");
        public static string EVAL_NOT_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE => RC.GetStr("EVAL_NOT_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE");
        public static string EVAL_NZ_OPERATOR_OPERAND_TYPE_ERROR => RC.GetStr("EVAL_NZ_OPERATOR_OPERAND_TYPE_ERROR");
        public static string EVAL_UNDEFINED_VARIABLE => RC.GetStr("EVAL_UNDEFINED_VARIABLE");
        public static string EVAL_UNKNOWN_OPERATOR => RC.GetStr("EVAL_UNKNOWN_OPERATOR");
        public static string EVAL_USE_OF_STRING_TYPE => RC.GetStr("EVAL_USE_OF_STRING_TYPE");
        public static string EVAL_WRONG_NUMBER_OF_PARAMETERS_IN_FUNCTION => RC.GetStr("EVAL_WRONG_NUMBER_OF_PARAMETERS_IN_FUNCTION");
        public static string FILENAME_NOT_SET => RC.GetStr("FILENAME_NOT_SET");
        public static string GZ_COULD_NOT_FIND_CENTRAL_DIRECTORY => RC.GetStr("GZ_COULD_NOT_FIND_CENTRAL_DIRECTORY");
        public static string GZ_COULD_NOT_READ_ZIP_STREAM => RC.GetStr("GZ_COULD_NOT_READ_ZIP_STREAM");
        public static string GZ_ERROR_READING_ZIP_ARCHIVE => RC.GetStr("GZ_ERROR_READING_ZIP_ARCHIVE");
        /// <summary>
        /// The parameters are typed object, so any value, including null, compiles and is handed on
        /// unchanged to RC.GetStr.
        /// </summary>
        public static string GZ_FILE_DOESNT_EXIST(object arg0) => RC.GetStr("GZ_FILE_DOESNT_EXIST", arg0);
        public static string GZ_FILE_IS_NOT_IN_DIRECTORY(object arg0, object arg1) => RC.GetStr("GZ_FILE_IS_NOT_IN_DIRECTORY", arg0, arg1);
        public static string GZ_ZIP_NOT_LOADED_YET => RC.GetStr("GZ_ZIP_NOT_LOADED_YET");
        public static string INI_FILE_KEY_NOT_FOUND_IN_SECTION(object arg0, object arg1) => RC.GetStr("INI_FILE_KEY_NOT_FOUND_IN_SECTION", arg0, arg1);
        public static string INI_FILE_SECTION_NOT_FOUND(object arg0) => RC.GetStr("INI_FILE_SECTION_NOT_FOUND", arg0);
        public static string INVALID_PARAMETER_VALUE(object arg0) => RC.GetStr("INVALID_PARAMETER_VALUE", arg0);
        public static string INVALID_ZIP_FILE_NAME(object arg0, object arg1) => RC.GetStr("INVALID_ZIP_FILE_NAME", arg0, arg1);
        public static string NOT_POSSIBLE_TO_CONSTRUCT_NEW_CODE_WITHOUT_EXCEEDING_LENGTH => RC.GetStr("NOT_POSSIBLE_TO_CONSTRUCT_NEW_CODE_WITHOUT_EXCEEDING_LENGTH");
        public static string USER_ABORTED_OPERATION => RC.GetStr("USER_ABORTED_OPERATION");
        /// <summary>
        /// The last member follows the parameterless pattern. Adding an entry means adding a member
        /// whose name and key literal match and whose parameter count fits its call sites.
        /// </summary>
        public static string USR_NOT_TRANSLATED => RC.GetStr("USR_NOT_TRANSLATED");
    }
}
