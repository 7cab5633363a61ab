/*
 * A plain holder for percentage settings: a numeric value, a PercentageType and the names of two
 * tokens, with no checks on any of them.
 */
namespace Core.Rpt.Data
    {
    //************************************************************************
    public class PercentageOptions
        {
        //********************************************************************
        private double _percentage;
        private PercentageType _type;
        /// <summary>
        /// Token names start as empty strings rather than null, so callers can read Length without
        /// a null check.
        /// </summary>
        private string _tokenOne = "";
        private string _tokenTwo = "";

        //********************************************************************
        public string TokenOne
            {
            get
                {
                return _tokenOne;
                }
            set
                {
                _tokenOne = value;
                }
            }

        //********************************************************************
        public string TokenTwo
            {
            get
                {
                return _tokenTwo;
                }
            set
                {
                _tokenTwo = value;
                }
            }

        //********************************************************************
        public double Percentage
            {
            get
                {
                return _percentage;
                }
            set
                {
                _percentage = value;
                }
            }

        //********************************************************************
        public PercentageType Type
            {
            get
                {
                return _type;
                }
            set
                {
                _type = value;
                }
            }
        }
    }
