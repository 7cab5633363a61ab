/*
 * Two get-only lists of item resequencing entries; callers can add or remove entries but cannot
 * replace either list.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.Resequence
{
    public interface IResequenceData
    {
        List<IItemResequenceData> ItemData { get; }
        List<IItemResequenceData> MetLaborMinimumData { get; }
    }
}
