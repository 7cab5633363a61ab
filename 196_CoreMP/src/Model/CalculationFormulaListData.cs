/*
 * Unchangeable entry for the formula list, holding a formula's name as Formula along with the
 * description and info text given to the constructor.
 */
using System;

namespace Core.MP.Model
{
    public class CalculationFormulaListData
    {
        private readonly String _formula;
        private readonly String _desc;
        private readonly String _info;

        public CalculationFormulaListData(string formula, string desc, string info)
        {
            _formula = formula;
            _desc = desc;
            _info = info;
        }

        public String Formula
        {
            get { return _formula; }
        }

        public String Desc
        {
            get { return _desc; }
        }

        public String Info
        {
            get { return _info; }
        }
    }
}
