/*
 * Copies the reinspector's name from one reinspection info document to another.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class XNetReinspectionInfoDocExtensions
    {
        public static void CopyTo(this IXNetReinspectionInfoDoc source, IXNetReinspectionInfoDoc dest)
        {
            dest.ReinspectorsName = source.ReinspectorsName; 
        }
    }

     
} 
