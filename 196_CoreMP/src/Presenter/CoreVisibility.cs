/*
 * Three visibility states, Visible, Collapsed and Hidden, numbered from zero.
 */
namespace Core.MP.Presenter
{
    public enum CoreVisibility
    {
        Visible = 0,
        Collapsed,
        Hidden
    }
}
