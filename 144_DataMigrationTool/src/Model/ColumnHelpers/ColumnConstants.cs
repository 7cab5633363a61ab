/*
 * Holds the names of database table columns as string constants.
 */
namespace DataMigrationTool.Model.ColumnHelpers
{
    class ColumnConstants
    {
        public const string DATA = "data";
        public const string INSTANCE = "instance";
        public const string XID = "xid";
        public const string USER_CODE = "user_code";
        public const string PROFILE = "profile";
        public const string TYPE = "type";
        public const string CODE = "code";
        public const string DESCRIPTION = "description";
    }
}
