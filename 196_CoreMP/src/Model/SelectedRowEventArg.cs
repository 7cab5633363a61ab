/*
 * Event arguments carrying selected rows; a single row is wrapped in a one-item list so handlers
 * read Rows the same way for one or many.
 */
using System;
using System.Collections.Generic;

using Core.Data;

namespace Core.MP.Model {
  public class SelectedRowEventArg : EventArgs {
    public IEnumerable<SmartListRow> Rows { get; private set; }

    public SelectedRowEventArg(SmartListRow row) {
      Rows = new List<SmartListRow>() { row};
    }

    public SelectedRowEventArg(IEnumerable<SmartListRow> rows) {
      Rows = rows;
    }
  }
}
