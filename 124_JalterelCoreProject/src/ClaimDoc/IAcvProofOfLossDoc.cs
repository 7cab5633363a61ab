/*
 * Extends IProofOfLossDoc with settable building, blanket and contents amounts and a Blanket flag
 * that sits beside BlanketAmount and is set on its own.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.SystemDoc;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IAcvProofOfLossDoc : IProofOfLossDoc
    {
        double BuildingAmount { get; set; }
        bool Blanket { get; set; }
        double BlanketAmount { get; set; }
        double ContentsAmount { get; set; }
    }
}
