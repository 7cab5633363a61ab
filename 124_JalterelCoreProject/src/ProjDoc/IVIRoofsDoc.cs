/*
 * A roof collection carrying the date it was last viewed.
 */
using System;

using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IVIRoofsDoc : ICollectionDoc<IVIRoofDoc>
    {
        DateTime LastViewedDate { get; set; }
    }
}
