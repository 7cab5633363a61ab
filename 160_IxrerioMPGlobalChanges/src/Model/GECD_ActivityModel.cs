/*
 * Holds one activity's factoring values for editing and keeps the factor in bounds: a decrease may
 * not exceed 100 and an increase may not go below -100. Every property setter raises
 * OnPropertyChange. FillFromActFactoring loads values from an ActFactoring, and FillActFactoring
 * writes them back out.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class GECD_ActivityModel : IModel
    {
        internal Action<string> OnPropertyChange;
        string _symbol;
        string _activity;
        ActFactoring.ActionType _actAction;
        double _factorBy;
        public GECD_ActivityModel()
        {
        }
        public string Symbol
        {
            get
            {
                return _symbol;
            }
            set
            {
                _symbol = value;
                OnChange("Symbol");
            }
        }
        public string Activity
        {
            get
            {
                return _activity;
            }
            set
            {
                _activity = value;
                OnChange("Activity");
            }
        }
        public ActFactoring.ActionType Action
        {
            get
            {
                return _actAction;
            }
            set
            {
                _actAction = value;
                // Switching the action can make the current factor invalid; for example, changing
                // to Decrease while FactorBy is 150 resets it to 100.
                if (!ValidateDecreaseFactor())
                    ReseteDecreaseFactor();
                OnChange("Action");
            }
        }
        public double FactorBy
        {
            get
            {
                return _factorBy;
            }
            set
            {
                _factorBy = value;
                // The raw value is announced first. If it is out of range, the reset assigns
                // FactorBy again and announces the clamped value; that second pass validates, so
                // the recursion stops there.
                OnChange("FactorBy");
                if (!ValidateDecreaseFactor())
                    ReseteDecreaseFactor();
            }
        }
        private void OnChange(string propName)
        {
            Action<string> handler = OnPropertyChange;
            if (handler != null) handler(propName);
        }

        bool ValidateDecreaseFactor()
        {
            // The value is out of range only for Decrease above 100 or Increase below -100; any
            // other action passes.
            return ((Action != ActFactoring.ActionType.Decrease || SysMath.CompareDoubles(FactorBy, 100) <= 0) && (Action != ActFactoring.ActionType.Increase || SysMath.CompareDoubles(FactorBy, -100) >= 0));
        }
        void ReseteDecreaseFactor()
        {
            switch (Action)
            {
                case ActFactoring.ActionType.Decrease:
                    FactorBy = 100;
                    break;
                case ActFactoring.ActionType.Increase:
                    FactorBy = -100;
                    break;
            }
        }
        public void FillFromActFactoring(ActFactoring act)
        {
            Symbol = act.Symbol;
            Activity = act.Description;
            // Action is set before FactorBy so the incoming factor is checked against the new
            // action rather than the previous one.
            Action = act.Action;
            FactorBy = act.FactorBy;
        }
        public void FillActFactoring(ActFactoring act)
        {
            act.Symbol = Symbol;
            act.Description = Activity;
            act.Action = Action;
            act.FactorBy = FactorBy;
        }
    }
}
