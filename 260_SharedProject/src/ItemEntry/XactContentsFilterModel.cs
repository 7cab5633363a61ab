/*
 * Reads and writes the contents search types selected on the item entry operations object, which
 * holds the selection, so every query shows its current state. Toggling one type reads the list,
 * adds or removes that type, and writes the whole list back.
 */
using Core.Data;
using System.Collections.Generic;
using System.Linq;
using Xm8Operations;

namespace Shared.Project.ItemEntry
{
    public class XactContentsFilterModel
    {
        IXm8ItemEntryOperations _xm8ItemEntryOps;
        public XactContentsFilterModel(IXm8ItemEntryOperations xm8ItemEntryOps)
        {
            _xm8ItemEntryOps = xm8ItemEntryOps;
        }

        public List<SearchType> GetCurrentlySelectedContentsSearchTypes()
        {
            return _xm8ItemEntryOps.GetCurrentlySelectedContentsSearchTypes();
        }

        public void SetCurrentlySelectedContentsSearchTypes(IList<SearchType> selectedSearches)
        {
            _xm8ItemEntryOps.SetCurrentlySelectedContentsSearchTypes(selectedSearches);
        }

        public bool IsContentsSearchTypeSelected(SearchType searchType)
        {
            return _xm8ItemEntryOps.GetCurrentlySelectedContentsSearchTypes().Contains(searchType);
        }

        /// <summary>
        /// The list from the getter is edited in place. It is written back only when it changes, so
        /// selecting a type that is already selected, or clearing one that is absent, leaves the
        /// stored selection untouched.
        /// </summary>
        public void SetContentsSearchTypeSelected(SearchType searchType, bool selected)
        {
            List<SearchType> currentlySelected = _xm8ItemEntryOps.GetCurrentlySelectedContentsSearchTypes();
            bool selectionChanged = false;

            if (selected && !currentlySelected.Contains(searchType))
            {
                // need to add this search
                currentlySelected.Add(searchType);
                selectionChanged = true;
            }
            else if (!selected && currentlySelected.Contains(searchType))
            {
                // need to remove this search
                currentlySelected.Remove(searchType);
                selectionChanged = true;
            }

            if (selectionChanged)
            {
                _xm8ItemEntryOps.SetCurrentlySelectedContentsSearchTypes(currentlySelected);
            }
        }

        public List<SearchType> GetAvailableContentsSearchTypes()
        {
            return _xm8ItemEntryOps.GetAvailableContentsSearchTypes();
        }

    }
}
