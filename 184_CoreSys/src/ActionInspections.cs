/*
 * Inspection-screen contracts: a violation-status event, a presenter that saves, reloads and
 * notifies property changes, and a view focus request.
 */
namespace Core.Sys
{
    using System;
    using System.ComponentModel;

    public interface IInspectionViolation
    {
        event Action UpdateViolationStatus;
    }

    public interface IInspectionPresenter : IPresenter, INotifyPropertyChanged
    {
        bool SaveData();
        bool ReloadData();
    }

    public interface IInspectionView
    {
        bool SetFocus(object arg);
    }
}
