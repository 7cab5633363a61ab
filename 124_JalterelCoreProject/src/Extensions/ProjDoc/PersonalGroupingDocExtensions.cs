/*
 * Helpers for personal grouping docs, which form a tree. They give a prefixed full ID, build a
 * slash-joined path by walking up parents through the project, and make a recursive deep copy of a
 * subtree.
 */
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public class PersonalGroupingDocConstants
    {
        public const string ID_PREFIX = "UIG";
    }

    public static class PersonalGroupingDocExtensions
    {
        public static string GetFullID(this IPersonalGroupingDoc doc)
        {
            return "GRP" + doc.ID;
        }

        public static string GetFullPath(this IPersonalGroupingDoc doc, IProjectDoc project)
        {
            IPersonalGroupingDoc parent;
            // Recursion stops at a doc the project reports as having no parent, which yields an
            // empty path, so that doc's children start their paths with their own Desc. Example:
            // parentless R with child A and grandchild B gives "" for R, "A" for A and "A/B" for
            // B.
            if (project.GetParentOfPersonalGroupingDoc(doc, out parent))
            {
                string fullPath = parent.GetFullPath(project);
                if (string.IsNullOrEmpty(fullPath))
                {
                    return doc.Desc;
                }
                else
                {
                    return fullPath + '/' + doc.Desc;
                }
            }
            return "";
        }

        public static void CopyTo(this IPersonalGroupingDoc source, IPersonalGroupingDoc dest)
        {
            dest.ID = source.ID;
            dest.Desc = source.Desc;
            dest.Expanded = source.Expanded;
            // Existing children are cleared and then rebuilt recursively, each from the
            // destination's CreateItem, so the whole subtree below the source is copied.
            dest.Items.Clear();
            foreach (IPersonalGroupingDoc item in source.Items)
            {
                IPersonalGroupingDoc destItem = dest.CreateItem() as IPersonalGroupingDoc;
                item.CopyTo(destItem);
                dest.Items.Add(destItem);
            }
        }
    }
}
