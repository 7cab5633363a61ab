/*
 * Builds the activity-factoring part of a global estimate change. On construction it creates one
 * ActFactoring entry per legal activity except "&", each defaulting to Increase by 0, and stores
 * that list in the GlobalEstChangesReturn. Each entry is wrapped in a GECD_ActivityModel and
 * presenter kept in a slot keyed by activity code. The view edits those presenters.
 * FillGlobalEstChangesReturn then walks the same list, finds each entry's presenter by translating
 * its display symbol back to a code, flags any difference and copies the edited values back into
 * the entry.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.GlobalChanges.Presenter;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class FactoringModel : IModel
    {
        internal Action<string> OnPropertyChange;

        readonly IXm8State _xm8State;
        readonly GlobalEstChangesReturn _ret;
        bool _isVisible;
        internal GECD_ActivityPresenter ActPresenter1 { get; private set; }
        internal GECD_ActivityPresenter ActPresenter2 { get; private set; }
        internal GECD_ActivityPresenter ActPresenter3 { get; private set; }
        internal GECD_ActivityPresenter ActPresenter4 { get; private set; }
        internal GECD_ActivityPresenter ActPresenter5 { get; private set; }
        internal GECD_ActivityPresenter ActPresenter6 { get; private set; }


        public FactoringModel(IXm8State xm8State, GlobalEstChangesReturn ret)
        {
            _xm8State = xm8State;
            _ret = ret;
            Init();
        }

        internal bool IsVisible
		{
			get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnChange("IsVisible");
            }
		}

        void Init()
        {
            var activities = Act.LegalActivityList;
            var _acts = new List<ActFactoring>(activities.Length);
            for (int i = 0; i < activities.Length; i++)
            {
                var actCode = activities[i].Act;
                // The "&" activity is left out of factoring.
                if (actCode != "&")
                {
                    // Symbol and description are stored in display form, so the fill step must
                    // translate the symbol back to a code to find the presenter.
                    var act = new ActFactoring
                    {
                        Symbol = _xm8State.Translator.ActCodeToDisplay(actCode),
                        Description = _xm8State.Translator.ActDescToDisplay(actCode, activities[i].Desc),
                        Action = ActFactoring.ActionType.Increase,
                        FactorBy = 0
                    };
                    _acts.Add(act);
                    InitControlFromSymbol(act, actCode);
                }
            }
            // The fill step iterates this same list of entries.
            _ret.ActFactoringItems = _acts;
        }
        void InitControlFromSymbol(ActFactoring act, string actCode)
        {
            var model = new GECD_ActivityModel();
            model.FillFromActFactoring(act);
            var presenter = new GECD_ActivityPresenter(model);
            // A later activity with the same code replaces the earlier presenter in its slot.
            switch (actCode)
            {
                case ("+"):
                    ActPresenter1 = presenter;
                    break;
                case "-":
                    ActPresenter2 = presenter;
                    break;
                case "R":
                    ActPresenter3 = presenter;
                    break;
                case "F":
                    ActPresenter4 = presenter;
                    break;
                case "M":
                    ActPresenter5 = presenter;
                    break;
                case "I":
                    ActPresenter6 = presenter;
                    break;
                default:
                    break;
            }
        }
        GECD_ActivityPresenter GetControlFromSymbol(string actCode)
        {
            switch (actCode)
            {
                case ("+"):
                    return ActPresenter1;
                case "-":
                    return ActPresenter2;
                case "R":
                    return ActPresenter3;
                case "F":
                    return ActPresenter4;
                case "M":
                    return ActPresenter5;
                case "I":
                    return ActPresenter6;
            }
            // Codes without a slot yield null.
            return null;
        }
        void OnChange(string propName)
        {
            Action<string> handler = OnPropertyChange;
            if (handler != null) handler(propName);
        }
        internal void FillGlobalEstChangesReturn()
        {
            int length = _ret.ActFactoringItems.Count;
            for (int i = 0; i < length; i++)
            {
                var actFactoring = _ret.ActFactoringItems[i];

                // Every entry must translate back to one of the six slotted codes, because the
                // presenter found is used without a null check.
                var actPresenter = GetControlFromSymbol(_xm8State.Translator.ActCodeFromDisplay(actFactoring.Symbol));
                // The comparison comes before copying, because after FillActFactoring the entry
                // matches the presenter. FactorChanged is only ever set to true here, so one
                // differing entry is enough and this method never clears it.
                if (actFactoring.Action != actPresenter.Action || actFactoring.FactorBy != actPresenter.FactorBy)
                    _ret.FactorChanged = true;

                actPresenter.FillActFactoring(actFactoring);
            }
        }
    }
}
