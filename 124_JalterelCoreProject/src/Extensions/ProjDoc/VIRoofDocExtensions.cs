/*
 * Copies a roof document in two steps. Its depreciation items and slopes are copied first through
 * their collection CopyTo methods, which clear and rebuild the destination's collections, and then
 * every scalar roof setting is assigned.
 */
using System;
using System.Collections.Generic;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class VIRoofDocExtensions
    {
        public static void CopyTo(this IVIRoofDoc source, IVIRoofDoc dest)
        {
            // Both collections are copied into the objects that dest already holds, so DeprItems
            // and RoofSlopes on dest must be non-null.
            source.DeprItems.CopyTo(dest.DeprItems);
            source.RoofSlopes.CopyTo(dest.RoofSlopes);

            dest.RoofName = source.RoofName;
            dest.ShingleType = source.ShingleType;
            dest.Layers = source.Layers;
            dest.Pitch = source.Pitch;
            dest.Waste = source.Waste;
            dest.Felt = source.Felt;
            dest.DripEdge = source.DripEdge;
            dest.SpacedDecking = source.SpacedDecking;
            dest.HeightAllowance = source.HeightAllowance;
            dest.IceAndWaterShield = source.IceAndWaterShield;
        }
    }
}
