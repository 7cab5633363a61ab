/*
 * Wraps one IALOtherDoc entry that belongs to an IALExpenseDoc. Each setter writes straight
 * through to the document, then raises a change notification under the string that the matching
 * static member returns. RemoveCommand takes the entry out of the parent's AdditionalOther list
 * and then raises a "Remove" notification.
 */
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Project.ClaimDoc;
using Core.Interface.ITables;
using Core.Sys.Windows;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// Presenter for IALOtherDoc.
    /// </summary>
    public class AdditionalOtherPresenter : NotifyPropertyChanged
    {
        private readonly IALOtherDoc _doc;

        private readonly IALExpenseDoc _parent;

        public AdditionalOtherPresenter(IALOtherDoc doc, IALExpenseDoc parent)
        {
            _doc = doc;
            _parent = parent;
            RemoveCommand = new RelayCommand(OnRemove);
        }

        public IALExpenseDoc Parent => _parent;

        /// <summary>
        /// OnChange is given these strings, not the property names, so a renamed property needs its
        /// string renamed too.
        /// </summary>
        public static string NormalValProperty => "NormalVal";

        public double NormalVal
        {
            get => _doc.OtherNormal;
            set
            {
                _doc.OtherNormal = value;
                OnChange(NormalValProperty);
            }
        }

        /// <summary>Gets and sets a property containing the IncurredVal</summary>
        /// <value>IncurredVal.</value>
        public static string IncurredValProperty => "IncurredVal";

        public double IncurredVal
        {
            get => _doc.OtherIncurred;
            set
            {
                _doc.OtherIncurred = value;
                OnChange(IncurredValProperty);
            }
        }

        /// <summary>Gets and sets a property containing the Text</summary>
        /// <value>Text.</value>
        public static string TextProperty => "Text";

        public string Text
        {
            get => _doc.OtherDesc;
            set
            {
                _doc.OtherDesc = value;
                OnChange(TextProperty);
            }
        }

        public static string Remove => "Remove";
        /// <summary>Gets a property containing the Remove Command</summary>
        /// <value>RelayCommand.</value>
        public RelayCommand RemoveCommand { get; private set; }

        private void OnRemove()
        {
            // Only the document is detached from the parent list; this presenter still holds _doc,
            // so its properties go on reading and writing the removed entry.
            _parent.AdditionalOther.Items.Remove(_doc);
            OnChange(Remove);
        }
    }
}
