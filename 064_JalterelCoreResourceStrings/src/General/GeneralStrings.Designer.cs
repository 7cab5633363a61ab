namespace Jalterel.Core.ResourceStrings.General
{
    public static class GeneralStrings
    {
        public static string CODE_ALREADY_EXCEEDS_MAXIMUM_LENGTH
        {
            get
            {
                return RC.GetStr("CODE_ALREADY_EXCEEDS_MAXIMUM_LENGTH");
            }
        }

        public static string COORD_EAST_ABBREV
        {
            get
            {
                return RC.GetStr("COORD_EAST_ABBREV");
            }
        }

        public static string COORD_NORTH_ABBREV
        {
            get
            {
                return RC.GetStr("COORD_NORTH_ABBREV");
            }
        }

        public static string COORD_SOUTH_ABBREV
        {
            get
            {
                return RC.GetStr("COORD_SOUTH_ABBREV");
            }
        }

        public static string COORD_WEST_ABBREV
        {
            get
            {
                return RC.GetStr("COORD_WEST_ABBREV");
            }
        }

        public static string COULD_NOT_FIND_PART_OF_RELATIVE_PATH_IN_ZIP(object arg0)
        {
            return RC.GetStr("COULD_NOT_FIND_PART_OF_RELATIVE_PATH_IN_ZIP", new object[] { arg0 });
        }

        public static string COULD_NOT_GET_DATABASE_ELEMENT_FROM_XML_FILE(object arg0)
        {
            return RC.GetStr("COULD_NOT_GET_DATABASE_ELEMENT_FROM_XML_FILE", new object[] { arg0 });
        }

        public static string DIRECTORY_NOT_CREATED_ERROR
        {
            get
            {
                return RC.GetStr("DIRECTORY_NOT_CREATED_ERROR");
            }
        }

        public static string EVAL_DIVIDE_BY_0
        {
            get
            {
                return RC.GetStr("EVAL_DIVIDE_BY_0");
            }
        }

        public static string EVAL_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE
        {
            get
            {
                return RC.GetStr("EVAL_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE");
            }
        }

        public static string EVAL_EXPECTING_A_STRING_FOR_PARAMETER(object arg0, object arg1)
        {
            return RC.GetStr("EVAL_EXPECTING_A_STRING_FOR_PARAMETER", new object[] { arg0, arg1 });
        }

        public static string EVAL_FUNCTION_EXPECTING_A_BOOLEAN_FOR_PARAMETER(object arg0, object arg1)
        {
            return RC.GetStr("EVAL_FUNCTION_EXPECTING_A_BOOLEAN_FOR_PARAMETER", new object[] { arg0, arg1 });
        }

        public static string EVAL_FUNCTION_EXPECTING_A_NUMERIC_FOR_PARAMETER(object arg0, object arg1)
        {
            return RC.GetStr("EVAL_FUNCTION_EXPECTING_A_NUMERIC_FOR_PARAMETER", new object[] { arg0, arg1 });
        }

        public static string EVAL_FUNCTION_HAS_PARAMETERS_INSTEAD_OF(object arg0, object arg1, object arg2)
        {
            return RC.GetStr("EVAL_FUNCTION_HAS_PARAMETERS_INSTEAD_OF", new object[] { arg0, arg1, arg2 });
        }

        public static string EVAL_FUNCTION_HAS_PARAMETERS_OUT_OF_RANGE(object arg0, object arg1, object arg2, object arg3)
        {
            return RC.GetStr("EVAL_FUNCTION_HAS_PARAMETERS_OUT_OF_RANGE", new object[] { arg0, arg1, arg2, arg3 });
        }

        public static string EVAL_GREATER_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE
        {
            get
            {
                return RC.GetStr("EVAL_GREATER_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE");
            }
        }

        public static string EVAL_GREATER_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE
        {
            get
            {
                return RC.GetStr("EVAL_GREATER_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE");
            }
        }

        public static string EVAL_IF_EXPECTING_A_BOOLEAN_FOR_PARAMETER_1
        {
            get
            {
                return RC.GetStr("EVAL_IF_EXPECTING_A_BOOLEAN_FOR_PARAMETER_1");
            }
        }

        public static string EVAL_ILLEGAL_END_OPERATOR
        {
            get
            {
                return RC.GetStr("EVAL_ILLEGAL_END_OPERATOR");
            }
        }

        public static string EVAL_ILLEGAL_NUMBER
        {
            get
            {
                return RC.GetStr("EVAL_ILLEGAL_NUMBER");
            }
        }

        public static string EVAL_ILLEGAL_OPERATOR
        {
            get
            {
                return RC.GetStr("EVAL_ILLEGAL_OPERATOR");
            }
        }

        public static string EVAL_ILLEGAL_TYPE
        {
            get
            {
                return RC.GetStr("EVAL_ILLEGAL_TYPE");
            }
        }

        public static string EVAL_IMPLIED_MULTIPLY_NOT_ALLOWED
        {
            get
            {
                return RC.GetStr("EVAL_IMPLIED_MULTIPLY_NOT_ALLOWED");
            }
        }

        public static string EVAL_LESS_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE
        {
            get
            {
                return RC.GetStr("EVAL_LESS_THAN_EXPECTING_OPERANDS_OF_SAME_TYPE");
            }
        }

        public static string EVAL_LESS_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE
        {
            get
            {
                return RC.GetStr("EVAL_LESS_THAN_OR_EQUAL_TO_EXPECTING_OPERANDS_OF_SAME_TYPE");
            }
        }

        public static string EVAL_MISSING_LEFT_PAREN
        {
            get
            {
                return RC.GetStr("EVAL_MISSING_LEFT_PAREN");
            }
        }

        public static string EVAL_MISSING_OPERATOR
        {
            get
            {
                return RC.GetStr("EVAL_MISSING_OPERATOR");
            }
        }

        public static string EVAL_MISSING_QUOTE
        {
            get
            {
                return RC.GetStr("EVAL_MISSING_QUOTE");
            }
        }

        public static string EVAL_MISSING_RIGHT_PAREN
        {
            get
            {
                return RC.GetStr("EVAL_MISSING_RIGHT_PAREN");
            }
        }

        public static string EVAL_NEGATIVE_SQUARE_ROOT
        {
            get
            {
                return RC.GetStr("EVAL_NEGATIVE_SQUARE_ROOT");
            }
        }

        public static string EVAL_NOT_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE
        {
            get
            {
                return RC.GetStr("EVAL_NOT_EQUALS_EXPECTING_OPERANDS_OF_SAME_TYPE");
            }
        }

        public static string EVAL_NZ_OPERATOR_OPERAND_TYPE_ERROR
        {
            get
            {
                return RC.GetStr("EVAL_NZ_OPERATOR_OPERAND_TYPE_ERROR");
            }
        }

        public static string EVAL_UNDEFINED_VARIABLE
        {
            get
            {
                return RC.GetStr("EVAL_UNDEFINED_VARIABLE");
            }
        }

        public static string EVAL_UNKNOWN_OPERATOR
        {
            get
            {
                return RC.GetStr("EVAL_UNKNOWN_OPERATOR");
            }
        }

        public static string EVAL_USE_OF_STRING_TYPE
        {
            get
            {
                return RC.GetStr("EVAL_USE_OF_STRING_TYPE");
            }
        }

        public static string EVAL_WRONG_NUMBER_OF_PARAMETERS_IN_FUNCTION
        {
            get
            {
                return RC.GetStr("EVAL_WRONG_NUMBER_OF_PARAMETERS_IN_FUNCTION");
            }
        }

        public static string FILENAME_NOT_SET
        {
            get
            {
                return RC.GetStr("FILENAME_NOT_SET");
            }
        }

        public static string GZ_COULD_NOT_FIND_CENTRAL_DIRECTORY
        {
            get
            {
                return RC.GetStr("GZ_COULD_NOT_FIND_CENTRAL_DIRECTORY");
            }
        }

        public static string GZ_COULD_NOT_READ_ZIP_STREAM
        {
            get
            {
                return RC.GetStr("GZ_COULD_NOT_READ_ZIP_STREAM");
            }
        }

        public static string GZ_COULD_NOT_SAVE_ZIP_TO_FILE(object arg0)
        {
            return RC.GetStr("GZ_COULD_NOT_SAVE_ZIP_TO_FILE", new object[] { arg0 });
        }

        public static string GZ_ERROR_READING_ZIP_ARCHIVE
        {
            get
            {
                return RC.GetStr("GZ_ERROR_READING_ZIP_ARCHIVE");
            }
        }

        public static string GZ_FILE_DOESNT_EXIST(object arg0)
        {
            return RC.GetStr("GZ_FILE_DOESNT_EXIST", new object[] { arg0 });
        }

        public static string GZ_FILE_IS_NOT_IN_DIRECTORY(object arg0, object arg1)
        {
            return RC.GetStr("GZ_FILE_IS_NOT_IN_DIRECTORY", new object[] { arg0, arg1 });
        }

        public static string GZ_ZIP_NOT_LOADED_YET
        {
            get
            {
                return RC.GetStr("GZ_ZIP_NOT_LOADED_YET");
            }
        }

        public static string INI_FILE_CANNOT_READ_CONTENTS
        {
            get
            {
                return RC.GetStr("INI_FILE_CANNOT_READ_CONTENTS");
            }
        }

        public static string INI_FILE_KEY_NOT_FOUND_IN_SECTION(object arg0, object arg1)
        {
            return RC.GetStr("INI_FILE_KEY_NOT_FOUND_IN_SECTION", new object[] { arg0, arg1 });
        }

        public static string INI_FILE_SECTION_NOT_FOUND(object arg0)
        {
            return RC.GetStr("INI_FILE_SECTION_NOT_FOUND", new object[] { arg0 });
        }

        public static string INVALID_PARAMETER_VALUE(object arg0)
        {
            return RC.GetStr("INVALID_PARAMETER_VALUE", new object[] { arg0 });
        }

        public static string INVALID_ZIP_FILE_NAME(object arg0, object arg1)
        {
            return RC.GetStr("INVALID_ZIP_FILE_NAME", new object[] { arg0, arg1 });
        }

        public static string LOW_MEMORY_IN_ISOLATED_STORAGE(object arg0)
        {
            return RC.GetStr("LOW_MEMORY_IN_ISOLATED_STORAGE", new object[] { arg0 });
        }

        public static string METER_AMOUNT(object arg0)
        {
            return RC.GetStr("METER_AMOUNT", new object[] { arg0 });
        }

        public static string NO
        {
            get
            {
                return RC.GetStr("NO");
            }
        }

        public static string NOT_POSSIBLE_TO_CONSTRUCT_NEW_CODE_WITHOUT_EXCEEDING_LENGTH
        {
            get
            {
                return RC.GetStr("NOT_POSSIBLE_TO_CONSTRUCT_NEW_CODE_WITHOUT_EXCEEDING_LENGTH");
            }
        }

        public static string REGISTRY_MUST_SET_GLOBAL_BASEREGISTRYKEY_FIRST
        {
            get
            {
                return RC.GetStr("REGISTRY_MUST_SET_GLOBAL_BASEREGISTRYKEY_FIRST");
            }
        }

        public static string SIZE_TO_STRING_BYTES(object arg0)
        {
            return RC.GetStr("SIZE_TO_STRING_BYTES", new object[] { arg0 });
        }

        public static string SIZE_TO_STRING_GB_2_DECIMAL_PLACES(object arg0)
        {
            return RC.GetStr("SIZE_TO_STRING_GB_2_DECIMAL_PLACES", new object[] { arg0 });
        }

        public static string SIZE_TO_STRING_KB_1_DECIMAL_PLACE(object arg0)
        {
            return RC.GetStr("SIZE_TO_STRING_KB_1_DECIMAL_PLACE", new object[] { arg0 });
        }

        public static string SIZE_TO_STRING_KB_2_DECIMAL_PLACES(object arg0)
        {
            return RC.GetStr("SIZE_TO_STRING_KB_2_DECIMAL_PLACES", new object[] { arg0 });
        }

        public static string SIZE_TO_STRING_KB_DECIMAL(object arg0)
        {
            return RC.GetStr("SIZE_TO_STRING_KB_DECIMAL", new object[] { arg0 });
        }

        public static string SIZE_TO_STRING_MB_1_DECIMAL_PLACE(object arg0)
        {
            return RC.GetStr("SIZE_TO_STRING_MB_1_DECIMAL_PLACE", new object[] { arg0 });
        }

        public static string SIZE_TO_STRING_MB_2_DECIMAL_PLACES(object arg0)
        {
            return RC.GetStr("SIZE_TO_STRING_MB_2_DECIMAL_PLACES", new object[] { arg0 });
        }

        public static string SIZE_TO_STRING_MB_DECIMAL(object arg0)
        {
            return RC.GetStr("SIZE_TO_STRING_MB_DECIMAL", new object[] { arg0 });
        }

        public static string SIZE_TO_STRING_TB_2_DECIMAL_PLACES(object arg0)
        {
            return RC.GetStr("SIZE_TO_STRING_TB_2_DECIMAL_PLACES", new object[] { arg0 });
        }

        public static string TAG_FILTER_AND_TEXT
        {
            get
            {
                return RC.GetStr("TAG_FILTER_AND_TEXT");
            }
        }

        public static string TAG_FILTER_BEGINS_WITH(object arg0, object arg1)
        {
            return RC.GetStr("TAG_FILTER_BEGINS_WITH", new object[] { arg0, arg1 });
        }

        public static string TAG_FILTER_BEGINS_WITH_NEGATIVE(object arg0, object arg1)
        {
            return RC.GetStr("TAG_FILTER_BEGINS_WITH_NEGATIVE", new object[] { arg0, arg1 });
        }

        public static string TAG_FILTER_BETWEEN(object arg0, object arg1, object arg2)
        {
            return RC.GetStr("TAG_FILTER_BETWEEN", new object[] { arg0, arg1, arg2 });
        }

        public static string TAG_FILTER_BETWEEN_NEGATIVE(object arg0, object arg1, object arg2)
        {
            return RC.GetStr("TAG_FILTER_BETWEEN_NEGATIVE", new object[] { arg0, arg1, arg2 });
        }

        public static string TAG_FILTER_CONTAIN(object arg0, object arg1)
        {
            return RC.GetStr("TAG_FILTER_CONTAIN", new object[] { arg0, arg1 });
        }

        public static string TAG_FILTER_CONTAIN_NEGATIVE(object arg0, object arg1)
        {
            return RC.GetStr("TAG_FILTER_CONTAIN_NEGATIVE", new object[] { arg0, arg1 });
        }

        public static string TAG_FILTER_ENDS_WITH(object arg0, object arg1)
        {
            return RC.GetStr("TAG_FILTER_ENDS_WITH", new object[] { arg0, arg1 });
        }

        public static string TAG_FILTER_ENDS_WITH_NEGATIVE(object arg0, object arg1)
        {
            return RC.GetStr("TAG_FILTER_ENDS_WITH_NEGATIVE", new object[] { arg0, arg1 });
        }

        public static string TAG_FILTER_EQUALS(object arg0, object arg1)
        {
            return RC.GetStr("TAG_FILTER_EQUALS", new object[] { arg0, arg1 });
        }

        public static string TAG_FILTER_EQUALS_NEGATIVE(object arg0, object arg1)
        {
            return RC.GetStr("TAG_FILTER_EQUALS_NEGATIVE", new object[] { arg0, arg1 });
        }

        public static string TAG_FILTER_GREATER_THAN(object arg0, object arg1)
        {
            return RC.GetStr("TAG_FILTER_GREATER_THAN", new object[] { arg0, arg1 });
        }

        public static string TAG_FILTER_GREATER_THAN_NEGATIVE(object arg0, object arg1)
        {
            return RC.GetStr("TAG_FILTER_GREATER_THAN_NEGATIVE", new object[] { arg0, arg1 });
        }

        public static string TAG_FILTER_LESS_THAN(object arg0, object arg1)
        {
            return RC.GetStr("TAG_FILTER_LESS_THAN", new object[] { arg0, arg1 });
        }

        public static string TAG_FILTER_LESS_THAN_NEGATIVE(object arg0, object arg1)
        {
            return RC.GetStr("TAG_FILTER_LESS_THAN_NEGATIVE", new object[] { arg0, arg1 });
        }

        public static string TAG_FILTER_OR_TEXT
        {
            get
            {
                return RC.GetStr("TAG_FILTER_OR_TEXT");
            }
        }

        public static string USER_ABORTED_OPERATION
        {
            get
            {
                return RC.GetStr("USER_ABORTED_OPERATION");
            }
        }

        public static string USR_NOT_TRANSLATED
        {
            get
            {
                return RC.GetStr("USR_NOT_TRANSLATED");
            }
        }

        public static string YES
        {
            get
            {
                return RC.GetStr("YES");
            }
        }
    }
}
