/*
 * Builds a slash-separated path of grouping descriptions by recursing up through parents; for a
 * root R holding A holding B, B yields "A/B".
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.EstimateDoc;

namespace Jalterel.Core.Project.ProjDoc
{
    public static class IGroupingDocExt
    {
        public static string FullPath(this IGroupingDoc grpDoc, EstDataBase estData)
        {
            IGroupingDoc dadDoc;
            if (estData.Estimate.GetParentOfGroupingDoc(grpDoc, out dadDoc))
            {
                string path = FullPath(dadDoc, estData);
    
                if (string.IsNullOrEmpty(path))
                    return grpDoc.Desc;
    
                return path + "/" + grpDoc.Desc;
            }
    
            // A grouping with no parent gives an empty path, so the root's own Desc never appears.
            return "";
        }
    }
}
