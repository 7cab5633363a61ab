/*
 * Event handlers for a grid user control. They paint group footer rows, turn mouse and keyboard
 * input into header actions, focus changes and editor opening, check cell edits, and move focus
 * after an edit closes. On mouse down, a hit test picks one of three outcomes: a header action
 * (room scroll buttons, description menu, room click or drag start, detail toggle, filter toggle),
 * a cell focus and selection change, or a group expand. Mouse move maps the same areas to a hover
 * target. _gridView_KeyDown decides whether a key closes the active editor, scrolls the room
 * header, or sets _allowShowEditor or _showGroupTotalEditor. CloseEditor commits either the cell
 * editor or the group-total editor, then moves focus in the key's direction; the flags
 * _showGroupTotalEditor, _editorValidated and _sendFocusRowChangedEvent carry state between these
 * handlers.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;

using Ixrerio.UI;
using System.Data;

// The rest of XV.UI's BaseGridControl (its Designer hooks these handlers); GALSAFEN.UI was the namespace's older name.
namespace XV.UI {
	public partial class BaseGridControl : UserControl {
		/// <summary>
		/// Paints the footer of a group itself. When _lastCol is set, the width comes from
		/// GetColumnOffset of that column's absolute index. It draws a blank cell, a light line at
		/// the right edge and a dark line along the top, plus column group lines when
		/// DrawLinesInGroupRow is set.
		/// </summary>
		protected void _gridView_CustomDrawRowFooter( object sender, RowCustomDrawEventArgs e ) {
			Rectangle r = e.Bounds;	

			if ( _lastCol != null ) {
				r.Width = GetColumnOffset(_lastCol.AbsoluteIndex);
			}

			DrawCell(r, e.Style, e.Style.ForeBrush, e.Graphics, "", StringAlignment.Far, e.Style.Font);

			e.Graphics.DrawLine( SystemPens.Control, r.Right, r.Top, r.Right, r.Bottom );
			e.Graphics.DrawLine( SystemPens.ControlDark, r.Left, r.Top, r.Right, r.Top );

			if ( DrawLinesInGroupRow ) {
				DrawColumnGroupLines( r, e.Graphics );
			}

			// Marking the event handled stops the grid from painting its default footer over this
			// drawing.
			e.Handled = true;
		}

		/// <summary>
		/// Only the footer cell at _firstTotalGridColumn gets text: the display text of the group's
		/// first group summary item, in bold. Every other footer cell stays blank, because Handled
		/// is set for all of them.
		/// </summary>
		protected void _gridView_CustomDrawRowFooterCell( object sender, RowCellCustomDrawEventArgs e ) {
			if ( e.Column.AbsoluteIndex == _firstTotalGridColumn ) {
				Rectangle r = e.Bounds;
				// The text rectangle is widened 25 px to the left, e.g. X=300, W=80 becomes X=275,
				// W=105.
				r.X -= 25;
				r.Width += 25;

				Hashtable ht = _gridView.GetGroupSummaryValues( e.RowHandle );

				string text = ( _gridView.GroupSummary[ 0 ] as GridSummaryItem ).GetDisplayText( ht[ _gridView.GroupSummary[ 0 ] ], true );
				using ( Font font = new Font( e.Style.Font, FontStyle.Bold) ) {
					// Height is the measured text height plus 2 px, truncated to int.
					r.Height = (int)e.Graphics.MeasureString( text, font ).Height + 2;
					DrawExtraText( r, e.Style, e.Style.ForeBrush, e.Graphics, text, font );
				}
			}

			e.Handled = true;
		}

		protected void _gridView_GroupRowCollapsing( object sender, RowAllowEventArgs e ) {
			// The grid's own collapse request is always refused, so groups stay open; only the
			// expand-button handlers below change group state.
			e.Allow = false;
		}

		protected virtual void _grid_PreMouseDown( object sender, PowerGridPreMouseEventArgs e ) {
			GridHitInfo hi = _gridView.CalcHitInfo( new Point( e.X, e.Y ) );
			// The cell editor is closed first when the click leaves the cell being edited: outside
			// a row, on no column, in the header panel, or on another column or row. The
			// group-total editor is closed when the click lands on a different row.
			if ( _gridView.IsEditing
				&& ( !hi.InRow || hi.Column == null || hi.InColumnPanel || _gridView.FocusedColumn != hi.Column || _gridView.FocusedRowHandle != hi.RowHandle )
				|| ( _showGroupTotalEditor && _gridView.FocusedRowHandle != hi.RowHandle ) )
			{
				CloseEditor( Keys.Delete, true );
			}
			// Focus returns to the control so the following keys reach _gridView_KeyDown.
			this.Focus();
			if ( e.Button != MouseButtons.Right ) {
				if ( hi.InColumnPanel ) {
					if ( hi.Column != null ) {
						// The room scroll buttons return at once, skipping all other header
						// handling.
						if ( RoomScrollBtnLeftHitTest( hi ) ) {
							_roomHeaderScroller.LeftButton( true );
							return;
						} else if ( RoomScrollBtnRightHitTest( hi ) ) {
							_roomHeaderScroller.RightButton( true );
							return;
						} else if ( hi.Column == _itemDescriptionCol && _useDescMenu ) {
							ContextMenu menu = Data.GetDescriptionHeaderMenu();
							if ( menu != null ) {
								// The menu opens 20 px left of the description column's right
								// edge, just below the room header and column header.
								Point p = new Point( _itemDescriptionCol.Width - 10 - 10, RoomHeaderHeight + COLUMN_HEADER_HEIGHT );
								menu.Show( this, p );
							}
						} else if ( IsRoomColumn( hi.Column ) ) {
							// A click on a room column goes to the room header control as a
							// visible room index. Without that control, the absolute index is kept
							// as _dragStartColumnIndex, which _grid_MouseMove uses for drag
							// hovering.
							if ( _roomHeaderControl != null ) {
								_roomHeaderControl.MouseDownOnRoom( GetRoomColumnsVisibleIndex( hi.Column.AbsoluteIndex ) );
							} else {
								_dragStartColumnIndex = hi.Column.AbsoluteIndex;
							}
						} else if ( DetailExpandButtonHitTest( hi ) ) {
							SetShowDetail( !_showDetail );
						} else if ( _allowFilterSelection && _data.DistributionType != GridDistribType.None
							&& e.Y > RoomHeaderHeight )
						{
							// The filter toggle reacts only to the category selection column or to
							// columns from the first detail column onward. When there is no detail
							// column (_firstDetailGridColumn < 0), the range starts at the first
							// total column; e.g. -1 and 7 give columns 7 and up.
							if ( hi.Column == _itemCatSelCol
								|| hi.Column.AbsoluteIndex >= ( _firstDetailGridColumn < 0 ? _firstTotalGridColumn : _firstDetailGridColumn ) )
							{
								ToggleFilterDetailsAndTotals();
								return;
							}
						}
					}
				} else if ( hi.InRow && hi.Column != null && hi.Column.IsOption( ColumnOptions.CanFocused ) && !IsTotalRow( hi.RowHandle ) ) {
					// A click on the description or category column turns off hover for that row
					// and raises FocusRowChangedEvent with the row's SummaryID right away.
					if ( hi.Column == _itemDescriptionCol || hi.Column == _itemCatSelCol ) {
						_disableHoverRowHandle = hi.RowHandle;

						if ( FocusRowChangedEvent != null )	{
							int rowHandle = hi.RowHandle;
							DataRow row = _gridView.GetDataRow( rowHandle );
							if ( row != null ) {
								FocusRowChangedEventArgs fe = new FocusRowChangedEventArgs( row[ "SummaryID" ].ToString() );
								FocusRowChangedEvent.Invoke( this, fe );
							}
						}
					}
					// Clicking the cell that already has focus: a double click runs the default
					// action when no editor is open; otherwise the focus event is raised again.
					if ( _gridView.FocusedColumn == hi.Column && _gridView.FocusedRowHandle == hi.RowHandle ) {
						if ( e.Clicks == 2 && !_gridView.IsEditing ) {
							DoDefaultAction( hi.RowHandle, hi.Column );
						} else if ( FocusRowChangedEvent != null ) {
							int rowHandle = _gridView.FocusedRowHandle;
							DataRow row = _gridView.GetDataRow( rowHandle );
							if ( row != null ) {
								FocusRowChangedEventArgs fe = new FocusRowChangedEventArgs( row[ "SummaryID" ].ToString() );
								FocusRowChangedEvent.Invoke( this, fe );
							}
						}
					} else {
						// Clicks on the description and category columns keep the current
						// selection; other cells select only the clicked row.
						if ( hi.Column != _itemDescriptionCol && hi.Column != _itemCatSelCol ) {
							_gridView.ClearSelection();
							_gridView.SelectRow( hi.RowHandle );
						}
						// The row is focused with no column. The column is set only if the view
						// accepted the row change, and only then is the change flagged in
						// _sendFocusRowChangedEvent.
						_gridView.FocusedColumn = null;
						_gridView.FocusedRowHandle = hi.RowHandle;
						if ( _gridView.FocusedRowHandle == hi.RowHandle ) {
							_gridView.FocusedColumn = hi.Column;
							_sendFocusRowChangedEvent = true;
						}
					}
				} else if ( RowExpandButtonHitTest( hi ) ) {
					// A row expand button toggles the group that contains the clicked row, not the
					// row itself.
					ToggleExpandGroup( _gridView.GetParentRowHandle( hi.RowHandle ) );
				} else if ( IsTotalRow( hi.RowHandle ) ) {
					if ( _gridView != null && _gridView.FocusedRowHandle != hi.RowHandle ) {
						_gridView.FocusedRowHandle = hi.RowHandle;
					}
					_sendFocusRowChangedEvent = true;
				}
				else if ( GroupRowExpandButtonHitTest( hi ) ) {
					ToggleExpandFullGroup( hi.RowHandle );
				} else if ( EditableTotalInGroupRow && _gridView.IsGroupRow( hi.RowHandle ) ) {
					if ( _gridView.FocusedRowHandle != hi.RowHandle ) {
						_gridView.FocusedRowHandle = hi.RowHandle;
					} else {
						_showGroupTotalEditor = true;
						_gridView.InvalidateRow( hi.RowHandle );
					}
					_sendFocusRowChangedEvent = true;
				}
			} else {
				// A right click changes focus and selection the same way as a left click, but
				// raises no event and runs no default action.
				if ( !hi.InColumnPanel && hi.InRow && hi.Column != null && hi.Column.IsOption( ColumnOptions.CanFocused ) && !IsTotalRow( hi.RowHandle ) ) {
					if ( hi.Column == _itemDescriptionCol || hi.Column == _itemCatSelCol ) {
						_disableHoverRowHandle = hi.RowHandle;
					} else {
						_gridView.ClearSelection();
						_gridView.SelectRow( hi.RowHandle );
					}
					if ( _gridView.FocusedColumn == hi.Column && _gridView.FocusedRowHandle == hi.RowHandle ) {
						int[] selectedRowHandles = _gridView.GetSelectedRows();
						DataRow[] selectedRows = new DataRow[ _gridView.SelectedRowsCount ];
						for ( int iLoop = 0; iLoop < _gridView.SelectedRowsCount; iLoop++ ) {
							selectedRows[ iLoop ] = _gridView.GetDataRow( selectedRowHandles[ iLoop ] );
						}
					} else {
						_gridView.FocusedColumn = null;
						_gridView.FocusedRowHandle = hi.RowHandle;
						if ( _gridView.FocusedRowHandle == hi.RowHandle ) {
							_gridView.FocusedColumn = hi.Column;
							int[] selectedRowHandles = _gridView.GetSelectedRows();
							DataRow[] selectedRows = new DataRow[_gridView.SelectedRowsCount];
							for ( int iLoop = 0; iLoop < _gridView.SelectedRowsCount; iLoop++ ) {
								selectedRows[ iLoop ] = _gridView.GetDataRow( selectedRowHandles[ iLoop ] );
							}						
						}
					}
				}
			}
			e.Handled = true;
		}

		protected void _grid_MouseLeave( object sender, System.EventArgs e ) {
			// Hover is cleared on leave only when no column hover is active (_hoverColumnIndex <
			// 0).
			if ( _hoverColumnIndex < 0 ) {
				UpdateHoverTarget( HoverTargets.None, -1 );
			}
		}

		protected virtual void _grid_MouseMove( object sender, System.Windows.Forms.MouseEventArgs e ) {
			Point p = new Point( e.X, e.Y );
			GridHitInfo hi = _gridView.CalcHitInfo( p );
			// With no button pressed, the hit area maps to a hover target in the order tested
			// below. While a button is held, only room columns in the header can hover, and only
			// if a drag started on one (_dragStartColumnIndex != -1).
			if ( e.Button == MouseButtons.None ) {
				if ( hi.InRowCell
					 && ( hi.Column == _itemDescriptionCol || hi.Column == _itemCatSelCol ) 
					) 
				{
					UpdateHoverTarget( HoverTargets.Row, hi.RowHandle );
				} else if ( RowExpandButtonHitTest( hi ) ) {
					UpdateHoverTarget( HoverTargets.RowBtn, hi.RowHandle );
				} else if ( GroupRowExpandButtonHitTest( hi ) ) {
					UpdateHoverTarget( HoverTargets.GroupRowBtn, hi.RowHandle );
				} else if ( hi.InColumnPanel ) {
					if ( hi.Column == _itemDescriptionCol || hi.Column == _itemCatSelCol ) {
						// The hover index is the absolute index of whichever of the two item
						// columns was hit.
						UpdateHoverTarget( HoverTargets.Column, hi.Column == _itemDescriptionCol
							? _itemDescriptionCol.AbsoluteIndex
							: _itemCatSelCol.AbsoluteIndex
						);
					} else if ( RoomScrollBtnLeftHitTest( hi ) ) {
						UpdateHoverTarget( HoverTargets.RoomScrollBtnLeft, -1 );
					} else if ( RoomScrollBtnRightHitTest( hi ) ) {
						UpdateHoverTarget( HoverTargets.RoomScrollBtnRight, -1 );
					} else if ( DetailExpandButtonHitTest( hi ) ) {
						UpdateHoverTarget( HoverTargets.DetailsExpandBtn, -1 );
					} else if ( _allowFilterSelection && _data.DistributionType != GridDistribType.None
						&& e.Y > RoomHeaderHeight
						&& hi.Column != null
						&& hi.Column.AbsoluteIndex >= ( _firstDetailGridColumn < 0 ? _firstTotalGridColumn : _firstDetailGridColumn ) )
					{
						// This uses the same detail/total column range rule as the filter toggle
						// in _grid_PreMouseDown.
						UpdateHoverTarget( HoverTargets.DetailHeader, -1 );
					} else if ( hi.Column != null && IsRoomColumn( hi.Column ) ) {
						UpdateHoverTarget( HoverTargets.Column, hi.Column.AbsoluteIndex );
					} else {
						UpdateHoverTarget( HoverTargets.None, -1 );
					}
				} else {
					UpdateHoverTarget( HoverTargets.None, -1 );
				}
			} else if ( _dragStartColumnIndex != -1 && hi.InColumnPanel && hi.Column != null && IsRoomColumn( hi.Column ) ) {
				UpdateHoverTarget( HoverTargets.Column, hi.Column.AbsoluteIndex );
			} else {
				UpdateHoverTarget( HoverTargets.None, -1 );
			}
		}

		private void BaseGridControl_Leave( object sender, EventArgs e ) {
			// Leaving the control commits an open group-total editor through CloseEditor.
			if ( _showGroupTotalEditor ) {
				CloseEditor();
			}
		}

		protected void PowerGridControl_SystemColorsChanged( object sender, System.EventArgs e ) {
			// After a system color change, the colors are rebuilt and the room header and column
			// headers are repainted.
			InitColors();
			SetHeaderPainting( _roomHeaderControl );
			RefreshRoomHeaderImage();
			InvalidateColumnHeaders();
		}

		protected void _gridView_ValidatingEditor( object sender, ValidatingEditorEventArgs e ) {
			try {
				DataRow dataRow = _gridView.GetDataRow( _gridView.FocusedRowHandle );
				// Grid columns map to _itemsTable columns through ColumnHandle, both for the
				// edited cell and for every column in _selectedColumns. _data receives these as
				// filter columns, or null when none are selected.
				DataColumn dataColumn = _itemsTable.Columns[ _gridView.FocusedColumn.ColumnHandle ];
				DataColumn[] dataFilterColumns = null;
				if ( _selectedColumns.Count > 0 ) {
					dataFilterColumns = new DataColumn[ _selectedColumns.Count ];
					int count = 0;
					foreach ( GridColumn column in _selectedColumns ) {
						dataFilterColumns[ count++ ] = _itemsTable.Columns[ column.ColumnHandle ];
					}
				}
				string text = e.Value.ToString();
				if ( !_data.IsEditorValueValid( dataRow, dataColumn, text, dataFilterColumns ) ) {
					e.Valid = false;
					// CloseEditor reads _editorValidated after HideEditor; false makes it return
					// false and leave focus where it is.
					_editorValidated = false;
				} else {
					// An accepted value is replaced by _data's last valid editor value. If the
					// first room column is int or double, empty editor text becomes 0.
					e.Value = _data.GetLastValidEditorValue( e.Value );
					if ( HasRoomColumns ) {
						dataColumn = _itemsTable.Columns[ _data.RoomColumns[ 0 ] ];
						if ( dataColumn.DataType == typeof( int ) || dataColumn.DataType == typeof( double ) ) {
							if ( _gridView.ActiveEditor.Text.Length == 0 ) {
								e.Value = 0;
							}
						}
					}
				}
			} catch {
			}
		}

		protected void _grid_InvalidValue( object sender, InvalidValueExceptionEventArgs e ) {
			// A rejected value shows no message, throws nothing and is dropped.
			e.DisplayError = false;
			e.ThrowException = false;
			e.IgnoreValue = true;
		}

		protected void _gridView_HiddenEditor( object sender, EventArgs e ) {
			// Once the editor hides, the current row is refreshed unless _data sets
			// DontUpdateCurrentRow.
			if ( _data != null && !_data.DontUpdateCurrentRow ) {
				UpdateCurrentRow();
			}
		}

		protected void _gridView_EndGrouping( object sender, EventArgs e ) {
			// Every group is expanded after a regrouping, in line with collapsing always being
			// refused.
			_gridView.ExpandAllGroups();
		}

		protected void _grid_Resize( object sender, EventArgs e ) {
            // First set the column info
            if (_data != null) { 
				LayoutChanged( false );
			}

			// Then set the RoomHeaderControl info
			if ( _roomHeaderControl != null ) {
				// The room header spans the view minus the vertical scrollbar. Its height never
				// drops below 1 px; e.g. RoomHeaderHeight 0 gives 1.
				_roomHeaderControl.Width = _gridView.ViewRect.Width - SystemInformation.VerticalScrollBarWidth;
				_roomHeaderControl.Height = RoomHeaderHeight > 0 ? RoomHeaderHeight : 1;
				InvalidateColumnHeaders();
				RefreshRoomHeaderImage();
			}
        }

		public bool CloseEditor() {
			// Uses fromMouse=true, so the editor is committed but focus does not move.
			return CloseEditor( Keys.Delete, true );
		}

		// Returns false if the the editor cannot be closed, usually
		// this is because the value isn't shown correctly in the grid
		// because it wasn't entered correctly and isn't updated.
		protected bool CloseEditor( Keys keyCode, bool fromMouse ) {
			int			rowHandle;
			GridColumn	col;
			// Row and column are read before the editor closes, because navigation below starts
			// from them.
			rowHandle = _gridView.FocusedRowHandle;
			col = _gridView.FocusedColumn;

			// Group-total path: hide the editor, repaint the last edited group row, then pass its
			// display text and the typed text to _data. If accepted, the column used for
			// navigation becomes the second-to-last visible column; if refused, the method returns
			// false.
			if ( EditableTotalInGroupRow && _showGroupTotalEditor ) {
				_showGroupTotalEditor = false;
				_groupTotalEditor.Hide();
				_gridView.InvalidateRow( _lastEditedGroupRowHandle );
				if ( _data.EditableGroupRowTotalChanged( _gridView.GetRowGroupDisplayText( _lastEditedGroupRowHandle ), _groupTotalEditor.Text ) ) {
					this.Focus();
					GridColumn[] dontUseCols = GetVisibleColumns();
					col = dontUseCols[ dontUseCols.Length - 2 ];
				} else {
					return false;
				}
			} else {
				// _editorValidated is set to true before PostEditor, so that
				// _gridView_ValidatingEditor can set it back to false during the post.
				_editorValidated = true;
				if ( !_gridView.IsEditing ) {
					return true;
				}
				try {
                    // Any exception from posting is ignored; HideEditor still runs and
                    // _editorValidated decides the result.
                    _gridView.PostEditor();
				} catch {
				}
				_gridView.HideEditor();
				if ( !_editorValidated ) {
					return false;
				}
			}

			// Only closes caused by a key move focus.
			if ( !fromMouse ) {
				int newRowHandle = rowHandle;
				GridColumn newCol = col;
				switch ( keyCode ) {
					case Keys.Return:
					case Keys.Down:
						// Return and Down on a group row (negative handle) with editable totals go
						// to its first child row; in every other case they go to the next visible
						// row.
						if ( EditableTotalInGroupRow && newRowHandle < 0 ) {
							newRowHandle = _gridView.GetChildRowHandle( newRowHandle, 0 );
						} else {
							newRowHandle = _gridView.GetNextVisibleRow( rowHandle );
						}
						break;
					case Keys.Tab:
					case Keys.Right:
						// Tab and Right move one visible column right, unless that column is
						// _lastCol; e.g. visible index 3 of 6 moves to index 4 when it isn't
						// _lastCol.
						int visibleIndex = newCol.VisibleIndex;
						if ( _gridView.VisibleColumnCount > ( visibleIndex + 1 )
							&& _gridView.GetVisibleColumn( visibleIndex + 1 ) != _lastCol )
						{
							newCol = _gridView.GetVisibleColumn( visibleIndex + 1 );
							if ( newCol == null || newCol == _lastCol ) {
								newCol = _gridView.GetVisibleColumn( visibleIndex + 1 );
								if ( newCol == null ) {
									newCol = col;
								}
							}
						}
						break;
					case Keys.Left:
						visibleIndex = newCol.VisibleIndex;
						// Left moves one visible column left, except from visible index 0.
						if ( ( visibleIndex - 1 ) >= 0 ) {
							newCol = _gridView.GetVisibleColumn( visibleIndex - 1 );
							if ( newCol == null ) {
								newCol = col;
							}
						}
						break;
					case Keys.Up:
						newRowHandle = rowHandle;
						// Up steps the handle down one at a time until the row is visible or the
						// handle reaches 0; e.g. from 5 with row 4 hidden, focus goes to 3.
						if ( _gridView.GetVisibleIndex( _gridView.FocusedRowHandle ) > 0 ) { // not on the first row (IsFirstRow of another DevExpress version)
							do {
								newRowHandle--;
							} while (_gridView.IsRowVisible( newRowHandle ) != RowVisibleState.Visible && newRowHandle > 0 );
						}
						break;
				}
				// Without editable totals, a negative target handle (a group row) leaves focus
				// unchanged.
				if ( !EditableTotalInGroupRow && newRowHandle < 0 ) {
					return true;
				}
				// As in mouse handling, the column and selection are set only if the view accepted
				// the new row.
				if ( newCol != null ) {
					_gridView.FocusedColumn = null;
					_sendFocusRowChangedEvent = true;
					_gridView.FocusedRowHandle = newRowHandle;
					if ( _gridView.FocusedRowHandle == newRowHandle ) {
						_gridView.ClearSelection();
						_gridView.SelectRow( newRowHandle );
						_gridView.FocusedColumn = newCol;
					}
				}
			}

			return true;
		}

		protected void _gridView_KeyDown( object sender, KeyEventArgs e ) {
			switch ( e.KeyCode ) {
				case Keys.Back:
					// Backspace is swallowed so the grid does nothing with it.
					e.Handled = true;
					break;
				case Keys.Delete:
					if ( !_gridView.IsEditing ) {
						e.Handled = true;
						DoDelete();
					}
					break;
				case Keys.Return:
				case Keys.Space:
					// Only allow when not editing a cell
					if ( !_gridView.IsEditing
						 && !_showGroupTotalEditor )
					{
						e.Handled = true;
						// The default action needs a focused column, and either a data row or
						// editable totals so that group rows count too.
						if ( ( _gridView.FocusedRowHandle >= 0 || EditableTotalInGroupRow )
							 && _gridView.FocusedColumn != null )
						{
							DoDefaultAction( _gridView.FocusedRowHandle, _gridView.FocusedColumn );
						}
					} else if ( e.KeyCode == Keys.Return ) {
						e.Handled = true;
						CloseEditor( e.KeyCode, false );
					}
					break;
				case Keys.Tab:
					if ( _gridView.IsEditing || _showGroupTotalEditor ) {
						e.Handled = true;
						CloseEditor( e.KeyCode, false );
					} else {
						_allowShowEditor = false;
					}
					// After any editor close, Tab on the last visible room column scrolls the room
					// header one step right, and Shift+Tab on the first scrolls one step left.
					if ( ( e.Modifiers & Keys.Shift ) == 0 && _gridView.FocusedColumn == GetLastVisibleRoomColumn() ) {
						_roomHeaderScroller.Value++;
					} else if ( ( e.Modifiers & Keys.Shift ) != 0 && _gridView.FocusedColumn == GetFirstVisibleRoomColumn() ) {
						_roomHeaderScroller.Value--;
                    }
					break;
				case Keys.Left:
					if ( !_gridView.IsEditing
						&& ( e.Modifiers & Keys.Alt ) == 0
						&& _roomHeaderScroller.Value > 0 )
					{
						// Plain Left scrolls one step only from the first visible room column.
						// Ctrl+Left scrolls by LargeChange and focuses the new first visible room
						// column. Alt skips all scrolling.
						if ( ( e.Modifiers & Keys.Control ) == 0 ) {
							if ( _gridView.FocusedColumn == GetFirstVisibleRoomColumn() ) {
								_roomHeaderScroller.Value--;
							}
						} else {
							_roomHeaderScroller.Value -= _roomHeaderScroller.LargeChange;
							GridColumn newCol = GetFirstVisibleRoomColumn();
							if ( newCol != null ) {
								_gridView.FocusedColumn = newCol;
								e.Handled = true;
							}
						}
					}
					// Left falls into the Up handling, so it also closes an open cell editor or
					// flags the focus change.
					goto case Keys.Up;
				case Keys.Right:
					if ( !_gridView.IsEditing
						&& ( e.Modifiers & Keys.Alt ) == 0
						&& _roomHeaderScroller.Value < _roomHeaderScroller.End )
					{
						if ( ( e.Modifiers & Keys.Control ) == 0 ) {
							if ( _gridView.FocusedColumn == GetLastVisibleRoomColumn() ) {
								_roomHeaderScroller.Value++;
							}
						} else {
							_roomHeaderScroller.Value += _roomHeaderScroller.LargeChange;
							GridColumn newCol = GetLastVisibleRoomColumn();
							if ( newCol != null ) {
								_gridView.FocusedColumn = newCol;
								e.Handled = true;
							}
						}
					}
					goto case Keys.Up;
				case Keys.Up:
					// The group-total editor closes only on Up or Down; Left and Right close only
					// a cell editor.
					if ( _gridView.IsEditing || ( _showGroupTotalEditor && ( e.KeyCode == Keys.Up || e.KeyCode == Keys.Down ) ) ) {
						e.Handled = true;
						CloseEditor( e.KeyCode, false );
					} else {
						// Moving without an editor open flags the focus change and blocks editor
						// opening for this key.
						_sendFocusRowChangedEvent = true;
						_allowShowEditor = false;
					}
					break;
				case Keys.Down:
					goto case Keys.Up;
				case Keys.Home:
					// Home and End jump the room scroller to its start or end and focus the edge
					// room column, then fall into default.
					if ( _roomHeaderScroller.Value > 0 ) {
						_roomHeaderScroller.Value = 0;
						GridColumn newCol = GetFirstVisibleRoomColumn();
						if ( newCol != null ) {
							_gridView.FocusedColumn = newCol;
							e.Handled = true;
						}
					}
					goto default;
				case Keys.End:
					if ( _roomHeaderScroller.Value < _roomHeaderScroller.End ) {
						_roomHeaderScroller.Value = _roomHeaderScroller.End;
						GridColumn newCol = GetLastVisibleRoomColumn();
						if ( newCol != null ) {
							_gridView.FocusedColumn = newCol;
							e.Handled = true;
						}
					}
					goto default;
				case Keys.Prior:
					// These keys, like any key with no case, go to default, which may open an
					// editor.
					goto default;
				case Keys.Next:
					goto default;
				case Keys.Select:
					goto default;
				case Keys.Print:
					goto default;
				case Keys.Execute:
					goto default;
				case Keys.Snapshot:
					goto default;
				case Keys.Insert:
					goto default;
				default:
					// On an enabled data cell the key allows the editor to open. On a group row
					// with editable totals it shows the group-total editor instead.
					if ( !_gridView.IsEditing && !_showGroupTotalEditor ) {
						if ( _gridView.FocusedRowHandle >= 0 && _gridView.FocusedColumn != null ) {
							if ( !IsRowCellDisabled( _gridView.FocusedRowHandle, _gridView.FocusedColumn ) ) {
								_allowShowEditor = true;
							}
						} else if ( _editableTotalInGroupRow && _gridView.IsGroupRow( _gridView.FocusedRowHandle ) ) {
							_showGroupTotalEditor = true;
							_gridView.InvalidateRow( _gridView.FocusedRowHandle );
						}
					}
					break;
			}
		}
	
		// Methods ------------------------------------------------------ Methods
		private void _groupTotalEditor_KeyDown( object sender, KeyEventArgs e ) {
			// Escape closes the group-total editor without passing its text to _data. Left, Right
			// and Delete stay inside the text box. Every other key goes through _gridView_KeyDown.
			switch ( e.KeyCode ) {
				case Keys.Escape:
					_showGroupTotalEditor = false;
					_groupTotalEditor.Hide();
					_gridView.InvalidateRow( _lastEditedGroupRowHandle );
					this.Focus();
					break;
				case Keys.Up:
					goto default;
				case Keys.Left:
					break;
				case Keys.Right:
					break;
				case Keys.Delete:
					break;
				default:
					_gridView_KeyDown( sender, e );
					break;
			}

		}
	}
}
#pragma warning restore 1591
