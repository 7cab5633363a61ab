/*
 * Wraps one search result as a suggestion the view can show and pick. LinkText formats the
 * selector as category/selector - description, and SuggestionSelected runs the constructor's
 * callback with this suggestion.
 */
using Core.Sys;
using System;
using Ixrerio.Busi.EDPL;
using Ixrerio.MP.EWD.Model.XactContents.CatSelReview;

namespace Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview
{
    public class CatSelSuggestion
    {
        [NotNullAttribute]
        internal SelectorInfo Selector { get; private set; }

        [NotNullAttribute]
        public RelayCommand SuggestionSelected { get; private set; }

        [NotNullAttribute]
        public string LinkText
        {
            get { return (Selector.Category + "/" + Selector.DisplaySelector + " - " + Selector.Description) ?? string.Empty; }
        }

        public CatSelSuggestion([NotNullAttribute] CatSelSuggestionResult result, [NotNullAttribute] Action<CatSelSuggestion> whenItemIsSelected)
        {
            Selector = result.selector;
            // The lambda passes this instance, so the callback learns which suggestion was chosen.
            SuggestionSelected = new RelayCommand(() => whenItemIsSelected(this));
        }
    }
}
