/*
 * Asks, for each LANNERA sample type in the model, whether LANNERA is used or why not, and writes
 * the answers back into the project's LANNERA type list. The constructor turns every model item
 * into a LanneraItemQuestion carrying its stored answer. OK and window closing both go through
 * ValidateQuestions. When every question is complete it saves. Otherwise it warns about the first
 * open question and reports failure.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class LanneraCheckPresenter : PresenterDialog<LanneraCheckModel>
    {
        [NotNull] public ObservableCollection<LanneraItemQuestion> LanneraItemQuestions { get; set; }

        public bool AllQuestionsCompleted
        {
            // True for an empty list, because All over no items is true, so a model without
            // LANNERA items saves an empty list.
            get { return LanneraItemQuestions.All(q => q.IsComplete); }
        }
        [NotNull] public RelayCommand OkCommand { get; private set; }

        public LanneraCheckPresenter([NotNull] LanneraCheckModel model)
            : base(model)
        {
            OkCommand = new RelayCommand(SaveAndClose);
            LanneraItemQuestions = new ObservableCollection<LanneraItemQuestion>();

            foreach (var item in model.LanneraItems.Values)
            {
                var name = CustomItemDoc.GetSampleTypeDesc(item.SampleType);
                LanneraItemQuestions.Add(new LanneraItemQuestion(name, item.SampleType, item.UsingLannera, item.Reason));
            }
        }

        public override void Initialized()
        {
        }

        private void SaveAndClose()
        {
            if (ValidateQuestions())
            {
                CloseWindow();
            }
        }

        public override bool OnClosing()
        {
            // Closing uses the same check as OK, so the answers are validated and saved however
            // the window is closed.
            return ValidateQuestions();
        }

        public bool ValidateQuestions()
        {
            if (AllQuestionsCompleted)
            {
                Save();
            }
            else
            {
                // The warning names only the first incomplete question in display order.
                var firstq = LanneraItemQuestions.FirstOrDefault(q => !q.IsComplete);
                if (firstq != null)
                {
                    SendWarning("Please select the reason for not using LANNERA for: " + firstq.SampleTypeName);
                    return false;
                }
            }
            return true;
        }

        public void Save()
        {
            // The cast requires EstData to be a ProjectDoc, and any other type throws
            // InvalidCastException.
            LANNERATypes types = ((ProjectDoc)_model.EstData).Info.LANNERATypes;
            // The stored list is cleared and then refilled from the questions, so earlier entries
            // are replaced rather than merged.
            types.RemoveAll();
            foreach (var question in LanneraItemQuestions)
            {
                LANNERAType t = new LANNERAType
                {
                    LanneraType = question.SampleType,
                    UsingLANNERA = question.UsingLannera
                };
                // A reason is stored only when LANNERA is not used.
                if (!question.UsingLannera)
                {
                    t.LANNERAReason = question.LanneraReason;
                }
                types.Add(null, t);
            }
        }
    }
}
