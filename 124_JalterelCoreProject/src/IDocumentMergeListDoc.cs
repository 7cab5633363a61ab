/*
 * Pairs a report with a list, both held as strings.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project
{
    public interface IDocumentMergeListDoc
    {
        string Report { get; set; }
        string List { get; set; }
    }
}
