/*
 * Implements find-next and find-previous over a bound row list, using a match function supplied by
 * the caller. The search wraps around the list and keeps the last visited index between searches.
 * Each search checks at most one full pass of rows, starting beside the current index. It calls
 * SelectRow on the first match, or shows a no-matches status. Reset puts the cursor at -1, so the
 * next forward search starts at row 0.
 */
using System;
using System.Collections;
using System.Linq;
using Core.Data.Res;
using Core.Sys;

namespace Ixrerio.MP.EWD.ViewModel
{
  public class FindRowsViewModel : GalaSoft.MvvmLight.ViewModelBase
  {
    [CanBeNull] public IList Rows { get; set; }

    public Action<object> SelectRow { get; set; }

    public Action FocusFind { get; set; }

    [CanBeNull] public Func<string, object, bool> MatchEvaluator { get; set; }

    public string SearchString
    {
      get { return _searchString; }

      set
      {
        // This tests the old value: when the previous search string was empty, the cursor resets
        // and the status clears before the new text is stored.
        if (String.IsNullOrEmpty(_searchString))
        {
          Reset();
          StatusText = String.Empty;
        }
        _searchString = value;
      }
    }

    public RelayCommand NextCommand { get; private set; }
    public RelayCommand PreviousCommand { get; private set; }
    public RelayCommand CloseCommand { get; private set; }

    public bool IsVisible
    {
      get { return _isVisible; }
      set
      {
        if (_isVisible == value) return;
        _isVisible = value;
        RaisePropertyChanged("IsVisible");
      }
    }

    public string StatusText
    {
      get { return _statusText; }
      set
      {
        if (_statusText == value) return;
        _statusText = value;
        RaisePropertyChanged("StatusText");
      }
    }

    public bool ResetEnabled { get; set; }

    public FindRowsViewModel()
    {
      Reset();
      SearchString = String.Empty;
      NextCommand = new RelayCommand(Next);
      PreviousCommand = new RelayCommand(Previous);
      CloseCommand = new RelayCommand(Close);
    }

    /// <summary>
    /// Resets only when the owner has set ResetEnabled; it is false by default.
    /// </summary>
    public void ResetControl()
    {
      if (!ResetEnabled) return;
      Reset();
    }

    private void Reset()
    {
      _currentIndex = -1;
    }

    public void Show()
    {
      IsVisible = true;
      SysAction.RunAction(FocusFind);
    }

    private void Close()
    {
      IsVisible = false;
      Reset();
    }

    private void Next()
    {
      Search(true);
    }

    private void Previous()
    {
      Search(false);
    }

    private void Search(bool forwards)
    {
      var rows = Rows;
      var evaluator = MatchEvaluator;
      // Missing text, rows or evaluator reset the cursor and leave the status text unchanged.
      if (String.IsNullOrEmpty(SearchString) || rows == null || rows.Count == 0 || evaluator == null)
      {
        Reset();
        return;
      }
      var iterations = 0;
      var totalRowCount = rows.Count;
      object matchedRow = null;
      do
      {
        var nextIndex = forwards ? NextForwardIndex(totalRowCount) : NextBackwardIndex(totalRowCount);
        var row = rows[nextIndex];
        var isMatch = evaluator(SearchString, row);
        if (isMatch)
        {
          matchedRow = row;
        }

        // The cursor moves even when a row does not match, so after a failed pass it rests on the
        // last row checked.
        _currentIndex = nextIndex;
        iterations += 1;
      } while (iterations < totalRowCount && matchedRow == null);

      if (matchedRow != null)
      {
        StatusText = String.Empty;
        SysAction.RunAction(SelectRow, matchedRow);
        return;
      }

      StatusText = RS.PREVIEW_NO_MATCHES;
    }

    private int NextForwardIndex(int totalRowCount)
    {
      return (_currentIndex + 1) % totalRowCount;
    }

    private int NextBackwardIndex(int totalRowCount)
    {
      // Example with 5 rows: a cursor of -1 or 0 gives -1, which wraps to 4, and a cursor of 3
      // gives 2. If the list has shrunk below the cursor, Min brings the index back within range.
      var currentIndex = Math.Max(_currentIndex, 0);
      var nextIndex = Math.Min(currentIndex - 1, totalRowCount - 1);
      return nextIndex >= 0 ? nextIndex : ((totalRowCount) + nextIndex);
    }

    private int _currentIndex;
    private string _searchString;
    private bool _isVisible;
    private string _statusText;
  }
}
