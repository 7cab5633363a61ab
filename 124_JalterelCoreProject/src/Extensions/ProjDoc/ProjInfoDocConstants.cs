/*
 * Fixed code strings for project info: a field assignment code and a QR code.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class ProjInfoDocConstants
    {
        public const string FIELD_ASSIGNMENT_CODE = "XFLDESTX";
        public const string QR_CODE = "QR";
    }
}
