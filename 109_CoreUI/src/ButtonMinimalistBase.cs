/*
 * An empty ButtonBase subclass that serves as ButtonMinimalist's base type.
 */
using System.Windows.Controls.Primitives;

namespace Core.UI
{

    public class ButtonMinimalistBase : ButtonBase
    {

    }
}
