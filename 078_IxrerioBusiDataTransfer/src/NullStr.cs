// Written for the build from its callers: SmartObjectManagerBusi's service-pack messages put NullStr.NULL where a
// name is null, as the neighbouring code writes "<null>"; no version holds the class.
namespace Ixrerio.Busi.DataTransfer
{
    public static class NullStr
    {
        public const string NULL = "<null>";
    }
}
