/*
 * Container element that holds a list of additional-information history entries under one fixed
 * tag. It can be built standalone, as a child of a parent document, or as a copy of another
 * container.
 */
using Core.Sys;

namespace Core.Data.SollaTro
{
    public partial class AdditionalInfoHistoryDoc : XactDocContainer<AdditionalInfoHistoryEntryDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADDITIONAL_INFO_HISTORY");

        public AdditionalInfoHistoryDoc()
            : base(TAG_NAME)
        {
        }

        public AdditionalInfoHistoryDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public AdditionalInfoHistoryDoc([NotNull] AdditionalInfoHistoryDoc peer)
            : base(peer)
        {
        }

        #region Overrides of XDoc

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        #endregion

        /// <summary>
        /// Typed overload, so only another history container can be assigned here; the base class
        /// does the copying.
        /// </summary>
        public void Assign([NotNull] AdditionalInfoHistoryDoc peer)
        {
            base.Assign(peer);
        }
    }
}
