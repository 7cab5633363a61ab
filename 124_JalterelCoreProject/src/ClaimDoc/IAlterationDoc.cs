/*
 * Describes one alteration record: its type, date, description, cost, market value and whether it
 * counts as substantial.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IAlterationDoc
    {
        AlterationTypeEnum Type { get; set; }
        DateTime Date { get; set; }
        string Description { get; set; }
        double Cost { get; set; }
        bool Substantial { get; set; }
        double MarketValue { get; set; }
    }
}
