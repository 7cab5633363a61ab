/*
 * Contract for a search-results view model whose rows T must derive from SmartListRow. It exposes
 * the rows, the selected rows and a current item, along with read-only commands for find,
 * select-all, item count, reset, printing, preview and Excel export. It also exposes settable
 * delegates whose names match those commands. SetRows and CleanUp are its only methods.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Threading;

using Core.Sys;
using Core.Data;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
    public interface ISearchResultsViewModel< T > where T : SmartListRow
    {
        Dispatcher Dispatcher { get; }
        BatchObservableCollection< T > Rows { get; }
        BatchObservableCollection< T > SelectedRows { get; }
        T CurrentItem { get; set; }
        bool AllowDrag { get; }

        ICommand RowActivatedCommand { get; }
        ICommand FindCommand { get; }
        ICommand SelectAllCommand { get; }
        ICommand ItemCountCommand { get; }
        ICommand ResetCommand { get; }
        ICommand SendToPrinterCommand { get; }
        ICommand SendToPreviewCommand { get; }
        ICommand SendToExcelCommand { get; }

        /// <summary>
        /// Unlike the commands, these delegates have setters, so an implementer or caller can
        /// assign them after construction.
        /// </summary>
        System.Action< T > RowDoubleClicked { get; set; }
        System.Action ShowFind { get; set; }
        System.Action ScrollToTop { get; set; }
        System.Action< IEnumerable< T > > SelectRows { get; set; }
        System.Action SelectAllRows { get; set; }
        System.Action ShowItemCount { get; set; }
        System.Action ResetColumns { get; set; }
        System.Action SendToPrinter { get; set; }
        System.Action SendToPreview { get; set; }
        System.Action SendToExcel { get; set; }
        System.Func< string, object, bool > FindMatchEvaluator { get; }

        void SetRows( IEnumerable< T > rows );

        void CleanUp();
    }
}
