/*
 * Copies the administrative header of a GL report, which holds the final, supplement and
 * reinspection flags, the report number and the attention line, by direct assignment.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class GLAdminDocExtensions
    {
        public static void CopyTo(this IGLAdminDoc source, IGLAdminDoc dest)
        {
            dest.IsFinal = source.IsFinal;
            dest.IsSupplement = source.IsSupplement;
            dest.ReportNumber = source.ReportNumber;
            dest.Attention = source.Attention;
            dest.IsReinspection = source.IsReinspection;
        }
    }
}
