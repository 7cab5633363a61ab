/*
 * A report list is a plain List of ReportsListElement, each a DocumentListElement with an image
 * flag and a type added.
 */
using System.Collections.Generic;

namespace Ixrerio.Data.NetworkingModels
{
    public class ReportsListElement : DocumentListElement
    {
        public bool IncludeImages { get; set; }
        public string Type { get; set; }
    }

    public class ReportsListResponse : List<ReportsListElement>
    {
    }
}
