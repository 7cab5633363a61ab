/*
 * Fields shared by items and headers: category, default activity, text, tax and coverage flags,
 * unit, life expectancy and maximum percent, definition text and graphics, sketch settings and
 * search factor. Activity entries live in the getter-only ActivityItems list, and
 * CreateActivityItem returns a new entry.
 */
using System.Collections.Generic;


namespace Jalterel.Core.Pricelist
{
    public interface IItemDocBase
    {
        string Category { get; set; }
        string DefaultActivity { get; set; }
        string Description { get; set; }
        string Tags { get; set; }
        bool Taxable { get; set; }
        bool OPable { get; set; }
        CovBaseType Coverage { get; set; }
        bool DontApplyBSC { get; set; }
        string Unit { get; set; }
        double LifeExpectancy { get; set; }
        double MaxDeprecPercent { get; set; }
        string Calculation { get; set; }
        string DefinitionNotes { get; set; }
        string DefinitionGraphic { get; set; }
        string CustomDefinitionGraphic { get; set; }
        int SketchClass { get; set; }
        int SketchGroup { get; set; }
        string SketchProperties { get; set; }
        int SearchFactor { get; set; }
        int LaborMinGroup { get; set; }

        IItemActivityDoc CreateActivityItem();

        IList<IItemActivityDoc> ActivityItems { get; }
    }
}
