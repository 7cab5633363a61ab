/*
 * Copies a company header's logo bytes, logo size, extension and title, plus the name and info
 * text, onto an existing destination header by plain property assignment.
 */
namespace Jalterel.Core.Project.Extensions.SollaTro
{
    // Inside the namespace, so the SollaTro documents win over Jalterel.Core.Project's.
    using Jalterel.Core.Project.SollaTro;

    public static class CompanyHeaderDocExtensions
    {
        public static void CopyTo(this ICompanyHeaderDoc source, ICompanyHeaderDoc dest)
        {
            dest.LogoBytes = source.LogoBytes;
            dest.LogoWidth = source.LogoWidth;
            dest.LogoHeight = source.LogoHeight;
            dest.LogoExtension = source.LogoExtension;
            dest.LogoTitle = source.LogoTitle;
            dest.Name = source.Name;
            dest.Info = source.Info;
        }
    }
}
