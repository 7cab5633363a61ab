/*
 * Defines the underwriting checklist as a collection of outer headings with a settable
 * last-modified time and comments title.
 */
using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ChecklistDoc
{
    public interface IUnderwritingChecklistDoc :
        ICollectionDoc<IUnderwritingOuterHeadingDoc>
    {
        DateTime LastModified { get; set; }
        string CommentsTitle { get; set; }
   }
}
