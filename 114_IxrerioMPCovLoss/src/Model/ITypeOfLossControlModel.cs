/*
 * Describes the state behind a type-of-loss choice: the loss types on offer, the selected one, and
 * whether the dialog was accepted.
 */
using System.Collections.ObjectModel;
using Core.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.CovLoss.Model
{
    public interface ITypeOfLossControlModel : IModel
    {
        ObservableCollection<TypeOfLossInfo> LossTypes { get; }

        bool DialogAccepted { get; set; }

        TypeOfLossInfo SelectedTypeOfLoss { get; set; }

        IXm8State Xm8State { get; }
    }
}
