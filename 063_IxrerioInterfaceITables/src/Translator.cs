using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Interface.ITables
{
    // The sketch's translator too (item names in the sketch's price-list pickers): the base class holds
    // ItemDescToDisplay, Culture and SetCulture.
    public class Translator : Core.Interface.ITables.Translator, Sketch.Interface.ISketchTranslator
    {
        /*****************************
         * Methods Specific to IXRERIO.
         *****************************/

        #region Translator Methods

        public Translator(ICoreState coreState) : base(coreState.CoreTables.GlobalData)
        {
        }

        public Translator(Core.Interface.ITables.Translator peer) : base(peer)
        {
        }

        /// <summary>
        /// Translate a EldaVio name from the database format to what the user expects.
        /// </summary>
        public               string  IHEldaVioRealToDisp(string str, string profileCode)
        {
            // Null input is returned as it is and never reaches the table build.
            if (_noTranslate || str == null)
                return str;

            return DataDisplayHashTables.EldaVioRealToDisp(_ddht, str, profileCode);
        }

        /// <summary>
        /// Translate a EldaVio name to the database format from what the user expects.
        /// </summary>
        public               string  IHEldaVioDispToReal(string disp, string profileCode)
        {
            if (_noTranslate || disp == null)
                return disp;

            return DataDisplayHashTables.EldaVioDispToReal(_ddht, disp, profileCode);
        }

        /// <summary>
        /// Only these two codes are known; any other code, including null, becomes an empty string.
        /// </summary>
        public static        string  RoofMeasurementCodeToDisplay(string code)
        {
            if (code == "EagleView")
                return RS.NAME_EAGLEVIEW;
            if (code == "Pictometry")
                return RS.NAME_GEO_ESTIMATOR;

            return string.Empty;

        }

        /// <summary>
        /// This is the reverse of RoofMeasurementCodeToDisplay and works only for those two display
        /// names; anything else gives an empty string.
        /// </summary>
        public static        string  RoofMeasurementCodeFromDisplay(string display)
        {
            if (display == RS.NAME_EAGLEVIEW)
                return "EagleView";
            if (display == RS.NAME_GEO_ESTIMATOR)
                return "Pictometry";

            return string.Empty;
        }
        #endregion
    }
}
