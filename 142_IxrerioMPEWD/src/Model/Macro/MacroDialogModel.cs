/*
 * Adapts a MacroDoc for editing in a dialog. Name and Description are converted between the stored
 * code and description and their display text by the Xm8State translator of the supplied EDPL. The
 * four category flags read and write the document directly. The constructor creates an empty
 * MacroDoc when none is passed, starts the result at Cancel and records the document's read-only
 * flag once.
 */
using Core.MP.Model;

using Ixrerio.Busi.EDPL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model.Macro
{
    public class MacroDialogModel : Core.Sys.IModel
    {
        #region Properties

        public string Name
        {
            get { return EstDataPriceList.ED.Xm8State.Translator.MacroCodeToDisplay(MacroDoc.Code); }
            // Writing Name replaces MacroDoc.Code, and both Description accessors pass that code
            // to the translator, so setting Name also changes how Description is read and written.
            set { MacroDoc.Code = EstDataPriceList.ED.Xm8State.Translator.MacroCodeFromDisplay(value); }
        }

        public string Description
        {
            get { return EstDataPriceList.ED.Xm8State.Translator.MacroDescToDisplay(MacroDoc.Code, MacroDoc.Desc); }
            // The current Code is used to convert the text, so when both values change, set Name
            // before Description.
            set { MacroDoc.Desc = EstDataPriceList.ED.Xm8State.Translator.MacroDescFromDisplay(MacroDoc.Code, value);; }
        }

        /// <summary>
        /// The constructor starts it at Cancel, so a dialog closed without setting it reports
        /// Cancel.
        /// </summary>
        public Result DialogResult { get; internal set; }

        internal MacroDoc MacroDoc { get; set; }

        internal EDPL EstDataPriceList { get; private set; }

        internal string ProfileCode { get; private set; }

        /// <summary>
        /// Copied from MacroDoc.ReadOnly only in the constructor; later changes to the document's
        /// flag are not reflected here.
        /// </summary>
        internal bool IsReadOnly { get; private set; }

        #region AppliedTo Category options
        public bool LaborChecked
        {
            get { return MacroDoc.CatLabor; }
            set { MacroDoc.CatLabor = value; }
        }

        public bool MaterialsChecked
        {
            get { return MacroDoc.CatMaterials; }
            set { MacroDoc.CatMaterials = value; }
        }

        public bool EquipmentChecked
        {
            get { return MacroDoc.CatEquipment; }
            set { MacroDoc.CatEquipment = value; }
        }

        public bool OtherChecked
        {
            get { return MacroDoc.CatOther; }
            set { MacroDoc.CatOther = value; }
        }
        #endregion

        #endregion

        #region Constructors

        public MacroDialogModel(EDPL edpl, MacroDoc doc)
        {
            // edpl is dereferenced at once, so it must not be null.
            ProfileCode = edpl.ED.Xm8State.ProfileCode;
            EstDataPriceList = edpl;

            // A null doc means a new macro, so a fresh MacroDoc is edited instead.
            if(doc == null)
            {
                MacroDoc = new MacroDoc();
            }
            else
            {
                MacroDoc = doc;
            }
            DialogResult = Result.Cancel;
            
            IsReadOnly = MacroDoc.ReadOnly;
        }

        #endregion
    }
}
