/*
 * A collection of roof documents that also records a settable last-viewed timestamp.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVIRoofsDoc : Jalterel.Core.Pricelist.ICollectionDoc<IVIRoofDoc>
    {
        DateTime LastViewedDate { get; set; }
    }
    
}
