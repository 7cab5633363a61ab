/*
 * A dialog that asks for one choice to apply to a question across several selected objects. The
 * constructor stores the question name, object count and option list in the model and wires OK and
 * Cancel to relay commands. OK sets DialogResult true, sends the chosen option's name to the
 * sketch as a changed scripter answer, then closes. Cancel only sets DialogResult false and
 * closes.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Core.Sys.Windows;
using Sketch.Interface;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class SketchValbenixItemActionResPresenter : Core.Sys.PresenterDialog<SketchValbenixItemActionResModel>
    {
        public int NumOfSelectedObjs
        {
            get { return _model.NumOfSelectedObjs; }
            set { _model.NumOfSelectedObjs = value; }
        }
        public string MassChangeMsg
        {
            get { return _model.MassChangeMsg; }
        }

        public List<ValbenixItemActionItemQuestionChoice> MassChangeOptions
        {
            get { return _model.MassChangeOptions; }
            set { _model.MassChangeOptions = value; }
        }

        public int MassChangeOptionIndex
        {
            get { return _model.MassChangeOptionIndex; }
            set
            {
                _model.MassChangeOptionIndex = value;
                OnChange(nameof(MassChangeOptionIndex));
            }
        }

        public string QuestionName
        {
            get { return _model.QuestionName; }
            set { _model.QuestionName = value; }
        }

        public ICommand OKClick { get; private set; }
        public ICommand CancelClick { get; private set; }


        /// <summary>
        /// The commands are created before the model fields are filled. MassChangeOptions is stored
        /// as given, without a null check.
        /// </summary>
        public SketchValbenixItemActionResPresenter(SketchValbenixItemActionResModel model, string questionName, int numOfSelectedObjs, List<ValbenixItemActionItemQuestionChoice> massChangeOptions) : base(model)
        {
            
            OKClick = new RelayCommand(OKClick_Handler);
            CancelClick = new RelayCommand(CancelClick_Handler);

            QuestionName = questionName;
            NumOfSelectedObjs = numOfSelectedObjs;
            MassChangeOptions = massChangeOptions;
        }


        public override void Initialized()
        {
        }

        /// <summary>
        /// MassChangeOptionIndex must be a valid index into MassChangeOptions, or the lookup throws
        /// before the message is sent and before the window closes. The payload has three items:
        /// question type, question name and choice name, with no tooltip.
        /// </summary>
        public void OKClick_Handler()
        {
            DialogResult = true;
            string toSend = MassChangeOptions[MassChangeOptionIndex].Name;
            var data = new List<dynamic> { ScripterQuestionType.Dropdown, QuestionName, toSend };
            this._model.SendSketchMessage(MESSAGE_ID.SK_MSG_ID_SCRIPTER_ANSWER_CHANGED, data);
            CloseWindow();
        }

        /// <summary>
        /// Sends no message, so the sketch's answer stays as it was.
        /// </summary>
        public void CancelClick_Handler()
        {
           
            DialogResult = false;
            CloseWindow();
        }

    }
}
