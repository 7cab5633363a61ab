/*
 * Overwrites both the XML and the JSON text of the destination forms doc with the source's values.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class CustomFormsDocExtensions
    {
        public static void CopyTo(this ICustomFormsDoc source, ICustomFormsDoc dest)
        {
            dest.XmlText = source.XmlText;
            dest.JsonText = source.JsonText;
        }
    }
}
