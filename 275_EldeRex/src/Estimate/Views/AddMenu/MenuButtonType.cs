/*
 * Radial add menu buttons, with Room first so that it is the default value.
 */
namespace EldeRex.Estimate.Views.AddMenu
{
    public enum MenuButtonType
    {
        Room,
        Items,
        Level,
        Roof,
        Folder
    }
}
