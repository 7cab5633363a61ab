/*
 * Holds a component item's division, code, description, category, unit and unit cost. GetDispCodes
 * turns these into display strings through a Translator. It returns the display category, a
 * selection code made from the display code with any leading category text removed, and the
 * display description.
 */
using Core.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
    public class CompItemData
    {
        private string _div;
        private string _code;
        private string _desc;
        private string _cat;
        private string _unit;
        private double _unitCost;

        public string Div
        {
            get { return _div; }
            set { _div = value; }
        }

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public string Description
        {
            get { return _desc; }
            set { _desc = value; }
        }

        public string Cat
        {
            get { return _cat; }
            set { _cat = value; }
        }

        /// <summary>
        /// Always returns "+"; there is no backing field or setter.
        /// </summary>
        public string Act
        {
            get { return "+"; }
        }

        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        public double UnitCost
        {
            get { return _unitCost; }
            set { _unitCost = value; }
        }

        /// <summary>
        /// With a null or empty code, all three outputs are empty strings and false is returned
        /// without calling the translator.
        /// </summary>
        public bool GetDispCodes(Translator translator, out string dispCat, out string dispSel, out string dispDesc)
        {
            if (string.IsNullOrEmpty(_code))
            {
                dispCat = string.Empty;
                dispSel = string.Empty;
                dispDesc = string.Empty;
                return false;
            }
            dispDesc = translator.CmpDescToDisplay(_div, _code, _desc);
            var dispCode = translator.CmpCodeToDisplay(_div, _code);
            if (string.IsNullOrEmpty(_cat))
            {
               // With no category, the division's default category for component items is shown,
               // and the whole display code becomes the selection.
               dispCat = translator.CatCodeToDisplay(DivType.GetDefCatForCmpItems(_div));
                dispSel = dispCode;
            }
            else
            {
                dispCat = translator.CatCodeToDisplay(_cat);
                // Example: dispCat "AB" and dispCode "AB12" give dispSel "12". A code that does
                // not begin with the category is kept whole. An empty dispCat matches, and
                // Remove(0, 0) leaves the code unchanged. StartsWith here uses culture-sensitive
                // comparison.
                if (dispCode.StartsWith(dispCat))
                {
                    dispSel = dispCode.Remove(0, dispCat.Length);
                }
                else
                {
                    dispSel = dispCode;
                }
            }
            return true;
        }

        public CompItemData(string div, string code, string desc, string cat, string unit, double unitCost)
        {
            _div = div;
            _code = code;
            _desc = desc;
            _cat = cat;
            _unit = unit;
            _unitCost = unitCost;
        }

    }
}
