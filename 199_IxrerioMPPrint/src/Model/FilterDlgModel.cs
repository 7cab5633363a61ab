/*
 * Property bag for a filter dialog. It holds checkbox, text and enabled/visible flags for three
 * groups (Acts, Cats, Covs), a sort-by tag list with its chosen item, and button-enable flags. The
 * constructor sets only the state object, the open-button flag and an empty tag list, so callers
 * fill in the rest.
 */
using System.Collections.Generic;
using Core.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;


namespace Ixrerio.MP.Print.Model
{
    public class FilterDlgModel : Core.Sys.IModel
    {
        public IXm8State State { get; set; }

        public bool OpenEnabled { get; set; }

        public bool SaveEnabled { get; set; }

        public bool ApplyNowEnabled { get; set; }

        public string ActsText { get; set; }

        public bool ActsVisible { get; set; }

        public bool ActsTextEnabled { get; set; }

        public bool ActsAllChecked { get; set; }

        public bool CatsAllChecked { get; set; }

        public bool CatsVisible { get; set; }

        public bool CatsTextEnabled { get; set; }

        public string CatsText { get; set; }

        public bool CatsSelChecked { get; set; }

        public bool CovsVisible { get; set; }

        public bool CovsAllChecked { get; set; }

        public bool CovsTextEnabled { get; set; }

        public string CovsText { get; set; }

        /// <summary>
        /// Options offered for SortByTagSelectedItem; nothing here checks that the selected item is
        /// in this list.
        /// </summary>
        public List<string> SortByTagItems { get; set; }

        public string SortByTagSelectedItem { get; set; }

        public bool SortBySelectChecked { get; set; }

        public bool SortByTagEnabled { get; set; }

        public bool CovsSelChecked { get; set; }


        /// <summary>
        /// SortByTagItems is created empty so callers can add items without a null check.
        /// SaveEnabled and ApplyNowEnabled start false.
        /// </summary>
        public FilterDlgModel(IXm8State state, bool enableOpenButton)
        {
            State           = state;
            OpenEnabled     = enableOpenButton;
            SortByTagItems  = new List<string>();
        }
    }
}
