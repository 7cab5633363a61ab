/*
 * Three popup states; SketchDim is zero, the default for an unset field.
 */
namespace Ixrerio.MP.EWD.Presenter
{
    public enum EditGroupingPopupState
    {
        SketchDim,
        Edit,
        Variables,
    }
}
