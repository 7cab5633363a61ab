/*
 * Presents two nullable yes/no answers from AdminInfoConstructionModel as pairs of opposite bools
 * for radio-button pairs. Each "Over" setter stores the answer, saves the model at once and raises
 * change notifications for both members of its pair, and each "Under" setter delegates to its
 * partner with the value inverted. An unanswered (null) value reads false from both members, so
 * neither radio button is checked. The Set methods map a three-state choice onto these setters,
 * and SaveData and ReloadData pass straight through to the model.
 */
using System.Collections.Generic;
using System.Linq;

using Core.Sys;

using Ixrerio.MP.EWD.Model.AdminInfo;

namespace Ixrerio.MP.EWD.Presenter.AdminInfo
{
    /// <summary>
    /// This class will be used to control the access to the constuction information from the
    /// View class AdminInfoConstructionView
    /// </summary>
    public class AdminInfoConstructionPresenter : Presenter<AdminInfoConstructionModel>, IInspectionPresenter
    {
        #region Enums
        /// <summary>
        /// Three-state choice taken by the Set methods; Unanswered leaves the stored answer as it
        /// is.
        /// </summary>
        public enum RBChoicesState
        {
            Unanswered,
            Yes,
            No
        }
        #endregion

        #region private Members
        bool _isReadOnly;
        bool _cDMViewIsVisible;
        #endregion

        #region Properties

        public bool MayLastOver30Days
        {
            get { return _model.MayLastOver30Days.GetValueOrDefault(false); }
            set
            {
                // Skips the write only when a value is stored and equals the new one; a null value
                // never matches, so a first answer of false is still saved even though the getter
                // already reported false.
                if(_model.MayLastOver30Days == value && _model.MayLastOver30Days.HasValue) return;
                _model.MayLastOver30Days = value;
                // The model is saved on every real change, and both bools of the pair are notified
                // so the opposite radio button refreshes too.
                _model.SaveChanges();
                OnChange(() => MayLastOver30Days);
                OnChange(() => MayLastUnder30Days);
            }
        }

        public bool MayInvolveOver500PersonDays
        {
            get { return _model.MayInvolveOver500PersonDays.GetValueOrDefault(false); }
            set
            {
                if (_model.MayInvolveOver500PersonDays == value && _model.MayInvolveOver500PersonDays.HasValue) return;
                _model.MayInvolveOver500PersonDays = value;
                _model.SaveChanges();
                OnChange(() => MayInvolveOver500PersonDays);
                OnChange(() => MayInvolveUnder500PersonDays); 
            }
        }

        public bool MayLastUnder30Days
        {
            // Null defaults to true here and is then negated, so an unanswered question yields
            // false for Under as well as for Over.
            get { return !_model.MayLastOver30Days.GetValueOrDefault(true); }
            // Checking Under stores false for Over, which then saves and notifies both.
            set { MayLastOver30Days = !value; }
        }

        public bool MayInvolveUnder500PersonDays
        {
            get { return !_model.MayInvolveOver500PersonDays.GetValueOrDefault(true); }
            set { MayInvolveOver500PersonDays = !value; }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                // Raises a notification even when the value is unchanged.
                _isReadOnly = value;
                OnChange(() => IsReadOnly);
            }
        }

        public bool CDMViewIsVisible
        {
            get { return _cDMViewIsVisible; }
            set { _cDMViewIsVisible = value; OnChange(()=>CDMViewIsVisible); }
        }
      
        #endregion  


        public AdminInfoConstructionPresenter(AdminInfoConstructionModel model)
            : base(model)
        { }

        public override void Initialized()
        {
            // Nothing to Initialize
        }


        #region IInspectionPresenter Members

        public bool SaveData()
        {
            return _model.SaveChanges();
        }

        public bool ReloadData()
        {
            return _model.Refresh();
        }

        #endregion

        public void CleanUpPresenter()
        {
        }

        /// <summary>
        /// Unanswered and any other value change nothing, so these methods can't set an answer back
        /// to null.
        /// </summary>
        public void SetMayLastOver30Days(RBChoicesState rbChoice)
        {
            switch(rbChoice)
            {
                case RBChoicesState.Unanswered:
                    break;
                case RBChoicesState.Yes:
                    MayLastOver30Days = true;
                    break;
                case RBChoicesState.No:
                    MayLastOver30Days = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same mapping as SetMayLastOver30Days, applied to the person-days question.
        /// </summary>
        public void SetMayInvolveOver500PersonDays(RBChoicesState rbChoice)
        {
            switch(rbChoice)
            {
                case RBChoicesState.Unanswered:
                    break;
                case RBChoicesState.Yes:
                    MayInvolveOver500PersonDays = true;
                    break;
                case RBChoicesState.No:
                    MayInvolveOver500PersonDays = false;
                    break;
                default:
                    break;
            }
        }
   }
}
