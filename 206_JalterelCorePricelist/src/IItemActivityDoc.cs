/*
 * One activity of an item: its code, phase, definition texts and price parts for material, labor,
 * equipment and market conditions, plus assembly references for each cost type and tags.
 */
using System.Collections.Generic;


namespace Jalterel.Core.Pricelist
{
    public interface IItemActivityDoc
    {
        string Act { get; set; }
        bool NotUsed { get; set; }
        int PhaseID { get; set; }
        string DefinitionIncluded { get; set; }
        string DefinitionExcluded { get; set; }
        string DefinitionQuality { get; set; }
        string DefinitionReference { get; set; }
        string DefinitionGreen { get; set; }
        string DefinitionNotes { get; set; }
        double MaterialCS { get; set; }
        double MaterialNCS { get; set; }
        double LaborBase { get; set; }
        double LaborMarkup { get; set; }
        double Equipment { get; set; }
        double MarketConditions { get; set; }
        /// <summary>
        /// The three assembly lists have getters only, so callers change their contents rather than
        /// replace the lists.
        /// </summary>
        IList<AssemblyReference> LaborAssemblyList { get; }
        IList<AssemblyReference> MaterialAssemblyList { get; }
        IList<AssemblyReference> EquipmentAssemblyList { get; }
        string Tags { get; set; }
    }
}
