/*
 * Evaluates a collection as true only when it holds exactly one ProjectSLRow whose Item has a
 * non-empty AssignmentName. Subclasses reuse the protected helpers to add conditions on that row.
 */
using System.Collections;
using System.Linq;

using Core.Busi;

using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.ViewModel
{
    public class SingleAssignmentEvaluator : ICollectionEvaluator
    {
        protected ProjectSLRow GetSingleRow(ICollection collection)
        {
            if (collection == null || collection.Count != 1)
            {
                return null;
            }

            // Cast throws if the single element is not a ProjectSLRow; a null row or a row without
            // an Item yields null.
            var row = collection.Cast<ProjectSLRow>().SingleOrDefault();
            return row != null && row.Item != null ? row : null;
        }

        protected bool IsAssignment(ProjectSLRow row)
        {
            return row != null && row.Item != null && !string.IsNullOrEmpty(row.Item.AssignmentName);
        }

        public virtual bool Evaluate(ICollection collection)
        {
            var row = GetSingleRow(collection);
            return IsAssignment(row);
        }
    }
}
