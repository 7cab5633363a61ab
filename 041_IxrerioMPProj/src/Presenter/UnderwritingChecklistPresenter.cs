/*
 * Exposes an underwriting checklist model to the view: most properties read and write the model
 * directly and raise change notifications for what the view shows. ReloadData fetches the
 * checklist document asynchronously and rebuilds the question cards from it. On the first load it
 * decides whether the checklist becomes read-only, then refreshes every binding and reports
 * success to the caller. Saving is delegated to the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.MP.Proj.Model;
using Core.Sys;
using Ixrerio.Data.Res;
using Core.Data;
using Core.Data.Enums;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.Proj.Presenter
{
    public class UnderwritingChecklistPresenter : Presenter<UnderwritingChecklistModel>, IInspectionPresenter
    {
        public bool CancelVisible
        {
            get
            {
                return _model.CancelVisible;
            }
            set
            {
                _model.CancelVisible = value;
                OnChange(() => CancelVisible);
            }
        }

        public bool SaveVisible
        {
            get { return _model.SaveVisible; }
            set { _model.SaveVisible = value; OnChange(() => SaveVisible); }
        }

        public bool SaveEnabled
        {
            get { return _model.SaveEnabled; }
            set { _model.SaveEnabled = value; OnChange(() => SaveEnabled); }
        }

        [NotNull]
        public string TitleText
        {
            get { return _model.TitleText; }
            set { _model.TitleText = value; OnChange(() => TitleText); }
        }

        [NotNull]
        public string CommentsTitleText
        {
            get { return _model.CommentsTitleText; }
            set { _model.CommentsTitleText = value; OnChange(() => CommentsTitleText); }
        }

        [NotNull]
        public string CommentsText
        {
            get { return _model.CommentsText; }
            set { _model.CommentsText = value; OnChange(() => CommentsText); }
        }

        public bool CardEnabled
        {
            get { return _model.CardEnabled; }
            set { _model.CardEnabled = value; OnChange(() => CardEnabled); }
        }

        /// <summary>
        /// AllQuestions, Cards and FirstTime raise no notification of their own; ReloadData raises
        /// a blanket change after rebuilding them.
        /// </summary>
        [NotNull]
        public List<QuestionModel> AllQuestions
        {
            get { return _model.AllQuestions; }
            set { _model.AllQuestions = value; }
        }
        
        [NotNull]
        public List<UnderwritingCardData> Cards
        {
            get { return _model.Cards; }
            set { _model.Cards = value; }
        }

        public bool FirstTime
        {
            get { return _model.FirstTime; }
            set { _model.FirstTime = value; }
        }

        #region Constructor and Destructor
        public UnderwritingChecklistPresenter([NotNull]UnderwritingChecklistModel model) : base(model)
        {
        }

        #endregion Constructor and Destructor

        #region XMVP Implementation

        public override void Initialized()
        {}

        public void Save()
        {
            _model.SaveData(AskYesNoQuestion, null);
        }

        public void ReloadData(bool firstLoad, [NotNull] Action<bool> OnComplete)
        {
            // Changes the title only when repairs on the workfile are available; otherwise the
            // current title stays.
            if (_model.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.RepairsOnWorkfile))
            {
                TitleText = Ixrerio.Data.Res.RS.EWD2_STATWIN_REPAIR_CHK;
            }

            _model.EstData.GetUnderwritingChecklistDocAsync((success, uwChklistDoc) =>
            {
                // Questions are cleared even when the fetch fails, so a failed reload leaves no
                // questions.
                AllQuestions.Clear();

                if (success)
                {
                    // Headings are walked from last to first; this number starts at the document's
                    // count and drops by one for each heading with a description, e.g. three
                    // described headings get 3, 2 and 1.
                    int outerHeadingCount = uwChklistDoc.Count;

                    UnderwritingOuterHeadingDoc outerHDoc;
                    if (uwChklistDoc.GetLast(out outerHDoc))
                    {
                        do
                        {
                            // The heading's question count is passed by reference to whichever
                            // card builder runs.
                            int qstnCount = outerHDoc.Headings.GetQuestionCount();

                            if (outerHDoc.Description.Length > 0)
                            {
                                _model.CreateCardWithOuterHeading(outerHDoc, outerHeadingCount--, ref qstnCount);
                            }
                            else
                            {
                                // A heading without a description builds a card with no outer
                                // heading, and only when its Headings list exists.
                                if (outerHDoc.Headings != null)
                                {
                                    _model.CreateCardWithoutOuterHeading(outerHDoc.Headings, ref qstnCount);
                                }
                            }
                        } while (uwChklistDoc.GetPrev(ref outerHDoc));
                    }

                    string CommentsTitle = uwChklistDoc.CommentsTitle;
                    // The comments title goes through the translator for display, while the
                    // comment text comes from the estimate's checklist.
                    CommentsTitleText = _model.Xm8State.Translator.MiscStrToDisplay(CommentsTitle);
                    CommentsText = _model.EstData.Checklist.Comments;
                }

                if (firstLoad)
                {
                    // FirstTime means that no question has Yes, No or N/A checked.
                    FirstTime = !AllQuestions.Any((question) => question.YesChecked || question.NoChecked || question.NAChecked);

                    // A checklist that is already read-only stays so; otherwise it becomes
                    // read-only when the profile may not edit and answers already exist, e.g. a
                    // user without edit rights can still fill in a blank checklist.
                    if (!_model.ReadOnly)
                        _model.ReadOnly = !ProfileAllowsEdit() && !FirstTime;
                }

                if (success)
                {
                    // On failure the card and save states keep their earlier values.
                    CardEnabled = !_model.ReadOnly;

                    SaveEnabled = !_model.ReadOnly;
                }


                // An empty name tells bindings that every property changed, which covers the lists
                // and flags set without their own notification.
                OnChange("");

                // Called last, after the bindings have been refreshed.
                OnComplete(success);
            });
        }

        public bool ProfileAllowsEdit()
        {
            return _model.ProfileAllowsEdit();
        }

        #endregion XMVP Implementation

        public bool SaveData()
        {
            // Saves without a question prompt or a completion callback and returns the model's
            // result.
            return _model.SaveData(null, null);
        }

        public bool ReloadData()
        {
            // Returns true without fetching anything; loading goes through the two-argument
            // overload.
            return true;
        }
    }
}
