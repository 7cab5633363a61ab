/*
 * Wraps a labor minimum record taken from either an estimate document or a PL document. It copies
 * the amount, codes, flags and description at construction, then answers display queries through
 * the supplied Translator. Code and Description come straight from the copied fields, while
 * DisplayCode and the Translated properties call the translator on every read, so no translated
 * text is cached. A shortened description, with any trailing labor minimum wording removed, is
 * worked out once in the constructor and is only translated when read.
 */
using System;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Shared.Project
{
    public class LaborMinimumItem
    {
        /// <summary>
        /// Suffixes stripped by GetTruncatedDescription; the NonUS spellings are chosen when the
        /// translator reports a non-US culture.
        /// </summary>
        private const string LaborMinimum = "labor minimum";
        private const string LaborMinimumNonUS = "labour minimum";

        private const string LaborMin = "labor min";
        private const string LaborMinNonUS = "labour min";

        private const string CodeTemplate = "{0} {1}";

        private double _baseAmount;
        /// <summary>
        /// Starts at zero and is only changed through AdjustedValue; neither constructor sets it.
        /// </summary>
        private double _adjustedValue;

        private readonly string _selector = string.Empty;

        private readonly string _description = string.Empty;

        private readonly string _truncatedDescription = string.Empty;

        private readonly string _category = string.Empty;

        private bool _opable = true;

        private bool _taxable = true;

        private int _phaseId = -1;

        private Translator _translator;

        private int _id = -1;

        private bool _isEstimateMinimum = true;

        private bool _nonEnglishBased = false;

        public LaborMinimumItem(MinimumDoc estMinimum, Translator translator, bool nonEnglishBased)
        {
            _translator = translator;

            _baseAmount = estMinimum.Amount;

            _selector = estMinimum.Selector;

            _category = estMinimum.Category;

            _description = estMinimum.Description;

            // Calls into _translator, so it must stay after the translator is assigned at the top;
            // the result is computed once here and never refreshed.
            _truncatedDescription = GetTruncatedDescription(_description);

            _opable = estMinimum.OPable;

            _taxable = estMinimum.Taxable;

            _phaseId = estMinimum.PhaseID;

            _id = estMinimum.ID;

            _nonEnglishBased = nonEnglishBased;

            // Only this estimate constructor copies Apply; items built from a PL document keep
            // Apply at its default of false until it is set.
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

            // Marks the item as coming from a PL document; the estimate constructor leaves the
            // field at its initial true.
            _isEstimateMinimum = false;
        }

        public double BaseAmount
        {
            get
            {
                return _baseAmount;
            }
            set
            {
                _baseAmount = value;
            }
        }

        public double AdjustedValue
        {
            get
            {
                return _adjustedValue;
            }
            set
            {
                _adjustedValue =value;
            }
        }

        public int ID
        {
            get
            {
                return _id;
            }
        }

        public string DisplayCode
        {
            get
            {
                // Both parts go through the translator and are joined by a single space, matching
                // Code's layout with display text in place of raw codes.
                return string.Format(CodeTemplate, 
                    _translator.CatCodeToDisplay(_category, _nonEnglishBased), 
                    _translator.SelCodeToDisplay(_category, _selector, _nonEnglishBased));
            }
        }

        public string Code
        {
        
            get
            {
                // Raw codes with no translation, so category "X" and selector "Y" give "X Y".
                return string.Format(CodeTemplate,
                    _category,
                    _selector
                );
            }
        }
        
        public string Description
        {
            get
            {
                return _description;
            }
        }

        public string TruncatedDescription
        {
            get
            {
                return GetTranslatedTruncatedDescription();
            }
        }

        public string TranslatedDescription
        {
            get
            {
                return GetTranslatedDescription();
            }
        }

        public string Category
        {
            get
            {
                return _category;
            }
        }

        public string TranslatedCategory
        {
            get
            {
                return GetTranslatedCategory();
            }
        }

        public string Selector
        {
            get
            {
                return _selector;
            }
        }

        public string TranslatedSelector
        {
            get
            {
                return GetTranslatedSelector();
            }
        }

        public bool OPable
        {
            get
            {
                return _opable;
            }
        }

        public bool Taxable
        {
            get
            {
                return _taxable;
            }
        }

        public int PhaseID
        {
            get
            {
                return _phaseId;
            }
        }

        public bool IsEstimateMinimum
        {
            get
            {
                return _isEstimateMinimum;
            }
        }
        public bool Apply { get; set; }

        private string GetTruncatedDescription(string description)
        {
            // The suffix spelling follows the translator's culture, not the nonEnglishBased flag
            // passed to the constructor, and the EndsWith match is case-sensitive.
            var minimumText = _translator.IsCultureDerivedNonUS ? LaborMinimumNonUS : LaborMinimum;
            var minText = _translator.IsCultureDerivedNonUS ? LaborMinNonUS : LaborMin;

            var truncatedDescription = description;

            // For "Door labor minimum", LastIndexOf returns 5, so Substring(0, 4) returns "Door";
            // a description ending in neither suffix is returned unchanged.
            if (description.EndsWith(minimumText))
            {
                // The "- 1" drops the separator before the suffix; a description that is exactly
                // the suffix gives an empty result.
                truncatedDescription = description.Substring(0, Math.Max(0, description.LastIndexOf(minimumText) - 1));
            }
            else if (description.EndsWith(minText))
            {
                truncatedDescription = description.Substring(0, Math.Max(0, description.LastIndexOf(minText) - 1));
            }
            return truncatedDescription;
        }

        private string GetTranslatedTruncatedDescription()
        {
            // Passes the stored truncated text rather than recomputing it, together with the
            // category and selector codes.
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
            // Uses CatDescToDisplay with the selector as well, unlike DisplayCode, which shows the
            // category through CatCodeToDisplay.
            return _translator.CatDescToDisplay(_category, _selector, _nonEnglishBased);
        }
    }
}
