/*
 * Decides whether one cell's text should be hidden from a filtered listing by combining two
 * mechanisms: a list of value check boxes and a pair of string conditions joined by And or Or.
 * IsFilteredOut first asks IsFiltering whether any filter is active. When check-box filtering is
 * in play it then requires the cell to equal the text of some checked box, and finally it
 * evaluates both conditions through IsFilterConditionMet. The conditions and the operator are held
 * as plain integer indexes and are turned into enum values on every read. Ordering and equality
 * come from the abstract Compare, so a derived class decides whether values compare as text or as
 * integers.
 */
using Core.MP;
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview
{
    /// <summary>
    /// All filter state lives in mutable properties set from outside. ClearUserValues resets them
    /// and keeps FilterCheckBoxes, while Initialize replaces that collection.
    /// </summary>
    internal abstract class FilteringModel
    {
        internal FilteringModel()
        {
            Initialize();
        }

        /// <summary>
        /// Each string becomes one FilterCheckBox, created with false as its second argument, in
        /// the sequence's order. Duplicate strings produce duplicate boxes.
        /// </summary>
        internal FilteringModel([NotNull]IEnumerable<string> checkBoxes)
        {
            Initialize();
            foreach (string checkBox in checkBoxes)
            {
                FilterCheckBoxes.Add(new FilterCheckBox(checkBox, false));
            }
        }

        /// <summary>
        /// Because it is internal it can be called again later, and doing so drops the existing
        /// check boxes by assigning a fresh empty collection. It leaves the condition indexes,
        /// filter strings and case flags alone, so after construction they hold 0, null and false.
        /// </summary>
        internal void Initialize()
        {
            IsSelectAllChecked = false;
            CountOfListBoxesThatDontMatchSelectAll = 0;
            AreFilterCheckBoxesVisible = Visibility.Collapsed;
            FilterCheckBoxes = new BatchObservableCollection<FilterCheckBox>();
        }
        /// <summary>
        /// Either a true IsSelectAllChecked or a nonzero count switches IsFiltering and
        /// IsFilteredOut into check-box mode. In this class only the resets change these values.
        /// </summary>
        internal bool IsSelectAllChecked { get; set; }
        internal int CountOfListBoxesThatDontMatchSelectAll { get; set; }
        internal Visibility AreFilterCheckBoxesVisible { get; set; }

        /// <summary>
        /// These are raw indexes into FilteringCondition and FilterConditionBooleanOperator. They
        /// are not validated here, and the properties below convert them on each read.
        /// </summary>
        internal int FirstFilteringConditionIndex { get; set; }
        internal int SecondFilteringConditionIndex { get; set; }
        internal int BooleanOperatorIndex { get; set; }

        /// <summary>
        /// Enum.ToObject accepts any int, so an index with no matching member yields an unnamed
        /// value. That value reaches the default branches, where DoesConditionUseFilterString
        /// answers true and IsFilterConditionMet permits the cell.
        /// </summary>
        protected FilteringCondition FirstFilteringCondition
        {
            get { return (FilteringCondition)(Enum.ToObject(typeof(FilteringCondition), FirstFilteringConditionIndex)); }
        }

        protected FilteringCondition SecondFilteringCondition
        {
            get { return (FilteringCondition)(Enum.ToObject(typeof(FilteringCondition), SecondFilteringConditionIndex)); }
        }

        protected FilterConditionBooleanOperator BooleanOperator
        {
            get { return (FilterConditionBooleanOperator)(Enum.ToObject(typeof(FilterConditionBooleanOperator), BooleanOperatorIndex)); }
        }

        internal string FirstFilterString { get; set; }
        internal string SecondFilterString { get; set; }

        /// <summary>
        /// These are evaluated live from the current index, so changing a condition index changes
        /// the answer at once.
        /// </summary>
        internal bool IsFirstFilterStringNeeded { get { return DoesConditionUseFilterString(FirstFilteringCondition); } }
        internal bool IsSecondFilterStringNeeded { get { return DoesConditionUseFilterString(SecondFilteringCondition); } }

        internal bool IsFirstFilterStringCaseSensitive { get; set; }
        internal bool IsSecondFilterStringCaseSensitive { get; set; }

        internal BatchObservableCollection<FilterCheckBox> FilterCheckBoxes { get; set; }

        /// <summary>
        /// Keeps the same check-box objects and their strings, so holders of FilterCheckBoxes still
        /// see the same collection. The filter strings become empty rather than null.
        /// </summary>
        internal void ClearUserValues()
        {
            foreach (FilterCheckBox filterCheckBox in FilterCheckBoxes)
            {
                filterCheckBox.IsChecked = false;
            }

            IsSelectAllChecked = false;
            CountOfListBoxesThatDontMatchSelectAll = 0;
            AreFilterCheckBoxesVisible = Visibility.Collapsed;

            FirstFilteringConditionIndex = 0;
            SecondFilteringConditionIndex = 0;
            BooleanOperatorIndex = 0;

            FirstFilterString = string.Empty;
            SecondFilterString = string.Empty;

            IsFirstFilterStringCaseSensitive = false;
            IsSecondFilterStringCaseSensitive = false;
        }

        /// <summary>
        /// Returns the culture-aware index of searchFor in searchIn, or -1 if it is absent. Callers
        /// test for 0 to get a prefix and for anything other than -1 to get containment. searchIn
        /// must not be null.
        /// </summary>
        protected int GetIndexOf(string searchIn, string searchFor, bool isCaseSensitive)
        {
            return isCaseSensitive ? searchIn.IndexOf(searchFor, StringComparison.CurrentCulture) : searchIn.IndexOf(searchFor, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Supplies the ordering used by the equality and relational conditions and by check-box
        /// matching. Like string.Compare, it returns a negative number, zero or a positive number.
        /// </summary>
        protected abstract int Compare(string first, string second, bool isCaseSensitive);

        /// <summary>
        /// Only the four emptiness and null conditions ignore the filter string. Every other value
        /// needs it, unnamed values included.
        /// </summary>
        protected bool DoesConditionUseFilterString(FilteringCondition filterCondition)
        {
            switch (filterCondition)
            {
                case FilteringCondition.IsEmpty:
                case FilteringCondition.IsNotEmpty:
                case FilteringCondition.IsNull:
                case FilteringCondition.IsNotNull:
                    return false;

                default:
                    return true;
            }
        }

        /// <summary>
        /// Returns true as soon as check-box mode is active. Otherwise it returns true when either
        /// condition ignores its string or has a non-empty one. It returns false only when both
        /// conditions need a string and both strings are null or empty.
        /// </summary>
        internal bool IsFiltering()
        {
            // Are there any List Boxes that don't match the state of select all.
            if (IsSelectAllChecked || CountOfListBoxesThatDontMatchSelectAll != 0) { return true; }

            // Example: the first condition is Contains with an empty FirstFilterString, and the
            // second is IsEmpty. This line does not return, and the next returns true because
            // IsEmpty needs no string.
            if (!IsFirstFilterStringNeeded || !string.IsNullOrEmpty(FirstFilterString)) { return true; }
            if (!IsSecondFilterStringNeeded || !string.IsNullOrEmpty(SecondFilterString)) { return true; }

            return false;
        }

        /// <summary>
        /// Returns true to hide the cell. The check-box gate and the condition pair are applied in
        /// sequence, so a cell must pass both to be kept.
        /// </summary>
        internal bool IsFilteredOut(string cellContents)
        {
            if (!IsFiltering()) { return false; }

            // Filter using check boxes if in the select/deselect state.
            if (IsSelectAllChecked || CountOfListBoxesThatDontMatchSelectAll != 0)
            {
                // The cell starts as rejected, and one checked box whose text equals it is enough
                // to keep it. With no box checked, every cell is hidden here.
                bool shouldBePermitted = false;
                foreach (FilterCheckBox filterCheckBox in FilterCheckBoxes)
                {
                    // Equality goes through IsFilterConditionMet with case sensitivity forced on,
                    // so a checked box with an empty FilterString matches every cell. For
                    // IntFilteringModel, "007" and "7" count as equal.
                    if (filterCheckBox.IsChecked && IsFilterConditionMet(cellContents, FilteringCondition.IsEqualTo, filterCheckBox.FilterString, true))
                    {
                        shouldBePermitted = true;
                        break;
                    }
                }

                if (!shouldBePermitted)
                {
                    return true;
                }
            }

            // Filter using first and second conditions.
            if (BooleanOperator == FilterConditionBooleanOperator.And)
            {
                // Under And the cell is hidden when either condition fails. Example: the first
                // condition is BeginsWith "ab" and the second is Contains with an empty string,
                // which always passes. "abc" then stays, and "xbc" fails the first condition and
                // is hidden.
                return !IsFilterConditionMet(cellContents, FirstFilteringCondition, FirstFilterString, IsFirstFilterStringCaseSensitive) ||
                    !IsFilterConditionMet(cellContents, SecondFilteringCondition, SecondFilterString, IsSecondFilterStringCaseSensitive);
            }
            else if (BooleanOperator == FilterConditionBooleanOperator.Or)
            {
                // Under Or the cell is hidden only when both conditions fail, so a cell that meets
                // either one is kept.
                return !IsFilterConditionMet(cellContents, FirstFilteringCondition, FirstFilterString, IsFirstFilterStringCaseSensitive) &&
                    !IsFilterConditionMet(cellContents, SecondFilteringCondition, SecondFilterString, IsSecondFilterStringCaseSensitive);
            }

            // For an operator index outside And and Or no condition filtering is applied, so only
            // the check-box gate above can hide the cell.
            return false;
        }

        /// <summary>
        /// Returns true when the cell satisfies the condition. For each condition that uses a
        /// filter string, a null or empty filterString counts as met, so an unfilled condition
        /// hides nothing. A condition value not listed here also returns true.
        /// </summary>
        protected bool IsFilterConditionMet(string cellContents, FilteringCondition filterCondition, string filterString, bool isCaseSensitive)
        {
            bool shouldBePermitted = true;
            bool isFilterStringEmpty = string.IsNullOrEmpty(filterString);
            switch (filterCondition)
            {
                case FilteringCondition.IsEqualTo:
                    shouldBePermitted = (isFilterStringEmpty || (Compare(cellContents, filterString, isCaseSensitive) == 0));
                    break;

                case FilteringCondition.IsNotEqualTo:
                    shouldBePermitted = (isFilterStringEmpty || (Compare(cellContents, filterString, isCaseSensitive) != 0));
                    break;

                case FilteringCondition.BeginsWith:
                    // Only the first occurrence is checked and it must sit at index 0. For
                    // example, "abab" with "ab" gives 0 and passes.
                    shouldBePermitted = (isFilterStringEmpty || (GetIndexOf(cellContents, filterString, isCaseSensitive) == 0));
                    break;

                case FilteringCondition.EndsWith:
                    // The match is taken at the end, so the cell "bcbc" with filter "bc" counts as
                    // ending with it.
                    shouldBePermitted = (isFilterStringEmpty || cellContents.EndsWith(filterString, isCaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase));
                    break;

                case FilteringCondition.Contains:
                    shouldBePermitted = (isFilterStringEmpty || (GetIndexOf(cellContents, filterString, isCaseSensitive) != -1));
                    break;

                case FilteringCondition.DoesNotContain:
                    shouldBePermitted = (isFilterStringEmpty || (GetIndexOf(cellContents, filterString, isCaseSensitive) == -1));
                    break;

                case FilteringCondition.IsContainedIn:
                    // The arguments are swapped, so the cell must occur inside the filter string.
                    // For example, the cell "cat" passes with the filter "concatenate".
                    shouldBePermitted = (isFilterStringEmpty || (GetIndexOf(filterString, cellContents, isCaseSensitive) != -1));
                    break;

                case FilteringCondition.IsNotContainedIn:
                    shouldBePermitted = (isFilterStringEmpty || (GetIndexOf(filterString, cellContents, isCaseSensitive) == -1));
                    break;

                case FilteringCondition.IsEmpty:
                    // The emptiness checks read Length, so they need a non-null cell. A null cell
                    // is handled only by IsNull and IsNotNull.
                    shouldBePermitted = (cellContents.Length == 0);
                    break;

                case FilteringCondition.IsNotEmpty:
                    shouldBePermitted = (cellContents.Length != 0);
                    break;

                case FilteringCondition.IsLessThan:
                    // The relational results depend on the derived Compare: text order for strings
                    // and numeric order for integers.
                    shouldBePermitted = (isFilterStringEmpty || (Compare(cellContents, filterString, isCaseSensitive) < 0));
                    break;

                case FilteringCondition.IsLessThanOrEqualTo:
                    shouldBePermitted = (isFilterStringEmpty || (Compare(cellContents, filterString, isCaseSensitive) <= 0));
                    break;

                case FilteringCondition.IsGreaterThan:
                    shouldBePermitted = (isFilterStringEmpty || (Compare(cellContents, filterString, isCaseSensitive) > 0));
                    break;

                case FilteringCondition.IsGreaterThanOrEqualTo:
                    shouldBePermitted = (isFilterStringEmpty || (Compare(cellContents, filterString, isCaseSensitive) >= 0));
                    break;

                case FilteringCondition.IsNull:
                    shouldBePermitted = (cellContents == null);
                    break;

                case FilteringCondition.IsNotNull:
                    shouldBePermitted = (cellContents != null);
                    break;
            }

            return shouldBePermitted;
        }
    }
}
