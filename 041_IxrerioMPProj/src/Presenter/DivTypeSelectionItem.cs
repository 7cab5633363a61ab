/*
 * Pairs a display value with a DivTypeEnum. A selection list can then show Display's text through
 * ToString while keeping the enum value behind it. Both setters are internal to the assembly.
 */
using Core.Data;

namespace Ixrerio.MP.Proj.Presenter
{
    public class DivTypeSelectionItem
    {
        private object _display;
        public object Display
        {
            get { return _display; }
            internal set { _display = value; }
        }

        private DivTypeEnum _divType;
        public DivTypeEnum DivType
        {
            get { return _divType; }
            internal set { _divType = value; }
        }

        public override string ToString()
        {
            return Display.ToString();
        }
    }
}
