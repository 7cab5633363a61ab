/*
 * Ways add-ons can apply; an unassigned value defaults to None.
 */
namespace Jalterel.Core.Project
{
    public enum AddonsMethod
    {
        None,
        OP,
        Margin,
        Markup
    }
}
