/*
 * Declares the phase table as a source of PhaseSelectionItem lists. The includePreds and
 * sortByDesc flags are passed through to both the synchronous and the callback form.
 */
using System;
using System.Collections.Generic;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    public interface IPhase : IDalmeNixInstanceTable
    {
        List<PhaseSelectionItem> GetSelectionItems(bool includePreds, bool sortByDesc);

        void GetSelectionItemsAsync(bool includePreds, bool sortByDesc,
                                    Action<System.Collections.ObjectModel.ObservableCollection<PhaseSelectionItem>>
                                        onComplete);
    }
}
