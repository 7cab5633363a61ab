/*
 * Lists the kinds of quantity formula; each formula class returns one member from its FormulaType
 * property, such as TrapezoidMasonry for FormulaTRMASWAL. Members take implicit values from 0 in
 * declaration order, so inserting one shifts the numbers of every later member.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
    public enum FormulaType
    {
        BoardFeet,
        Column,
        ConcreteBeam,
        Deck,
        Dormer,
        Footing,
        FoundationWall,
        Gable,
        GableSlope,
        GableWithWaste,
        Gambrel,
        HandFramedRoof,
        HandFramedRoofTieIn,
        HandFramedTieInRoof,
        HipRoof,
        HipRoofSlope,
        HipRoofSlopeWithWaste,
        JoistBoardFeet,
        JoistLinealFeet,
        MansardRoof,
        MasonryWall,
        MonolithicSlab,
        RoofCircular,
        RoofConical,
        SlabConcrete,
        Step,
        StudLoadBearing,
        StudNonBearing,
        TrapezoidConcrete,
        TrapezoidMasonry,
        Tray,
        Truss,
        VaultedCeiling,
        VaultedCeilingTieIn
    }
}
