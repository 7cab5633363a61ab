/*
 * Wraps one labor minimum into a single view object, reading it from either an estimate's embedded
 * price list (MinimumDoc) or a loaded price list (PlMinimumDoc). Each constructor copies the
 * document's fields once. After that, only BaseAmount, AdjustedValue and Apply change, and only
 * when the owning model writes them. Display strings are built on demand through the shared
 * Translator, keyed by category and selector, with the non-English flag the caller passed in. A
 * shortened description, with its trailing labor-minimum wording removed, is computed once at
 * construction.
 */
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Project
{
    public class LaborMinimumItem
    {
        /// <summary>
        /// These are the suffixes GetTruncatedDescription strips, and the translator's culture
        /// decides which spelling applies.
        /// </summary>
        const string LaborMinimum = "labor minimum";
        const string LaborMinimumNonUS = "labour minimum";
        const string LaborMin = "labor min";
        const string LaborMinNonUS = "labour min";

        /// <summary>
        /// Joins category and selector with one space, so category "DRY" and selector "LAB" give
        /// the Code "DRY LAB", the key the model uses to stop the same minimum being added twice.
        /// </summary>
        const string CodeTemplate = "{0} {1}";

        double _baseAmount = 0.0;
        double _adjustedValue = 0;
        Translator _translator = null;
        bool _nonEnglishBased = false;
        readonly string _selector =  string.Empty;
        readonly string _description = string.Empty;
        readonly string _truncatedDescription = string.Empty;
        readonly string _category = string.Empty;
        bool _opable = true;
        bool _taxable = true;
        int _phaseId = -1;
        int _id = -1;
        /// <summary>
        /// True for items built from the estimate's own minimums; the price-list constructor sets
        /// it false.
        /// </summary>
        bool _isEstimateMinimum = true;

        public LaborMinimumItem(MinimumDoc estMinimum, Translator translator, bool nonEnglishBased)
        {
            // The translator must be assigned before GetTruncatedDescription runs below, because
            // that method reads the translator's culture.
            _translator = translator;

            _baseAmount = estMinimum.Amount;
            _selector = estMinimum.Selector;
            _category = estMinimum.Category;
            _description = estMinimum.Description;
            _truncatedDescription = GetTruncatedDescription(_description);
            _opable = estMinimum.OPable;
            _taxable = estMinimum.Taxable;
            _phaseId = estMinimum.PhaseID;
            _id = estMinimum.ID;
            _nonEnglishBased = nonEnglishBased;

            // Only the estimate constructor copies Apply, so items built from the price list keep
            // the default false.
            Apply = estMinimum.Apply;
        }

        public LaborMinimumItem(PlMinimumDoc plMinimum, Translator translator, bool nonEnglishBased)
        {
            _translator = translator;

            _baseAmount = plMinimum.Amount;
            _selector = plMinimum.Selector;
            _category = plMinimum.Category;
            _description = plMinimum.Description;
            _truncatedDescription = GetTruncatedDescription(_description);
            _opable = plMinimum.OPable;
            _taxable = plMinimum.Taxable;
            _phaseId = plMinimum.PhaseID;
            _id = plMinimum.ID;
            _nonEnglishBased = nonEnglishBased;
            _isEstimateMinimum = false;
        }

        public double  BaseAmount { get => _baseAmount;
            set => _baseAmount = value;
        }

        public double  AdjustedValue { get => _adjustedValue;
            set => _adjustedValue = value;
        }

        public int  ID => _id;
        /// <summary>
        /// Unlike Code, this uses the translated category and selector, so it is for showing to the
        /// user and not for matching.
        /// </summary>
        public string  DisplayCode => string.Format(CodeTemplate, _translator.CatCodeToDisplay(_category, _nonEnglishBased), _translator.SelCodeToDisplay(_category, _selector, _nonEnglishBased));
        public string  Code => string.Format(CodeTemplate, _category, _selector);
        public string  Description => _description;
        public string  TruncatedDescription => GetTranslatedTruncatedDescription();
        public string  TranslatedDescription => GetTranslatedDescription();
        public string  Category => _category;
        public string  TranslatedCategory => GetTranslatedCategory();
        public string  Selector => _selector;
        public string  TranslatedSelector => GetTranslatedSelector();
        public bool  OPable => _opable;
        public bool  Taxable => _taxable;
        public int  PhaseID => _phaseId;

        public bool  IsEstimateMinimum => _isEstimateMinimum;

// Whether or not a minimum should be applie to the estimate
        public  bool  Apply { get; set; }


        /// <summary>
        /// Removes a trailing "labor minimum" or else "labor min" (or the non-US spellings),
        /// together with the one character before it. For example, "Drywall labor minimum" finds
        /// the suffix at index 8, subtracts one to get 7, and Substring(0, 7) returns "Drywall". A
        /// description ending in neither suffix comes back unchanged, and the description must not
        /// be null.
        /// </summary>
        private string GetTruncatedDescription(string description)
        {
            // Get the unadjusted minimum description
            string laborMin = _translator.IsCultureDerivedNonUS ? LaborMinimumNonUS : LaborMinimum;

            string laborMinAbbrev = _translator.IsCultureDerivedNonUS ? LaborMinNonUS : LaborMin;

            string desc = description;
            if (description.EndsWith(laborMin))
            {
                // The -1 drops the preceding separator. If the description is only the suffix,
                // the result is empty.
                desc = description.Substring(0, System.Math.Max(0, description.LastIndexOf(laborMin) - 1));
            }
            else if (description.EndsWith(laborMinAbbrev))
            {
                desc = description.Substring(0, System.Math.Max(0, description.LastIndexOf(laborMinAbbrev) - 1));
            }

            return desc;
        }

        private string GetTranslatedTruncatedDescription()
        {
            // Sends the shortened text through the same translator call that
            // GetTranslatedDescription uses for the full text.
            return _translator.ItemDescToDisplay(_category, _selector, _truncatedDescription, _nonEnglishBased);
        }

        private string GetTranslatedDescription()
        {
            return _translator.ItemDescToDisplay(_category, _selector, _description, _nonEnglishBased);
        }

        private string GetTranslatedSelector()
        {
            return _translator.SelCodeToDisplay(_category, _selector, _nonEnglishBased);
        }

        private string GetTranslatedCategory()
        {
            // A non-English-based price list shows it as stored, as the translator's other display overloads do.
            return _nonEnglishBased ? _selector : _translator.CatDescToDisplay(_category, _selector);
        }
    }
}
