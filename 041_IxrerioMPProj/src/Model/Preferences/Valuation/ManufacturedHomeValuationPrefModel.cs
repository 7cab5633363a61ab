/*
 * Ties the base valuation model to ValuationType.ManufacturedHome and its change-flags type. The
 * class declares no settings of its own, so all of its state and behavior comes from the base
 * class.
 */
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.PLDoc;
using Core.Data.Enums;
using GalaSoft.MvvmLight;
using Ixrerio.Busi;
using Core.MP.XactNet;
using Core.Data.Res;
using Ixrerio.Data.Res;
using static Core.Data.PreferenceChanges;

namespace Ixrerio.MP.Proj.Model.Preferences.Valuation
{
    public class ManufacturedHomeValuationPrefModel : ValuationModelBase<ManufacturedHomeValuationChangeFlags>
    {
        public ManufacturedHomeValuationPrefModel(bool isReadOnly, bool IsSystem, IXm8State xm8state, XTSettingsDoc xtSettings, ManufacturedHomeValuationChangeFlags changeFlags)
            : base(isReadOnly, IsSystem, xm8state, xtSettings, ValuationType.ManufacturedHome, changeFlags) { }
    }
}
