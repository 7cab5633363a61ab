/*
 * Holds the state and the selected type of loss for type-of-loss models. Setting
 * SelectedTypeOfLoss stores the value and then calls the abstract SelectedTypeOfLossWasChanged, so
 * derived classes react to every assignment, including null and repeats of the same value.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.CovLoss.Model
{
    public abstract class TypeOfLossBaseModel : ITypeOfLossControlModel
    {
        protected TypeOfLossBaseModel([NotNull] IXm8State xm8State)
        {
            _xm8State = xm8State;
            LossTypes = new ObservableCollection<TypeOfLossInfo>();
        }

        public IXm8State Xm8State
        {
            get { return _xm8State; }            
        }

        public ObservableCollection<TypeOfLossInfo> LossTypes { get; protected set; }
        
        public bool DialogAccepted { get; set; }
        
        public TypeOfLossInfo SelectedTypeOfLoss
        {
            get { return _selectedTypeOfLoss; }
            
            set
            {
                _selectedTypeOfLoss = value;
                SelectedTypeOfLossWasChanged(value);
            }
        }


        /// <summary>
        /// Called after the field is updated, so SelectedTypeOfLoss already returns the new value;
        /// the argument may be null.
        /// </summary>
        protected abstract void SelectedTypeOfLossWasChanged([CanBeNull]TypeOfLossInfo typeOfLossInfo);

        protected IXm8State _xm8State;
        private TypeOfLossInfo _selectedTypeOfLoss;
    }
}
