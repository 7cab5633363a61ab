namespace Shared.Project
{
    using System.Collections.Generic;
    using System.Linq;
    using Shared.Data;
    using Jalterel.Core.Pricelist;
    using Ixrerio.Interface.ITables;
    using global::Xm8Operations;

    /// <summary>
    /// Lists the user's macros for selection, loaded once when the model is built.
    /// </summary>
    public class ChooseMacroListModel
    {
        private List<MacroSelectionItem> _userMacroCodesAndDescriptions;

        public IXm8ItemEntryOperations Xm8ItemEntryOps { get; private set; }

        public ChooseMacroListModel(IXm8ItemEntryOperations xm8ItemOps)
        {
            Xm8ItemEntryOps = xm8ItemOps;

            // The list is not refreshed after construction, so macros added later are not shown
            // until a new model is created.
            // The built macro operations take Core.Data's label filters and list the line-item macros of all
            // of them (the mobile AllItems, Albums and Macros filters have no counterpart).
            _userMacroCodesAndDescriptions = Xm8ItemEntryOps.GetLineItemsMacroSelectionItems(Xm8ItemEntryOps.UserMacroInstance, Xm8ItemEntryOps.Xid, Core.Data.LabelFilters.All).ToList();
        }

        private List<MacroSelectionItem> UserMacroCodesAndDescriptions => _userMacroCodesAndDescriptions;

        public string TitleForHeader
        {
            get
            {
                string userName = GlobalXm8StateWrapper.Xm8State.UserRecord.Name;
                string userIdLogin = GlobalXm8StateWrapper.Xm8State.UserRecord.UserDoc.XidLogin;

                // Falls back to the login ID when the user has no name.
                return string.IsNullOrEmpty(userName) ? userIdLogin : userName;
            }
        }

        public int UserMacroCount
        {
            get { return _userMacroCodesAndDescriptions.Count; }
        }

        /// <summary>
        /// The index must be within 0 to UserMacroCount - 1, or the list indexer throws.
        /// </summary>
        public string GetUserMacroText(int index)
        {
            var macroSelectionItem = _userMacroCodesAndDescriptions[index];
            var codeName = macroSelectionItem.Name;
            var desc = macroSelectionItem.Desc;

            // The description is preferred, with the macro code used when the description is
            // empty.
            return string.IsNullOrEmpty(desc) ? codeName : desc;
        }

        public string GetUserMacroCode(int index)
        {
            return _userMacroCodesAndDescriptions[index].Name;
        }
    }
}
