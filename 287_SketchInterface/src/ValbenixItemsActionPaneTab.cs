/*
 * Tab indexes 0 to 4; the explicit values fix each tab's number.
 */
namespace Sketch.Interface
{
    public enum ValbenixItemsActionPaneTab
    {
        Action         = 0,
        EstimateDefs   = 1,
        UserDefs       = 2,
        ProfileDefs    = 3,
        AllItems       = 4
    }
}
