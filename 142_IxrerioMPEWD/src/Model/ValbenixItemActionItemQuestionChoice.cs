/*
 * A selectable answer for a question, carrying only the shared display data.
 */
namespace Ixrerio.MP.EWD.Model
{
    public class ValbenixItemActionItemQuestionChoice : ValbenixItemActionItemBase
    {
        public ValbenixItemActionItemQuestionChoice(string display, string name, int order, bool bold, string toolTip)
            : base(display, name, order, bold, toolTip)
        {
        }
    }
}
