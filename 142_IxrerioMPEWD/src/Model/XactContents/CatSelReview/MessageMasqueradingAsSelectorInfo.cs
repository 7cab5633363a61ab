using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview
{
    /// <summary>
    /// This information is presented to the EWD -> Collaboration -> Add Attchment dialog as additional data.
    /// </summary>
    public class MessageMasqueradingAsSelectorInfo : SelectorInfo
    {
        /// <summary>
        /// Constructs an instance of the MessageMasqueradingAsSelectorInfo.
        /// </summary>
        /// <param name="displaySelector">The string displayed in the listing.</param>
        /// <param name="description">The second string displayed in the listing.</param>
        /// <param name="unitPrice">The numerical informational datum.</param>
        public MessageMasqueradingAsSelectorInfo(string displaySelector, string description, double unitPrice)
            :
            base(displaySelector, description, unitPrice)
        { }

        /// <summary>
        /// The same as the constructor above, with a category passed to the base SelectorInfo as
        /// well.
        /// </summary>
        public MessageMasqueradingAsSelectorInfo(string category, string displaySelector, string description, double unitPrice)
            :
            base(category, displaySelector, description, unitPrice)
        { }
    }
}
