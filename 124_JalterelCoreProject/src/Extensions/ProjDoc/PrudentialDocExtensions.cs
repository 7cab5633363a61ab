/*
 * Copies PrudentialCompanyCode and SecondaryCompanyCode from one IPrudentialDoc onto another by
 * assignment.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Project.ProjDoc;

    public static class PrudentialDocExtensions
    {
        public static void CopyTo(this IPrudentialDoc source, IPrudentialDoc dest)
        {
            dest.PrudentialCompanyCode = source.PrudentialCompanyCode;
            dest.SecondaryCompanyCode = source.SecondaryCompanyCode;
        }
    }
}
