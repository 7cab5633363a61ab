/*
 * A general ACV proof of loss with per-category amount rows for ACV, depreciation, deductible and
 * repair cost, plus the time of loss.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IGenACVProofOfLossDoc : IAcvProofOfLossDoc, IProofOfLossDoc
    {
        IPOLAmountsDoc ACV { get; }
        IPOLAmountsDoc Depreciation { get; }
        IPOLAmountsDoc Deductible { get; }
        IPOLAmountsDoc RepairCost { get; }
        DateTime TimeOfLoss { get; set; }
    }
}
