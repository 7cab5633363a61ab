/*
 * Passes layout save, load and reset requests, with their EstimateUIDoc, on to the hosted sub-tab
 * when it is an InterviewView; with any other view, or before LoadView has set _subTab, each call
 * does nothing.
 */
namespace Ixrerio.UI.EWD.XactContents
{
    using Core.Sys;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.UI.Low;

    public class InterviewViewSubTab : XactContentsSubTabWrapper, ISaveLayout
    {
        #region Public Methods

        /// <summary>
        /// uiDoc may be null; it is passed on unchecked.
        /// </summary>
        public void SaveLayout([CanBeNull] EstimateUIDoc uiDoc)
        {
            var interviewView = this._subTab as InterviewView;
            if (interviewView != null)
            {
                interviewView.SaveLayout(uiDoc);
            }
        }

        public void LoadLayout([CanBeNull] EstimateUIDoc uiDoc)
        {
            var interviewView = this._subTab as InterviewView;
            if (interviewView != null)
            {
                interviewView.LoadLayout(uiDoc);
            }
        }

        public void ResetLayout([CanBeNull] EstimateUIDoc uiDoc)
        {
            var interviewView = this._subTab as InterviewView;
            if (interviewView != null)
            {
                interviewView.ResetLayout(uiDoc);
            }
        }

        #endregion Public Methods
    }
}
