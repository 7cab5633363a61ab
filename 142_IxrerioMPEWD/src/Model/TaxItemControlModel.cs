/*
 * Holds four preformatted strings for one tax line, set once in the constructor and read-only
 * afterwards.
 */
namespace Ixrerio.MP.EWD.Model
{
    ///<summary>
    /// Wrapper for display of a Tax Item.
    ///</summary>
    public class TaxItemControlModel
    {
        /// <summary>
        /// The base amount is the second argument and the tax value is the fourth.
        /// </summary>
        public TaxItemControlModel(string TaxType, string baseAmt, string percent, string taxValue)
        {            
            TaxTypeText = TaxType;
            TaxValueText = taxValue;
            TaxBaseText = baseAmt;
            TaxPercentText = percent;
        }

        public string TaxTypeText { get; private set; }
        
        public string TaxValueText { get; private set; }
        
        public string TaxBaseText { get; private set; }

        public string TaxPercentText { get; private set; }
    }
}
