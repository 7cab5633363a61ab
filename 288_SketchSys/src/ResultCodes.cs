namespace Sketch.Sys
{
    /// <summary>
    /// Negative values are failures and zero or positive values are success or status, so a sign
    /// test on a code separates the two groups; new codes must keep to that split.
    /// </summary>
    public enum ResultCodes
    {
        /// <summary> Client dimensions exist on level 1 </summary>
        RC_CLIENT_DIMENSIONS_EXIST = -100,
        RC_LINE_ITEMS_EXIST = -99,
        RC_CLIENT_DIMENSIONS_EXIST_IN_MAIN = -98,
        RC_NOT_ENOUGH_OBJECTS = -97,
        RC_SUBGROUP_NAME_NOT_VALID = -96,
        RC_SUBGROUP_NAME_NOT_UNIQUE = -95,
        RC_SUBGROUP_NAME_IS_MAIN = -94,
        RC_MUST_SEPARATE_FIRST = -93,
        RC_EDGE_INTERSECTS_BOUNDARY = -92,
        RC_SELF_INTERSECT = -91,
        RC_ACTIVITY_ALREADY_APPLIED = -90,
        /// <summary> Activity information is not found in the database</summary>
        RC_ACTIVITY_NOT_FOUND = -89,
        RC_NOT_ENOUGH_POINTS = -88,
        RC_POINT_OUTSIDE_BOUNDARY = -87,
        RC_VALIDATION_FAILED = -86,
        RC_BAD_OBJECT_TYPE = -85,
        RC_GROUP_INSERT_FAILED = -84, 
        /// <summary>
        /// Name is zero characters
        /// </summary>
        RC_NAME_EMPTY = -83,
        /// <summary>
        /// Name is too long
        /// </summary>
        RC_NAME_TOO_LONG = -82, 
        /// <summary>
        /// Name is zero after blanks are removed or name is empty
        /// </summary>
        RC_NAME_TOO_SHORT = -81, 
        /// <summary>
        /// Name contains invalid Characters
        /// Characters are \ / : * ? " < > | , [ ] =
        /// </summary>
        RC_NAME_INVALID_CHARS = -80,
        RC_GROUP_NAME_NOT_UNIQUE = -79,
        RC_OBJECT_NAME_IS_MAIN = -78, 

        RC_OBJECT_NAME_NOT_UNIQUE = -77,

        RC_OBJ_NAME_NOT_IN_GRP_LIST = -76,

        RC_PROPERTY_NOT_FOUND = -75,

        RC_ACCUM_VARS = -74,

        RC_NO_ACCUM = -73,

        RC_UNKNOWN_VAR = -72,

        RC_NEGATIVE_SLOPE = -71,

        RC_RIDGE_DIST_EXCEEDS_WIDTH = -70,

        RC_LOWER_RIDGE_PAST_MIDPOINT = -69,

        RC_INVALID_RAFTER_LENGTHS = -68,

        RC_INVALID_RIDGE_POSITION = -67,

        RC_CANT_CREATE_SAME_SLOPES = -66,

        RC_NEGATIVE_HEIGHT = -65,

        RC_ALL_DEPENDS_LOCKED = -64,

        RC_INVALID_BECAUSE_SPAN_LOCKED = -63,

        RC_INVALID_EAVE_HEIGHT = -62,

        /// <summary>
        /// Sits in the negative range even though its name reads as success, so a plain
        /// less-than-zero test treats it as a failure.
        /// </summary>
        RC_OK_CHANGED_OTHER_PROPS = -61,

        RC_SCOPE_DEL_FAILURE = -60,

        RC_SCOPE_ADD_FAILURE = -59,

        RC_NO_CREATE = -58,

        /// <summary>
        /// Also negative despite its name; any caller that counts it as success has to check for it
        /// by value.
        /// </summary>
        RC_CREATED = -57,

        RC_DISASTER = -56,

        RC_ERROR = -55,

        RC_UNABLE_TO_PASTE_ITEM = -54,
        /// <summary>
        /// The only zero value, and it splits the failure codes below from the status codes above.
        /// </summary>
        RC_OK = 0,

        RC_NOT_HANDLED = 1,

        RC_S_FALSE = 2,

        RC_S_TRUE = 3,

        RC_RET_FPIND = 4,

        RC_USER_WARNING = 5,

        RC_ACTIVITY_APPLIED = 6,

        RC_SCOPE_ADD_SUCCESS = 7,

        RC_SCOPE_ADD_PARTIAL_SUCCESS = 8,

        RC_SCOPE_DEL_SUCCESS = 9,

        /// <summary>
        /// Failure codes that Result.IsError names; negative, below the others, so no number moves.
        /// </summary>
        RC_ALL_FLOWERS_LOCKED = -101,
        RC_AMBIGUOUS = -102,
        RC_ATTRS_NAME_EXISTS = -103,
        RC_ATTRS_NOT_FOUND = -104,
        RC_BAD_ARGUMENT = -105,
        RC_BAD_OPERATOR = -106,
        RC_DONT_KNOW = -107,
        RC_FILE_BAD_FORMAT = -108,
        RC_FILE_CANT_OPEN = -109,
        RC_FILE_CANT_WRITE = -110,
        RC_INVALID_INDEX = -111,
        RC_INVALID_NAME = -112,
        RC_INVALID_UNIQUE_INDEX = -113,
        RC_NAMED_OBJ_EXISTS = -114,
        RC_OBJ_CYCLE = -115,
        RC_OBJ_NOT_FOUND = -116,
        RC_PATHNAME_NOT_FOUND = -117,
        RC_SYSTEM_ERROR = -118,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // Dimensioned.UnformatVarName: the name's code prefix or unit suffix was taken off.
        BUSINESS_VARIABLE_UNFORMATTED = 10,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // Dimensioned.UnformatVarName: the name carried no prefix or suffix to take off.
        BUSINESS_VARIABLE_NOT_FORMATTED = 11,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // Dimensioned.UnformatVarName: the prefix names another object's code; the name is left as it is.
        BUSINESS_VARIABLE_CODE_MISMATCH = 12,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        YES = 13,
        DuplicateRooms = 14,
        SOGInvalidScope = 15,
        SOGSelectionRetain = 16,
        SOGSelectionRetainRotate = 17,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        SUBGROUPS_NOT_EMPTY = 18,
        MAIN_GROUP_NOT_EMPTY = 19,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        // A measurement edit switched the scope to a two-surface or a wall-to-wall measurement.
        SCOPE_TWO_SURFACE_SWITCH = 20,
        SCOPE_WALL_TO_WALL_SWITCH = 21,
    }
}
