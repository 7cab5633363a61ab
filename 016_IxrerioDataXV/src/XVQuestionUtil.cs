/*
 * Declares two plain enumerations numbered from zero: seventeen attribute kinds for auxiliary
 * structure questions, and the question types List and Count.
 */
namespace Ixrerio.Data.XV
{
    public enum AuxiliaryStructureQuestionAttribute
    {
        Enclosure,
        ExteriorWallFinish,
        FloorMaterial,
        Height,
        Illumination,
        Length,
        Material,
        NumberOfStalls,
        OverPool,
        PostType,
        RoofCovering,
        RoofType,
        SF,
        Size,
        Type,
        Watt,
        Width
    }

    public enum AuxiliaryStructureQuestionType
    {
        List,
        Count
    }
}
