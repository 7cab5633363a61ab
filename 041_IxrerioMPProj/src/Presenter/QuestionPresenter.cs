/*
 * Wraps a `QuestionModel` for a view. Most properties pass straight through to the model: the
 * question's text, tag, tab index, number and its answer controls (a text answer or Yes/No/NA
 * checks). `Initialized` forwards the model's property change events as this presenter's own.
 * `CleanUp` detaches that forwarding and then cleans up the model, so it belongs after
 * `Initialized`.
 */
using System;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.Rpt.DataParse;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class QuestionPresenter : Presenter<QuestionModel>
    {
        #region Tag
        public Object Tag
        {
            get { return _model.Tag; }
            set { _model.Tag = value; }
        }
        #endregion

        #region TabIndex
        public int TabIndex
        {
            get { return _model.TabIndex; }
            set { _model.TabIndex = value; }
        }
        #endregion

        #region QuestionText
        public String QuestionText
        {
            get { return _model.QuestionText; }
            set { _model.QuestionText = value; }
        }
        #endregion

        #region QuestionNumFormatted
        public String QuestionNumFormatted
        {
            // Appends a period to the model's question number; for example, 3 becomes "3.".
            get { return _model.QuestionNum + @"."; }
        }
        #endregion

        #region IsTextAnswer
        public Boolean IsTextAnswer
        {
            get { return _model.IsTextAnswer; }
            // These setters raise no change event here; notifications come from the model's
            // `PropertyChanged`, which `Initialized` forwards.
            set { _model.IsTextAnswer = value; }
        }
        #endregion
        
        #region TextAnswer
        public String TextAnswer
        {
            get { return _model.TextAnswer; }
            set { _model.TextAnswer = value; }
        }
        #endregion
        
        #region YesChecked
        public Boolean YesChecked
        {
            get { return _model.YesChecked; }
            set { _model.YesChecked = value; }
        }
        #endregion
        
        #region NoChecked
        public Boolean NoChecked
        {
            get { return _model.NoChecked; }
            set { _model.NoChecked = value; }
        }
        #endregion

        #region NAChecked
        public Boolean NAChecked
        {
            get { return _model.NAChecked; }
            set { _model.NAChecked = value; }
        }
        #endregion
        
        #region ShowNA
        public Boolean ShowNA
        {
            get { return _model.ShowNA; }
            set { _model.ShowNA = value; }
        }
        #endregion




        public QuestionPresenter([NotNull] QuestionModel model)
            : base(model)
        {
		}

        /// <summary>
	    /// Subscribe to Model Events
	    /// </summary>
        public override void Initialized()
        {
            // Model change events go straight to `OnChange`, so views bound to this presenter
            // refresh whenever the model changes.
            _model.PropertyChanged += OnChange;
		}

        public void CleanUp()
        {
            // Unsubscribes before cleaning up the model, so the model no longer calls back into
            // this presenter.
            _model.PropertyChanged -= OnChange;
            _model.CleanUp();
        }
    }
}
