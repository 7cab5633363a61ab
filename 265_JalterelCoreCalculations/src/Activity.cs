namespace Jalterel.Core.Calculations {
	public static class Activity {

        #region members

        /// <summary>
        /// Only the seven single-character codes checked here count as standard; comparison is
        /// ordinal and case-sensitive, so "r" and null are not standard.
        /// </summary>
        public static bool IsStandard(string act)
        {
            return (act == "-" ||
                act == "+" ||
                act == "R" ||
                act == "&" ||
                act == "F" ||
                act == "M" ||
                act == "I");
        }


		/// <summary>
		/// An activity is part of itself; "+" also covers "M" and "I", and "&amp;" covers those
		/// plus "-" and "+". No other code covers another.
		/// </summary>
		public static bool IsPartOf(string compareToAct,string act) {
			if(compareToAct == act)
				return(true);

			if(compareToAct == "+")
				return(act == "M" || act == "I");

			if(compareToAct == "&")
				return(act == "M" || act == "I" || act == "-" || act == "+");

			return(false);
		}


        /// <summary>
        /// Legal currently means exactly the standard set.
        /// </summary>
        public static bool IsLegal(string act)
        {
            return (IsStandard(act));
        }

        /// <summary>
        /// activities that can depreciate
        /// </summary>
        public static bool CanDepreciate(string act)
        {
            // Every code except "R" can depreciate, including null and unknown codes.
            return act != "R";
        }


        /// <summary>
        /// Any activities that have the replace function
        /// </summary>
        public static bool HasReplace(string act)
        {
            return (act == "+" || act == "&");
        }

        /// <summary>
        /// Any activities that have the remove function
        /// </summary>
        public static bool HasRemove(string act)
        {
            return (act == "-" || act == "&");
        }

        /// <summary>
        /// if the excess tax field is not "N" then these are the activities that should be in RCV
        /// </summary>
        public static string TaxableActivityWhenExcessTaxed(string act)
        {

            // Both "&" and "+" map to "+", so callers see one replace code in RCV.
            if(act == "&" || act == "+")
            {
                return "+";
            }
            if(act == "M")
            {
                return "M";
            }

            // Any other activity, including null, has no taxable activity.
            return null;
        }
        #endregion
    }

}//namespace
