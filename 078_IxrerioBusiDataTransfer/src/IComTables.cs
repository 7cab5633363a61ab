// Written for the build from its callers: XfrUtils' mobile and cloud sync compare a profile code with
// IComTables.GlobalProfileCode, which their comments give as "--" (the global profile); no version holds the class.
namespace Ixrerio.Busi.DataTransfer
{
    public static class IComTables
    {
        public const string GlobalProfileCode = "--";
    }
}
