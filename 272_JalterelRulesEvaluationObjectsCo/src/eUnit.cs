namespace Jalterel.Core.CalcDefinitions
{
    /// <summary>
    /// Units of measure that inspection tags name by id (InspectionTag.Unit), as
    /// InspectionTagUnitToUnitConverter reads them. The tree holds no numbering for them but
    /// eUnit_UnitInch's 105; the others keep the converter's order from 1, so an unset unit (0)
    /// stays unknown.
    /// </summary>
    public enum eUnit
    {
        eUnit_Bundle = 1,
        eUnit_Each,
        eUnit_Hour,
        eUnit_LinearFoot,
        eUnit_Roll,
        eUnit_SquareFoot,
        eUnit_Square,
        eUnit_SquareYard,
        eUnit_MinimumUnit,
        eUnit_Gallon,
        eUnit_Box,
        eUnit_Share,
        eUnit_Lay,
        eUnit_Quote,
        eUnit_Tube,
        eUnit_5Gallons,
        eUnit_Ton,
        eUnit_ManSK,
        eUnit_MiniLite,
        eUnit_MultipleBag,
        eUnit_Plank,
        eUnit_Pail,
        eUnit_Bung,
        eUnit_CubicFoot,
        eUnit_Quart,
        eUnit_Carton,
        eUnit_5DozenSets,
        eUnit_Lights,
        eUnit_MobileHome,
        eUnit_Week,
        eUnit_FluidDram,
        eUnit_Ream,
        eUnit_Unit,
        eUnit_UnitInch = 105
    }
}
