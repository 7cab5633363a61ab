using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.CovLoss.Model
{
    /// <summary>
    /// Model for the add and edit coverage options dialog; it holds the available codes, the user's
    /// selections and the result, and the view fills in the lists and selections.
    /// </summary>
    public class AddEditCoverageOptionsModel : IModel
    {
        #region private members

        CoverageOptionsDoc _coverageOptionsDoc;

        #endregion // private members

        public AddEditCoverageOptionsModel(IProfileLists covList, bool inAddMode, string coverageOptionsCode, CovBaseType type,
            CoverageOptionsDoc coverageOptionsDoc, bool isXactContentsOnline)
        {
            CovList = covList;
            InAddMode = inAddMode;
            CoverageOptionsCodeForEdit = coverageOptionsCode;
            CoverageTypeForEdit = type;
            _coverageOptionsDoc = coverageOptionsDoc;
            IsXactContentsOnline = isXactContentsOnline;

            // set the default value to "Cancel"
            DialogResult = Result.Cancel;
        }

        #region public

        #region public bool InAddMode { get; set; }

        /// <summary>
        /// Defines whether we are in add mode or edit mode.
        /// </summary>
        public bool InAddMode { get; set; }

        #endregion // public bool InAddMode { get; set; }

        #region public ObservableCollection<string> CoverageCodeItems { get; set;}
        
        /// <summary>
        /// Contains all of the items available for the Coverage Code
        /// </summary>
        public ObservableCollection<string> CoverageCodeItems { get; set;}

        #endregion //public ObservableCollection<string> CoverageCodeItems { get; set;}

        #region public ObservableCollection<string> CauseOfLossItems { get; set; }

        /// <summary>
        /// Contains all of the items available for the Cause Of Loss
        /// </summary>
        public ObservableCollection<string> CauseOfLossItems { get; set; }

        #endregion // public ObservableCollection<string> CauseOfLossItems { get; set; }

        #region public ObservableCollection<string> CommentCodeItems { get; set; }

        /// <summary>
        /// Contains all of the items available for the Comment Code
        /// </summary>
        public ObservableCollection<string> CommentCodeItems { get; set; }

        #endregion // public ObservableCollection<string> CommentCodeItems { get; set; }

        #region public ObservableCollection<string> ReasonCodeItems { get; set; }

        /// <summary>
        /// Contains all of the items available for the Reason Code
        /// </summary>
        public ObservableCollection<string> ReasonCodeItems { get; set; }

        #endregion // public ObservableCollection<string> ReasonCodeItems { get; set; }

        #region public ObservableCollection<string> CoverageTypeItems { get; set; }

        /// <summary>
        /// Contains all of the items available for the Coverage Type (Type colum string of the Additional Cov list)
        /// </summary>
        public ObservableCollection<string> CoverageTypeItems { get; set; }

        #endregion // public ObservableCollection<string> CoverageTypeItems { get; set; }

        #region public CoverageCodeDoc SelectedCoverageCodeDoc { get; set; }

        /// <summary>
        /// Get/Set the selected CoverageCodeDoc
        /// </summary>
        public CoverageCodeDoc SelectedCoverageCodeDoc {get;set;}

        #endregion // public CoverageCodeDoc SelectedCoverageCodeDoc { get; set; }

        #region public CoverageCauseOfLossDoc SelectedCauseOfLossDoc { get; set; }

        /// <summary>
        /// Get/Set the selected CauseOfLossDoc
        /// </summary>
        public CoverageCauseOfLossDoc SelectedCauseOfLossDoc { get; set; }

        #endregion // public CoverageCauseOfLossDoc SelectedCauseOfLossDoc { get; set; }

        #region public CoverageCommentCodeDoc SelectedCommentCodeDoc { get; set; }

        /// <summary>
        /// Get/Set the selected CoverageCommentCodeDoc
        /// </summary>
        public CoverageCommentCodeDoc SelectedCommentCodeDoc { get; set; }

        #endregion // public CoverageCommentCodeDoc SelectedCommentCodeDoc { get; set; }

        #region public CoverageReasonCodeDoc SelectedReasonCodeDoc { get; set; }

        /// <summary>
        /// Get/Set the selected CoverageReasonCodeDoc
        /// </summary>
        public CoverageReasonCodeDoc SelectedReasonCodeDoc { get; set; }

        #endregion // public CoverageReasonCodeDoc SelectedReasonCodeDoc { get; set; }

        #region public string SelectedCoverageType { get; set; }

        /// <summary>
        /// Get/Set the selected coverage type (the string representation of the Additional Coverage Type in the Additional Coverage List.)
        /// </summary>
        public string SelectedCoverageType { get; set; }

        #endregion // public string SelectedCoverageType { get; set; }

        #region public int CoverageCodeSelectedIndex { get; set; }

        public int CoverageCodeSelectedIndex { get; set; }

        #endregion // public int CoverageCodeSelectedIndex { get; set; }

        #region public int CauseOfLossSelectedIndex { get; set; }

        public int CauseOfLossSelectedIndex { get; set; }
        
        #endregion // public int CauseOfLossSelectedIndex { get; set; }

        #region public int CommentCodeSelectedIndex { get; set; }

        public int CommentCodeSelectedIndex { get; set; }

        #endregion // public int CommentCodeSelectedIndex { get; set; }

        #region public int ReasonCodeSelectedIndex { get; set; }

        public int ReasonCodeSelectedIndex { get; set; }

        #endregion // public int ReasonCodeSelectedIndex { get; set; }

        #region public int CoverageTypeSelectedIndex { get; set; }

        public int CoverageTypeSelectedIndex { get; set; }

        #endregion // public int CoverageTypeSelectedIndex { get; set; }

        #region public IProfileLists CovList { get; set; }

        /// <summary>
        /// Get/Set the CovList.
        /// </summary>
        public IProfileLists CovList { get; set; }

        #endregion // public IProfileLists CovList { get; set; }

        #region public Result DialogResult { get; set; }

        /// <summary>
        /// Get/Set DialogResult result.
        /// </summary>
        public Result DialogResult { get; set; }
        
        #endregion // public Result DialogResult { get; set; }        

        #region public string CoverageOptionsCodeForEdit { get; set; }

        /// <summary>
        /// Gets/Sets the Code for the Coverage Options to edit.
        /// </summary>
        public string CoverageOptionsCodeForEdit { get; set; }

        #endregion // public string CoverageOptionsCodeForEdit { get; set; }

        #region public CovBaseType CoverageTypeForEdit { get; set; }

        /// <summary>
        /// Gets/Sets the Type for the Coverage Options to edit.
        /// </summary>
        public CovBaseType CoverageTypeForEdit { get; set; }

        #endregion // public CovBaseType CoverageTypeForEdit { get; set; }        

        #region public bool DuplicateAdd { get; set; }

        /// <summary>
        /// Is this add a duplicate?
        /// </summary>
        public bool DuplicateAdd { get; set; }

        #endregion // public bool DuplicateAdd { get; set; }

        #region public bool IsXactContentsOnline { get; }

        public bool IsXactContentsOnline { get; private set; }

        #endregion // public bool IsXactContentsOnline { get; }        

        #region public CoverageOptionsDoc CoverageOptions { get; }

        /// <summary>
        /// Gets the CoverageOptionsDoc
        /// </summary>
        public CoverageOptionsDoc CoverageOptions
        {
            get
            {
                return _coverageOptionsDoc;
            }
        }

        #endregion // public CoverageOptionsDoc CoverageOptions { get; }

        #endregion // public

        #region public string GetCoverageOptionsDelimitedString()

        /// <summary>
        /// Gets a string for all of the chosen options in delimited form.
        /// </summary>
        /// <returns></returns>
        public string GetCoverageOptionsDelimitedString() 
        {
            // Codes
            string selectedCoverageCode = SelectedCoverageCodeDoc.Code;
            // The coverage code and the cause of loss are required; a missing selection throws
            // here. Comment and reason codes fall back to empty.
            string selectedCauseOfLossCode = SelectedCauseOfLossDoc.Code;
            string selectedCommentCode = SelectedCommentCodeDoc == null ? string.Empty : SelectedCommentCodeDoc.Code ?? string.Empty;
            string selectedReasonCode = SelectedReasonCodeDoc == null ? string.Empty : SelectedReasonCodeDoc.Code ?? string.Empty;

            // Codes in a Delimited String
            return CoverageOptionsDoc.GetCoverageOptionsDelimitedString(selectedCoverageCode, selectedCauseOfLossCode,
                selectedCommentCode, selectedReasonCode);
        }

        #endregion // public string GetCoverageOptionsDelimitedString()

        #region public string GetCombinedCoverageName()

        /// <summary>
        /// Returns the full name that we want displayed in Coverage Losses SL.
        /// </summary>
        /// <returns></returns>
        public string GetCombinedCoverageName()
        {
            // Both required selections must be present, otherwise the combined name is an empty
            // string.
            if (SelectedCoverageCodeDoc != null && SelectedCauseOfLossDoc != null)
            {
                // get the strings we need;
                string coverageCodeDesc = CoverageOptions.GetCoverageCodeDesc(SelectedCoverageCodeDoc.Code);
                // Codes are converted to their descriptions for display, while comment and reason
                // stay as raw codes.
                string coverageCauseOfLossDesc = CoverageOptions.GetCoverageCauseOfLossDesc(SelectedCauseOfLossDoc.Code);
                // A null comment or reason doc gives an empty string, but a null Code inside a doc
                // is passed through as null, unlike in GetCoverageOptionsDelimitedString.
                string commentCode = SelectedCommentCodeDoc != null ? SelectedCommentCodeDoc.Code : string.Empty;
                string reasonCode = SelectedReasonCodeDoc != null ? SelectedReasonCodeDoc.Code : string.Empty;

                // get the full name for a Coverage Option.
                return CoverageOptionsDoc.GetCombinedCoverageName(
                    coverageCodeDesc, coverageCauseOfLossDesc, commentCode, reasonCode);
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion // public string GetCombinedCoverageName()
    }
}
