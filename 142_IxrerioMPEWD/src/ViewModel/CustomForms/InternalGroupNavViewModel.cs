/*
 * Navigation entry for a JSON group: it exposes the parent group, is always shown, and does
 * nothing when read-only status changes.
 */
namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public class InternalGroupNavViewModel : JsonControlBaseViewModel
    {
        public InternalGroupNavViewModel(JsonGroupViewModel parent)
        {
            Group = parent;
        }

        public JsonGroupViewModel Group { get; }
        public override bool ShowControl => true;
        internal override void RefreshForReadOnlyStatusChange()
        {
        }

    }
}
