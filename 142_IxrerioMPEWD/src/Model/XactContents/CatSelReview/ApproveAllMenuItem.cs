/*
 * A menu entry presenter that pairs display text with a command and a flag that tells the view
 * whether the entry can be used now. Its model carries no data.
 */
#region

using System.Linq.Expressions;
using Core.Sys;

#endregion

namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview
{
    public class ApproveAllMenuItem : Presenter<ApproveAllMenuItemModel> {

        [NotNull]
        public string Description { get; private set; }
        [NotNull]
        public RelayCommand Command { get; private set; }

        [NotNull]
        private bool _canBeSelected;

        [NotNull]
        public bool MakesSenseToDoThis {
            get { return _canBeSelected; }
            // OnChange is called on every set, with no check for an unchanged value, so the view
            // rereads the flag each time.
            set { _canBeSelected = value; OnChange(() => MakesSenseToDoThis); }
        }
            
        public ApproveAllMenuItem([NotNull] string description, [NotNull] RelayCommand command, [NotNull] bool canInitiallyDoThis = true)
            : base(new ApproveAllMenuItemModel()) {
                Description = description;
                Command = command;
                // This sets the field rather than the property, so construction calls no OnChange.
                _canBeSelected = canInitiallyDoThis;
        }

        public override void Initialized() {
        }
    }
}
