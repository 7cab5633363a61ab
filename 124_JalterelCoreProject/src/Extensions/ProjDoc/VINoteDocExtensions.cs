/*
 * Copies a note's letter type and RTF data from one note document to another.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class VINoteDocExtensions
    {
        public static void CopyTo(this IVINoteDoc source, IVINoteDoc dest)
        {
            dest.LetterType = source.LetterType;
            dest.RTFData = source.RTFData;
        }
    }
}
